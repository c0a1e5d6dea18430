// The start: plays the engine's part for the game's scripts and no more. It builds each scene's objects
// as the scene would hold them, runs frames, clicks the menu's buttons (NGUI's part) and fires the
// player's shots (the shooter kit's weapon's part), printing what the game computed.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// A level's objects, as Scenes.Level builds them.
/// </summary>
public class Level
{
	public TPSA_PlayerController Player;
	public GamePlay UI;
	public StandingSoldierBodyScript Soldier;
	public standSoldierHeadshoot HeadSoldier;
	public boyscript Hostage;
	public Collider Helmet;
	public GameObject Sight, Turner;

	/// <summary>
	/// The shot that the kit's weapon hands to ReceiveDamage: along the player's aim, hitting collider.
	/// </summary>
	public TPSA_Damage Shot (float damage, Collider collider) => new TPSA_Damage {
		Damage = damage, collider = collider,
		ray = new Ray (Player.transform.position, Player.transform.TransformDirection (Vector3.forward))
	};
}

public static class Scenes
{
	public static readonly string[] MenuPanels = { "MAinMenuPanel", "LevelSelectionPanel", "LoadingPanel" };

	/// <summary>
	/// Build index 0: the three panels, ten level buttons and nine lock sprites handed to MainMenu.
	/// </summary>
	public static MainMenu Menu ()
	{
		Engine.Load (0);
		foreach (var name in MenuPanels)
			new GameObject (name).AddComponent<UIPanel> ();
		var menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
		menu.NightLevels = Enumerable.Range (1, 10).Select (n => new GameObject ("Level" + n).AddComponent<UIButton> ()).ToArray ();
		menu.NLock = Enumerable.Range (2, 9).Select (n => new GameObject ("Lock" + n).AddComponent<UISprite> ()).ToArray ();
		return menu;
	}

	/// <summary>
	/// A night level: the player, the UI with GamePlay and its panels, two soldiers, a hostage, a sight ray
	/// facing the first soldier and a turning object.
	/// </summary>
	public static Level Level (int index)
	{
		Engine.Load (index);
		var level = new Level ();
		var player = new GameObject ("Player");
		player.transform.position = new Vector3 (0, 0, -10);
		level.Player = player.AddComponent<TPSA_PlayerController> ();
		var ui = new GameObject ("UI Root");
		level.UI = ui.AddComponent<GamePlay> ();
		level.UI.EnemyesCount = 2;
		new GameObject ("GameOverPanel").AddComponent<UIPanel> ().alpha = 0;
		new GameObject ("LevelCompletePanel").AddComponent<UIPanel> ().alpha = 0;

		level.Soldier = Soldier<StandingSoldierBodyScript> (level, new Vector3 (0, 0, 4), "EnemyRagdoll");
		level.Soldier.UIscriptcallin = ui;
		var helmet = new GameObject ("Helmet") { tag = "Metal" };
		helmet.transform.position = new Vector3 (0, 1.8f, 4);
		level.Helmet = helmet.AddComponent<SphereCollider> ();

		level.HeadSoldier = Soldier<standSoldierHeadshoot> (level, new Vector3 (3, 1, 8), "HeadSoldierRagdoll");
		level.HeadSoldier.UIScriptcalling = ui;
		level.HeadSoldier.Soldierformoveenable = new GameObject ("SoldierMover");
		level.HeadSoldier.Soldierformoveenable.transform.position = new Vector3 (3, 0, 8);

		var hostage = new GameObject ("Hostage");
		hostage.transform.position = new Vector3 (-3, 0, 8);
		hostage.AddComponent<SphereCollider> ();
		level.Hostage = hostage.AddComponent<boyscript> ();
		level.Hostage.PController = level.Player;
		level.Hostage.UIScriptcalling = ui;
		level.Hostage.ragdoll = Prefab ("HostageRagdoll");

		level.Sight = new GameObject ("Sight");
		level.Sight.AddComponent<EnemySightRay> ();
		level.Turner = new GameObject ("Turner");
		level.Turner.AddComponent<rotate> ();
		return level;
	}

	// A soldier as the scene holds it: a collider named "Enemy", its fire clip, sound and gun fire.
	static T Soldier<T> (Level level, Vector3 at, string ragdoll) where T : MonoBehaviour, new ()
	{
		var enemy = new GameObject ("Enemy");
		enemy.transform.position = at;
		enemy.AddComponent<SphereCollider> ();
		enemy.AddComponent<AudioSource> ();
		var fire = new AnimationClip { name = "fire" };
		enemy.AddComponent<Animation> ().AddClip (fire, fire.name);
		dynamic soldier = enemy.AddComponent<T> ();
		soldier.PController = level.Player;
		soldier.Playerrr = level.Player.gameObject;
		soldier.fire = fire;
		soldier.firesound = new AudioClip { name = "shot" };
		soldier.GunFire = new GameObject ("GunFire");
		soldier.EnemyRagdoll = Prefab (ragdoll);
		return (T) soldier;
	}

	// A prefab is no object of the scene.
	static GameObject Prefab (string name)
	{
		var prefab = new GameObject (name);
		prefab.SetActive (false);
		return prefab;
	}
}

public static class Program
{
	public static void Main ()
	{
		var menu = Scenes.Menu ();
		Engine.Frame ();
		Console.WriteLine ("Menu: saved NightLevels " + PlayerPrefs.GetInt ("NightLevels") + ", open levels " + Open (menu));
		menu.PlayGameButton ();
		Panels ("Play");
		menu.LevelSBackButton ();
		Panels ("Back");
		menu.MoreGameButton ();
		menu.RateGameButton ();
		menu.PlayGameButton ();
		menu.Level1 ();
		Panels ("Level1");
		Engine.Frame ();
		Console.WriteLine ("After the frame: loadedLevel " + Application.loadedLevel + ", menu gone " + (GameObject.Find ("MainMenu") == null));

		var level = Scenes.Level (Application.loadedLevel);
		Engine.Frames (2);
		Console.WriteLine ("Sight ray: soldier active " + level.Soldier.isact + ", head-shot soldier active " + level.HeadSoldier.isact);
		Engine.Frames (60);
		Console.WriteLine ("After 62 frames: player health " + level.Player.Health + ", gun fire shown " + level.Soldier.GunFire.activeSelf
			+ ", fire sounds " + level.Soldier.GetComponent<AudioSource> ().oneShotsPlayed + ", turner facing " + level.Turner.transform.TransformDirection (Vector3.forward));
		level.Soldier.ReceiveDamage (level.Shot (300, level.Helmet));
		Console.WriteLine ("Shot on the Metal helmet: soldier Life " + level.Soldier.Life);
		level.Soldier.ReceiveDamage (level.Shot (500, level.Soldier.GetComponent<Collider> ()));
		level.HeadSoldier.ReceiveDamage (level.Shot (300, level.HeadSoldier.GetComponent<Collider> ()));
		Engine.Frame ();
		Console.WriteLine ("Both soldiers shot: Life " + level.Soldier.Life + " and " + level.HeadSoldier.Life + ", ragdolls at " + GameObject.Find ("EnemyRagdoll(Clone)").transform.position
			+ " and " + GameObject.Find ("HeadSoldierRagdoll(Clone)").transform.position + ", head-shot soldier's mover gone " + (GameObject.Find ("SoldierMover") == null) + ", kills " + level.UI.EnemyesDead);
		Console.WriteLine ("Level complete panel " + GameObject.Find ("LevelCompletePanel").GetComponent<UIPanel> ().alpha + ", timeScale " + Time.timeScale
			+ ", saved NightLevels " + PlayerPrefs.GetInt ("NightLevels"));

		menu = Scenes.Menu ();
		Engine.Frame ();
		Console.WriteLine ("Menu again: timeScale " + Time.timeScale + ", open levels " + Open (menu));

		// Level 1 again, where the hostage's drain and the soldier's shots together take health past 0.
		menu.Level1 ();
		Engine.Frame ();
		level = Scenes.Level (Application.loadedLevel);
		Engine.Frame ();
		level.Hostage.ReceiveDamage (level.Shot (300, level.Helmet));
		Engine.Frames (520);
		Console.WriteLine ("Level 1 again, soldier and hostage firing for 520 frames: player health " + level.Player.Health + ", player alive " + level.Player.enabled
			+ ", game over panel " + GameObject.Find ("GameOverPanel").GetComponent<UIPanel> ().alpha + ", timeScale " + Time.timeScale);
	}

	static string Open (MainMenu menu) => string.Join (",", Enumerable.Range (1, 10).Where (n => menu.NightLevels[n - 1].isEnabled));

	static void Panels (string button) =>
		Console.WriteLine (button + ": panels " + string.Join (", ", Scenes.MenuPanels.Select (n => n + " " + GameObject.Find (n).GetComponent<UIPanel> ().alpha)));
}
