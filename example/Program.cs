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
		var L = new Level ();
		var player = new GameObject ("Player");
		player.transform.position = new Vector3 (0, 0, -10);
		L.Player = player.AddComponent<TPSA_PlayerController> ();
		var ui = new GameObject ("UI Root");
		L.UI = ui.AddComponent<GamePlay> ();
		L.UI.EnemyesCount = 2;
		new GameObject ("GameOverPanel").AddComponent<UIPanel> ().alpha = 0;
		new GameObject ("LevelCompletePanel").AddComponent<UIPanel> ().alpha = 0;

		L.Soldier = Soldier<StandingSoldierBodyScript> (L, new Vector3 (0, 0, 4), "EnemyRagdoll");
		L.Soldier.UIscriptcallin = ui;
		var helmet = new GameObject ("Helmet") { tag = "Metal" };
		helmet.transform.position = new Vector3 (0, 1.8f, 4);
		L.Helmet = helmet.AddComponent<SphereCollider> ();

		L.HeadSoldier = Soldier<standSoldierHeadshoot> (L, new Vector3 (3, 1, 8), "HeadSoldierRagdoll");
		L.HeadSoldier.UIScriptcalling = ui;
		L.HeadSoldier.Soldierformoveenable = new GameObject ("SoldierMover");
		L.HeadSoldier.Soldierformoveenable.transform.position = new Vector3 (3, 0, 8);

		var hostage = new GameObject ("Hostage");
		hostage.transform.position = new Vector3 (-3, 0, 8);
		hostage.AddComponent<SphereCollider> ();
		L.Hostage = hostage.AddComponent<boyscript> ();
		L.Hostage.PController = L.Player;
		L.Hostage.UIScriptcalling = ui;
		L.Hostage.ragdoll = Prefab ("HostageRagdoll");

		L.Sight = new GameObject ("Sight");
		L.Sight.AddComponent<EnemySightRay> ();
		L.Turner = new GameObject ("Turner");
		L.Turner.AddComponent<rotate> ();
		return L;
	}

	// A soldier as the scene holds it: a collider named "Enemy", its fire clip, sound and gun fire.
	static T Soldier<T> (Level L, Vector3 at, string ragdoll) where T : MonoBehaviour, new ()
	{
		var o = new GameObject ("Enemy");
		o.transform.position = at;
		o.AddComponent<SphereCollider> ();
		o.AddComponent<AudioSource> ();
		var fire = new AnimationClip { name = "fire" };
		o.AddComponent<Animation> ().AddClip (fire, fire.name);
		dynamic s = o.AddComponent<T> ();
		s.PController = L.Player;
		s.Playerrr = L.Player.gameObject;
		s.fire = fire;
		s.firesound = new AudioClip { name = "shot" };
		s.GunFire = new GameObject ("GunFire");
		s.EnemyRagdoll = Prefab (ragdoll);
		return (T) s;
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

		var L = Scenes.Level (Application.loadedLevel);
		Engine.Frames (2);
		Console.WriteLine ("Sight ray: soldier active " + L.Soldier.isact + ", head-shot soldier active " + L.HeadSoldier.isact);
		Engine.Frames (60);
		Console.WriteLine ("After 62 frames: player health " + L.Player.Health + ", gun fire shown " + L.Soldier.GunFire.activeSelf
			+ ", fire sounds " + L.Soldier.GetComponent<AudioSource> ().oneShotsPlayed + ", turner facing " + L.Turner.transform.TransformDirection (Vector3.forward));
		L.Soldier.ReceiveDamage (L.Shot (300, L.Helmet));
		Console.WriteLine ("Shot on the Metal helmet: soldier Life " + L.Soldier.Life);
		L.Soldier.ReceiveDamage (L.Shot (500, L.Soldier.GetComponent<Collider> ()));
		L.HeadSoldier.ReceiveDamage (L.Shot (300, L.HeadSoldier.GetComponent<Collider> ()));
		Engine.Frame ();
		Console.WriteLine ("Both soldiers shot: Life " + L.Soldier.Life + " and " + L.HeadSoldier.Life + ", ragdolls at " + GameObject.Find ("EnemyRagdoll(Clone)").transform.position
			+ " and " + GameObject.Find ("HeadSoldierRagdoll(Clone)").transform.position + ", head-shot soldier's mover gone " + (GameObject.Find ("SoldierMover") == null) + ", kills " + L.UI.EnemyesDead);
		Console.WriteLine ("Level complete panel " + GameObject.Find ("LevelCompletePanel").GetComponent<UIPanel> ().alpha + ", timeScale " + Time.timeScale
			+ ", saved NightLevels " + PlayerPrefs.GetInt ("NightLevels"));

		menu = Scenes.Menu ();
		Engine.Frame ();
		Console.WriteLine ("Menu again: timeScale " + Time.timeScale + ", open levels " + Open (menu));

		// Level 1 again, where the hostage's drain and the soldier's shots together take health past 0.
		menu.Level1 ();
		Engine.Frame ();
		L = Scenes.Level (Application.loadedLevel);
		Engine.Frame ();
		L.Hostage.ReceiveDamage (L.Shot (300, L.Helmet));
		Engine.Frames (520);
		Console.WriteLine ("Level 1 again, soldier and hostage firing for 520 frames: player health " + L.Player.Health + ", player alive " + L.Player.enabled
			+ ", game over panel " + GameObject.Find ("GameOverPanel").GetComponent<UIPanel> ().alpha + ", timeScale " + Time.timeScale);
	}

	static string Open (MainMenu menu) => string.Join (",", Enumerable.Range (1, 10).Where (n => menu.NightLevels[n - 1].isEnabled));

	static void Panels (string button) =>
		Console.WriteLine (button + ": panels " + string.Join (", ", Scenes.MenuPanels.Select (n => n + " " + GameObject.Find (n).GetComponent<UIPanel> ().alpha)));
}
