/*
 * Runs the main menu: setup on Start, then handlers for the play, store, sign-in, leaderboard and
 * achievement buttons. Play opens the level map and closes the menu ad, and the store button swaps
 * this menu for the store object. Sign-in goes through the Unity Social API; a successful login is
 * stored in PreferenceManager and followed by loading achievements.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MainMenu : MonoBehaviour 
{
    public GameObject StorePrefab;
	public static bool isMainMenuLoaded = false;
	public GameObject SigIn_Btn;
	public GameObject btnPlay;
	public GameObject levelMap; 
	public TopBarScript topBar;
	public AnimateTweenUsingPositionArray BootomBar;
	public GameObject uiCamera;
	private float playbtnScale = 1.25f;
	private float playbtnAnimTime = .7f;
	
	// Use this for initialization
	void Start () 
	{
		uiCamera.SetActive (true);

		Constants.Current_Scene = Constants.Android_Scene.MENU;
		AdManager.ShowPHContent ("main_menu");
		BootomBar.MoveToPostion(0,false,1.0f);

		Constants.IsStoreFirstTime = true;
		// Headshot coins are zeroed on each menu start; LevelCompleteFailScript adds this total to
		// a level's coin reward.
		Constants.totalCoinsByHeadShots = 0;

        isMainMenuLoaded = true;
    }
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnConsume() 
	{
		// Consumes a fixed test product id through GoogleIAB.
		Prime31.GoogleIAB.consumeProduct("android.test.purchased");	
	}

	public void OnPlayButtonPressed ()
   	{
		Constants.eventRegistrationString = "SplashStart:PlayButton";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);

		levelMap.SetActive (true);
		topBar.btnBack.SetActive (true);
        SingeltonBase<NORRELIATapdaqHandler>.Instance.CloseMenuAd();
    }

	public void OnStoreButtonPressed()
    {
    	Constants.StoreFromMenu = true;
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		this.gameObject.SetActive(false);
		// StoreFromMenu is set before the store is shown, and this menu is hidden while the store
		// is open.
		StorePrefab.SetActive(true);
		topBar.btnBack.gameObject.SetActive(true);
        
	}

	
	public void OnLoginPressed ()
    {        
		Social.localUser.Authenticate(OnAuthCB);
	}

	public void OnLeaderBoardPressed()
   	{
		PlayServicesManager.ShowLeaderboard ();
	}
	
	public void OnAchievementsPressed()
  	{
		PlayServicesManager.ShowAchievement ();
	}

	void OnAuthCB (bool result) 
	{		
		Debug.Log ("GPGUI: Got Login Response: " + result);
		// On failure only the log line is written, and the sign-in button stays visible.
		if (result) 
		{
			PreferenceManager.HasLogIn = true;
			Social.LoadAchievements (OnLoadAC); 
            SigIn_Btn.SetActive(false);            
		}
	}

	public void OnLoadAC(IAchievement[] achievements)
	{
		Debug.Log ("GPGUI: Loaded Achievements: " + achievements.Length);
	}
}
