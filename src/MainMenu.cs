/*
 * Runs the main menu: it reads the saved count of unlocked night levels, enables that many level
 * buttons and hides the matching lock icons, then handles button callbacks. Three UI panels, found
 * by name, share the screen, and each callback shows one of them by setting its alpha to 1 and the
 * others to 0. Chartboost content is cached in Start and shown from the play and more-games
 * buttons, and each LevelN callback loads the scene at build index N.
 */
using UnityEngine;
using ChartboostSDK;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Level-select buttons in level order; Awake indexes entries 0 to 9, so fewer than ten
    /// assigned throws at startup.
    /// </summary>
    public UIButton[] NightLevels;
	/// <summary>
	/// Lock icons; NLock[k] sits on button k+1, because the first button never shows a lock, and
	/// Awake indexes entries 0 to 8.
	/// </summary>
	public UISprite[] NLock;

	/// <summary>
	/// Awake runs before Start, so button states are set before Start arranges the panels.
	/// </summary>
	void Awake(){
		// A first launch stores 1, so only the first level is open until the saved value is
		// raised.
		if(!PlayerPrefs.HasKey("NightLevels"))
			PlayerPrefs.SetInt("NightLevels", 1);

		// Stored value n enables buttons 0 to n-1 and shows locks n-1 to 8; for example, 3 enables
		// buttons 0, 1 and 2 and hides locks 0 and 1. Every check is a separate if on the same
		// value, so at most one branch runs, and a value below 1 or above 10 matches none and
		// leaves the buttons and locks as set in the scene.
		if(PlayerPrefs.GetInt("NightLevels") == 1)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = false;
			NightLevels[2].isEnabled = false;
			NightLevels[3].isEnabled = false;
			NightLevels[4].isEnabled = false;
			NightLevels[5].isEnabled = false;
			NightLevels[6].isEnabled = false;
			NightLevels[7].isEnabled = false;
			NightLevels[8].isEnabled = false;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = true;
			NLock[1].enabled = true;
			NLock[2].enabled = true;
			NLock[3].enabled = true;
			NLock[4].enabled = true;
			NLock[5].enabled = true;
			NLock[6].enabled = true;
			NLock[7].enabled = true;
			NLock[8].enabled = true;
		}
		// Value 2 opens the second button and hides its lock, NLock[0].
		if(PlayerPrefs.GetInt("NightLevels") == 2)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = false;
			NightLevels[3].isEnabled = false;
			NightLevels[4].isEnabled = false;
			NightLevels[5].isEnabled = false;
			NightLevels[6].isEnabled = false;
			NightLevels[7].isEnabled = false;
			NightLevels[8].isEnabled = false;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = false;
			NLock[1].enabled = true;
			NLock[2].enabled = true;
			NLock[3].enabled = true;
			NLock[4].enabled = true;
			NLock[5].enabled = true;
			NLock[6].enabled = true;
			NLock[7].enabled = true;
			NLock[8].enabled = true;
		}
		
		if(PlayerPrefs.GetInt("NightLevels") == 3)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = true;
			NightLevels[3].isEnabled = false;
			NightLevels[4].isEnabled = false;
			NightLevels[5].isEnabled = false;
			NightLevels[6].isEnabled = false;
			NightLevels[7].isEnabled = false;
			NightLevels[8].isEnabled = false;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = false;
			NLock[1].enabled = false;
			NLock[2].enabled = true;
			NLock[3].enabled = true;
			NLock[4].enabled = true;
			NLock[5].enabled = true;
			NLock[6].enabled = true;
			NLock[7].enabled = true;
			NLock[8].enabled = true;
		}
		
		if(PlayerPrefs.GetInt("NightLevels") == 4)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = true;
			NightLevels[3].isEnabled = true;
			NightLevels[4].isEnabled = false;
			NightLevels[5].isEnabled = false;
			NightLevels[6].isEnabled = false;
			NightLevels[7].isEnabled = false;
			NightLevels[8].isEnabled = false;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = false;
			NLock[1].enabled = false;
			NLock[2].enabled = false;
			NLock[3].enabled = true;
			NLock[4].enabled = true;
			NLock[5].enabled = true;
			NLock[6].enabled = true;
			NLock[7].enabled = true;
			NLock[8].enabled = true;
		}
		
		// At value 5, five buttons are open and locks 4 to 8 are still shown.
		if(PlayerPrefs.GetInt("NightLevels") == 5)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = true;
			NightLevels[3].isEnabled = true;
			NightLevels[4].isEnabled = true;
			NightLevels[5].isEnabled = false;
			NightLevels[6].isEnabled = false;
			NightLevels[7].isEnabled = false;
			NightLevels[8].isEnabled = false;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = false;
			NLock[1].enabled = false;
			NLock[2].enabled = false;
			NLock[3].enabled = false;
			NLock[4].enabled = true;
			NLock[5].enabled = true;
			NLock[6].enabled = true;
			NLock[7].enabled = true;
			NLock[8].enabled = true;
		}
		
		if(PlayerPrefs.GetInt("NightLevels") == 6)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = true;
			NightLevels[3].isEnabled = true;
			NightLevels[4].isEnabled = true;
			NightLevels[5].isEnabled = true;
			NightLevels[6].isEnabled = false;
			NightLevels[7].isEnabled = false;
			NightLevels[8].isEnabled = false;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = false;
			NLock[1].enabled = false;
			NLock[2].enabled = false;
			NLock[3].enabled = false;
			NLock[4].enabled = false;
			NLock[5].enabled = true;
			NLock[6].enabled = true;
			NLock[7].enabled = true;
			NLock[8].enabled = true;
		}
		
		if(PlayerPrefs.GetInt("NightLevels") == 7)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = true;
			NightLevels[3].isEnabled = true;
			NightLevels[4].isEnabled = true;
			NightLevels[5].isEnabled = true;
			NightLevels[6].isEnabled = true;
			NightLevels[7].isEnabled = false;
			NightLevels[8].isEnabled = false;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = false;
			NLock[1].enabled = false;
			NLock[2].enabled = false;
			NLock[3].enabled = false;
			NLock[4].enabled = false;
			NLock[5].enabled = false;
			NLock[6].enabled = true;
			NLock[7].enabled = true;
			NLock[8].enabled = true;
		}
		
		if(PlayerPrefs.GetInt("NightLevels") == 8)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = true;
			NightLevels[3].isEnabled = true;
			NightLevels[4].isEnabled = true;
			NightLevels[5].isEnabled = true;
			NightLevels[6].isEnabled = true;
			NightLevels[7].isEnabled = true;
			NightLevels[8].isEnabled = false;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = false;
			NLock[1].enabled = false;
			NLock[2].enabled = false;
			NLock[3].enabled = false;
			NLock[4].enabled = false;
			NLock[5].enabled = false;
			NLock[6].enabled = false;
			NLock[7].enabled = true;
			NLock[8].enabled = true;
		}
		// Value 9 leaves only the tenth button disabled and only NLock[8] shown.
		if(PlayerPrefs.GetInt("NightLevels") == 9)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = true;
			NightLevels[3].isEnabled = true;
			NightLevels[4].isEnabled = true;
			NightLevels[5].isEnabled = true;
			NightLevels[6].isEnabled = true;
			NightLevels[7].isEnabled = true;
			NightLevels[8].isEnabled = true;
			NightLevels[9].isEnabled = false;

			NLock[0].enabled = false;
			NLock[1].enabled = false;
			NLock[2].enabled = false;
			NLock[3].enabled = false;
			NLock[4].enabled = false;
			NLock[5].enabled = false;
			NLock[6].enabled = false;
			NLock[7].enabled = false;
			NLock[8].enabled = true;
		}
		// Ten is the highest value handled: all buttons open and all nine locks hidden.
		if(PlayerPrefs.GetInt("NightLevels") == 10)
		{
			NightLevels[0].isEnabled = true;
			NightLevels[1].isEnabled = true;
			NightLevels[2].isEnabled = true;
			NightLevels[3].isEnabled = true;
			NightLevels[4].isEnabled = true;
			NightLevels[5].isEnabled = true;
			NightLevels[6].isEnabled = true;
			NightLevels[7].isEnabled = true;
			NightLevels[8].isEnabled = true;
			NightLevels[9].isEnabled = true;

			NLock[0].enabled = false;
			NLock[1].enabled = false;
			NLock[2].enabled = false;
			NLock[3].enabled = false;
			NLock[4].enabled = false;
			NLock[5].enabled = false;
			NLock[6].enabled = false;
			NLock[7].enabled = false;
			NLock[8].enabled = false;
		}
	}
	
	void Start ()
	{
		// Caches the interstitial early so PlayGameButton can show it from the cache.
		Chartboost.cacheInterstitial(CBLocation.Default);
		// Time.timeScale is global and persists across scene loads, so it is reset to normal speed
		// whenever the menu starts.
		Time.timeScale = 1f;
		// Panels are found by exact object name on every call; if a name changes in the scene,
		// Find returns null and the GetComponent call throws.
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 1f;
		// Level selection and loading panels start hidden at alpha 0 while their objects stay
		// active.
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 0f;

		// The more-apps page is cached too, for MoreGameButton.
		Chartboost.cacheMoreApps(CBLocation.Default);
	}
	
	void Update ()
	{
		
	}

	/// <summary>
	/// Play button: swaps the main panel for level selection, then shows the cached interstitial
	/// and requests a display ad.
	/// </summary>
	public void PlayGameButton()
	{
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 1f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 0f;

		// Shows the interstitial cached in Start at the default location.
		Chartboost.showInterstitial(CBLocation.Default);

		// The ad controller is initialised again on every press before loadAd, here and in
		// LevelSBackButton.
		AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAd();
	}

	/// <summary>
	/// Shows the more-apps page cached in Start.
	/// </summary>
	public void MoreGameButton()
	{
		Chartboost.showMoreApps(CBLocation.Default);
	}
	/// <summary>
	/// Opens the app's store page through a market URI, which an Android store app handles.
	/// </summary>
	public void RateGameButton()
	{
		Application.OpenURL("market://details?id=com.example.sniperapp");
	}
	
	/// <summary>
	/// Back button on level selection: restores the main panel and requests another display ad.
	/// </summary>
	public void LevelSBackButton()
	{
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 1f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 0f;

		AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAd();
	}

	/// <summary>
	/// Each LevelN callback loads the scene at build index N, so scene order in the build settings
	/// must match the buttons; the loading panel is then shown in place of the other two.
	/// </summary>
	public void Level1()
	{
		Application.LoadLevel(1);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
	
	public void Level2()
	{
		Application.LoadLevel(2);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
	
	public void Level3()
	{
		Application.LoadLevel(3);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
	
	public void Level4()
	{
		Application.LoadLevel(4);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
	
	public void Level5()
	{
		Application.LoadLevel(5);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
	
	public void Level6()
	{
		Application.LoadLevel(6);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
	
	public void Level7()
	{
		Application.LoadLevel(7);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}

	public void Level8()
	{
		Application.LoadLevel(8);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
	
	public void Level9()
	{
		Application.LoadLevel(9);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
	
	/// <summary>
	/// Level10 loads build index 10, so the build needs at least eleven scenes counting index 0.
	/// </summary>
	public void Level10()
	{
		Application.LoadLevel(10);
		GameObject.Find("MAinMenuPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LevelSelectionPanel").GetComponent<UIPanel>().alpha = 0f;
		GameObject.Find("LoadingPanel").GetComponent<UIPanel>().alpha = 1f;
	}
}
