/*
 * Serializable slope record: two names and four integer tier values.
 */
using System;

[Serializable]
public class SlopeProps
{
	public string m_Name;

	public string m_LevelName;

	public int m_nBronze;

	public int m_nSilver;

	public int m_nGold;

	public int m_nSuper;
}
