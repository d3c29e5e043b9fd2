/*
 * Tests the game's start-up and scene pieces headlessly: the Init scene starting the store and ads
 * before the menu, the BackToMain loading screen, and the server connection. It also covers the
 * debug resets of the profile managers and the sprites, background, loader, old pole and sprite
 * rider. Every test begins from TestGame.Fresh. The scene-piece tests replace Engine.SceneBuilder
 * so that loading a scene name builds only the objects under test, and other names are passed on
 * to Scenes.Build.
 */
using System.IO;
using Headless;
using UnityEngine;
using Xunit;

/// <summary>The start, the way back to the menu, the server, the debug resets, the scene pieces.</summary>
public class StartTests
{
	/// <summary>
	/// Gives the name of the main texture on the named object's renderer, or null when there is
	/// none; an object that GameObject.Find cannot find makes it throw.
	/// </summary>
	static string Texture(string name) => GameObject.Find(name).GetComponent<Renderer>().material.mainTexture?.name;

	[Fact]
	public void InitStartsServicesAndLoadsTheMenu()
	{
		TestGame.Fresh();
		Engine.LoadScene("Init");
		// After two frames, Init has started billing and ads and moved on to GameNew, which the
		// recorded scene lines confirm.
		Engine.Frame();
		Engine.Frame();
		Assert.Contains("int MSAA=1", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		Assert.True(StoreManager.GetInstance().isBillingSupported());
		Assert.True(AdsManager.GetInstance().CanShowRewardVideoImmediately());
		Assert.Equal(new[] { "scene Init", "scene GameNew" }, Engine.Output.FindAll(l => l.StartsWith("scene ")));
	}

	[Fact]
	public void BackToMainShowsLoadingThenTheMenu()
	{
		TestGame.Fresh();
		Engine.LoadScene("BackToMain");
		Engine.Run(0.1f);
		// Gui[1] holds the loading spinner. 0.1 s later it shows another LoadingTexturesArray
		// frame while the scene is still BackToMain, and by 0.6 s in all the menu has loaded.
		string spinner = Engine.Gui[1].Text;
		Engine.Run(0.1f);
		Assert.Equal("BackToMain", Application.loadedLevelName);
		Assert.StartsWith("LoadingTexturesArray[", Engine.Gui[1].Text);
		Assert.NotEqual(spinner, Engine.Gui[1].Text);
		Engine.Run(0.4f);
		Assert.Equal("GameNew", Application.loadedLevelName);
	}

	[Fact]
	public void ServerConnectsOnceAndDisconnects()
	{
		TestGame.Fresh();
		var server = NetworkManagerScript.GetInstance();
		server.ConnectToServer();
		Assert.Equal(NetworkPeerType.Client, Network.peerType);
		server.DisconnectFromServer();
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}

	[Fact]
	public void DebugResetsGiveANewProfile()
	{
		TestGame.Fresh();
		var players = PlayerManagerScript.GetInstance();
		var skills = SkillsManagerScript.GetInstance();
		var coins = CoinsManagerScript.GetInstance();
		coins.AddCoins(5000);
		players.PurchasePlayer(1);
		players.PurchasePlayerSkin(0, 3);
		players.SelectSkin(0, 3);
		players.SetCurrentPlayer(1);
		skills.IncreaseAgilitySkillLevel(0);
		// Each manager resets its own part; the checks then show purchases, skins, skill levels
		// and coins back at zero, both in memory and in PlayerPrefs.
		players.DebugReset();
		skills.DebugReset();
		coins.ZeroReset();
		Assert.False(players.IsPlayerPurchased(1));
		Assert.False(players.IsSkinPurchased(0, 3));
		Assert.Equal(0, players.GetCurrentSkin(0));
		Assert.Equal(0, skills.GetAgilitySkillLevel(0));
		Assert.Equal(0, coins.GetNbCoins());
		Assert.False(PlayerPrefs.HasKey("Character"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void SpritesBackgroundAndStationLoaderPlayTheirPart()
	{
		TestGame.Fresh();
		// For the name Pieces, builds one object per script, each with a Renderer, instead of a
		// full scene.
		Engine.SceneBuilder = n =>
		{
			if (n != "Pieces")
				Scenes.Build(n);
			else
				foreach (var t in new[] { typeof(AnimatedSpriteScript), typeof(AnimatedSpriteOneShotScript), typeof(BackGroundScript) })
					Scenes.Make(t.Name, null, Vector3.zero, typeof(Renderer), t);
		};
		Engine.LoadScene("Pieces");
		// Expected z: -17.937 × 1.5 + 75.91 = 49.0045, checked to 3 decimal places.
		Assert.Equal(-17.937f * 1.5f + 75.91f, GameObject.Find("BackGroundScript").transform.position.z, 3);
		var once = GameObject.Find("AnimatedSpriteOneShotScript");
		// The one-shot sprite stays hidden until StartAnim, then shows frame 0 and hides again
		// within 1.2 s.
		Assert.False(once.GetComponent<Renderer>().enabled);
		Engine.Frame();
		string first = Texture("AnimatedSpriteScript");
		Engine.Run(0.15f);
		Assert.StartsWith("Sprites[", Texture("AnimatedSpriteScript"));
		Assert.NotEqual(first, Texture("AnimatedSpriteScript"));
		once.GetComponent<AnimatedSpriteOneShotScript>().StartAnim();
		Assert.Equal("Sprites[0]", Texture("AnimatedSpriteOneShotScript"));
		Engine.Run(1.2f);
		Assert.False(once.GetComponent<Renderer>().enabled);
		// A scene holding only LoadSlalomStation, which has loaded SlalomStation_Alex after one
		// frame.
		Engine.SceneBuilder = n => { if (n == "Loader") Scenes.Make("Loader", null, Vector3.zero, typeof(LoadSlalomStation)); else Scenes.Build(n); };
		Engine.LoadScene("Loader");
		Engine.Frame();
		Assert.Equal("SlalomStation_Alex", Application.loadedLevelName);
	}

	[Fact]
	public void OldPoleAndSpriteRiderAnimate()
	{
		TestGame.Fresh();
		// A Station race built with AnimSkierScript, plus an OldGate at 30, -30 carrying
		// PoleScriptOld.
		Engine.SceneBuilder = n => { Scenes.Race(n, typeof(AnimSkierScript)); Scenes.Gate("OldGate", 30, -30, typeof(PoleScriptOld)); };
		Engine.LoadScene("Station");
		Engine.Frame();
		var pole = GameObject.Find("OldGate").transform.Find("Left Pole").GetComponent<PoleScriptOld>();
		pole.PlayPerfectAnim();
		Engine.Run(0.1f);
		Assert.NotEqual("PerfectSprites[0]", pole.GetComponent<Renderer>().material.mainTexture.name);
		// Reset puts the pole back on its first perfect frame after the animation has moved it on.
		pole.Reset();
		Assert.Equal("PerfectSprites[0]", pole.GetComponent<Renderer>().material.mainTexture.name);
		var rider = TestGame.Script<ControlSkierSCript>("Skier");
		rider.RaceStart();
		Engine.Frame();
		Assert.Equal("StartSprites[0]", Texture("Skier"));
		// After RaceStart the rider shows the first start frame; 0.5 s after Go it is playing and
		// on SkierSprites[4].
		rider.Go();
		Engine.Run(0.5f);
		Assert.Equal(eSkierState.ePlay, rider.GetState());
		Assert.Equal("SkierSprites[4]", Texture("Skier"));
	}
}
