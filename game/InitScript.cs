/*
 * Startup scene: logs the screen size, seeds the MSAA preference, sets frame pacing, creates the
 * ads, listener and store singletons, then loads GameNew.
 */
using System;
using UnityEngine;

[Serializable]
public class InitScript : MonoBehaviour
{
	public virtual void Start()
	{
		Debug.Log("WIDTH : " + Screen.width);
		Debug.Log("HEIGHT : " + Screen.height);
		Debug.Log("WIDTH 2 : " + Screen.width);
		Debug.Log("HEIGHT 2 : " + Screen.height);
		// Writes the default only when the key is absent, so a stored choice survives restarts.
		if (!PlayerPrefs.HasKey("MSAA"))
		{
			PlayerPrefs.SetInt("MSAA", 1);
			PlayerPrefs.Save();
		}
		Application.targetFrameRate = 60;
		QualitySettings.vSyncCount = 1;
		QualitySettings.antiAliasing = 0;
		AdsManager.GetInstance().Initialize();
		GoogleIABEventListener.GetInstance();
		PlayGameServicesEventListener.GetInstance();
		StoreManager.GetInstance().Init();
		Application.LoadLevel("GameNew");
	}

	public virtual void Main()
	{
	}
}
