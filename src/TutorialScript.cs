/*
 * Drives in-game tutorials as chains of timed Invoke steps. If the firing tutorial is unseen it
 * runs aiming, firing and turning right. Otherwise, if the game tutorial is unseen, it runs
 * airstrike and crouch steps; at level 3 it shows only the welcome dialog, and in any other case
 * it deactivates itself. Progress comes from kills counted through EnemyScript.OnEnemyKilled and
 * from the airstrike and crouch button events, which are subscribed in OnEnable and removed in
 * OnDisable. Buttons are locked by disabling their colliders and unlocked one step at a time. Each
 * step appends a tag to AdManager.GA_GameplayTutorial_String and logs the whole string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialScript : MonoBehaviour
{

	public HudScript HUD;
	public AnimateTweenUsingPositionArray TutorialDialog;
	public TextMesh TutorialMsg,TutorialMsg1,TutorialMsg2;

	public PlayerScript player;
	public HudScript hud;

	public GameObject bg;
	public GameObject welcomeDialog,moveDialog,fireDialogue,airstrikeDialog,crouchDialogue,crouchUpDialogue,tutorialCompleteDialog,instructionDialogue;
	public GameObject airstrikeArrow,crouchArrow,instructionArrow,FireArrow,SwipeArrow;
	public GameObject btnAirstrike,btnInVul,btnMines,btnLaser,btnFire,btnHealthUp,courchBtn;
	public EnemySpawnManager spawnManager;
	public GameObject moveLeftDialog, moveArrows;
	public TouchControlsKit.SpriteRender.JoystickSpriteRenderer moveJs;

	public MouseLook ML;

	/// <summary>
	/// True for the firing tutorial and false for the airstrike tutorial; it decides which branch
	/// OnEnemyKilled and the completion steps take.
	/// </summary>
	private bool isMovementTutorial;

	/// <summary>
	/// Counts kills since the tutorial began; it is reset to zero on completion.
	/// </summary>
	private int killCounter;


	// Use this for initialization
	void Start ()
	{
		
	}

	void resetTutorialText(){
		TutorialMsg.text = string.Empty;
		TutorialMsg1.text = string.Empty;
		TutorialMsg2.text = string.Empty;
	}

	void OnEnable ()
	{
		// Tutorial look mode starts off and is turned on here only by the firing branch; later
		// steps set it through setMouseLookValues.
		ML.isTutorial = false;
		if (!PreferenceManager.getGameFiringTutorialShowin ()) {

			isMovementTutorial = true;

			AdManager.GA_GameplayTutorial_String = "Welcome";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);

			welcomeDialog.SetActive (true);
			HudScript.OnAirstrikePressed += OnAirStrikePressed;
			MouseLook.OnCrouchBtnPressed += OnCourchlPressed;
			EnemyScript.OnEnemyKilled += OnEnemyKilled;
			ML.isTutorial = true;

			disableAllBtns ();

		} else if (!PreferenceManager.getGameTutorialShowin ()) {

			isMovementTutorial = false;

			AdManager.GA_GameplayTutorial_String = "AirStrikeTutorial";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
			welcomeDialog.SetActive (true);
			HudScript.OnAirstrikePressed += OnAirStrikePressed;
			MouseLook.OnCrouchBtnPressed += OnCourchlPressed;
			EnemyScript.OnEnemyKilled+=OnEnemyKilled;

			disableAllBtns ();
		} else if (PreferenceManager.getLevelNumber () == 3) {
			welcomeDialog.SetActive (true);
		} else {			
			// Deactivating triggers OnDisable, and removing handlers that were never added does
			// nothing.
			gameObject.SetActive (false);
		}
	}


	void spawnEnemiesForAirStrike(){
		// Makes three tutorial spawns that differ only in the third argument, then starts the
		// airstrike prompt.
		spawnManager.tutorialSpawn (1f, 0, 1, true, false);
		spawnManager.tutorialSpawn (1f, 0, 2, true, false);
		spawnManager.tutorialSpawn (1f, 0, 3, true, false);
		showAirstrikeDialog ();
	}


	void OnDisable ()
	{
		HudScript.OnAirstrikePressed -= OnAirStrikePressed;
		MouseLook.OnCrouchBtnPressed -= OnCourchlPressed;
		EnemyScript.OnEnemyKilled-=OnEnemyKilled;
	}

	void OnEnemyKilled ()
	{
		killCounter++;
		Debug.Log ("KillCounter::::::" + killCounter);
		// Firing tutorial: kill 1 spawns the next zombie, kill 2 starts the turn-right step after
		// 1 s, and kill 3 completes after 3 s. Airstrike tutorial: kill 3 spawns two more and
		// shows the crouch prompt after 3 s, and kill 5 completes after 3 s. A sixth kill spawns
		// two more with the crouch prompt after 6 s, an eighth completes, and other counts do
		// nothing.
		switch (killCounter) {
		case 1:						
			if (isMovementTutorial) {
				AdManager.GA_GameplayTutorial_String += ":FireZombie1";
				SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);

				FireArrow.SetActive (false);
				spawnManager.tutorialSpawn (1f, 0, 2, true, false);
			}
			break;
		case 2:
			if (isMovementTutorial) {
				AdManager.GA_GameplayTutorial_String += ":FireZombie2";
				SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);

				Invoke ("showMoveLeftDialog", 1f);
			}
			break;
		case 3:
			if (isMovementTutorial) {
				AdManager.GA_GameplayTutorial_String += ":FireZombie3";
				SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
				Invoke ("showTutorialCompleteDialog", 3f);
			} else {
				spawnManager.tutorialSpawn (2f, 0, 2, true, true);
				spawnManager.tutorialSpawn (2f, 0, 3, true, true);
				Invoke ("showCrouchDialog", 3f);
			}
			break;
		case 4:
			break;
		case 5:
			AdManager.GA_GameplayTutorial_String += ":FireEnemy";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
			Invoke ("showTutorialCompleteDialog", 3f);
			break;
		case 6:
			spawnManager.tutorialSpawn (2f, 0, 2, true, true);
			spawnManager.tutorialSpawn (2f, 0, 3, true, true);
			Invoke ("showCrouchDialog", 6f);
			break;
		case 8:
			AdManager.GA_GameplayTutorial_String += ":FireEnemy";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
			Invoke ("showTutorialCompleteDialog", 3f);
			break;
		}
	}

	public void OnWelcomeContinuePressed ()
	{		
		welcomeDialog.SetActive (false);
		bg.SetActive (false);
		spawnManager.gameObject.SetActive (true);

		// Level 3 only brings up the HUD; the tutorial text panel stays where it is.
		if (PreferenceManager.getLevelNumber () == 3) {
			hud.gameObject.SetActive (true);
			hud.onStoreClosed ();
		} else {
			hud.onStoreClosed ();
			if (isMovementTutorial) {

				resetTutorialText ();
				TutorialMsg.text = "Touch to Move";
				TutorialMsg1.text = " the Cross Hair.";
				// The firing chain from here runs: movement step at 3 s, touch continue 2 s later,
				// a spawn 0.5 s after that, fire prompt 2.5 s later, and the fire button unlocked
				// 2 s after that.
				Invoke ("showMovementDialog", 3f);
				// The look range starts at -30 to 20; showMoveLeftDialog widens it to 70.
				setMouseLookValues (-30f, 20f);
			} else {

				resetTutorialText ();
				TutorialMsg.text = "Kill the Zombies";
				Invoke ("spawnEnemiesForAirStrike", 2f);
			}
			TutorialDialog.MoveToPostion (0, false, 0f);
		}
	}

	IEnumerator waitToturnRight (float stoppingValue, float minx, float maxX)
	{
		bool canTurn = true;
		// Polls every 0.1 s until rotationX passes stoppingValue, then narrows the range so the
		// view cannot swing back. With (40, 35, 70), a view turned past 40 is locked to 35..70.
		while (canTurn) {			
			if (ML.rotationX > stoppingValue) {
				setMouseLookValues (minx, maxX);
				SwipeArrow.SetActive (false);
				canTurn = false;
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

	void setMouseLookValues (float min, float max, bool isTutorial = true)
	{
		ML.minimumX = min;
		ML.maximumX = max;
		ML.isTutorial = isTutorial;
	}

	void KillEnemies ()
	{
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag ("enemy");
		int size = Enemies.Length;
		Debug.Log ("SIZE::::::::::::::" + size);
		for (int i = 0; i < size; i++) {

			// Acts only while the airstrike tutorial is unseen, applying 1000 damage to each
			// object tagged "enemy".
			if (!PreferenceManager.getGameTutorialShowin ()) {
				EnemyScript EnemyScriptRef = Enemies [i].GetComponent<EnemyScript> ();
				EnemyScriptRef.setDamage (1000f);
			}
		}
	}

	void SetInvlFalse ()
	{
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag ("enemy");
		int size = Enemies.Length;
		Debug.Log ("SIZE::::::::::::::" + size);
		for (int i = 0; i < size; i++) {
			EnemyScript EnemyScriptRef = Enemies [i].GetComponent<EnemyScript> ();
			// Clears invulnerability on every tagged enemy; runs once the crouch-up step ends.
			EnemyScriptRef.Invulnerable = false;
		}
	}

	public void showMovementDialog ()
	{
		AdManager.GA_GameplayTutorial_String += ":Aiming";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		disableAllBtns ();

		Invoke ("OnTouchContinuePressed", 2f);
	}

	public void OnTouchContinuePressed ()
	{
		bg.SetActive (false);
		moveDialog.SetActive (false);
		player.controlScript.isMovementDisabled = false;
		hud.OnResumePressed ();

		Invoke ("enemySpawning", 0.5f);
	}


	public void enemySpawning ()
	{
		spawnManager.tutorialSpawn (0.75f, 0, 2, true, false);
		Invoke ("showfireDialog", 2.5f);
	}

	public void showfireDialog ()
	{
		AdManager.GA_GameplayTutorial_String += ":Shoot";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		resetTutorialText ();
		TutorialMsg.text = "Press fire button";
		TutorialMsg1.text = " to kill the";
		TutorialMsg2.text = " zombies.";
		Invoke ("OnFireContinuePressed", 2f);
	}

	public void OnFireContinuePressed ()
	{
		bg.SetActive (false);
		fireDialogue.SetActive (false);
		FireArrow.SetActive (true);
		LeanTween.moveX (FireArrow, 160f, 0.2f).setLoopPingPong ().setUseEstimatedTime (true);

		player.controlScript.isMovementDisabled = false;
		hud.OnResumePressed ();
		// Fire is the only button unlocked in this step, since disableAllBtns ran at the aiming
		// step.
		enableCollider (btnFire, true);
	}

	public void showMoveLeftDialog ()
	{
		resetTutorialText ();
		TutorialMsg.text = "Zombies are coming";
		TutorialMsg1.text = " from right side.";
		TutorialMsg2.text = " Shoot them";

		SwipeArrow.SetActive (true);
		LeanTween.moveX (SwipeArrow, 210f, 1f).setLoopPingPong ().setUseEstimatedTime (true);
		setMouseLookValues (-30f, 70f);

		StartCoroutine (waitToturnRight (40f, 35f, 70f));
		disableAllBtns ();
		enableCollider (btnFire, true);
		// The enemy for this step spawns 2 s later, when moveLeftShootDialogContinue runs.
		Invoke ("moveLeftShootDialogContinue", 2f);
	}

	void moveLeftShootDialogContinue ()
	{
		moveLeftDialog.SetActive (false);
		bg.SetActive (false);
		spawnManager.tutorialSpawn (1f, 0, 0, true, false);
	}

	public void showAirstrikeDialog ()
	{
		// This 5 s wait plus 1 s in useAirStrike means the airstrike button unlocks 6 s after the
		// three spawns.
		Invoke ("useAirStrike", 5f);
	}

	public void useAirStrike ()
	{
		AdManager.GA_GameplayTutorial_String += ":AirstrikeDialog";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		resetTutorialText ();
		TutorialMsg.text = "Use Grenade to";
		TutorialMsg1.text = " kill them all";

		Invoke ("OnAirstrikeContinuePressed", 1f);
	}

	public void OnAirstrikeContinuePressed ()
	{
		enableCollider (btnAirstrike, true);
		bg.SetActive (false);
		airstrikeDialog.SetActive (false);
		airstrikeArrow.SetActive (true);
		LeanTween.moveY (airstrikeArrow, 100f, 0.25f).setLoopPingPong ().setUseEstimatedTime (true);
	}

	public void OnAirStrikePressed ()
	{
		AdManager.GA_GameplayTutorial_String += ":Gernade";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		hud.OnResumePressed ();
		airstrikeArrow.SetActive (false);
		// Locks the airstrike button again after one use.
		enableCollider (btnAirstrike, false);
	}

	public void showCrouchDialog ()
	{
		resetTutorialText ();
		TutorialMsg.text = "You can move";
		TutorialMsg1.text = " left to kill";
		TutorialMsg2.text = " the zombies.";

		enableCollider (courchBtn, true);
		Invoke ("OnCrouchContinuePressed", 1f);

		// Fire is locked during the crouch prompt and unlocked again in OnCourchlPressed.
		enableCollider (btnFire, false);
	}

	public void OnCrouchContinuePressed ()
	{
		enableCollider (courchBtn, true);
		bg.SetActive (false);
		crouchDialogue.SetActive (false);
		crouchArrow.SetActive (true);
		// Restores the joystick's horizontal axis that disableAllBtns turned off; enableAllBtns
		// leaves that axis unchanged.
		moveJs.enableAxisX = true;
		AdManager.GA_GameplayTutorial_String += ":CrouchMovement";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		LeanTween.moveX (crouchArrow, -150f, 0.25f).setLoopPingPong ().setUseEstimatedTime (true);
	}

	public void OnCourchlPressed ()
	{
		hud.OnResumePressed ();
		crouchArrow.SetActive (false);
		enableCollider (courchBtn, false);
		enableCollider (btnFire, true);

		// The crouch-up dialog follows 2 s later and pauses the HUD until
		// OnCrouchUpContinuePressed.
		Invoke ("showCourchUpDialogue", 2f);
	}

	public void showCourchUpDialogue ()
	{
		bg.SetActive (true);
		hud.OnPausePressed ();
		crouchUpDialogue.SetActive (true);
		AdManager.GA_GameplayTutorial_String += ":Finish";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		enableCollider (courchBtn, true);
	}

	public void OnCrouchUpContinuePressed ()
	{
		enableCollider (courchBtn, true);
		bg.SetActive (false);
		crouchUpDialogue.SetActive (false);
		OnCourchUpPressed ();
	}

	public void OnCourchUpPressed ()
	{
		hud.OnResumePressed ();
		crouchArrow.SetActive (false);
		enableCollider (courchBtn, false);
		SetInvlFalse ();
	}

	public void OnRojerThat ()
	{
	}

	public void showTutorialCompleteDialog ()
	{
		// After this reset, a later kill enters the switch at case 1 again.
		killCounter = 0;
		bg.SetActive (true);
		// The firing tutorial skips the completion dialog and continues straight on; the airstrike
		// tutorial pauses and waits for the dialog's button.
		if (isMovementTutorial) {
			PreferenceManager.setGameFiringTutorialShown ();
			onTutorialContinuePressed ();
		} else {
			PreferenceManager.setGameTutorialShown ();
			hud.OnPausePressed ();
			tutorialCompleteDialog.SetActive (true);
		}
		// Slides the tutorial text panel to its second point, the counterpart of point 0 used when
		// the tutorial starts.
		TutorialDialog.MoveToPostion (1, false, 0f);
	}

	void levelComplete(){
		gameObject.SetActive (false);
		spawnManager.callLevelComplete ();
	}

	public void onTutorialContinuePressed ()
	{
		if (isMovementTutorial) {
			AdManager.GA_GameplayTutorial_String += ":FiringTutorialComplete";
		} else {
			AdManager.GA_GameplayTutorial_String += ":AirStrikeTutorialComplete";
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		bg.SetActive (false);
		hud.OnResumePressed ();
		tutorialCompleteDialog.SetActive (false);
		enableAllBtns ();
		// levelComplete deactivates this tutorial, which removes its handlers, and then asks the
		// spawn manager to complete the level.
		Invoke("levelComplete",2f);
	}

	void disableAllBtns ()
	{
		enableCollider (btnFire, false);
		enableCollider (btnInVul, false);
		enableCollider (btnMines, false);
		enableCollider (btnHealthUp, false);
		enableCollider (courchBtn, false);
		enableCollider (btnAirstrike, false);
		enableCollider (btnLaser, false);

		// Also locks the joystick's horizontal axis, which only OnCrouchContinuePressed turns back
		// on.
		moveJs.enableAxisX = false;
	}

	public void enableAllBtns ()
	{
		enableCollider (btnInVul, true);
		enableCollider (btnMines, true);
		enableCollider (btnHealthUp, true);
		enableCollider (courchBtn, true);
		enableCollider (btnAirstrike, true);
		enableCollider (btnLaser, true);
		enableCollider (btnFire, true);
	}

	void enableCollider (GameObject btn, bool flag)
	{
		// Every listed button needs a Collider; toggling it is how this script locks and unlocks
		// buttons.
		btn.GetComponent<Collider> ().enabled = flag;
	}
}
