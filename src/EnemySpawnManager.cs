/*
 * Drives enemy spawning for a stage. Awake sets gravity, creates pools for three enemy prefabs and
 * collects spawn points from four parent objects; startSpawning then builds an AsLevelManager and
 * either sets a tutorial enemy count or starts the coroutine for the current mission type. The
 * mission coroutines ask the level manager for enemy type ids and pass them to spawnEnemy, which
 * spawns the matching prefab, gives it health from the level manager and records it in enemyList.
 * spawnRoutine keeps going while LMC.g_enemyUnitsRemaining stays above zero, a count nothing in
 * this class lowers, and PABspawnRoutine keeps going until Constants.hasGameplayStopped is set.
 * When the count-based loops end, a delay follows, then either a boss spawn or the static
 * OnLevelCompleted event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawnManager : MonoBehaviour {

    /// <summary>
    /// Passed as the second spawn argument for planes and tutorial copters.
    /// </summary>
    const float COMMON_SPAWN_POINT = 50f;
    /// <summary>
    /// Values that startSpawning writes into LMC.g_enemyUnitsRemaining in its two tutorial
    /// branches.
    /// </summary>
    const int TUTORIAL_ENEMIES = 3;
    const int AirStrike_Enemies=5;
    public Transform[] tutorialPoints;
    public GameObject SpawnPointParent,TankSpawnPointParent,CopterSpawnPointParent,PlaneSpawnPointParent;

    /// <summary>
    /// Static, so subscribers hear it whichever instance raises it. It is raised when a count-based
    /// spawn loop ends without a boss, or by callLevelComplete.
    /// </summary>
    public static event System.Action OnLevelCompleted;

    /// <summary>
    /// mStartSpawnDelay is the wait before each spawn coroutine's first attempt.
    /// </summary>
    float mStartSpawnDelay = 3f, mGrenadeNextActiveTime = 0.05f;

    /// <summary>
    /// Pause between the end of a spawn loop and the boss-or-completion step.
    /// </summary>
    public float levelCompleteOrBossShowDelay;

    /// <summary>
    /// Wait between loop iterations. It starts at 1 second and is replaced by
    /// Methods.getRandomNumber(300, 550) / 100 after each spawn, so an iteration that spawns
    /// nothing reuses the last value.
    /// </summary>
    float spawnTimer = 1f;
    float mBulletsTimerFistStart;
    int mTanksDestroyed, mCoptersDestroyed, mSoldiersDestroyed, mTotalKillBonus;
    int soldierSign = 1, rocketSign = 1, jeepSign = 1, rocketJeepSign = 1, copterSign = 1;
    PlayerScript player ;

    int mEnemyCountTutorial;
    float mPlayerHealth;

    public EnemySoldierScript simpleSoldierPrefab;
    public EnemyCommandoScript commandoPrefab;
    public EnemyTankScript tankPrefab;
    public EnemyCopterScript helicopterPrefab;
    public EnemyMGJeepScript enemyMgJeepPrefab;
    public EnemyRocketJeepScript enemyRocktJeepPrefab;
    public EnemyPlaneScript enemyPlanePrefab;
    public EnemyBossScript enemyBossPrefab;
    public GameObject LevelCompleteFailPrefab;
    /// <summary>
    /// Created in startSpawning and lazily wherever it is still null; every spawn path reads health
    /// and type ids from it.
    /// </summary>
    AsLevelManager levelManagerScript;
    List<GameObject> spawnPointList;
    List<GameObject> tankSpawnPointList;
    List<GameObject> copterSpawnPointList;
    List<GameObject> planeSpawnPointList;
    /// <summary>
    /// Every enemy spawned by this component, kept until refreshList clears it.
    /// </summary>
    List<EnemyScript> enemyList;

    /// <summary>
    /// Counts unpaused iterations of tutorialSpawnRoutine; a soldier spawns only while it is below
    /// TUTORIAL_ENEMIES.
    /// </summary>
    int tutorialEnemyCounter = 0;
    HudScript hud;

    /// <summary>
    /// Physics.gravity is a global setting, so this affects every rigidbody in the scene. Spawn
    /// point lists are filled here so they exist before any coroutine asks for a position.
    /// </summary>
    void Awake()
    {
        Physics.gravity = new Vector3(0, -9.8f, 0);
        player = Methods.getPlayer().GetComponent<PlayerScript>();
        enemyList = new List<EnemyScript>();
        ObjectPool.CreatePool<EnemySoldierScript>(simpleSoldierPrefab, 4);
        ObjectPool.CreatePool<EnemyCommandoScript>(commandoPrefab, 2);
        ObjectPool.CreatePool<EnemyMGJeepScript> (enemyMgJeepPrefab, 2);
        saveSpawnPoints();
        hud = Methods.getHud();

    }

    /// <summary>
    /// The two tutorial flags are checked in order. If getGameFiringTutorialShowin() is false, 3
    /// units are expected; otherwise, if getGameTutorialShowin() is false, 5 are expected. Only
    /// when both are true does a mission coroutine start. The tutorial branches start nothing here;
    /// onTutorialSpawning or tutorialSpawn do that.
    /// </summary>
    public void startSpawning()
    {
        levelManagerScript = new AsLevelManager ();

        if (!PreferenceManager.getGameFiringTutorialShowin())
        {
			LMC.g_enemyUnitsRemaining = TUTORIAL_ENEMIES;
        }
        else if (!PreferenceManager.getGameTutorialShowin())
        {
            LMC.g_enemyUnitsRemaining = AirStrike_Enemies;
        }
        else 
        {
            missionStartFunctionality();
        }
        
    }

	void testSpawn()
	{
		spawnEnemy (0);
	}

    /// <summary>
    /// Coroutines are started by name, so these strings must match the method names exactly.
    /// KillTUnit and Timed set 999 remaining units, so spawnRoutine runs until that count is
    /// lowered, while KillNUnits uses the planned total. PointAtoB leaves the count alone because
    /// its routine checks hasGameplayStopped instead. Other mission types start nothing.
    /// </summary>
    void missionStartFunctionality()
    {
        switch (Constants.currentMissionType)
        {
            case Constants.MissionType.KillTUnit:
            case Constants.MissionType.Timed:
                LMC.g_enemyUnitsRemaining = 999;
                StartCoroutine("spawnRoutine");
                break;

            case Constants.MissionType.PointAtoB:
                StartCoroutine("PABspawnRoutine");
                break;

            case Constants.MissionType.KillNUnits:
                LMC.g_enemyUnitsRemaining = levelManagerScript.getTotalEnemies();
                StartCoroutine("spawnRoutine");
                break;
        }
    }

	public void onTutorialSpawning()
	{
		StartCoroutine("tutorialSpawnRoutine");
	}

	/// <summary>
	/// A soldier of type 0 spawns on each of the first TUTORIAL_ENEMIES unpaused iterations. After
	/// that the loop keeps waiting the last spawnTimer value until LMC.g_enemyUnitsRemaining
	/// reaches zero. Paused iterations do not advance tutorialEnemyCounter.
	/// </summary>
	IEnumerator tutorialSpawnRoutine()
	{
		yield return new WaitForSeconds (mStartSpawnDelay);

		while (LMC.g_enemyUnitsRemaining > 0) 
		{
			if (!Methods.isPaused ()) 
			{
                if (tutorialEnemyCounter < TUTORIAL_ENEMIES)
                {
                    spawnEnemy(0);
                    spawnTimer = ((float)Methods.getRandomNumber(300, 550) / 100);
                }
                tutorialEnemyCounter++;
            }

			yield return new WaitForSeconds (spawnTimer);
		}

        // Because AsLevelManager.IsBossLevel returns false, this step ends in OnLevelCompleted
        // after the delay.
        yield return new WaitForSeconds (levelCompleteOrBossShowDelay);
        Debug.Log("IsBOSS=="+levelManagerScript.IsBossLevel());
        if (levelManagerScript.IsBossLevel())
        {
            spawnBoss();
        }
        else
        {
            if (OnLevelCompleted != null)
            {
                OnLevelCompleted();
            }
        }
    }
    /// <summary>
    /// Adds one to the remaining-unit count so the boss counts as a unit and places it at the next
    /// tank spawn point. It uses the level manager's boss health, which is set only on levels
    /// divisible by 10.
    /// </summary>
    public void spawnBoss()
    {
        LMC.g_enemyUnitsRemaining++;
        Methods.getHud().updateHUD();
        EnemyBossScript bosScript = enemyBossPrefab.Spawn(getFixedTankSpawnPoint());
        if (levelManagerScript == null)
        {
          levelManagerScript= new AsLevelManager();
        }
        bosScript.onBossSpawn(levelManagerScript.getBossHealth(), 15f,null);
        enemyList.Add(bosScript);
    }

	public  void tutorialSpawn(float pDelay, int pUnitId, int pPos,bool pShowArrow,bool isInvul)
	{
		StartCoroutine (tutorialDelaySpawn (pDelay, pUnitId, pPos,pShowArrow,isInvul));
	}


	/// <summary>
	/// pPos indexes tutorialPoints, so it must lie within that array. The delay runs in a
	/// coroutine, so tutorialSpawn returns at once.
	/// </summary>
	IEnumerator tutorialDelaySpawn(float pDelay, int pUnitId, int pPos,bool pShowArrow,bool isInvul)
	{
		yield return new WaitForSeconds (pDelay);
        Debug.Log("DelayRoutine");
        spawnEnemy(pUnitId, tutorialPoints[pPos].position , pShowArrow,isInvul);
    }

    public void callLevelComplete()
    {
        if (OnLevelCompleted != null)
        {
            OnLevelCompleted();
        }
    }

    /// <summary>
    /// A spawn is attempted only while the game is unpaused, the player is alive, gameplay has not
    /// stopped and fewer than 4 units are in the scene; a blocked iteration waits the previous
    /// spawnTimer and checks again. In KillTUnit missions generateEnemyId returns -1 once the
    /// shuffled order is used up, and -1 matches no case in spawnEnemy, so nothing spawns.
    /// </summary>
    IEnumerator spawnRoutine()
    {
        yield return new WaitForSeconds (mStartSpawnDelay);
        while (LMC.g_enemyUnitsRemaining  > 0)
        {
            if (!Methods.isPaused() && !player.isPlayerDead() && !Constants.hasGameplayStopped && Constants.UNITS_IN_SCENE<4) 
            {
                if (levelManagerScript == null)
                {
                    levelManagerScript = new AsLevelManager ();
                }
                spawnEnemy(levelManagerScript.generateEnemyId());
                spawnTimer = ((float)Methods.getRandomNumber(300, 550) / 100);
                Debug.Log("Spawning");
              }

		  
            yield return new WaitForSeconds (spawnTimer);
		}

        yield return new WaitForSeconds (levelCompleteOrBossShowDelay);
        Debug.Log("IsBossLevel" + levelManagerScript.IsBossLevel());
        if (levelManagerScript.IsBossLevel())
        {
            spawnBoss();
        }
        else
        {
            if (OnLevelCompleted != null)
            {
                OnLevelCompleted();
            }
        }
    }

    /// <summary>
    /// Keeps live enemies below Constants.PAB_MaxEnemyPresent. Unlike the other routines, it raises
    /// no completion event and has no boss step.
    /// </summary>
    IEnumerator PABspawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);
        while (!Constants.hasGameplayStopped)
        {
            if (!Methods.isPaused() && !player.isPlayerDead() && Constants.PAB_CurrentEnemyPresent < Constants.PAB_MaxEnemyPresent)
            {
				if (levelManagerScript == null)
				{
					levelManagerScript = new AsLevelManager ();
				}
                spawnEnemy(levelManagerScript.generateEnemyId());
				spawnTimer = ((float)Methods.getRandomNumber(300, 550) / 100);

            }
            
            yield return new WaitForSeconds(spawnTimer);
        }
    }

    private void spawnEnemy(int pEnemyType)
    {

        // Refreshes Constants.totalEnemies from the plan and refuses to spawn once
        // Constants.totalSpawn exceeds that total. Equal counts still allow a spawn, and this
        // method does not change totalSpawn itself.
        Constants.totalEnemies = levelManagerScript.getTotalEnemies();
        if (Constants.totalSpawn > levelManagerScript.getTotalEnemies())
        {
            Debug.Log("TotalSpawnAre:::" + Constants.totalSpawn + "  TotalEnemiesinLevel" + Constants.totalEnemies);
            return;
        }
		Debug.Log("TotalSpawnAre:::" + Constants.totalSpawn +"  TotalEnemiesinLevel"+Constants.totalEnemies);
        Debug.Log("Type" + pEnemyType);

        bool isKillUnitEnemy = false;
        // Only in KillTUnit missions, an enemy whose type id equals Constants.UnitToKill_Id is
        // flagged as the kill target.
        if (Constants.currentMissionType == Constants.MissionType.KillTUnit && pEnemyType == Constants.UnitToKill_Id)
        {
            isKillUnitEnemy = true;
        }

        // PointAtoB missions take the spawn position from the pAB*StartPoint transforms; other
        // missions take it from the fixed spawn point lists.
        bool isPoint = Constants.currentMissionType == Constants.MissionType.PointAtoB;

        // Type ids match AsLevelManager's health indexes: 0 soldier, 1 commando, 2 MG jeep, 3
        // rocket jeep, 4 copter, 5 tank, 6 plane. Any other id, including -1, spawns nothing.
        switch (pEnemyType)
        {
            case 0:
                EnemySoldierScript soldierScript = simpleSoldierPrefab.Spawn(isPoint ? pABSoldierStartPoint().position : getFixedSpawnPoint());
                if (levelManagerScript == null)
                {
                    levelManagerScript= new AsLevelManager();
                }
                soldierScript.onSpawn(levelManagerScript.getEnemyHealth(0), 2f, isKillUnitEnemy, pABSoldierEndPoint());
                soldierScript.onSpawn(false);
                enemyList.Add(soldierScript);
                break;
            case 1:
                EnemyCommandoScript commandoScript = commandoPrefab.Spawn(isPoint ? pABSoldierStartPoint().position : getFixedSpawnPoint());
                if (levelManagerScript == null)
                {
                    levelManagerScript= new AsLevelManager();
                }
                commandoScript.onSpawn(levelManagerScript.getEnemyHealth(1), 2f, isKillUnitEnemy, pABSoldierEndPoint());
                commandoScript.onSpawn();
                enemyList.Add(commandoScript);
                break;
            case 2 :
                EnemyMGJeepScript mgJeepScript = enemyMgJeepPrefab.Spawn(isPoint ? pABSoldierStartPoint().position : getFixedSpawnPoint());
                if (levelManagerScript == null)
                {
                    levelManagerScript= new AsLevelManager();
                }
                mgJeepScript.onMgJeepSpawn(levelManagerScript.getEnemyHealth(2),2f, isKillUnitEnemy, pABVehicleEndPoint());
                enemyList.Add(mgJeepScript);
                break;
            case 3:
                // The sign flips before each rocket jeep, so successive ones get 13, 17, 13 and so
                // on as the second argument.
                rocketJeepSign = rocketJeepSign * -1;
                EnemyRocketJeepScript rocketJeep = enemyRocktJeepPrefab.Spawn(isPoint ? pABVehicleStartPoint().position : getFixedTankSpawnPoint());
                rocketJeep.onRocketJeepSpawn(levelManagerScript.getEnemyHealth(3), 15 + (rocketJeepSign * 2), isKillUnitEnemy, pABVehicleEndPoint());
                enemyList.Add(rocketJeep);
                break;
            case 5:
                // Same alternation for tanks: 13, 17, 13 and so on.
                tankSign = tankSign * -1;
                EnemyTankScript tank = tankPrefab.Spawn(isPoint ? pABVehicleStartPoint().position : getFixedTankSpawnPoint());
                if (levelManagerScript == null)
                {
                    levelManagerScript = new AsLevelManager();
                }
                tank.onTankSpawn(levelManagerScript.getEnemyHealth(5), 15 + (tankSign*2), isKillUnitEnemy, pABVehicleEndPoint());
                enemyList.Add(tank);
                break;
            case 4:
                // Copters alternate the same way: 65, 75, 65 and so on.
                copterSign = copterSign * -1;
                EnemyCopterScript copterScript = helicopterPrefab.Spawn(isPoint ? pABCopterStartPoint().position : getFixedCopterSpawnPoint());
                if (levelManagerScript == null)
                {
                    levelManagerScript= new AsLevelManager();
                }
                copterScript.onCopterSpawn(levelManagerScript.getEnemyHealth(4), 70 + (copterSign*5), isKillUnitEnemy, pABCopterEndPoint());
                enemyList.Add(copterScript);
                break;
		case 6 :
			EnemyPlaneScript planeScript = enemyPlanePrefab.Spawn(isPoint ? pABSoldierStartPoint().position : getFixedPlaneSpawnPoint());
				if (levelManagerScript == null)
				{
					levelManagerScript= new AsLevelManager();
				}
			planeScript.onPlaneSpawn(levelManagerScript.getEnemyHealth(6),COMMON_SPAWN_POINT,isKillUnitEnemy,pABSoldierEndPoint());
				enemyList.Add(planeScript);
			break;

            default:
                break;
        }
    }

    /// <summary>
    /// Tutorial variant: it spawns at the given position with no total-spawn check and no
    /// kill-target flag. isInvul applies only to soldiers, and pShowArrow reaches only the
    /// soldier's onSpawn. Tanks and copters ignore pPos and use the fixed spawn points. Types 2, 3
    /// and 6 spawn nothing here.
    /// </summary>
    private void spawnEnemy(int pEnemyType,Vector3 pPos,bool pShowArrow,bool isInvul)
    {
      
        Debug.Log("TYPE"+pEnemyType);
        switch (pEnemyType)
        {
            case 0:
                Debug.Log("Soldier");
                EnemySoldierScript soldierScript = simpleSoldierPrefab.Spawn(pPos);
                soldierScript.Invulnerable = isInvul;
                if(levelManagerScript==null)
                {
                    levelManagerScript= new AsLevelManager();
                }
                soldierScript.onSpawn(levelManagerScript.getEnemyHealth (0), 2f,false, pABSoldierEndPoint());
                soldierScript.onSpawn(pShowArrow);
                enemyList.Add(soldierScript );
                break;
            case 1:
                EnemyCommandoScript commandoScript = commandoPrefab.Spawn(pPos);
                if(levelManagerScript==null)
                {
                    levelManagerScript= new AsLevelManager();
                }
                commandoScript.onSpawn(levelManagerScript.getEnemyHealth (1), 2f, false, pABSoldierEndPoint());
                enemyList.Add(commandoScript );
                break;

            case 5:
                EnemyTankScript tank = tankPrefab.Spawn(getFixedTankSpawnPoint());
                if(levelManagerScript==null)
                {
                    levelManagerScript= new AsLevelManager();
                }
               
                tank.onTankSpawn(levelManagerScript.getEnemyHealth(5), 2f, false, pABVehicleEndPoint());
                enemyList.Add(tank);
                break;
            case 4:
                EnemyCopterScript copterScript = helicopterPrefab.Spawn(getFixedCopterSpawnPoint());
                if(levelManagerScript==null)
                {
                    levelManagerScript= new AsLevelManager();
                }
                copterScript.onCopterSpawn(levelManagerScript.getEnemyHealth(4), COMMON_SPAWN_POINT, false, pABCopterEndPoint());
                enemyList.Add(copterScript);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Raises the remaining count by 5 and spawns five soldiers at once through the checked
    /// spawnEnemy. Some of them are refused if Constants.totalSpawn already exceeds the planned
    /// total.
    /// </summary>
    public void tutorialSpawn()
    {
        LMC.g_enemyUnitsRemaining += 5;
        for (int i = 0; i < 5; i++)
        {
            spawnEnemy(0);
        }
    }

    /// <summary>
    /// Round robin over the shuffled soldier points: with 3 points the counter values 0, 1, 2, 3
    /// pick indexes 0, 1, 2, 0. SpawnPointParent needs at least one child, since the index is taken
    /// modulo the count.
    /// </summary>
    private Vector3 getFixedSpawnPoint()
    {
        return spawnPointList[spawnPointCounter++%spawnPointList.Count].transform.position;
    }

    /// <summary>
    /// Same round robin over tank points in hierarchy order; rocket jeeps and the boss share it.
    /// </summary>
    private Vector3 getFixedTankSpawnPoint()
    {
        return tankSpawnPointList[tankSpawnPointCounter++ % tankSpawnPointList.Count].transform.position;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the max, so each pick can land on any copter point,
    /// independent of earlier picks.
    /// </summary>
    private Vector3 getFixedCopterSpawnPoint()
    {
        return copterSpawnPointList[Random.Range(0, copterSpawnPointList.Count)].transform.position;
    }

    private Vector3 getFixedPlaneSpawnPoint()
    {
        return planeSpawnPointList[Random.Range(0, planeSpawnPointList.Count)].transform.position;
    }

    /// <summary>
    /// Flips on every tank spawned by the checked spawnEnemy.
    /// </summary>
    int tankSign = 1;

    /// <summary>
    /// Round-robin indexes for getFixedSpawnPoint and getFixedTankSpawnPoint; both start at 0 and
    /// only grow.
    /// </summary>
    int spawnPointCounter, tankSpawnPointCounter;

    /// <summary>
    /// Picks a random point on the edge of a 100 by 100 square centred on the origin, at height
    /// -1.2. Half the time z is fixed at plus or minus 50 with a random x; otherwise x is fixed at
    /// plus or minus 50 with a random z. Random.Range(0, 10) &gt; 4 holds for the values 5 to 9, so
    /// each sign has even odds.
    /// </summary>
    private Vector3 getSpawnPosition()
    {
        float rand = Random.Range(0, 10);
        float rand2 = -404;
        Vector3 position = Vector3.zero;

        if (rand < 5)
        {
            rand2 = Random.Range(0, 10) > 4 ? -1f : 1f;
            position = new Vector3(Random.Range(-50f, 50f), -1.2f, (50 * rand2));
        }
        else
        {
            rand2 = Random.Range(0, 10) > 4 ? -1f : 1f;
            position = new Vector3((50 * rand2), -1.2f, Random.Range(-50f, 50f));
        }
        return position;
    }

    /// <summary>
    /// Same edge rule as getSpawnPosition, at height 10.
    /// </summary>
    private Vector3 getCopterSpawnPosition()
    {
        float rand = Random.Range(0, 10);
        float rand2 = -404;
        Vector3 position = Vector3.zero;

        if (rand < 5)
        {
            rand2 = Random.Range(0, 10) > 4 ? -1f : 1f;
            position = new Vector3(Random.Range(-50f, 50f), 10f, (50 * rand2));
        }
        else
        {
            rand2 = Random.Range(0, 10) > 4 ? -1f : 1f;
            position = new Vector3((50 * rand2), 10f, Random.Range(-50f, 50f));
        }
        return position;
    }

    /// <summary>
    /// Sums the three destroyed counters and 1.5 times player health, truncated: 2 + 3 + 10 kills
    /// with 80 health give 15 + 120 = 135.
    /// </summary>
    private int calculateStageCompletionCash()
    {
        int money = mCoptersDestroyed + mTanksDestroyed + mSoldiersDestroyed + (int)(mPlayerHealth * 1.5f) ;
        if (levelManagerScript.IsBossLevel())
        {
            money += (int)levelManagerScript.getEnemyHealth(7);
        }
        return money;
    }

    /// <summary>
    /// foreach over a Transform visits only its direct children. Only the soldier list is shuffled;
    /// the tank list keeps hierarchy order for its round robin, and copter and plane points are
    /// picked at random later.
    /// </summary>
    private void saveSpawnPoints()
    {
        spawnPointList = new List<GameObject>();
        foreach (Transform t in SpawnPointParent.transform)
        {
            spawnPointList.Add(t.gameObject);
        }
        Methods.Shuffle(spawnPointList);

        tankSpawnPointList = new List<GameObject>();
        foreach (Transform t in TankSpawnPointParent.transform)
        {
            tankSpawnPointList.Add(t.gameObject);
        }

        copterSpawnPointList = new List<GameObject>();
        foreach (Transform t in CopterSpawnPointParent.transform)
        {
            copterSpawnPointList.Add(t.gameObject);
        }

		planeSpawnPointList = new List<GameObject>();
		foreach (Transform t in PlaneSpawnPointParent.transform)
		{
			planeSpawnPointList.Add(t.gameObject);
		}
    }

    /// <summary>
    /// Empties the tracking list without recycling anything; call recycleAllEnemies first to
    /// recycle the tracked enemies.
    /// </summary>
    public void refreshList()
    {
        enemyList.Clear();
    }

    public List<EnemyScript> getEnemyList()
    {
        return enemyList;
    }

    /// <summary>
    /// Calls Recycle only on entries whose GameObject is still active and leaves the list itself
    /// unchanged.
    /// </summary>
    public void recycleAllEnemies()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            
            if (enemyList[i].gameObject.activeSelf)
            {
                enemyList[i].Recycle();
            }
        }
    }

    public void killSpawning()
    {

    }

    /// <summary>
    /// Null until startSpawning or one of the lazy creations has run.
    /// </summary>
    public AsLevelManager getLevelManager()
    {
        return levelManagerScript;
    }

    /// <summary>
    /// In this class each pAB*StartPoint and pAB*EndPoint accessor returns null.
    /// </summary>
    public Transform pABSoldierStartPoint()
    {
        return null;
    }

    public Transform pABVehicleStartPoint()
    {
        return null;
    }

    public Transform pABCopterStartPoint()
    {
        return null;
    }

    public Transform pABSoldierEndPoint()
    {
        return null;
    }

    public Transform pABVehicleEndPoint()
    {
        return null;
    }

    public Transform pABCopterEndPoint()
    {
        return null;
    }

}
