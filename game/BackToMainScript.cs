/*
 * Shows a looping loading animation while the "GameNew" scene loads asynchronously, with the GUI
 * laid out in a 960x640 reference space scaled to the screen.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class BackToMainScript : UnityEngine.MonoBehaviour {
	public Texture2D[] LoadingTexturesArray;
	public Texture2D FadeInTex;
	private int m_nLoadingCurrentFrame;
	private float m_fTimeElapsedSinceLastLoadingFrame;
	private float CoordRatioX;
	private float CoordRatioY;
	private float CoordRatio;
	private float m_fTimeElapsed;

	public virtual void Start()
	{
		CoordRatioX = Screen.width / 960.0f;
		CoordRatioY = Screen.height / 640.0f;
		CoordRatio = CoordRatioX / CoordRatioY;

		Application.LoadLevelAsync("GameNew");
	}

	public virtual void Update()
	{
		m_fTimeElapsedSinceLastLoadingFrame += Time.deltaTime;

		if (m_fTimeElapsedSinceLastLoadingFrame > 0.05f )
		{
			m_fTimeElapsedSinceLastLoadingFrame = 0;

			++m_nLoadingCurrentFrame;

			// Frame 0 is drawn under every frame in OnGUI, so after wrapping the loop cycles
			// through 1..Length-1.
			if (m_nLoadingCurrentFrame == LoadingTexturesArray.Length )
				m_nLoadingCurrentFrame= 1;
		}
	}

	public virtual void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS
		(
			new Vector3(0, 0, 0), Quaternion.identity, new Vector3(CoordRatioX, CoordRatioY, 1)
		);

		// Height is scaled by the X/Y ratio so the icon stays square: at 1920x1080 the scales are
		// 2 and 1.6875, and both sides come out at 388 pixels.
		GUI.DrawTexture(new Rect(383, 223, 194, 194 * CoordRatio), LoadingTexturesArray[0]);
		GUI.DrawTexture(new Rect(383, 223, 194, 194 * CoordRatio), LoadingTexturesArray[m_nLoadingCurrentFrame]);
	}
}
