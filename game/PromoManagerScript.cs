/*
 * Decides whether a time-limited promotion is active. IsPromoOn requires the CanUsePromo
 * PlayerPrefs key and neither PromoOver nor PromoConsumed. It then compares the current time,
 * shifted from UTC by minus eight hours, with the fixed window the singleton holds.
 */
using System;

[System.Serializable]
public class PromoManagerScript
{
	[System.NonSerialized]
	private static PromoManagerScript Instance;
	private DateTime StartDate;
	private DateTime EndDate;
	
	private PromoManagerScript() : 
		base()
	{
		this.StartDate = new DateTime(2016, 3, 18, 22, 0, 0);
		this.EndDate = new DateTime(2016, 3, 22, 2, 0, 0);
	}
	
	public static  PromoManagerScript GetInstance()
	{
		if (PromoManagerScript.Instance == null)
		{
			PromoManagerScript.Instance = new PromoManagerScript();
		}
		return PromoManagerScript.Instance;
	}
	
	public virtual  bool IsPromoOn()
	{
		DateTime Now = default(DateTime);
		Now = DateTime.UtcNow;
		// A fixed offset from UTC, so daylight saving plays no part in the comparison.
		Now = Now.AddHours(-8);
		if (UnityEngine.PlayerPrefs.HasKey("CanUsePromo") && !UnityEngine.PlayerPrefs.HasKey("PromoOver") && !UnityEngine.PlayerPrefs.HasKey("PromoConsumed"))
		{
			bool bPromoOn = false;
			// A time exactly equal to either bound counts as off.
			if (Now.CompareTo(StartDate) == 1 && Now.CompareTo(EndDate) == -1)
			{
				bPromoOn = true;
			}
			else if (Now.CompareTo(StartDate) == 1 && Now.CompareTo(EndDate) == 1)
			{
				// Once past the end, the saved PromoOver key makes later calls return false
				// without checking the clock.
				UnityEngine.PlayerPrefs.SetInt("PromoOver", 1);
				UnityEngine.PlayerPrefs.Save();
			}
			
			return bPromoOn;
		}
		return false;
	}
}
