using System;

/// <summary>
/// The game's shared enums, with their values as the scripts reference them.
/// </summary>
public enum eSkierState
{
	eWait,
	eIdle,
	eInStartGate,
	eInfo,
	eStart,
	ePlay,
	eSuccess,
	eMiss,
	eMissFail,
	eWin,
	eFail,
	eFall,
	eSuccessFall,
	eContinue,
	eGiftAward,
	eGiftDlg,
	eFinish
}

public enum eGift
{
	eCoins150,
	eCoins300,
	eCoins500,
	eCoins1000,
	eSuperStart5,
	eSuperStart15,
	eSuperPerfect10,
	eSuperPerfect15,
	eShuss10,
	eShuss15,
	eSkierSkin,
	eSurferSkin,
	eSleigherSkin
}

public enum eGUIRoom
{
	eNone,
	eMain,
	eCareerMenu,
	eCareer,
	eWorldTour,
	eWorldTourReplay,
	eRewards,
	eSkills,
	eMoney,
	eSlope,
	eFriends,
	eOptions,
	eCredits
}

public enum eGUIState
{
	eGUIPlay,
	eGUIPause,
	eGUIFinish,
	eGUIGift,
	eGUIInfo,
	eGUIBuy,
	eGUIContinue
}

public enum eDialogState
{
	eInactive,
	eOpening,
	eActive,
	eClosing
}

public enum eInfoDlg
{
	eSuperStartDlg,
	eShussDlg,
	ePerfectPlusDlg
}

/// <summary>
/// The GUI casts a medal to int: eNone is 0 and eSuper is 4.
/// </summary>
public enum eMedalMaterial
{
	eNone = 0,
	eBronze = 1,
	eSilver = 2,
	eGold = 3,
	eSuper = 4
}

public enum eGCState
{
	eIdle
}
