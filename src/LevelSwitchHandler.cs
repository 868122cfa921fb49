/*
 * Moves the player through a loop of stages inside one scene. Each stage is a starting position
 * paired with the spawn manager at the same index. Start rotates the player upright and then
 * begins stage 0. Later stages are reached through LevelSelection.OnContinuePressed, while
 * EnemySpawnManager.OnLevelCompleted freezes control in between. moveCounter always holds the
 * index of the next stage and is advanced and wrapped by incrementCounter.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour
{
   	public TutorialScript Tutorial;
	public PlayerScript player;
    public HudScript hud;
    public Transform[] levelStartingPositions;
    public EnemySpawnManager[] levelSpawnManagers;
	int moveCounter = 0;
    /// <summary>
    /// These are per-stage horizontal aim limits, applied by incrementCounter. Each array has four
    /// entries, so at most four spawn managers can be indexed.
    /// </summary>
    int[] moveMinOffsets = new int[] { -65, -30, -155, 0 };
    int[] moveMaxOffsets = new int[] { 55, 50, 60, 90 };
    Transform currentStartPos;
    EnemySpawnManager currentSpawnManager;
	public BarricadeScript[] Barricade;
	public BarrelScript[] Barrels;
	public DayNightCycle dayNightCycle;

	void OnEnable () 
	{
        // Subscribed on enable and removed on disable, so a disabled handler reacts to neither
        // event.
        EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
        LevelSelection.OnContinuePressed += onContinuePressed;
	}

	void OnDisable () 
	{
        EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
        LevelSelection.OnContinuePressed -= onContinuePressed;
	}

	void Start () 
	{
		StartLevel ();
	}

	public void StartLevel()
	{
		player.gameObject.SetActive (true);
		// startMovement runs only after the one-second rotation back to z 0 finishes.
		LeanTween.rotateZ(player.gameObject, 0, 1).setOnComplete(startMovement);
		// The store and its top bar are shown or hidden according to the stored tutorial flag.
		hud.store.topBar.gameObject.SetActive(PreferenceManager.getGameTutorialShowin());
		hud.store.gameObject.SetActive(PreferenceManager.getGameTutorialShowin());
	}

	// Listeners 
	void findAudioListeners(){
		// Debugging aid: writes the name of every AudioListener found in the scene at error level.
		AudioListener[] listeners = FindObjectsOfType<AudioListener> ();
		for (int i=0; i <listeners.Length; i++)
			Debug.LogError (listeners [i].name);
	}

	public void startMovement()
	{
		// Always restarts at stage 0, then lets incrementCounter point at stage 1.
		moveCounter = 0;
        currentStartPos = levelStartingPositions[moveCounter];
        currentSpawnManager = levelSpawnManagers[moveCounter];
        player.moveplayer(currentStartPos, currentSpawnManager);
		incrementCounter ();
	}

	BarricadeScript resetAndEnableBarricade(int id)
	{
		return null;		
	}

	void resetAllBarrels()
	{
	}

    public void OnLevelComplete()
    {
		player.hideGuns ();
		hud.resetPowers ();
        player.controlScript.enabled = false;    
        hud.lvlComplete();
    }

    void incrementCounter()
    {
		dayNightCycle.changeTime ();
		resetAllBarrels ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Start");
		player.Barricade = resetAndEnableBarricade (moveCounter);    
		// The limits come from the stage the player was just moved to, because the counter
		// advances only after they are set. Example: moving to stage 2 sets limits of -155 to 60.
		player.controlScript.minimumX = moveMinOffsets[moveCounter];
        player.controlScript.maximumX = moveMaxOffsets[moveCounter];
        moveCounter++;
        // Wraps after the last spawn manager; with four managers, 3 advances to 0.
        moveCounter = (moveCounter >= levelSpawnManagers.Length) ? 0 : moveCounter;
    }

    int getRandomStartingPosition()
    {
        return Random.Range(0, levelSpawnManagers.Length);
    }

    void onContinuePressed()
    {
        hud.disableLvlComplete();
		hud.store.gameObject.SetActive (true);
		hud.aim.SetActive (false);
		Constants.reset();
		// disable the current one 
		currentSpawnManager.gameObject.SetActive (false);
		currentStartPos.gameObject.SetActive (false);

		// The next stage is read with the counter incrementCounter already advanced, before it
		// advances again below. Swapping these steps would skip a stage.
		Transform nextStartPos = levelStartingPositions [moveCounter];
		EnemySpawnManager nextspawnManager = levelSpawnManagers [moveCounter];

		Tutorial.spawnManager = nextspawnManager;
		Tutorial.gameObject.SetActive (true);
		player.moveplayer (nextStartPos, nextspawnManager);
		incrementCounter ();
		currentSpawnManager = nextspawnManager;
		currentStartPos = nextStartPos;

        // Control that OnLevelComplete disabled is restored only here.
        player.controlScript.enabled = true;
		hud.store.topBar.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1,false,0);
    }
}
