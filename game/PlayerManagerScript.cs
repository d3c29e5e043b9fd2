/// <summary>
/// Keeps purchase and skin state for three playable characters and chooses which character object
/// is active in a level. The lazily built singleton reads PlayerPrefs once in its constructor, into
/// one PlayerData per character. Purchase, skin and character methods then update both that array
/// and PlayerPrefs, saving straight away. Skins have two numberings, a skin number and a texture
/// ID, linked through SkinTexMap; PurchasedSkin and CurrentSkin use texture IDs. GetPlayer and
/// GetScript find the active character object on demand, and QuitLevel clears it so the next level
/// looks it up again.
/// </summary>
[System.Serializable]
public class PlayerData
{
	/// <summary>
	/// Indexed by texture ID; slot 0 starts owned.
	/// </summary>
	public bool[] PurchasedSkin;
	/// <summary>
	/// Maps skin number to texture ID. It is the identity map until InitSkinMap overwrites it.
	/// </summary>
	public int[] SkinTexMap;
	public int NbSkins;
	/// <summary>
	/// Holds a texture ID, not a skin number.
	/// </summary>
	public int CurrentSkin;
	public bool Purchased;
	
	public PlayerData() : 
		base()
	{
		PurchasedSkin = new bool[] {
			true,
			false,
			false,
			false,
			false,
			false,
			false,
			false,
			false,
			false,
			false};
		SkinTexMap = new int[] {
			0,
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			8,
			9,
			10};
		// The manager constructor replaces this with the per-character count from NB_SKINS.
		NbSkins = 1;
	}
}
[System.Serializable]
public class PlayerManagerScript
{
	/// <summary>
	/// PlayerDataArray is sized 3 in the constructor. NB_SKINS needs one entry per character, and
	/// no entry may exceed 11, the length of PlayerData's arrays.
	/// </summary>
	[System.NonSerialized]
	public static int NB_PLAYERS = 3;
	[System.NonSerialized]
	public static int[] NB_SKINS = new int[] { 11, 11, 11 };
	[System.NonSerialized]
	private static PlayerManagerScript Instance;
	private UnityEngine.GameObject Player;
	private ControlSkierSCript PlayerScr;
	private int CurrentPlayer;
	/// <summary>
	/// While bTryPlayer is set, CurrentTryPlayer overrides CurrentPlayer in InitPlayer and
	/// GetCurrentPlayer. GetCurrentSkin then reports skin 0, and QuitLevel clears the flag.
	/// </summary>
	private int CurrentTryPlayer;
	private bool bTryPlayer;
	private bool bInRamp;
	private PlayerData[] PlayerDataArray;
	
	private PlayerManagerScript() : 
		base()
	{
		PlayerDataArray = new PlayerData[3];
		// GetInt returns 0 when no character was ever saved, so the first character is the
		// default.
		CurrentPlayer = UnityEngine.PlayerPrefs.GetInt("Character");
		// Marks character 0 as bought on every start, so its Purchased flag below always ends up
		// true.
		UnityEngine.PlayerPrefs.SetInt("Buy Perso0", 1);
		UnityEngine.PlayerPrefs.Save();
		for (int i = 0; i < NB_PLAYERS; i++)
		{
			PlayerData data = new PlayerData();
			if (UnityEngine.PlayerPrefs.HasKey("Buy Perso" + i.ToString()))
			{
				data.Purchased = true;
			}
			
			data.NbSkins = NB_SKINS[i];
			// Starts at 1 because skin 0 is owned by default in PlayerData.
			for (int j = 1; j < data.NbSkins; j++)
			{
				// These keys carry texture IDs, the same form PurchasePlayerSkin writes.
				if (UnityEngine.PlayerPrefs.HasKey("Player" + i.ToString() + "Skin" + j.ToString()))
				{
					data.PurchasedSkin[j] = true;
				}
				
			}
			
			if (UnityEngine.PlayerPrefs.HasKey("Player" + i.ToString() + "CurrentSkin"))
			{
				data.CurrentSkin = UnityEngine.PlayerPrefs.GetInt("Player" + i.ToString() + "CurrentSkin");
			}
			
			PlayerDataArray[i] = data;
		}
		
	}
	
	public static  PlayerManagerScript GetInstance()
	{
		if (PlayerManagerScript.Instance == null)
		{
			PlayerManagerScript.Instance = new PlayerManagerScript();
		}
		return PlayerManagerScript.Instance;
	}
	
	public virtual  void InitPlayer()
	{
		int CurrentPlayerToTake = CurrentPlayer;
		if (bTryPlayer)
		{
			CurrentPlayerToTake = CurrentTryPlayer;
		}
		
		// A value outside 0..2 matches no case and leaves Player as it was.
		switch (CurrentPlayerToTake)
		{
			case 0:
			{
				// GameObject.Find only sees active objects. Each case therefore finds its own
				// object first, and the other two are found before they are deactivated.
				Player = UnityEngine.GameObject.Find("Skier");
				UnityEngine.GameObject.Find("Surfer").SetActiveRecursively(false);
				UnityEngine.GameObject.Find("Sleigher").SetActiveRecursively(false);
				PlayerScr = (ControlSkierSCript)Player.GetComponent(typeof(ControlSkierSCript));
				UnityEngine.Debug.Log("SKIER -- PlayerScr null: " + (PlayerScr == null));
				break;
			}
			case 1:
			{
				Player = UnityEngine.GameObject.Find("Surfer");
				UnityEngine.GameObject.Find("Skier").SetActiveRecursively(false);
				UnityEngine.GameObject.Find("Sleigher").SetActiveRecursively(false);
				PlayerScr = (ControlSkierSCript)Player.GetComponent(typeof(ControlSkierSCript));
				break;
			}
			case 2:
			{
				Player = UnityEngine.GameObject.Find("Sleigher");
				UnityEngine.GameObject.Find("Skier").SetActiveRecursively(false);
				UnityEngine.GameObject.Find("Surfer").SetActiveRecursively(false);
				PlayerScr = (ControlSkierSCript)Player.GetComponent(typeof(ControlSkierSCript));
				break;
			}
		}
		bInRamp = false;
	}
	
	/// <summary>
	/// The input maps are 1-based; subtracting 1 gives 0-based texture IDs. For example,
	/// _SkierMap[1] = 3 makes skin number 1 use texture 2. Each array needs at least NB_SKINS
	/// entries for its character.
	/// </summary>
	public virtual  void InitSkinMap(int[] _SkierMap, int[] _SurferMap, int[] _SleigherMap)
	{
		for (int i = 0; i < NB_SKINS[0]; i++)
		{
			PlayerDataArray[0].SkinTexMap[i] = _SkierMap[i] - 1;
		}
		for (int i = 0; i < NB_SKINS[1]; i++)
		{
			PlayerDataArray[1].SkinTexMap[i] = _SurferMap[i] - 1;
		}
		for (int i = 0; i < NB_SKINS[2]; i++)
		{
			PlayerDataArray[2].SkinTexMap[i] = _SleigherMap[i] - 1;
		}
	}
	
	/// <summary>
	/// Clearing Player makes the next GetPlayer or GetScript run InitPlayer against the current
	/// scene. It also ends any trial.
	/// </summary>
	public virtual  void QuitLevel()
	{
		this.Player = null;
		this.PlayerScr = null;
		this.bTryPlayer = false;
	}
	
	/// <summary>
	/// Character 0 keeps its purchase because the first loop starts at 1, and skin 0 stays owned.
	/// Every current skin returns to texture 0 and the saved character key is deleted, while
	/// CurrentPlayer in memory is kept. No PlayerPrefs.Save is called here.
	/// </summary>
	public virtual  void DebugReset()
	{
		for (int i = 1; i < NB_PLAYERS; i++)
		{
			UnityEngine.PlayerPrefs.DeleteKey("Buy Perso" + i.ToString());
			PlayerDataArray[i].Purchased = false;
		}
		for (int i = 0; i < NB_PLAYERS; i++)
		{
			for (int j = 1; j < PlayerDataArray[i].NbSkins; j++)
			{
				UnityEngine.PlayerPrefs.DeleteKey("Player" + i.ToString() + "Skin" + j.ToString());
				PlayerDataArray[i].PurchasedSkin[j] = false;
			}
			PlayerDataArray[i].CurrentSkin = 0;
			UnityEngine.PlayerPrefs.DeleteKey("Player" + i.ToString() + "CurrentSkin");
		}
		UnityEngine.PlayerPrefs.DeleteKey("Character");
	}
	
	public virtual  UnityEngine.GameObject GetPlayer()
	{
		if (this.Player == null)
		{
			InitPlayer();
		}
		return this.Player;
	}
	
	/// <summary>
	/// Checks Player rather than PlayerScr, so a found object without ControlSkierSCript keeps
	/// returning null without another lookup.
	/// </summary>
	public virtual  ControlSkierSCript GetScript()
	{
		if (this.Player == null)
		{
			InitPlayer();
		}
		return this.PlayerScr;
	}
	
	public virtual  bool IsInRamp()
	{
		return this.bInRamp;
	}
	
	public virtual  void SetInRamp(bool _bIn)
	{
		this.bInRamp = _bIn;
	}
	
	/// <summary>
	/// Wraps around for in-range input: with 3 characters, 2 goes to 0, and PreviousPlayer sends 0
	/// to 2.
	/// </summary>
	public virtual  int NextPlayer(int _currentPlayer)
	{
		int NewPlayer = _currentPlayer + 1;
		if (NewPlayer == NB_PLAYERS)
		{
			NewPlayer = 0;
		}
		return NewPlayer;
	}
	
	public virtual  int PreviousPlayer(int _currentPlayer)
	{
		int NewPlayer = _currentPlayer - 1;
		if (NewPlayer < 0)
		{
			NewPlayer = NB_PLAYERS - 1;
		}
		return NewPlayer;
	}
	
	public virtual  int GetCurrentPlayer()
	{
		int CurrentPlayerToTake = CurrentPlayer;
		if (bTryPlayer)
		{
			CurrentPlayerToTake = CurrentTryPlayer;
		}
		return CurrentPlayerToTake;
	}
	
	/// <summary>
	/// The argument is unboxed, so it must be a boxed int; anything else throws
	/// InvalidCastException.
	/// </summary>
	public virtual  void SetCurrentPlayer(object _currentPlayer)
	{
		CurrentPlayer = (int)_currentPlayer;
		UnityEngine.PlayerPrefs.SetInt("Character", CurrentPlayer);
		UnityEngine.PlayerPrefs.Save();
	}
	
	public virtual  void Save()
	{
		UnityEngine.PlayerPrefs.SetInt("Character", CurrentPlayer);
		UnityEngine.PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Prices go by character index; any index outside 0..2 costs 0.
	/// </summary>
	public virtual  int GetPlayerPrice(int _nPlayer)
	{
		int Price = 0;
		switch (_nPlayer)
		{
			case 0:
			{
				Price = 0;
				break;
			}
			case 1:
			{
				Price = 2000;
				break;
			}
			case 2:
			{
				Price = 4000;
				break;
			}
		}
		return Price;
	}
	
	/// <summary>
	/// Also selects skin number 0, storing its texture ID as the current skin.
	/// </summary>
	public virtual  void PurchasePlayer(int _nPlayer)
	{
		this.PlayerDataArray[_nPlayer].Purchased = true;
		UnityEngine.PlayerPrefs.SetInt("Buy Perso" + _nPlayer.ToString(), 1);
		UnityEngine.PlayerPrefs.Save();
		this.SelectSkin(_nPlayer, 0);
	}
	
	public virtual  void TryPlayer(int _nPlayer)
	{
		this.bTryPlayer = true;
		this.CurrentTryPlayer = _nPlayer;
	}
	
	public virtual  bool IsPlayerPurchased(int _nPlayer)
	{
		return this.PlayerDataArray[_nPlayer].Purchased;
	}
	
	public virtual  void PurchasePlayerSkin(int _nPlayer, int _nSkin)
	{
		// Converts the skin number to a texture ID first, so the flag and key match what the
		// constructor reads back.
		int SkinNoTex = SkinNoToSkinTexID(_nPlayer, _nSkin);
		this.PlayerDataArray[_nPlayer].PurchasedSkin[SkinNoTex] = true;
		UnityEngine.PlayerPrefs.SetInt("Player" + _nPlayer.ToString() + "Skin" + SkinNoTex.ToString(), 1);
		UnityEngine.PlayerPrefs.Save();
	}
	
	public virtual  bool IsSkinPurchased(int _nPlayer, int _nSkin)
	{
		int SkinNoTex = SkinNoToSkinTexID(_nPlayer, _nSkin);
		return this.PlayerDataArray[_nPlayer].PurchasedSkin[SkinNoTex];
	}
	
	public virtual  void SelectSkin(int _nPlayer, int _nSkin)
	{
		int texID = SkinNoToSkinTexID(_nPlayer, _nSkin);
		this.PlayerDataArray[_nPlayer].CurrentSkin = texID;
		UnityEngine.PlayerPrefs.SetInt("Player" + _nPlayer.ToString() + "CurrentSkin", texID);
		UnityEngine.PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Returns a skin number: 0 during a trial, -1 for a character not yet bought, otherwise the
	/// stored texture ID mapped back through TexIDToSkinNo.
	/// </summary>
	public virtual  int GetCurrentSkin(int _nPlayer)
	{
		if (bTryPlayer)
		{
			return 0;
		}
		else
		{
			if (!IsPlayerPurchased(_nPlayer))
			{
				return -1;
			}
			else
			{
				int skinNo = TexIDToSkinNo(_nPlayer, PlayerDataArray[_nPlayer].CurrentSkin);
				return skinNo;
			}
		}
	}
	
	/// <summary>
	/// Prices go by skin number: 1 and 2 cost 250, 3 to 7 cost 500, 8 to 10 cost 1000, and 0 or any
	/// other value costs 0.
	/// </summary>
	public virtual  int GetSkinPrice(int _nSkin)
	{
		int Price = 0;
		switch (_nSkin)
		{
			case 1:
			case 2:
			{
				Price = 250;
				break;
			}
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			{
				Price = 500;
				break;
			}
			case 8:
			case 9:
			case 10:
			{
				Price = 1000;
				break;
			}
		}
		return Price;
	}
	
	public virtual  int GetNbSkins(int _nPlayer)
	{
		return this.PlayerDataArray[_nPlayer].NbSkins;
	}
	
	/// <summary>
	/// Returns a texture ID, not a skin number. It reads CurrentPlayer even while a trial is
	/// active.
	/// </summary>
	public virtual  int GetCurrentPlayerSkin()
	{
		return this.PlayerDataArray[CurrentPlayer].CurrentSkin;
	}
	
	public virtual  int SkinNoToSkinTexID(int _nPlayer, int _nSkin)
	{
		return this.PlayerDataArray[_nPlayer].SkinTexMap[_nSkin];
	}
	
	/// <summary>
	/// Linear search for the first skin number whose mapping equals the texture ID; returns 0 when
	/// none matches. For example, if skin 4 maps to texture 7, texture 7 gives 4.
	/// </summary>
	public virtual  int TexIDToSkinNo(int _nPlayer, int _nSkinTex)
	{
		int ret = 0;
		for (int i = 0; i < NB_SKINS[_nPlayer]; i++)
		{
			if (PlayerDataArray[_nPlayer].SkinTexMap[i] == _nSkinTex)
			{
				ret = i;
				break;
			}
			
		}
		return ret;
	}
}
