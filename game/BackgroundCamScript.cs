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
		float _width = Screen.width;
		// pixelInset is a Rect struct, so each field is changed on a copy and assigned back.
		Rect _insettemp2 = BackGroundImage.pixelInset;
		_insettemp2.width = _width;
		BackGroundImage.pixelInset = _insettemp2;
		var _height = Screen.height;
		Rect _insettemp5 = BackGroundImage.pixelInset;
		_insettemp5.height = _height;
		BackGroundImage.pixelInset = _insettemp5;
		var _x = -Screen.width * 0.5f;
		Rect _insettemp6 = BackGroundImage.pixelInset;
		_insettemp6.x = _x;
		BackGroundImage.pixelInset = _insettemp6;
		var _y = -Screen.height * 0.5f;
		Rect _insettemp7 = BackGroundImage.pixelInset;
		_insettemp7.y = _y;
		BackGroundImage.pixelInset = _insettemp7;
	}
}
