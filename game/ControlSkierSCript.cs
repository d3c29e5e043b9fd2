/*
 * Runs one rider's race from the start line to the results. Each frame Update steps a state
 * machine, calls Move to turn device tilt into heading, speed and position, and calls Finish once
 * every gate reports passed. Gates, poles, ramps, boost pickups and the GUI drive everything else
 * through the public callbacks, and most of them ignore calls made outside the race. Finish
 * settles the adjusted time and medal and writes them to PlayerPrefs or to the world tour manager.
 * NewRun must run before each race so the per-race fields and the record and medal held before the
 * race are fresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rider controller (Skier, Surfer, Sleigher): states, tilt steering, speed, gates, times,
/// medals and records, gifts, crash and continue, pause, bonuses, ramps and boosts. The slope lies
/// in the x-y plane and downhill is -y.
/// </summary>
[Serializable]
public class ControlSkierSCript : MonoBehaviour
{
	public Texture2D[] SkinTextures;		// Indexed by PlayerManagerScript.GetCurrentPlayerSkin()
	public AudioClip TocSound;
	public AudioClip NewMedalSound;
	public AudioClip SuperStartBtnSound;
	public AudioClip PerfectPlusBtnSound;
	public AudioClip ShussBtnSound;
	public AudioClip PoleSound;
	public AudioClip PerfectSound;

	[NonSerialized] public static int NbRayTrace;		// Ray tests made by gates, poles and perfect zones

	/// <summary>
	/// Static, so these switches outlive NewRun, which clears the per-race m_bSuperStart and
	/// m_bPerfectPlus every race.
	/// </summary>
	[NonSerialized] private static bool bSuperStartBtnOn;	// The bonus switches last the session
	[NonSerialized] private static bool bPerfectPlusBtnOn;
	/// <summary>
	/// Each entry is a PlayerPrefs key prefix that ShowBonusInfo reads as name + "Unlocked" and
	/// name + "DlgShown". Its index also picks the title, the text and the eInfoDlg value, so the
	/// three arrays must keep the same length and order.
	/// </summary>
	[NonSerialized] private static string[] BONUS = new string[] {"SuperStart", "Shuss", "PerfectPlus"};	// eInfoDlg order
	[NonSerialized] private static string[] BONUS_TITLES = new string[] {"SUPER START", "TURBO", "SUPER PERFECT"};
	[NonSerialized] private static string[] BONUS_TEXTS = new string[] {
		"Switch SUPER START on under START: your champion bursts off the start line.",
		"Push the TURBO button during the race: full speed for 8 seconds, once a race.",
		"Switch SUPER PERFECT on under START: each perfect gate saves twice the time."};
	private const float MISS_PENALTY = 2.0f;		// Seconds added for a missed gate
	/// <summary>
	/// Four perfect gates save 4 × 0.5 = 2 s, or 4 s with Super Perfect on.
	/// </summary>
	private const float PERFECT_BONUS = 0.5f;		// Seconds saved a perfect pass (twice with Super Perfect)
	private const float SHUSS_TIME = 8.0f;			// As the menu's TURBO popup tells the player
	/// <summary>
	/// At a speed of 87 the rider covers 87 × 0.25 = 21.75 slope units a second.
	/// </summary>
	private const float SPEED_SCALE = 0.25f;		// Slope units a second per unit of speed
	private const float RACE_ZOOM = 5.0f;			// The camera's race framing (the countdown's last one)
	private const float RACE_SHIFT = -15.2f;

	// Tuning (GUIInGameScript's slider defaults; the skills replace the normal ones at Start)
	private float AngleMaxIDevice = 35;
	/// <summary>
	/// Degrees either side of straight down; both the tilt mapping and the speed table lookup scale
	/// by it. With AngleMaxIDevice at 35, rolling the device 35 degrees or more gives the full 80.
	/// </summary>
	private float AngleMaxSkier = 80;
	private float Acceleration = 15;
	private float Deceleration = 60;
	/// <summary>
	/// Seconds to sweep from one full angle to the other. Move picks between Min at rest and Max at
	/// the table's first entry, so turning slows as speed rises.
	/// </summary>
	private float FullTurnTimeMin = 0.8f;
	private float FullTurnTimeMax = 1.8f;
	/// <summary>
	/// Five samples at 0, 25, 50, 75 and 100 percent of AngleMaxSkier, and Move interpolates
	/// between neighbours. Start overwrites the whole table with the rider's skill values.
	/// </summary>
	private float[] SpeedTable = new float[] {87, 57, 32, 21, 15};		// From straight to full angle
	/// <summary>
	/// These shuss values replace the normal acceleration, turn times and table while m_bShussing
	/// is set.
	/// </summary>
	private float ShussAcceleration = 20;
	private float ShussFullTurnTimeMin = 0.5f;
	private float ShussFullTurnTimeMax = 1.1f;
	private float[] ShussSpeedTable = new float[] {105, 80, 40, 30, 20};
	private float JumpScale = 0.7f;
	private float JumpShadowScale = 1;
	/// <summary>
	/// Used while jumping, ahead of both the shuss and the normal turn times.
	/// </summary>
	private float JumpFullTurnTimeMin = 0.5f;
	private float JumpFullTurnTimeMax = 1;

	/// <summary>
	/// Only the selected rider's Start sets these; on every other rider they stay null.
	/// </summary>
	private GUIInGameScript GUIScr;
	private FollowSkierScript CamScr;
	private PerfectSpriteScript PerfectScr;
	private Animation Anim;
	/// <summary>
	/// Collected once in Start, so gates created later are never counted.
	/// </summary>
	private GateScript[] Gates;
	private CoinPackScript[] CoinPacks;
	private List<GameObject> Pickups;		// Boosts and super boosts with their shades: a burst switches them off
	private Vector3 StartPos;
	/// <summary>
	/// Both ends of the rider's last move, read through GetSkierRay and GetRayMagnitude.
	/// </summary>
	private Vector3 RayFrom;
	private Vector3 RayTo;

	// Race
	private eSkierState State = eSkierState.eIdle;
	private bool m_bStarted;				// START pressed, until the next Reset
	private bool m_bFinished;
	/// <summary>
	/// Counts in eStart as well as while playing, so the start animation's time is part of the race
	/// time.
	/// </summary>
	private float m_fClock;
	private float m_fPenalty;
	private int m_nPerfect;
	/// <summary>
	/// Heading in degrees: 0 runs straight down (-y) and positive values drift toward +x.
	/// </summary>
	private float m_fAngle;
	private float m_fSmoothedAngle;
	private float m_fSpeed;
	/// <summary>
	/// Seconds left in eMiss; the clock keeps running meanwhile because eMiss counts as playing.
	/// </summary>
	private float m_fMissTime;
	private bool m_bSuperStart;
	private bool m_bPerfectPlus;
	/// <summary>
	/// m_fBoost is the target multiplier, m_fBoostTime the seconds it holds and m_fBoostRamp the
	/// seconds needed to reach it. m_fBoostNow is the factor Move applies as it eases to the target
	/// and back to 1.
	/// </summary>
	private float m_fBoost = 1;
	private float m_fBoostNow = 1;
	private float m_fBoostTime;
	private float m_fBoostRamp = 1;
	private bool m_bShussing;
	private bool m_bShussDone;
	private float m_fShussTime;
	private bool m_bJumping;
	private float m_fJumpTime;
	/// <summary>
	/// Set by StartRamp and read by Jump. NewRun leaves it alone, so it keeps the last ramp's
	/// value.
	/// </summary>
	private float m_fRampJumpScale = 1;
	private float m_fCamRestoreTime;
	private bool m_bUsedContinue;
	private bool m_bPaused;
	private float m_fPausedSpeed;
	/// <summary>
	/// Set before a rewarded video so the application pause the video causes opens no pause dialog.
	/// </summary>
	private bool m_bJustWatchedVideo;

	// Results
	private float m_fPreviousBest;
	private int m_nHeldMedal;				// The medal held before this race
	/// <summary>
	/// Climbs from m_nHeldMedal one medal per eGiftAward.
	/// </summary>
	private int m_nGiftMedal;
	private eMedalMaterial m_eRaceMedal;

	/// <summary>
	/// Runs on every rider object. Only the one PlayerManagerScript reports as selected gets past
	/// the first check and gathers its scene objects and skills.
	/// </summary>
	public virtual void Start()
	{
		if (PlayerManagerScript.GetInstance().GetPlayer() != gameObject)
			return;		// Not the selected rider
		// GameObject.Find looks objects up by name. The scene needs objects named "Main Camera"
		// and "PerfectSprite" and the three coin particle systems, or the GetComponent calls that
		// follow throw.
		GameObject cam = GameObject.Find("Main Camera");
		GUIScr = cam.GetComponent<GUIInGameScript>();
		CamScr = cam.GetComponent<FollowSkierScript>();
		PerfectScr = GameObject.Find("PerfectSprite").GetComponent<PerfectSpriteScript>();
		Anim = GetComponent<Animation>();
		Gates = FindObjectsOfType<GateScript>();
		CoinPacks = FindObjectsOfType<CoinPackScript>();
		Pickups = new List<GameObject>();
		KeepPickups(FindObjectsOfType<AnimatedBoostSpriteScriptNEW>());
		KeepPickups(FindObjectsOfType<AnimatedSuperBoostScript>());
		StartPos = transform.position;

		// The rider's skills
		int player = PlayerManagerScript.GetInstance().GetCurrentPlayer();
		SkillsManagerScript skills = SkillsManagerScript.GetInstance();
		Acceleration = skills.GetAccelerationValue(player);
		Vector2 turn = skills.GetFullTurnValue(player);
		FullTurnTimeMin = turn.x;
		FullTurnTimeMax = turn.y;
		Vector2 shuss = skills.GetShussSpeedValue(player);
		Vector3 normal = skills.GetNormalSpeedValue(player);
		// Index 0 is the straight-line top speed, which Move also uses as the speed at which
		// turning is slowest.
		SpeedTable = new float[] {shuss.y, shuss.x, normal.z, normal.y, normal.x};

		int skin = PlayerManagerScript.GetInstance().GetCurrentPlayerSkin();
		if (GetComponent<Renderer>() != null && skin >= 0 && skin < SkinTextures.Length)
			GetComponent<Renderer>().material.mainTexture = SkinTextures[skin];

		CoinsManagerScript.GetInstance().Reset();
		CoinsManagerScript.GetInstance().SetCoinsParticleSystem(GameObject.Find("Coins1PS").GetComponent<ParticleSystem>(),
			GameObject.Find("Coins5PS").GetComponent<ParticleSystem>(), GameObject.Find("Coins10PS").GetComponent<ParticleSystem>());
		// GhostInit comes before NewRun, which calls GhostReset.
		GhostManagerScript.GetInstance().GhostInit();
		// This comes last because NewRun reads the saved best time and medal of the loaded level.
		NewRun();
	}

	/// <summary>
	/// Adds each boost and, when present, a sibling named "BoostShade" under the same parent. Each
	/// boost must have a parent or the Find call throws.
	/// </summary>
	private void KeepPickups(MonoBehaviour[] boosts)
	{
		foreach (MonoBehaviour boost in boosts)
		{
			Pickups.Add(boost.gameObject);
			Transform shade = boost.transform.parent.Find("BoostShade");
			if (shade != null)
				Pickups.Add(shade.gameObject);
		}
	}

	// The rider at the start line, every race value cleared
	private void NewRun()
	{
		// Zeroing the move ray keeps GetRayMagnitude at 0 until the rider moves again.
		transform.position = RayFrom = RayTo = StartPos;
		State = eSkierState.eIdle;
		// The boost ramp, shuss time, jump time, ramp jump scale and paused speed are not cleared
		// here; each is set again before it is used.
		m_bStarted = m_bFinished = m_bSuperStart = m_bPerfectPlus = m_bShussing = m_bShussDone = false;
		m_bJumping = m_bUsedContinue = m_bPaused = false;
		m_fClock = m_fPenalty = m_fAngle = m_fSpeed = m_fBoostTime = 0;
		m_fBoost = m_fBoostNow = 1;
		m_nPerfect = 0;
		PlayerManagerScript.GetInstance().SetInRamp(false);
		m_eRaceMedal = eMedalMaterial.eNone;
		m_fPreviousBest = GetBestRaceTime();
		// Both start at the medal already won on this slope, so gifts begin one above it and
		// BeatMedal needs a better result.
		m_nHeldMedal = m_nGiftMedal = (int)GetCurrentMedal();
		GhostManagerScript.GetInstance().GhostReset();
	}

	/// <summary>
	/// Restarts the race in place: NewRun runs, then every gate, coin pack and pickup is rearmed.
	/// With _bRestoreCamera the camera also returns to the race framing.
	/// </summary>
	public virtual void Reset(bool _bRestoreCamera)
	{
		NewRun();
		foreach (GateScript gate in Gates)
			gate.Reset();
		foreach (CoinPackScript pack in CoinPacks)
			pack.Init();
		foreach (GameObject pickup in Pickups)
			pickup.active = true;
		if (_bRestoreCamera)
		{
			CamScr.RestoreSmooth();
			CamScr.Zoom(RACE_ZOOM, RACE_SHIFT);
		}
	}

	public virtual void Update()
	{
		float dt = Time.deltaTime;
		// Runs before the pause check so the coin animation keeps turning during a pause.
		CoinsManagerScript.GetInstance().UpdateCurrentCoinFrame(dt);
		// Setting both ends first leaves the ray zero-length on any frame without movement, paused
		// frames included.
		RayFrom = RayTo = transform.position;
		if (m_bPaused)
			return;

		// ShowBonusInfo switches to eInfo when it opens a dialog, so it is not called again until
		// CloseInfoDialog returns to eIdle.
		if (State == eSkierState.eIdle && !m_bStarted)
			ShowBonusInfo();
		if (State == eSkierState.eMiss && (m_fMissTime -= dt) <= 0)
			State = eSkierState.ePlay;
		if (State == eSkierState.eStart || IsPlaying())
			m_fClock += dt;
		// Moving in eSuccess lets Move brake the rider to a stop after the finish.
		if (IsPlaying() || State == eSkierState.eSuccess)
			Move(dt);
		RayTo = transform.position;

		// Finish runs on the frame the last gate is passed. The rider then stays in eSuccess until
		// braking brings speed to 0, which picks eWin if a medal was earned and eFail otherwise.
		if (IsPlaying() && AllGatesPassed())
			Finish();
		else if (State == eSkierState.eSuccess && m_fSpeed <= 0)
		{
			// Stopped after the finish line: win with a medal, else fail
			SetState(m_eRaceMedal > eMedalMaterial.eNone ? eSkierState.eWin : eSkierState.eFail);
			PlayClip(State == eSkierState.eWin ? "win" : "fail");
		}
	}

	private void Move(float dt)
	{
		float target = 0;		// After the finish the rider straightens up
		if (State != eSkierState.eSuccess)
		{
			// Asin turns the sideways gravity reading into a roll angle in degrees; the clamp
			// keeps Asin defined when the sensor reads past ±1. A reading of 0.5 gives 30 degrees,
			// and 30 / 35 × 80 ≈ 68.6 degrees of steer.
			float device = Mathf.Asin(Mathf.Clamp(Input.acceleration.x, -1, 1)) * Mathf.Rad2Deg;
			target = Mathf.Clamp(device / AngleMaxIDevice, -1, 1) * AngleMaxSkier;
		}
		float[] table = m_bShussing ? ShussSpeedTable : SpeedTable;
		float turnMin = m_bJumping ? JumpFullTurnTimeMin : m_bShussing ? ShussFullTurnTimeMin : FullTurnTimeMin;
		float turnMax = m_bJumping ? JumpFullTurnTimeMax : m_bShussing ? ShussFullTurnTimeMax : FullTurnTimeMax;
		// Lerp clamps its fraction, so turnTime runs from turnMin at rest to turnMax at table[0]
		// or faster, and the 0.01 floor guards the division below. With the defaults at speed 43.5
		// this gives 0.8 + 0.5 × 1.0 = 1.3 s.
		float turnTime = Mathf.Max(Mathf.Lerp(turnMin, turnMax, m_fSpeed / table[0]), 0.01f);
		// The rate is one full sweep of 2 × AngleMaxSkier per turnTime: 160 / 1.3 ≈ 123 degrees a
		// second.
		m_fAngle = Mathf.MoveTowards(m_fAngle, target, 2 * AngleMaxSkier / turnTime * dt);

		// Top speed for the angle, from the table spread over 0..AngleMaxSkier
		float f = Mathf.Clamp01(Mathf.Abs(m_fAngle) / Mathf.Max(AngleMaxSkier, 1)) * 4;
		// At the full angle f is 4. Capping i at 3 keeps i + 1 inside the five entries and lerps
		// fully to table[4].
		int i = f >= 4 ? 3 : (int)f;
		m_fBoostTime -= dt;
		// The factor moves at |m_fBoost − 1| / ramp per second. Super Start's Boost(1.5, 2, 0.5)
		// climbs 1 per second and reaches 1.5 after 0.5 s. Once the 2 s run out it eases back to 1
		// over another 0.5 s.
		m_fBoostNow = Mathf.MoveTowards(m_fBoostNow, m_fBoostTime > 0 ? m_fBoost : 1, Mathf.Abs(m_fBoost - 1) / m_fBoostRamp * dt);
		float top = Mathf.Lerp(table[i], table[i + 1], f - i) * m_fBoostNow;
		float acc = m_bShussing ? ShussAcceleration : Acceleration;
		// During a boost, acceleration is raised so speed can reach the boosted top within the
		// ramp time.
		if (m_fBoostTime > 0)
			acc = Mathf.Max(acc, top / m_fBoostRamp);
		if (State == eSkierState.eSuccess)
			top = 0;
		// Below top, speed climbs by acc·dt; above it, speed falls by Deceleration·dt, never
		// overshooting. Dropping from 87 to 26.5 at the default Deceleration of 60 takes about a
		// second.
		m_fSpeed = m_fSpeed < top ? Mathf.Min(top, m_fSpeed + acc * dt) : Mathf.Max(top, m_fSpeed - Deceleration * dt);

		float a = m_fAngle * Mathf.Deg2Rad;
		transform.position = transform.position + new Vector3(Mathf.Sin(a), -Mathf.Cos(a), 0) * (m_fSpeed * SPEED_SCALE * dt);

		if (m_bShussing && (m_fShussTime -= dt) <= 0)
			m_bShussing = false;
		// Landing restores the camera smoothing that StartRamp saved and the race framing.
		if (m_bJumping && (m_fJumpTime -= dt) <= 0)
		{
			// Landing
			m_bJumping = false;
			PlayerManagerScript.GetInstance().SetInRamp(false);
			CamScr.Smooth = m_fCamRestoreTime;
			CamScr.Zoom(RACE_ZOOM, RACE_SHIFT);
		}
	}

	private bool AllGatesPassed()
	{
		foreach (GateScript gate in Gates)
			if (!gate.IsGatePassed())
				return false;
		// An empty gate array returns false, so a slope without gates never finishes.
		return Gates.Length > 0;
	}

	// The clock stops and the results are settled and saved
	private void Finish()
	{
		// eSuccess stops the clock, since Update only counts it in eStart or while playing.
		State = eSkierState.eSuccess;
		m_bFinished = true;
		m_bShussing = false;
		m_fBoostTime = 0;
		CamScr.Smooth = 2;
		CamScr.Zoom(2.2f, -11.7f);

		string level = Application.loadedLevelName;
		// Perfect bonuses are already subtracted here, so medals and records use the adjusted
		// time.
		float time = GetAdjustedRaceTime();
		m_eRaceMedal = eMedalMaterial.eNone;
		// Tries super (4) down to bronze (1) and keeps the first limit met. With bronze 40, silver
		// 35, gold 30 and super 25, a time of 32 fails 25 and 30 and passes 35, giving silver.
		for (int m = 4; m > 0 && m_eRaceMedal == eMedalMaterial.eNone; m--)
			if (time <= MedalTime(m))
				m_eRaceMedal = (eMedalMaterial)m;
		// Only a medal better than the one held is written, so a slower race never downgrades the
		// slope.
		if (BeatMedal())
			PlayerPrefs.SetInt(level + " Medal", (int)m_eRaceMedal);
		// World tour events send both the time and the medal to the tour manager, and replays send
		// only the time. Career slopes keep a local record and clear the slope's " New" flag.
		if (MainMenuScript.IsWorldTour())
		{
			WorldTourManagerScript.GetInstance().SetEventTime(time);
			WorldTourManagerScript.GetInstance().WonNewMedal(BeatMedal() ? (int)m_eRaceMedal : 0);
		}
		else if (MainMenuScript.IsWorldTourReplay())
			WorldTourManagerScript.GetInstance().WTR_SetEventTime(time);
		else
		{
			if (BeatHighScore())
				PlayerPrefs.SetFloat(level + " Time", time);
			PlayerPrefs.SetInt(level + " New", 0);
		}
		PlayerPrefs.Save();
	}

	// Limit of a medal (1 bronze .. 4 super): the live event's own, else the slope's
	private float MedalTime(int _medal)
	{
		// In the world tour, any medal number other than 1 to 3 returns the super limit.
		if (!MainMenuScript.IsWorldTour())
			return MainMenuScript.GetMedalTime(_medal, Application.loadedLevelName);
		WorldTourManagerScript wt = WorldTourManagerScript.GetInstance();
		return _medal == 1 ? wt.GetBronzeMedalTime() : _medal == 2 ? wt.GetSilverMedalTime() : _medal == 3 ? wt.GetGoldMedalTime() : wt.GetSuperMedalTime();
	}

	private float GoalAfter(int _medal)
	{
		// Returns 0 once the super medal (4) or higher is held.
		return _medal < 4 ? MedalTime(_medal + 1) : 0;
	}

	private void PlayClip(string _name)
	{
		if (Anim != null)
			Anim.Play(_name);
	}

	private void Play(AudioClip _clip)
	{
		if (GetComponent<AudioSource>() != null)
			GetComponent<AudioSource>().PlayOneShot(_clip);
	}

	// Explains, once, each unlocked bonus
	private void ShowBonusInfo()
	{
		// Opens only the first unlocked bonus whose "DlgShown" key reads 0 (a missing key reads 0)
		// and switches to eInfo. Nothing in this class sets that key.
		for (int i = 0; i < BONUS.Length; i++)
			if (PlayerPrefs.HasKey(BONUS[i] + "Unlocked") && PlayerPrefs.GetInt(BONUS[i] + "DlgShown") == 0)
			{
				State = eSkierState.eInfo;
				GUIScr.OpenInfoDialog(BONUS_TITLES[i], BONUS_TEXTS[i], i, (eInfoDlg)i);
				return;
			}
	}

	public virtual void CloseInfoDialog()
	{
		if (State == eSkierState.eInfo)
			State = eSkierState.eIdle;
	}

	public virtual eSkierState GetState() { return State; }

	public virtual void SetState(eSkierState _state)
	{
		// A request for eIdle while in eFall is redirected. The race restarts if the continue was
		// already used; otherwise the rider waits in eWait for the continue dialog's answer.
		if (_state == eSkierState.eIdle && State == eSkierState.eFall)
		{
			// The fall is over: the race's one continue is offered, a second crash restarts
			if (m_bUsedContinue)
				Reset(true);
			else
			{
				State = eSkierState.eWait;
				GUIScr.OpenContinueDialog();
			}
			return;
		}
		State = _state;
		// Each eGiftAward advances m_nGiftMedal one medal and shows that medal's gift; once it
		// passes the race medal, the finish dialog opens. Holding bronze and winning gold gives
		// silver, then gold, then 4 > 3, which ends in eFinish.
		if (_state == eSkierState.eGiftAward)
		{
			// The next medal above the one held before the race
			if (++m_nGiftMedal > (int)m_eRaceMedal)
			{
				SetState(eSkierState.eFinish);
				return;
			}
			if (MainMenuScript.IsWorldTour())
			{
				WorldTourManagerScript wt = WorldTourManagerScript.GetInstance();
				if (m_nGiftMedal == 1) wt.AwardBronzeMedalGift();
				else if (m_nGiftMedal == 2) wt.AwardSilverMedalGift();
				else if (m_nGiftMedal == 3) wt.AwardGoldMedalGift();
				else wt.AwardSuperMedalGift();
			}
			// While the dialog is up, the state ends as eGiftDlg rather than eGiftAward.
			State = eSkierState.eGiftDlg;
			GUIScr.OpenGiftDialog(m_nGiftMedal, (int)m_eRaceMedal);
		}
		else if (_state == eSkierState.eFinish)
		{
			GUIScr.OpenFinishDialog();
			MainMenuScript.bFinishedSlope = true;
		}
	}

	public virtual bool IsPlayerReady() { return State == eSkierState.eIdle && !m_bStarted; }
	public virtual bool IsPlaying() { return State == eSkierState.ePlay || State == eSkierState.eMiss; }

	/// <summary>
	/// Ignored unless the rider is idle and not yet started. m_bStarted then blocks a second start
	/// until NewRun.
	/// </summary>
	public virtual void RaceStart()
	{
		if (!IsPlayerReady())
			return;
		m_bStarted = true;
		State = eSkierState.eInStartGate;
	}

	public virtual void Go()
	{
		if (State != eSkierState.eInStartGate)
			return;
		State = eSkierState.eStart;
		// The screen stays awake for the race; RestoreScreenSleepSettings sets a timeout again.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (Anim != null)
		{
			// The animator froze start while idle; its Start gave its one-shot clips one speed
			Anim.Play("start");
			Anim["start"].time = 0;
			Anim["start"].speed = Anim["win"].speed;
		}
	}

	public virtual void SkierStart()
	{
		if (State != eSkierState.eStart)
			return;
		State = eSkierState.ePlay;
		// Super Start gives 1.5 times top speed for 2 s, reached in 0.5 s.
		if (m_bSuperStart)
			Boost(1.5f, 2, 0.5f);
	}

	// Ray of the last move (zero long after the rider is put somewhere)
	public virtual Ray GetSkierRay() { return new Ray(RayFrom, RayTo - RayFrom); }
	public virtual float GetRayMagnitude() { return (RayTo - RayFrom).magnitude; }
	public virtual float GetAngle() { return m_fAngle; }
	public virtual float GetAngleMaxSkier() { return AngleMaxSkier; }
	public virtual float GetSpeed() { return m_fSpeed; }
	public virtual Vector3 GetPosition() { return transform.position; }
	public virtual void SetSmoothedAngle(float _angle) { m_fSmoothedAngle = _angle; }

	public virtual void HitPole()
	{
		// Keeps 60 percent of the speed in any state: at 50 the rider drops to 30.
		m_fSpeed *= 0.6f;
		Play(PoleSound);
	}

	public virtual void JustPassedGatePerfectly()
	{
		if (!IsPlaying())
			return;
		m_nPerfect++;
		PerfectScr.ShowPerfect(IsPerfectPlusOn());
		Play(PerfectSound);
	}

	public virtual void MissedGate()
	{
		if (!IsPlaying())
			return;
		// The penalty enters GetRaceTime at once, and the ghost is given the same amount.
		m_fPenalty += MISS_PENALTY;
		GhostManagerScript.GetInstance().MissedGate(MISS_PENALTY);
		GUIScr.LaunchMissAnim();
		State = eSkierState.eMiss;
		// eMiss lasts one second, after which Update returns to ePlay.
		m_fMissTime = 1;
	}

	public virtual int GetNumberOfPerfectGates() { return m_nPerfect; }
	public virtual float GetPerfectBonusTime() { return m_bPerfectPlus ? 2 * PERFECT_BONUS : PERFECT_BONUS; }
	public virtual float GetRaceTime() { return m_fClock + m_fPenalty; }
	/// <summary>
	/// A clock of 50 s, one miss (+2) and four perfects at 0.5 s give 52 − 2 = 50 s.
	/// </summary>
	public virtual float GetAdjustedRaceTime() { return GetRaceTime() - m_nPerfect * GetPerfectBonusTime(); }
	public virtual eMedalMaterial GetRaceMedal() { return m_eRaceMedal; }
	/// <summary>
	/// PlayerPrefs returns 0 when no record is saved, and BeatHighScore treats 0 or less as no
	/// record.
	/// </summary>
	public virtual float GetBestRaceTime() { return PlayerPrefs.GetFloat(Application.loadedLevelName + " Time"); }
	public virtual float GetPreviousBestRaceTime() { return m_fPreviousBest; }
	/// <summary>
	/// False until Finish sets m_bFinished.
	/// </summary>
	public virtual bool BeatHighScore() { return m_bFinished && (m_fPreviousBest <= 0 || GetAdjustedRaceTime() < m_fPreviousBest); }
	public virtual eMedalMaterial GetCurrentMedal() { return (eMedalMaterial)PlayerPrefs.GetInt(Application.loadedLevelName + " Medal"); }
	public virtual bool BeatMedal() { return (int)m_eRaceMedal > m_nHeldMedal; }
	public virtual float GetNextGoalTime() { return GoalAfter(m_nHeldMedal); }
	public virtual int GetNextGoalIndex() { return m_nHeldMedal; }
	/// <summary>
	/// Uses the saved medal, which Finish may have just raised.
	/// </summary>
	public virtual float GetFinishNextGoalTime() { return GoalAfter((int)GetCurrentMedal()); }

	public virtual void Crashed()
	{
		// Crashes are ignored outside the race and in mid-air.
		if (!IsPlaying() || m_bJumping)
			return;
		m_fSpeed = 0;
		State = eSkierState.eFall;
		PlayClip("fall");
	}

	public virtual void OnContinue(bool _bContinue)
	{
		// Cleared before both branches so the next real pause opens its dialog.
		m_bJustWatchedVideo = false;		// The video's answer is in: pauses count again
		if (!_bContinue)
		{
			Reset(true);
			return;
		}
		// Stands where it fell until the GUI's count calls Continue
		m_bUsedContinue = true;
		// The rider stays where it fell, with the speed Crashed zeroed, until Continue moves it to
		// ePlay. Zeroing the ray keeps GetSkierRay empty meanwhile.
		State = eSkierState.eContinue;
		RayFrom = RayTo = transform.position;
	}

	public virtual void Continue()
	{
		if (State != eSkierState.eContinue)
			return;
		State = eSkierState.ePlay;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public virtual bool IsContinuing() { return State == eSkierState.eContinue; }
	public virtual bool UsedContinueJoker() { return m_bUsedContinue; }

	public virtual void OnApplicationPause(bool _bPause)
	{
		if (!_bPause)
			return;
		// The pause caused by a rewarded video is consumed here without a dialog.
		if (m_bJustWatchedVideo)
		{
			m_bJustWatchedVideo = false;		// The video took the screen: no dialog
			return;
		}
		// Only the start gate, the start and the race itself pause, and a second pause while
		// paused is ignored.
		if (m_bPaused || !(IsPlaying() || State == eSkierState.eInStartGate || State == eSkierState.eStart))
			return;
		m_bPaused = true;
		// Speed is set aside and zeroed. Resume puts it back and UnPause lets Update run again, so
		// both are needed to continue.
		m_fPausedSpeed = m_fSpeed;
		m_fSpeed = 0;
		GUIScr.OpenPauseDialog();
	}

	public virtual void UnPause() { m_bPaused = false; }

	public virtual void Resume()
	{
		m_fSpeed = m_fPausedSpeed;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public virtual void SetJustWatchedRewardedVideo() { m_bJustWatchedVideo = true; }
	public virtual void RestoreScreenSleepSettings(int _seconds) { Screen.sleepTimeout = _seconds; }

	// Bonuses
	public virtual bool SuperStartBtnOn() { return bSuperStartBtnOn; }
	public virtual void SetSuperStartBtnOn(bool _on) { bSuperStartBtnOn = _on; }
	public virtual bool PerfectPlusBtnOn() { return bPerfectPlusBtnOn; }
	public virtual void SetPerfectPlusBtnOn(bool _on) { bPerfectPlusBtnOn = _on; }
	public virtual void EnableSuperStart(bool _on) { m_bSuperStart = _on; }
	public virtual void EnablePerfectPlus(bool _on) { m_bPerfectPlus = _on; }
	public virtual bool IsPerfectPlusOn() { return m_bPerfectPlus; }
	public virtual int GetNbShusses() { return PlayerPrefs.GetInt("Shuss"); }
	public virtual bool IsShussing() { return m_bShussing; }
	public virtual bool IsShussDone() { return m_bShussDone; }

	public virtual void SetShussModeOn()
	{
		// The turbo needs a race in progress, no earlier use this race and at least one in stock.
		if (m_bShussDone || !IsPlaying() || GetNbShusses() <= 0)
			return;
		// The stock is decremented and saved before the turbo starts.
		PlayerPrefs.SetInt("Shuss", GetNbShusses() - 1);
		PlayerPrefs.Save();
		m_bShussing = m_bShussDone = true;
		m_fShussTime = SHUSS_TIME;
	}

	/// <summary>
	/// A new boost replaces any running one, and the 0.01 floor keeps Move's divisions by the ramp
	/// defined.
	/// </summary>
	public virtual void Boost(float _factor, float _time, float _timeToMax)
	{
		m_fBoost = _factor;
		m_fBoostTime = _time;
		m_fBoostRamp = Mathf.Max(_timeToMax, 0.01f);
	}

	public virtual void SuperBoost(float _factor, float _time, float _timeToMax) { Boost(_factor, _time, _timeToMax); }

	public virtual void StartRamp(float _angle, float _jumpscale, float _shadowscale, float _camerazoom, float _camerashift, float _cameratime, float _camerarestoretime)
	{
		// Only the jump scale and camera settings are kept here; the jump itself starts on Jump.
		m_fRampJumpScale = _jumpscale;
		m_fCamRestoreTime = _camerarestoretime;
		CamScr.Smooth = _cameratime;
		CamScr.Zoom(_camerazoom, _camerashift);
	}

	public virtual void Jump()
	{
		if (m_bJumping)
			return;
		m_bJumping = true;
		m_fJumpTime = m_fRampJumpScale * JumpScale;
	}

	public virtual bool IsJumping() { return m_bJumping; }

	// Sounds
	public virtual void PlayMenuToc() { Play(TocSound); }
	public virtual void PlayNewMedalSound() { Play(NewMedalSound); }
	public virtual void PlaySuperStartBtnSound() { Play(SuperStartBtnSound); }
	public virtual void PlayPerfectPlusBtnSound() { Play(PerfectPlusBtnSound); }
	public virtual void PlayShussBtnSound() { Play(ShussBtnSound); }

	// Tuning (the GUI's sliders)
	public virtual void SetAngleMaxIDevice(float _v) { AngleMaxIDevice = _v; }
	public virtual void SetAngleMaxSkier(float _v) { AngleMaxSkier = _v; }
	public virtual void SetAcceleration(float _v) { Acceleration = _v; }
	public virtual void SetDeceleration(float _v) { Deceleration = _v; }
	public virtual void SetFullTurnTimeMin(float _v) { FullTurnTimeMin = _v; }
	public virtual void SetFullTurnTimeMax(float _v) { FullTurnTimeMax = _v; }
	/// <summary>
	/// Valid indices are 0 to 4. After Start this writes into the table built from the skills.
	/// </summary>
	public virtual void SetSpeedTableValue(int _i, float _v) { SpeedTable[_i] = _v; }
	public virtual void SetShussAcceleration(float _v) { ShussAcceleration = _v; }
	public virtual void SetShussFullTurnTimeMin(float _v) { ShussFullTurnTimeMin = _v; }
	public virtual void SetShussFullTurnTimeMax(float _v) { ShussFullTurnTimeMax = _v; }
	public virtual void SetShussSpeedTableValue(int _i, float _v) { ShussSpeedTable[_i] = _v; }
	public virtual void SetJumpScale(float _v) { JumpScale = _v; }
	public virtual void SetJumpShadowScale(float _v) { JumpShadowScale = _v; }
	public virtual void SetJumpFullTurnTimeMin(float _v) { JumpFullTurnTimeMin = _v; }
	public virtual void SetJumpFullTurnTimeMax(float _v) { JumpFullTurnTimeMax = _v; }
}
