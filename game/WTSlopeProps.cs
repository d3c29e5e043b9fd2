/*
 * Serializable settings for one event slope: names, time bounds, points values, an end date, four
 * tier gifts and a skin gift number defaulting to -1.
 */
using System;

[Serializable]
public class WTSlopeProps
{
	public string m_Name;

	public string m_LevelName;

	public int TimeMin;

	public int TimeMax;

	public int MaxPoints;

	public int PointsMultiplier;

	public int EndDay;

	public int EndMonth;

	public int EndYear;

	public eGift BronzeGift;

	public eGift SilverGift;

	public eGift GoldGift;

	public eGift SuperGift;

	public int SkinGiftNo = -1;
}
