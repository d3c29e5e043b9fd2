/*
 * Holds, persists and converts per-player skill levels for acceleration, agility, normal speed and
 * shuss speed. A single instance, built on first use, loads each level from PlayerPrefs. The
 * Increase methods raise a level by one up to 5 and save it at once. The Get...Value methods turn
 * the current level into tuning numbers from fixed tables, and GetNextStepPrice maps a level to an
 * upgrade cost. Each key is the skill name followed by Postfix of the player number.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillsManagerScript
{
	[NonSerialized]
	private static SkillsManagerScript Instance;

	/// <summary>
	/// Each level array has three slots indexed by player number. Every lookup reads the array
	/// before any range check, so a player number outside 0..2 throws instead of reaching a switch
	/// default.
	/// </summary>
	private int[] AccelerationSkillLevel;

	private int[] AgilitySkillLevel;

	private int[] NormalSpeedSkillLevel;

	private int[] ShussSpeedSkillLevel;

	private SkillsManagerScript ()
	{
		AccelerationSkillLevel = new int[3];
		AgilitySkillLevel = new int[3];
		NormalSpeedSkillLevel = new int[3];
		ShussSpeedSkillLevel = new int[3];
		// PlayerPrefs.GetInt returns 0 for a key that was never written, so a fresh install starts
		// every skill at level 0.
		for (int i = 0; i < PlayerManagerScript.NB_PLAYERS; i++)
		{
			AccelerationSkillLevel[i] = PlayerPrefs.GetInt("Acceleration Skill" + Postfix(i));
			AgilitySkillLevel[i] = PlayerPrefs.GetInt("Agility Skill" + Postfix(i));
			NormalSpeedSkillLevel[i] = PlayerPrefs.GetInt("Normal Speed Skill" + Postfix(i));
			ShussSpeedSkillLevel[i] = PlayerPrefs.GetInt("Shuss Speed Skill" + Postfix(i));
		}
	}

	public static SkillsManagerScript GetInstance ()
	{
		// Built on the first call. Every later read and save goes through this one instance, so
		// its arrays stay in step with what it has written.
		if (Instance == null)
			Instance = new SkillsManagerScript();
		return Instance;
	}

	/// <summary>
	/// Player 0 keys get no suffix and other players append their number. For example, player 2
	/// reads "Agility Skill2" while player 0 reads "Agility Skill".
	/// </summary>
	private string Postfix (int _playerNo)
	{
		string postfix = string.Empty;
		if (_playerNo > 0)
			postfix = _playerNo.ToString();
		return postfix;
	}

	/// <summary>
	/// Zeroes both the cached levels and the stored keys for every player the loop covers. It calls
	/// SetInt without PlayerPrefs.Save, so the zeros reach disk only on a later save.
	/// </summary>
	public virtual void DebugReset ()
	{
		for (int i = 0; i < PlayerManagerScript.NB_PLAYERS; i++)
		{
			AccelerationSkillLevel[i] = 0;
			PlayerPrefs.SetInt("Acceleration Skill" + Postfix(i), 0);
			AgilitySkillLevel[i] = 0;
			PlayerPrefs.SetInt("Agility Skill" + Postfix(i), 0);
			NormalSpeedSkillLevel[i] = 0;
			PlayerPrefs.SetInt("Normal Speed Skill" + Postfix(i), 0);
			ShussSpeedSkillLevel[i] = 0;
			PlayerPrefs.SetInt("Shuss Speed Skill" + Postfix(i), 0);
		}
	}

	/// <summary>
	/// Returns the cost of the step after _skillLevel: level 0 costs 250, 1 costs 500, 2 costs
	/// 1500, 3 costs 5000 and 4 costs 10000. Any other level, including the maximum of 5 or a
	/// negative number, falls to the default and also returns 250, so callers must check the cap
	/// themselves.
	/// </summary>
	public virtual int GetNextStepPrice (int _skillLevel)
	{
		int result = 250;
		switch (_skillLevel)
		{
			case 1:
				result = 500;
				break;
			case 2:
				result = 1500;
				break;
			case 3:
				result = 5000;
				break;
			case 4:
				result = 10000;
				break;
			default:
				result = 250;
				break;
		}
		return result;
	}

	/// <summary>
	/// Acceleration is 15 plus the level, the same for players 0, 1 and 2. For example, level 3
	/// gives 18 and level 5 gives 20, and a stored level outside 0..5 returns 0.
	/// </summary>
	public virtual float GetAccelerationValue (int _playerNo)
	{
		float result;
		switch (AccelerationSkillLevel[_playerNo])
		{
			case 0:
				switch (_playerNo)
				{
					case 0:
						result = 15f;
						break;
					case 1:
						result = 15f;
						break;
					case 2:
						result = 15f;
						break;
					default:
						result = 0f;
						break;
				}
				break;
			case 1:
				switch (_playerNo)
				{
					case 0:
						result = 16f;
						break;
					case 1:
						result = 16f;
						break;
					case 2:
						result = 16f;
						break;
					default:
						result = 0f;
						break;
				}
				break;
			case 2:
				switch (_playerNo)
				{
					case 0:
						result = 17f;
						break;
					case 1:
						result = 17f;
						break;
					case 2:
						result = 17f;
						break;
					default:
						result = 0f;
						break;
				}
				break;
			case 3:
				switch (_playerNo)
				{
					case 0:
						result = 18f;
						break;
					case 1:
						result = 18f;
						break;
					case 2:
						result = 18f;
						break;
					default:
						result = 0f;
						break;
				}
				break;
			case 4:
				switch (_playerNo)
				{
					case 0:
						result = 19f;
						break;
					case 1:
						result = 19f;
						break;
					case 2:
						result = 19f;
						break;
					default:
						result = 0f;
						break;
				}
				break;
			case 5:
				switch (_playerNo)
				{
					case 0:
						result = 20f;
						break;
					case 1:
						result = 20f;
						break;
					case 2:
						result = 20f;
						break;
					default:
						result = 0f;
						break;
				}
				break;
			default:
				result = 0f;
				break;
		}
		return result;
	}

	/// <summary>
	/// Both components drop by 0.1 per level, the same for every player. Level 0 gives (0.8, 1.8),
	/// level 2 gives (0.6, 1.6) and level 5 gives (0.3, 1.3), while a level outside 0..5 returns
	/// the zero vector.
	/// </summary>
	public virtual Vector2 GetFullTurnValue (int _playerNo)
	{
		Vector2 result;
		switch (AgilitySkillLevel[_playerNo])
		{
			case 0:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(0.8f, 1.8f);
						break;
					case 1:
						result = new Vector2(0.8f, 1.8f);
						break;
					case 2:
						result = new Vector2(0.8f, 1.8f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 1:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(0.7f, 1.7f);
						break;
					case 1:
						result = new Vector2(0.7f, 1.7f);
						break;
					case 2:
						result = new Vector2(0.7f, 1.7f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 2:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(0.6f, 1.6f);
						break;
					case 1:
						result = new Vector2(0.6f, 1.6f);
						break;
					case 2:
						result = new Vector2(0.6f, 1.6f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 3:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(0.5f, 1.5f);
						break;
					case 1:
						result = new Vector2(0.5f, 1.5f);
						break;
					case 2:
						result = new Vector2(0.5f, 1.5f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 4:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(0.4f, 1.4f);
						break;
					case 1:
						result = new Vector2(0.4f, 1.4f);
						break;
					case 2:
						result = new Vector2(0.4f, 1.4f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 5:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(0.3f, 1.3f);
						break;
					case 1:
						result = new Vector2(0.3f, 1.3f);
						break;
					case 2:
						result = new Vector2(0.3f, 1.3f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			default:
				result = default(Vector2);
				break;
		}
		return result;
	}

	/// <summary>
	/// Gives three speed values per level. Players 0 and 2 share one table and player 1 has a
	/// faster one: level 0 gives (15, 21, 32) for player 0 but (17, 24.5, 35) for player 1. The
	/// steps are uneven, for example player 0's Y rises by 1 up to level 3 and then by 0.5. A level
	/// outside 0..5 gives the zero vector.
	/// </summary>
	public virtual Vector3 GetNormalSpeedValue (int _playerNo)
	{
		Vector3 result;
		switch (NormalSpeedSkillLevel[_playerNo])
		{
			case 0:
				switch (_playerNo)
				{
					case 0:
						result = new Vector3(15f, 21f, 32f);
						break;
					case 1:
						result = new Vector3(17f, 24.5f, 35f);
						break;
					case 2:
						result = new Vector3(15f, 21f, 32f);
						break;
					default:
						result = default(Vector3);
						break;
				}
				break;
			case 1:
				switch (_playerNo)
				{
					case 0:
						result = new Vector3(15.5f, 22f, 32.5f);
						break;
					case 1:
						result = new Vector3(17.5f, 25.5f, 36f);
						break;
					case 2:
						result = new Vector3(15.5f, 22f, 32.5f);
						break;
					default:
						result = default(Vector3);
						break;
				}
				break;
			case 2:
				switch (_playerNo)
				{
					case 0:
						result = new Vector3(16f, 23f, 33f);
						break;
					case 1:
						result = new Vector3(18f, 26.5f, 37f);
						break;
					case 2:
						result = new Vector3(16f, 23f, 33f);
						break;
					default:
						result = default(Vector3);
						break;
				}
				break;
			case 3:
				switch (_playerNo)
				{
					case 0:
						result = new Vector3(16.5f, 24f, 33.5f);
						break;
					case 1:
						result = new Vector3(18.5f, 27.5f, 38f);
						break;
					case 2:
						result = new Vector3(16.5f, 24f, 33.5f);
						break;
					default:
						result = default(Vector3);
						break;
				}
				break;
			case 4:
				switch (_playerNo)
				{
					case 0:
						result = new Vector3(17f, 24.5f, 34f);
						break;
					case 1:
						result = new Vector3(19.5f, 28.5f, 39f);
						break;
					case 2:
						result = new Vector3(17f, 24.5f, 34f);
						break;
					default:
						result = default(Vector3);
						break;
				}
				break;
			case 5:
				switch (_playerNo)
				{
					case 0:
						result = new Vector3(17.5f, 25f, 34.5f);
						break;
					case 1:
						result = new Vector3(20f, 29.5f, 40f);
						break;
					case 2:
						result = new Vector3(17.5f, 25f, 34.5f);
						break;
					default:
						result = default(Vector3);
						break;
				}
				break;
			default:
				result = default(Vector3);
				break;
		}
		return result;
	}

	/// <summary>
	/// X rises by 1 per level, starting at 57 for players 0 and 2 and at 60 for player 1. Y rises
	/// by 2 and then by 1 at different points: player 0 goes 87, 89, 91, 93, 94, 95 while player 2
	/// goes 93, 95, 97, 98, 99, 100. A level outside 0..5 gives the zero vector.
	/// </summary>
	public virtual Vector2 GetShussSpeedValue (int _playerNo)
	{
		Vector2 result;
		switch (ShussSpeedSkillLevel[_playerNo])
		{
			case 0:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(57f, 87f);
						break;
					case 1:
						result = new Vector2(60f, 87f);
						break;
					case 2:
						result = new Vector2(57f, 93f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 1:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(58f, 89f);
						break;
					case 1:
						result = new Vector2(61f, 89f);
						break;
					case 2:
						result = new Vector2(58f, 95f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 2:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(59f, 91f);
						break;
					case 1:
						result = new Vector2(62f, 91f);
						break;
					case 2:
						result = new Vector2(59f, 97f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 3:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(60f, 93f);
						break;
					case 1:
						result = new Vector2(63f, 93f);
						break;
					case 2:
						result = new Vector2(60f, 98f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 4:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(61f, 94f);
						break;
					case 1:
						result = new Vector2(64f, 94f);
						break;
					case 2:
						result = new Vector2(61f, 99f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			case 5:
				switch (_playerNo)
				{
					case 0:
						result = new Vector2(62f, 95f);
						break;
					case 1:
						result = new Vector2(65f, 95f);
						break;
					case 2:
						result = new Vector2(62f, 100f);
						break;
					default:
						result = default(Vector2);
						break;
				}
				break;
			default:
				result = default(Vector2);
				break;
		}
		return result;
	}

	/// <summary>
	/// Returns the raw stored level, which stays within 0..5 as long as only the Increase methods
	/// change it. Pair it with GetNextStepPrice to price the next step.
	/// </summary>
	public virtual int GetAccelerationSkillLevel (int _playerNo)
	{
		return AccelerationSkillLevel[_playerNo];
	}

	public virtual int GetAgilitySkillLevel (int _playerNo)
	{
		return AgilitySkillLevel[_playerNo];
	}

	public virtual int GetNormalSpeedSkillLevel (int _playerNo)
	{
		return NormalSpeedSkillLevel[_playerNo];
	}

	public virtual int GetShussSpeedSkillLevel (int _playerNo)
	{
		return ShussSpeedSkillLevel[_playerNo];
	}

	/// <summary>
	/// Raises the level by one only while it is below the cap of 5, writes the key and calls
	/// PlayerPrefs.Save so the new level is on disk at once. At the cap it returns false and writes
	/// nothing.
	/// </summary>
	public virtual bool IncreaseAccelerationSkillLevel (int _playerNo)
	{
		bool increased;
		if (AccelerationSkillLevel[_playerNo] < 5)
		{
			AccelerationSkillLevel[_playerNo] = AccelerationSkillLevel[_playerNo] + 1;
			PlayerPrefs.SetInt("Acceleration Skill" + Postfix(_playerNo), AccelerationSkillLevel[_playerNo]);
			PlayerPrefs.Save();
			increased = true;
		}
		else
			increased = false;
		return increased;
	}

	/// <summary>
	/// Same cap of 5 and immediate save as the acceleration version, applied to agility.
	/// </summary>
	public virtual bool IncreaseAgilitySkillLevel (int _playerNo)
	{
		bool increased;
		if (AgilitySkillLevel[_playerNo] < 5)
		{
			AgilitySkillLevel[_playerNo] = AgilitySkillLevel[_playerNo] + 1;
			PlayerPrefs.SetInt("Agility Skill" + Postfix(_playerNo), AgilitySkillLevel[_playerNo]);
			PlayerPrefs.Save();
			increased = true;
		}
		else
			increased = false;
		return increased;
	}

	/// <summary>
	/// Same cap of 5 and immediate save as the acceleration version, applied to normal speed.
	/// </summary>
	public virtual bool IncreaseNormalSpeedSkillLevel (int _playerNo)
	{
		bool increased;
		if (NormalSpeedSkillLevel[_playerNo] < 5)
		{
			NormalSpeedSkillLevel[_playerNo] = NormalSpeedSkillLevel[_playerNo] + 1;
			PlayerPrefs.SetInt("Normal Speed Skill" + Postfix(_playerNo), NormalSpeedSkillLevel[_playerNo]);
			PlayerPrefs.Save();
			increased = true;
		}
		else
			increased = false;
		return increased;
	}

	/// <summary>
	/// Same cap of 5 and immediate save as the acceleration version, applied to shuss speed.
	/// </summary>
	public virtual bool IncreaseShussSpeedSkillLevel (int _playerNo)
	{
		bool increased;
		if (ShussSpeedSkillLevel[_playerNo] < 5)
		{
			ShussSpeedSkillLevel[_playerNo] = ShussSpeedSkillLevel[_playerNo] + 1;
			PlayerPrefs.SetInt("Shuss Speed Skill" + Postfix(_playerNo), ShussSpeedSkillLevel[_playerNo]);
			PlayerPrefs.Save();
			increased = true;
		}
		else
			increased = false;
		return increased;
	}
}
