using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class BackgroundCamScript : UnityEngine.MonoBehaviour {
	public GUITexture BackGroundImage;

	public virtual void Start()
	{
		// Stretches the image to the full screen. The -half offsets center it on the GUITexture's
		// position.
		// pixelInset is a Rect struct, so its fields are changed on a copy that is assigned back.
		Rect inset = BackGroundImage.pixelInset;
		inset.width = Screen.width;
		inset.height = Screen.height;
		inset.x = -Screen.width * 0.5f;
		inset.y = -Screen.height * 0.5f;
		BackGroundImage.pixelInset = inset;
	}
}
