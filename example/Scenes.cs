using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Headless;
using UnityEngine;

/// <summary>
/// The scenes, built in code as the editor's scene files would hold them: the objects, their scripts and
/// Inspector values. Missing art is a blank placeholder named after its field.
/// </summary>
public static class Scenes
{
	/// <summary>Slope names in the order MainMenuScript.GetMedalTime lists them: three worlds of seven.</summary>
	public static readonly string[] Slopes = { "Station", "DoubleGate", "Holiday", "Special", "Forest", "RockyHill", "DeadWood",
		"StopGo", "Autumn", "FirstRun", "IceBite", "Canyon", "Ghost", "SnowPaddy",
		"WhiteFlake", "HardCurve", "SuperG", "MouseHole", "Corridor", "DoubleLines", "DeadAhead" };
	static readonly string[] Events = { "NORTH CUP", "SNOW DAYS", "ICE RACE", "PEAK CUP", "WHITE RUN", "STORM CUP", "SECRET RUN" };
	/// <summary>Gates of a race scene, GateSpacing apart down the slope (-y); the last one is the finish.</summary>
	public const int Gates = 10;
	public const float GateSpacing = 60f;

	// Entries of the art arrays, from the highest index the scripts read (11 for the rest: skins 0..10,
	// popups 0..10, loading and sprite loops).
	static readonly Dictionary<string, int> Sizes = new Dictionary<string, int> {
		{ "MedalAnimTextures", 24 }, { "MedalsTextures", 5 }, { "GoalsTextureArray", 5 }, { "CountDownTextures", 4 },
		{ "RewardsTextures", 4 }, { "FlagAnimTexture", 5 }, { "SkinIcons", 3 }, { "PlayerPosters", 2 }, { "WTEventsFlags", 7 },
		{ "SkierSprites", 9 }, { "ShussSprites", 9 }, { "PerfectSpritesArray", 5 }, { "PerfectPlusSpritesArray", 5 } };

	public static void Register() => Engine.SceneBuilder = Build;

	public static void Build(string name)
	{
		switch (name)
		{
		case "Init": Make("Init", null, Vector3.zero, typeof(InitScript)); break;
		case "BackToMain": Make("BackToMain", null, Vector3.zero, typeof(BackToMainScript)); break;
		case "GameNew": Menu(); break;
		default: Race(name); break;
		}
	}

	/// <summary>A new object under parent at local position p, with these components, their art filled.</summary>
	public static GameObject Make(string name, GameObject parent, Vector3 p, params Type[] parts)
	{
		var o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.localPosition = p;
		foreach (var t in parts)
			Fill(o.AddComponent(t));
		return o;
	}

	/// <summary>Blank placeholders for the null art fields of a script; GUI styles take their field's name.</summary>
	public static void Fill(object c)
	{
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(c);
			int n = Sizes.TryGetValue(f.Name, out var s) ? s : 11;
			if (f.FieldType == typeof(Texture2D) && v == null)
				f.SetValue(c, new Texture2D(1, 1) { name = f.Name });
			else if (f.FieldType == typeof(AudioClip) && v == null)
				f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(Texture2D[]) && (v == null || ((Array)v).Length == 0))
				f.SetValue(c, Enumerable.Range(0, n).Select(i => new Texture2D(1, 1) { name = f.Name + "[" + i + "]" }).ToArray());
			else if (f.FieldType == typeof(AudioClip[]) && (v == null || ((Array)v).Length == 0))
				f.SetValue(c, Enumerable.Range(0, n).Select(i => new AudioClip { name = f.Name + "[" + i + "]" }).ToArray());
			else if (v is GUIStyle g && string.IsNullOrEmpty(g.name))
				g.name = f.Name;
		}
	}

	static GameObject MainCamera(params Type[] scripts)
	{
		var cam = Make("Main Camera", null, new Vector3(0, 0, -20), new[] { typeof(Camera), typeof(AudioSource) }.Concat(scripts).ToArray());
		cam.tag = "MainCamera";
		return cam;
	}

	static void Menu()
	{
		var players = new[] { "Skier", "Surfer", "Sleigher" }.Select(n => Make("Menu " + n, null, Vector3.zero, typeof(Renderer), typeof(Animation))).ToArray();
		var m = MainCamera(typeof(MainMenuScript)).GetComponent<MainMenuScript>();
		m.Players = players;
		// Each world's first slope asks nothing more than the world before it holds; later slopes ask more.
		m.SlopesPropArray = Slopes.Select((s, i) => new SlopeProps { m_LevelName = s, m_Name = Title(s),
			m_nBronze = i, m_nSilver = Math.Max(0, i - 7), m_nGold = Math.Max(0, i - 14) }).ToArray();
		var today = DateTime.Today;
		var gifts = new[] { eGift.eSkierSkin, eGift.eSurferSkin, eGift.eSleigherSkin };
		m.WTSlopesPropArray = Enumerable.Range(1, 7).Select(i => {
			var end = today.AddDays(30 * (i - 2));
			return new WTSlopeProps { m_LevelName = "Event" + i, m_Name = Events[i - 1], TimeMin = 20, TimeMax = 90, MaxPoints = 1000,
				PointsMultiplier = i, EndDay = end.Day, EndMonth = end.Month, EndYear = end.Year, BronzeGift = eGift.eCoins150,
				SilverGift = i % 2 == 0 ? eGift.eCoins300 : eGift.eSuperStart5, GoldGift = eGift.eSuperPerfect10,
				SuperGift = gifts[i % 3], SkinGiftNo = 3 + i };
		}).ToArray();
		// The live event is the third.
		var e = m.WTSlopesPropArray[2];
		m.EventNumber = 3;
		m.EventEndDay = e.EndDay; m.EventEndMonth = e.EndMonth; m.EventEndYear = e.EndYear;
		m.EventTimeMin = e.TimeMin; m.EventTimeMax = e.TimeMax; m.EventMaxPoints = e.MaxPoints; m.EventPointsMultiplier = e.PointsMultiplier;
		m.EventBronzeMedalGift = e.BronzeGift; m.EventSilverMedalGift = e.SilverGift; m.EventGoldMedalGift = e.GoldGift;
		m.EventSuperMedalGift = e.SuperGift; m.EventSkinGiftNo = e.SkinGiftNo;
		m.EventBronzeMedalTime = MainMenuScript.GetMedalTime(1, "Event3"); m.EventSilverMedalTime = MainMenuScript.GetMedalTime(2, "Event3");
		m.EventGoldMedalTime = MainMenuScript.GetMedalTime(3, "Event3"); m.EventSuperMedalTime = MainMenuScript.GetMedalTime(4, "Event3");
		m.SkierSkinMap = Enumerable.Range(1, 11).ToArray();
		m.SurferSkinMap = Enumerable.Range(1, 11).ToArray();
		m.SleigherSkinMap = Enumerable.Range(1, 11).ToArray();
	}

	static string Title(string level) => string.Concat(level.Select((ch, i) => i > 0 && char.IsUpper(ch) ? " " + ch : ch.ToString())).ToUpperInvariant();

	static BoxCollider Box(GameObject o, float x, float y, float z)
	{
		var b = o.GetComponent<BoxCollider>() ?? o.AddComponent<BoxCollider>();
		b.size = new Vector3(x, y, z);
		return b;
	}

	static Vector2[] Offsets(int n) => Enumerable.Range(0, n).Select(i => new Vector2(i % 4 * 0.25f, i / 4 * 0.5f)).ToArray();

	/// <summary>
	/// A slope or event: the riders at the start (0, 0), the gates down -y. The line x = 0 passes inside every
	/// gate, through the perfect zone of the first gate's right pole, over a coin pack, a boost, a super boost,
	/// a start ramp and its jump ramp; an obstacle and a side ramp stand off it.
	/// </summary>
	public static void Race(string level, Type animator = null)
	{
		// Riders first: the gates' Awake asks PlayerManagerScript for the rider.
		foreach (var n in new[] { "Skier", "Surfer", "Sleigher" })
			Box(Make(n, null, Vector3.zero, typeof(ControlSkierSCript), animator ?? typeof(AnimSkier3DScript), typeof(Animation), typeof(AudioSource), typeof(BoxCollider), typeof(Renderer)), 1, 1, 1);
		var gui = MainCamera(typeof(FollowSkierScript), typeof(GUIInGameScript)).GetComponent<GUIInGameScript>();
		float bronze = MainMenuScript.GetMedalTime(1, level), super = MainMenuScript.GetMedalTime(4, level);
		gui.MinTime = super > 0 ? super : 25; gui.MaxTime = (bronze > 0 ? bronze : 35) + 10;
		gui.CoinsMin = 10; gui.CoinsMax = 50;
		foreach (var n in new[] { "SmokeLeft", "SmokeRight", "Coins1PS", "Coins5PS", "Coins10PS" })
			Make(n, null, Vector3.zero, typeof(ParticleSystem));
		Make("PerfectSprite", null, Vector3.zero, typeof(Renderer), typeof(PerfectSpriteScript));
		foreach (var n in new[] { "GhostSkier", "GhostSurfer", "GhostSleigher" })
			Make("male_player_ghost", Make(n, null, Vector3.zero, typeof(GhostScript), typeof(Animation)), Vector3.zero, typeof(Renderer));
		Make("Background", null, new Vector3(0, -300, 50), typeof(Renderer), typeof(BackGroundScript));
		for (int i = 0; i < Gates; i++)
			Gate("Gate" + i, i == 0 ? -3 : i % 2 == 0 ? -2 : 2, -GateSpacing * (i + 1));
		float y(float gates) => -GateSpacing * (gates + 1);
		var pack = Make("Pack", Make("CoinPack", null, new Vector3(0, y(0.5f), 0), typeof(CoinPackScript)), Vector3.zero);
		pack.transform.parent.GetComponent<CoinPackScript>().Chance = 1;
		var coins = new[] { typeof(AnimatedCoinSpriteScriptNEW), typeof(Animated5CoinSpriteScriptNEW), typeof(Animated10CoinSpriteScriptNEW) };
		for (int i = 0; i < 3; i++)
		{
			var coin = Make("Coin" + i, pack, new Vector3(0, -4 * i, 0), typeof(Renderer), typeof(BoxCollider), coins[i]);
			Box(coin, 2, 2, 2);
			coins[i].GetField("NbCoins").SetValue(coin.GetComponent(coins[i]), new[] { 1, 5, 10 }[i]);
			Make("ShadowSprite", coin, Vector3.zero, typeof(Renderer));
		}
		Boost("Boost", typeof(AnimatedBoostSpriteScriptNEW), y(1.5f));
		var sb = Boost("SuperBoost", typeof(AnimatedSuperBoostScript), y(2.5f)).GetComponent<AnimatedSuperBoostScript>();
		sb.SpeedFactor = 1.5f; sb.BoostTime = 2; sb.TimeToMaxSpeed = 0.5f;
		Box(Make("StartRamp", null, new Vector3(0, y(3.5f), 0), typeof(StartRampScript)), 4, 2, 4);
		Box(Make("JumpRamp", null, new Vector3(0, y(3.5f) - 8, 0), typeof(JumpRampScript)), 4, 2, 4);
		Box(Make("Rock", null, new Vector3(10, y(4.5f), 0), typeof(Renderer), typeof(SceneSpriteCommonScript)), 3, 3, 3);
		Box(Make("SideRamp", null, new Vector3(-10, y(5.5f), 0), typeof(SideRampScript)), 4, 2, 4);
		Make("Flag", null, new Vector3(12, y(Gates - 1), 0), typeof(Renderer), typeof(AnimatedSpriteScript));
	}

	/// <summary>A gate as GateScript and PoleScript expect: two poles with their perfect zone inside, shades, inner collider.</summary>
	public static GameObject Gate(string name, float x, float y, Type poleScript = null)
	{
		var gate = Make(name, null, new Vector3(x, y, 0), typeof(GateScript));
		foreach (var side in new[] { -1, 1 })
		{
			var pole = Make(side < 0 ? "Left Pole" : "Right Pole", gate, Vector3.zero, typeof(Renderer), typeof(BoxCollider), poleScript ?? typeof(PoleScript));
			Box(pole, 0.5f, 1, 1);
			Box(Make("PerfectColl", pole, new Vector3(-side * 1.5f, 0, 0), typeof(BoxCollider), typeof(PerfectGateScript)), 2, 2, 2);
			Make(side < 0 ? "Shade Left Pole" : "Shade Right Pole", gate, Vector3.zero, typeof(Renderer));
		}
		Box(Make("InnerCollider", gate, Vector3.zero, typeof(BoxCollider), typeof(InnerColliderScript)), 10, 1, 4);
		return gate;
	}

	static GameObject Boost(string name, Type script, float y)
	{
		var root = Make(name, null, new Vector3(0, y, 0));
		Make("BoostShade", root, Vector3.zero, typeof(Renderer));
		var sprite = Make(name + "Sprite", root, Vector3.zero, typeof(Renderer), typeof(BoxCollider), script);
		Box(sprite, 2, 2, 2);
		// Four frames loop, four more burst.
		script.GetField("TexOffset").SetValue(sprite.GetComponent(script), Offsets(8));
		return sprite;
	}
}
