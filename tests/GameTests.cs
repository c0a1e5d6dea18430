/*
 * Tests drive a game's menu and its first levels through a scripted engine. Each test builds a
 * scene with Scenes, advances it with Engine.Frame or Engine.Frames, then checks panel alphas,
 * saved progress in PlayerPrefs, enemy state, and text written to the console. The helpers open a
 * menu or a level and run one frame, so start-up code has run before any assertion. Console output
 * is captured by swapping Console.Out, and that is how ad and URL calls are observed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: the scene, PlayerPrefs and Time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one; without it,
	/// saved progress or a paused timeScale would leak between tests.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
	}

	static MainMenu OpenMenu ()
	{
		var menu = Scenes.Menu ();
		// One frame lets the menu's start-up code run, including unpausing and saving the default
		// progress, before the caller inspects the menu.
		Engine.Frame ();
		return menu;
	}

	static Level StartLevel (int index, bool sight = true)
	{
		var level = Scenes.Level (index);
		// Turning the sight off keeps its ray from waking the soldier ahead, so a test can wake
		// enemies by its own hits.
		level.Sight.SetActive (sight);
		Engine.Frame ();
		return level;
	}

	static void KillSoldiers (Level level)
	{
		// 500 and 300 are the amounts that kill each enemy in the tests below, so both enemies die
		// and the level completes.
		level.Soldier.ReceiveDamage (level.Shot (500, Hit (level.Soldier)));
		level.HeadSoldier.ReceiveDamage (level.Shot (300, Hit (level.HeadSoldier)));
	}

	static void AssertStaysFor (string name, int seconds)
	{
		// This counts 60 frames per second at timeScale 1; for 5 seconds it runs 295 frames, then
		// 10 more reach 305, so the object must vanish inside that window.
		Engine.Frames (seconds * 60 - 5);
		Assert.NotNull (GameObject.Find (name));
		Engine.Frames (10);
		Assert.Null (GameObject.Find (name));
	}

	static Collider Hit (Component target) => target.GetComponent<Collider> ();
	static float Alpha (string panel) => GameObject.Find (panel).GetComponent<UIPanel> ().alpha;
	/// <summary>
	/// The panels are read in the order main, level selection, loading, which gives the three-value
	/// arrays checked below.
	/// </summary>
	static float[] MenuAlphas () => Scenes.MenuPanels.Select (Alpha).ToArray ();

	static string Output (Action act)
	{
		var old = Console.Out;
		var output = new StringWriter ();
		// The finally block restores the old writer even if the action throws, so later tests
		// still write to the real console.
		Console.SetOut (output);
		try
		{
			act ();
		}
		finally
		{
			Console.SetOut (old);
		}
		return output.ToString ();
	}

	[Fact]
	public void SavedProgressUnlocksTheFirstNLevels ()
	{
		for (int n = 1; n <= 10; n++)
		{
			PlayerPrefs.SetInt ("NightLevels", n);
			var menu = OpenMenu ();
			// With n saved, buttons 0 to n-1 are enabled, so n=3 enables the first three of ten.
			// The nine lock sprites belong to buttons 1 to 9, so with n=3 locks 2 to 8 stay
			// enabled.
			Assert.Equal (Enumerable.Range (0, 10).Select (k => k < n), menu.NightLevels.Select (b => b.isEnabled));
			Assert.Equal (Enumerable.Range (0, 9).Select (k => k >= n - 1), menu.NLock.Select (s => s.enabled));
		}
	}

	[Fact]
	public void FreshInstallSavesOneAndValuesOutsideOneToTenChangeNothing ()
	{
		var menu = OpenMenu ();
		// With prefs cleared, opening the menu writes 1, and only the first button is enabled.
		Assert.Equal (1, PlayerPrefs.GetInt ("NightLevels"));
		Assert.Equal (new[] { 0 }, Enumerable.Range (0, 10).Where (k => menu.NightLevels[k].isEnabled));
		// With 11 saved, the menu turns off no button and no lock sprite.
		PlayerPrefs.SetInt ("NightLevels", 11);
		menu = OpenMenu ();
		Assert.All (menu.NightLevels, b => Assert.True (b.isEnabled));
		Assert.All (menu.NLock, s => Assert.True (s.enabled));
	}

	[Fact]
	public void MenuStartUnpausesShowsTheMainPanelAndCachesAds ()
	{
		// The game is paused first, so the later check proves the menu itself sets timeScale back
		// to 1.
		Time.timeScale = 0;
		var output = Output (() => OpenMenu ());
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (new[] { 1f, 0f, 0f }, MenuAlphas ());
		Assert.Contains ("Chartboost.cacheInterstitial Default", output);
		Assert.Contains ("Chartboost.cacheMoreApps Default", output);
	}

	[Fact]
	public void PlayShowsLevelSelectionAndAds ()
	{
		// Only the button handler runs inside the capture, so the menu's start-up output is left
		// out.
		var output = Output (OpenMenu ().PlayGameButton);
		Assert.Equal (new[] { 0f, 1f, 0f }, MenuAlphas ());
		Assert.Contains ("Chartboost.showInterstitial Default", output);
		// The two ad calls must appear in this order, separated by a newline.
		Assert.Contains ("AdController.initAdWithSectionId YOUR_AD_SECTION_ID display\nAdController.loadAd", output);
	}

	[Fact]
	public void BackShowsTheMainPanelAndLoadsAnAd ()
	{
		var menu = OpenMenu ();
		menu.PlayGameButton ();
		var output = Output (menu.LevelSBackButton);
		Assert.Equal (new[] { 1f, 0f, 0f }, MenuAlphas ());
		Assert.Contains ("AdController.loadAd", output);
	}

	[Fact]
	public void MoreGamesShowsMoreApps ()
	{
		Assert.Contains ("Chartboost.showMoreApps Default", Output (OpenMenu ().MoreGameButton));
	}

	[Fact]
	public void RateOpensTheStorePage ()
	{
		Assert.Contains ("Application.OpenURL market://details?id=com.example.sniperapp", Output (OpenMenu ().RateGameButton));
	}

	[Fact]
	public void EachLevelButtonShowsLoadingThenLoadsItsBuildIndex ()
	{
		for (int n = 1; n <= 10; n++)
		{
			var menu = OpenMenu ();
			// Reflection calls Level1 to Level10 by name, each on a fresh menu.
			typeof (MainMenu).GetMethod ("Level" + n).Invoke (menu, null);
			Assert.Equal (new[] { 0f, 0f, 1f }, MenuAlphas ());
			// Loading is deferred: the loaded level stays 0 until the next frame, after which it
			// equals n and the menu object is gone.
			Assert.Equal (0, Application.loadedLevel);
			Engine.Frame ();
			Assert.Equal (n, Application.loadedLevel);
			Assert.Null (GameObject.Find ("MainMenu"));
		}
	}

	[Fact]
	public void SightRayWakesTheSoldierAhead ()
	{
		var level = StartLevel (1);
		Assert.True (level.Soldier.isact);
		Assert.False (level.HeadSoldier.isact);
	}

	[Fact]
	public void SightRayReachesFiveUnitsAheadAndWakesOnlyAnEnemy ()
	{
		// Each case puts the soldier out of reach (6 ahead or 4 behind), or keeps it 4 ahead under
		// another name, so the ray must check both distance and the name Enemy.
		foreach (var (z, name) in new[] { (6f, "Enemy"), (-4f, "Enemy"), (4f, "Soldier") })
		{
			var level = Scenes.Level (1);
			level.Soldier.transform.position = new Vector3 (0, 0, z);
			level.Soldier.name = name;
			Engine.Frame ();
			Assert.False (level.Soldier.isact);
		}
	}

	[Fact]
	public void RotateTurnsTwentyDegreesPerSecondOfGameTime ()
	{
		var level = StartLevel (1);
		// Adding the frame from StartLevel, 60 frames at full speed plus 60 at half speed make 1.5
		// seconds of game time, which is 30 degrees at 20 per second.
		Engine.Frames (59);
		Time.timeScale = 0.5f;
		Engine.Frames (60);
		var facing = level.Turner.transform.TransformDirection (Vector3.forward);
		Assert.Equal (30, MathF.Atan2 (facing.x, facing.z) * 180 / MathF.PI, 1);
	}

	[Fact]
	public void StandingSoldierFiresOnceWokenAndEndsTheGameAtZeroHealth ()
	{
		var level = StartLevel (1);
		Assert.False (level.Soldier.GunFire.activeSelf);
		Engine.Frames (20);
		// After 20 frames the woken soldier has fired once and health shows 98.
		Assert.Equal (98, level.Player.Health);
		Assert.True (level.Soldier.GunFire.activeSelf);
		Assert.True (level.Soldier.GetComponent<Animation> ().IsPlaying ("fire"));
		Assert.Equal (1, level.Soldier.GetComponent<AudioSource> ().oneShotsPlayed);
		Assert.Equal (-1, level.Soldier.transform.TransformDirection (Vector3.forward).z, 3);
		// From 2, one shot leaves exactly 0, and that is enough for the soldier's shot to end the
		// game.
		level.Player.Health = 2;
		Engine.Frames (20);
		Assert.False (level.Player.enabled);
		Assert.Equal (1, Alpha ("GameOverPanel"));
	}

	[Fact]
	public void StandingSoldierDiesOnceAtOneHundredLeavingARagdollForFiveSeconds ()
	{
		var level = StartLevel (1);
		// Life starts at 600 (see the last test), so 500 damage leaves 100 and kills. The extra
		// hit after death changes neither Life nor the kill count.
		level.Soldier.ReceiveDamage (level.Shot (499, Hit (level.Soldier)));
		Assert.False (level.Soldier.IsDead);
		level.Soldier.ReceiveDamage (level.Shot (1, Hit (level.Soldier)));
		level.Soldier.ReceiveDamage (level.Shot (1, Hit (level.Soldier)));
		Engine.Frame ();
		Assert.Equal (100, level.Soldier.Life);
		Assert.Equal (1, level.UI.EnemyesDead);
		// Once dead, the soldier no longer goes by Enemy, so Find returns the head soldier.
		Assert.Same (level.HeadSoldier.gameObject, GameObject.Find ("Enemy"));
		Assert.Equal (new Vector3 (0, 0, 4), GameObject.Find ("EnemyRagdoll(Clone)").transform.position);
		AssertStaysFor ("EnemyRagdoll(Clone)", 5);
	}

	[Fact]
	public void HeadShotSoldierFiresOnceHitAndDiesAtThreeHundredInItsMoversPlace ()
	{
		var level = StartLevel (1, sight: false);
		var head = level.HeadSoldier;
		Assert.False (head.GunFire.activeSelf);
		// The helmet hit costs no life but wakes the head soldier, which then starts firing.
		head.ReceiveDamage (level.Shot (300, level.Helmet));
		Engine.Frames (20);
		Assert.Equal (98, level.Player.Health);
		Assert.True (head.GunFire.activeSelf);
		level.Player.Health = 1;
		Engine.Frames (20);
		Assert.False (level.Player.enabled);
		Assert.Equal (1, Alpha ("GameOverPanel"));
		head.ReceiveDamage (level.Shot (299, Hit (head)));
		Assert.False (head.IsDead);
		head.ReceiveDamage (level.Shot (1, Hit (head)));
		Engine.Frame ();
		Assert.Equal (1, level.UI.EnemyesDead);
		// The ragdoll takes the mover's position, and the mover object is removed.
		Assert.Null (GameObject.Find ("SoldierMover"));
		Assert.Equal (new Vector3 (3, 0, 8), GameObject.Find ("HeadSoldierRagdoll(Clone)").transform.position);
	}

	[Fact]
	public void HostageDrainsHealthOnceHitAndEndsTheGameWhenShotDown ()
	{
		var level = StartLevel (1, sight: false);
		// A helmet hit starts the hostage draining health without killing it.
		level.Hostage.ReceiveDamage (level.Shot (300, level.Helmet));
		level.Player.Health = 2;
		Engine.Frames (20);
		// The drain takes health from 2 to 0, yet the game goes on, because reaching 0 through the
		// drain does not end it.
		Assert.Equal (0, level.Player.Health);
		Assert.True (level.Player.enabled);
		Assert.Equal (0, Alpha ("GameOverPanel"));
		level.Hostage.ReceiveDamage (level.Shot (300, Hit (level.Hostage)));
		Engine.Frame ();
		Assert.Null (GameObject.Find ("Hostage"));
		Assert.Equal (new Vector3 (-3, 0, 8), GameObject.Find ("HostageRagdoll(Clone)").transform.position);
		Assert.Equal (1, Alpha ("GameOverPanel"));
		// Game over paused time, so the scale is restored to let the ragdoll's six-second lifetime
		// run.
		Time.timeScale = 1;
		AssertStaysFor ("HostageRagdoll(Clone)", 6);
		// The hostage left health at 0; the soldier's next shot takes it below and ends the game.
		level.Soldier.solderActive ();
		Engine.Frames (20);
		Assert.False (level.Player.enabled);
	}

	[Fact]
	public void GameOverShowsItsPanelAndPauses ()
	{
		var level = StartLevel (1);
		level.UI.GameOverFunction ();
		Assert.Equal (1, Alpha ("GameOverPanel"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void KillingEveryEnemyCompletesTheLevelAndUnlocksTheNext ()
	{
		var level = StartLevel (1);
		// One kill leaves the complete panel hidden; only the second kill shows it.
		level.Soldier.ReceiveDamage (level.Shot (500, Hit (level.Soldier)));
		Assert.Equal (0, Alpha ("LevelCompletePanel"));
		level.HeadSoldier.ReceiveDamage (level.Shot (300, Hit (level.HeadSoldier)));
		Assert.Equal (1, Alpha ("LevelCompletePanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, PlayerPrefs.GetInt ("NightLevels"));
		Assert.True (OpenMenu ().NightLevels[1].isEnabled);
	}

	[Fact]
	public void SavedProgressIsNeverLoweredAndStopsAtTheTenthLevel ()
	{
		PlayerPrefs.SetInt ("NightLevels", 5);
		// Progress of 5 stays at 5 after level 1, and finishing level 10 saves 10.
		KillSoldiers (StartLevel (1));
		Assert.Equal (5, PlayerPrefs.GetInt ("NightLevels"));
		KillSoldiers (StartLevel (10));
		Assert.Equal (10, PlayerPrefs.GetInt ("NightLevels"));
	}

	[Fact]
	public void MetalHitsAndHitsWithoutAColliderWakeButCostNoLife ()
	{
		var level = StartLevel (1, sight: false);
		// dynamic lets one loop call the same members on three different enemy types.
		foreach (dynamic target in new object[] { level.Soldier, level.HeadSoldier, level.Hostage })
		{
			target.ReceiveDamage (level.Shot (500, level.Helmet));
			target.ReceiveDamage (level.Shot (500, null));
			Assert.Equal (600f, (float) target.Life);
			Assert.True ((bool) target.isact);
		}
	}
}
