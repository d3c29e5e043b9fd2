using System;
using UnityEngine;
using VideoAds;

// Rewarded videos through the ad network's service, and the clocks of the menu's offers.
public class AdsManager
{
	private static AdsManager Instance;

	// Seconds before the next rewarded video, after one watched from the menu.
	private const float REWARDED_VIDEO_WAIT = 300f;
	// Seconds before the next offer after a slope, once an offer was declined.
	private const float DECLINED_OFFER_WAIT = 300f;
	// Seconds between two more-apps windows.
	private const float MORE_APPS_WAIT = 600f;

	private float m_fRewardedVideoTimeLeft = 0f;
	private float m_fOfferTimeLeft = 0f;
	private float m_fMoreAppsTimeLeft = 0f;

	public static AdsManager GetInstance()
	{
		if(Instance == null)
		{
			Instance = new AdsManager();
		}
		return Instance;
	}

	public virtual void Initialize()
	{
		RewardedVideo.Init();
	}

	public virtual void UpdateAds()
	{
		m_fRewardedVideoTimeLeft = Mathf.Max(0f, m_fRewardedVideoTimeLeft - Time.deltaTime);
		m_fOfferTimeLeft = Mathf.Max(0f, m_fOfferTimeLeft - Time.deltaTime);
		m_fMoreAppsTimeLeft = Mathf.Max(0f, m_fMoreAppsTimeLeft - Time.deltaTime);
	}

	// A video is ready and the wait after the last one is over; an offer after a slope also waits after a declined one.
	public virtual bool CanShowRewardedVideo(bool _bOffer)
	{
		return RewardedVideo.IsReady() && m_fRewardedVideoTimeLeft <= 0f && (!_bOffer || m_fOfferTimeLeft <= 0f);
	}

	public virtual int GetNextRewardedVideoTimeRemaining()
	{
		return (int)Math.Ceiling(m_fRewardedVideoTimeLeft);
	}

	// The race's continue waits for nothing.
	public virtual bool CanShowRewardVideoImmediately()
	{
		return RewardedVideo.IsReady();
	}

	// When the video ends, RewardedVideoFinished, RewardedVideoSkipped or RewardedVideoFailed goes to the camera.
	public virtual void ShowRewardedVideo(bool _fromMenu)
	{
		RewardedVideo.Show(delegate(VideoResult _result)
		{
			if(_fromMenu)
				m_fRewardedVideoTimeLeft = REWARDED_VIDEO_WAIT;
			if(Camera.main != null)
				Camera.main.SendMessage("RewardedVideo" + _result, SendMessageOptions.RequireReceiver);
		});
	}

	public virtual void DismissRewardedVideo()
	{
		m_fOfferTimeLeft = DECLINED_OFFER_WAIT;
	}

	public virtual void ResetMoreAppsTime()
	{
		m_fMoreAppsTimeLeft = MORE_APPS_WAIT;
	}

	public virtual bool IsMoreAppsTime()
	{
		return m_fMoreAppsTimeLeft <= 0f;
	}
}
