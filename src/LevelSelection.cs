/*
 * Shows a level map of fifteen buttons and starts the chosen level. On enable it logs a screen
 * event, records the previous scene, and marks the buttons: earlier levels locked with one sprite,
 * the current level clickable and marked with a dot, and later levels locked with another sprite.
 * Picking a level either raises OnContinuePressed, which LevelSwitchHandler handles by moving to
 * the next stage in the same scene, or loads LoadingScene.
 */
using UnityEngine;
using System;

public class LevelSelection : MonoBehaviour 
{
	public static event Action OnContinuePressed;

	public GameObject[] levels;
	public float tweenTime;
	int currentLevel;
	public GameObject levelCompletefail;
	public GameObject Dot;
	public TopBarScript topBar;
	public AnimateTweenUsingPositionArray tweenObject;
	public StoreScript store;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable()
	{
		if (levelCompletefail != null) {
			Constants.eventRegistrationString = "LevelScreen";
		} else {
			Constants.eventRegistrationString += ":LevelScreen";
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);

		Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;
		if (topBar.levelComplete != null) 
		{
			Constants.prevScene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		} 
		else if (topBar.MainMenu != null) 
		{
			Constants.prevScene = Constants.Android_Scene.MENU;
		}

		topBar.btnBack.SetActive(true);

		tweenObject.MoveToPostion(0,false,0);

		currentLevel = PreferenceManager.getLevelNumber ();

		// Stored level numbers wrap onto the fifteen buttons: 17 becomes 2, 30 becomes 0 and then
		// 15, and 15 itself is kept.
		currentLevel = currentLevel > 15 ? currentLevel % 15 : currentLevel;
		if (currentLevel == 0) {
			currentLevel = 15;
		}

		// currentLevel is now between 1 and 15, so the modulo 16 leaves it unchanged and button
		// currentLevel-1 is the current one. The levels array needs at least 15 entries.
		for(int i = 0; i < 15; i ++)
		{
			if(i < (currentLevel % 16) - 1)
			{
				levels[i].GetComponent<Collider>().enabled = false;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(16);
			}
			else if(i == (currentLevel % 16) - 1)
			{
				levels[i].GetComponent<Collider>().enabled = true;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(16);
				// The dot is reparented to the current button, placed on it, then tweened to local
				// z -1 over 0.2 seconds.
				Dot.transform.parent = levels[i].transform;
				Dot.transform.position = (levels[i].transform.position);
				LeanTween.moveLocalZ(Dot, -1f,0.2f);
				Dot.SetActive(true);
			}
			else if(i > (currentLevel % 16) - 1)
			{
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(14);
				levels[i].GetComponent<Collider>().enabled = false;
			}
		}
	}

	public void onLevelButton()
	{
		if (tk2dFadingScript.Instance != null) {
			tk2dFadingScript.Instance.enableOverlay ();
		}
		Constants.totalSpawn = 0;
		Constants.reset();
		topBar.btnBack.SetActive(false);


		// Level 3 always goes through LoadingScene. The in-scene path acts only if
		// OnContinuePressed has a subscriber; without one, nothing moves, but the events below are
		// still logged.
		if (levelCompletefail != null && PreferenceManager.getLevelNumber() != 3 ) 
		{
			if(OnContinuePressed != null)
			{	
				tweenObject.MoveToPostion(1,false,0);
				this.gameObject.SetActive(false);
				Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
				OnContinuePressed();
			}

		} 
		else 
		{	
			tweenObject.MoveToPostion(1,false,0);
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
			Methods.LoadScene("LoadingScene");
		}
		Constants.eventRegistrationString += ":Level" + PreferenceManager.getLevelNumber().ToString();
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);

		SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString());
	}
}
