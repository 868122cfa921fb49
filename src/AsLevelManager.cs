/*
 * Works out one level's enemy makeup from its level number: how many of each of three enemy types
 * appear, a shuffled order in which their type ids are handed out, health per type, and boss
 * health on every tenth level. The constructors fix the order of work. calculateStrategy fills
 * individualEnemyCount and totalEnemies and sets isBossLvl, shuffleEnemyList expands those counts
 * into enemySpawnId, and calculateHealth reads isBossLvl. A spawner then pulls ids one at a time
 * through generateEnemyId and health through getEnemyHealth, and the stage-end methods turn kill
 * counts and remaining health into cash and stars.
 */
using UnityEngine;

public class AsLevelManager
{
    int[] unitIds = {0,1,2,3,4,5,6};
    /// <summary>
    /// Per-type tables indexed by enemy type id; the count and health loops below read only the
    /// first TOTAL_ENEMIES (3) entries.
    /// </summary>
    float[] baseHealthArray = {10,15,20,70,80,90,115,130,150};
    float[] healthOffsetArray = {2,2,2,0.3f,0.4f,0.5f,0.6f,0.6f,0.2f};
    int[] unitUnlockLevelArray = {1,3,5,7,9,11,13,15,-1};

    int[] unitStartingCountArray = {1,1,1,1,1,1,1,1};
    /// <summary>
    /// -1 marks a type that, once unlocked, always gets exactly one unit, skipping the level-based
    /// growth and the cap.
    /// </summary>
    int[] unitIncrementCountArray = {2,3,3,3,3,3,-1,7,-1};
    int[] unitMaxCountArray = {7,7,7,5,5,5,-1,5,1};

    const int MINIMUM_ENEMIES = 15;
    const int MAXIMUM_ENEMIES = 150;

    /// <summary>
    /// Number of enemy types this class counts, shuffles and gives health to; it also sizes
    /// individualEnemyCount and currentHealthArray.
    /// </summary>
    const int TOTAL_ENEMIES = 3;

    /// <summary>
    /// Any level divisible by this, e.g. 10, 20 or 30, sets isBossLvl.
    /// </summary>
    const int BOSS_SHOW_LEVEL = 10;

    const float BOSS_BASE_HEALTH = 300;
    const float BOSS_HEALTH_STEP = 50;
    bool isBossLvl = false;

    float currentBossHealth;
    int currentLevel;
    int totalEnemies = 0;

    int[] individualEnemyCount = new int [TOTAL_ENEMIES];
    int[] enemySpawnId;
    float[] currentHealthArray;
    /// <summary>
    /// Next index into enemySpawnId that generateEnemyId returns; it equals the array length once
    /// every id in the pass has been handed out.
    /// </summary>
    int spawnIdCounter = 0;

    bool lvlHasParatrooper;

    /// <summary>
    /// Builds the plan for an explicit level and, unlike the parameterless constructor, leaves
    /// Constants.totalEnemies untouched. The three calls must keep this order: shuffling needs the
    /// counts and total, and boss health needs the flag set by calculateStrategy.
    /// </summary>
    public AsLevelManager(int pLevel)
    {
        this.currentLevel = pLevel;
        calculateStrategy();
        shuffleEnemyList();
        calculateHealth();
    }

    public AsLevelManager()
    {
        this.currentLevel = PreferenceManager.getLevelNumber();
        calculateStrategy();
        shuffleEnemyList();
        calculateHealth();
        Constants.totalEnemies = totalEnemies;
    }

    public void shuffleEnemyList()
    {


        // Sized by totalEnemies, which calculateStrategy keeps equal to the sum of
        // individualEnemyCount, so the loop fills every slot; counts {2,1,0} give {0,0,1} before
        // Methods.Shuffle is applied.
        enemySpawnId = new int[totalEnemies];

        int counter = 0;
        for (int i = 0; i < TOTAL_ENEMIES; i++) 
        {
            for(int j = 0; j < individualEnemyCount[i]; j++)
            {
                enemySpawnId[counter] = i;
                counter ++;
            }
        }

        Methods.Shuffle (enemySpawnId);
    }

    public int generateEnemyId()
    {
        // Outside KillTUnit missions the sequence wraps: after the last id the counter goes back
        // to 0 and the same order repeats. In KillTUnit missions an exhausted sequence yields -1
        // and the counter stays at the length.
        if(Constants.currentMissionType != Constants.MissionType.KillTUnit)
        {
            if(spawnIdCounter == enemySpawnId.Length)
            {
                spawnIdCounter = 0;
                Debug.Log("reset spawn counter " + Constants.currentMissionType);
            }
        }
        else
        {
              if (spawnIdCounter == enemySpawnId.Length)
             {
                    return -1;
              }
        }

        return enemySpawnId [spawnIdCounter++];
    }

    public bool isLastEnemy()
    {
        // In wrapping missions this turns false again on the next generateEnemyId call, because
        // that call resets the counter first.
        return spawnIdCounter == enemySpawnId.Length;
    }

    public int getTotalEnemies()
    {
        return totalEnemies;
    }

    public float getEnemyHealth(int id)
    {
       
        // When PreferenceManager.getGameTutorialShowin() returns false, every type gets a flat 30
        // health instead of its level-scaled value.
        if(!PreferenceManager.getGameTutorialShowin())
        {
            return 30.0f;
        }

        return currentHealthArray [id];
    }

    public int getEnemyCount(int id)
    {
        int enemyCount = individualEnemyCount [id];
        // A type with no units this level reports -1 rather than 0.
        return enemyCount == 0 ? -1 : enemyCount;
    }

    /// <summary>
    /// Each unlocked type gets startingCount + level / increment (integer division), capped at its
    /// max, and the result is added to totalEnemies, which starts at 0, so this must run once per
    /// instance. At level 8 type 0 gets 1 + 8/2 = 5, type 1 gets 1 + 8/3 = 3 and type 2 (unlocked
    /// at 5) gets 3, for a total of 11. At level 20 all three reach their cap of 7, for a total of
    /// 21.
    /// </summary>
    void calculateStrategy()
    {
        for (int i = 0; i < TOTAL_ENEMIES; i++) 
        {
            if (isEnemyUnlocked (i)) 
            {
                if (unitIncrementCountArray [i] == -1) 
                {
                    individualEnemyCount [i] = 1;
                }
                else
                {
                    individualEnemyCount [i] = (unitStartingCountArray [i] + currentLevel / unitIncrementCountArray [i]);

                    if (individualEnemyCount [i] >= unitMaxCountArray [i]) 
                    {
                        individualEnemyCount [i] = unitMaxCountArray [i];
                    }
                }

                totalEnemies += individualEnemyCount [i];
            }
        }

        Debug.Log("CurrentLevel::::::::::::::::::"+currentLevel);
        // Levels 1 to 6 discard the computed per-type counts and set their own below, rewriting
        // totalEnemies. Higher levels keep the computed counts and their summed total.
        if (currentLevel <= 6)
        {
            individualEnemyCount[0]=0;
            individualEnemyCount[1]=0;
            individualEnemyCount[2]=0;
        }

        // A level of 0 or below unlocks no type and matches none of these branches, so every count
        // and totalEnemies stay at 0.
        if (currentLevel == 1) 
        {
            individualEnemyCount [0] = 3;
            totalEnemies = individualEnemyCount [0];
        } 
        else if (currentLevel == 2) 
        {
            individualEnemyCount [0] = 5;
            totalEnemies = individualEnemyCount [0];
        } 
        else if (currentLevel == 3) 
        {
            individualEnemyCount [0] = 2;
            individualEnemyCount [1] = 1;
            totalEnemies = individualEnemyCount [0] + individualEnemyCount [1];
        } 
        else if (currentLevel == 4) 
        {
            individualEnemyCount [0] = 3;
            individualEnemyCount [1] = 1;
            totalEnemies = individualEnemyCount [0] + individualEnemyCount [1];
        } 
        else if (currentLevel == 5) 
        {
            individualEnemyCount [0] = 3;
            individualEnemyCount [1] = 2;
            totalEnemies = individualEnemyCount [0] + individualEnemyCount [1];
        } 
        else if (currentLevel == 6) 
        {
            individualEnemyCount [0] = 1;
            individualEnemyCount [1] = 2;
            individualEnemyCount [2] = 1;
            totalEnemies = individualEnemyCount [0] + individualEnemyCount [1] + individualEnemyCount [2];
        }

		Debug.Log("UNIT0" + individualEnemyCount [0]);
		Debug.Log("UNIT1" + individualEnemyCount [1]);
		Debug.Log("UNIT2" + individualEnemyCount [2]);

        // Runs after the hand-set overrides, so Constants receives the final counts.
        setLevelEnemiesDetails();

        // isBossLvl only feeds calculateHealth; IsBossLevel does not read it.
        if (currentLevel % BOSS_SHOW_LEVEL == 0)
        {
            isBossLvl = true;
        }
    }

    void setLevelEnemiesDetails()
    {
        Constants.total_count_male = individualEnemyCount[0];
        Constants.total_count_female = individualEnemyCount[1];
        Constants.total_count_fat = individualEnemyCount[2];

    }

    /// <summary>
    /// Health per type is base + (level - unlockLevel) / base + offset, using float division. At
    /// level 8 type 0 gets 10 + 7/10 + 2 = 12.7 and type 1 gets about 17.33. Below a type's unlock
    /// level the middle term turns negative: type 1 at level 1 gets about 16.87.
    /// </summary>
    void calculateHealth()
    {
        currentHealthArray = new float[TOTAL_ENEMIES];

        for (int i = 0; i < currentHealthArray.Length; i++) 
        {
            currentHealthArray [i] = baseHealthArray [i] + ((currentLevel - unitUnlockLevelArray[i]) / baseHealthArray [i]) + healthOffsetArray [i];
        }

        if (isBossLvl)
        {
            // Boss health grows by 50 for each level past 10, so level 10 gives 300 and level 20
            // gives 800. On other levels currentBossHealth stays at its default of 0.
            currentBossHealth = BOSS_BASE_HEALTH + ((currentLevel - BOSS_SHOW_LEVEL) * BOSS_HEALTH_STEP);
        }
    }

    /// <summary>
    /// A type is available once currentLevel reaches its entry in unitUnlockLevelArray, e.g. type 2
    /// from level 5. In PointAtoB missions id 6 is always reported as locked.
    /// </summary>
    bool isEnemyUnlocked(int enemyId)
    {
        if (Constants.currentMissionType == Constants.MissionType.PointAtoB && enemyId == 6) 
        {
            return false;
        }

        return currentLevel >= unitUnlockLevelArray [enemyId];
    }

    /// <summary>
    /// Returns false regardless of isBossLvl, so the boss additions below and the boss branches in
    /// EnemySpawnManager are not taken.
    /// </summary>
    public bool IsBossLevel()
    {
        return false;
    }

    public int calculateStagebonus(float healthPercent)
    {
        // Stars start at 1 and gain one when healthPercent is at least 70, so 70 gives 2 and 69.9
        // gives 1.
        int starValue = 1;

        if (healthPercent >= 70)
        {
            starValue++;
        }

        if (IsBossLevel())
        {
            starValue += 2;
        }

        return starValue;
    }

    public int calculateStageCompletionCash()
    {
        // Methods.getRandomNumber(500, 700) is scaled down by 1000, which gives a factor of about
        // 0.5 to 0.7.
        float randomFactor = (float) Methods.getRandomNumber (500, 700) / 1000;

        float complexFactor = (Constants.kill_count_male *10f) + (Constants.kill_count_Female * 60f) + (Constants.kill_count_Fat * 3);


        // The cast truncates before the booster is applied. For example, 4 male, 1 female and 2
        // fat kills give 40 + 60 + 6 = 106. A factor of 0.6 turns that into 63, and a booster
        // multiplier of 1.5 then gives CeilToInt(94.5) = 95.
        int cash = (int) (randomFactor * complexFactor);

        if (IsBossLevel())
        {
            cash += (int) getBossHealth();
        }
        return Mathf.CeilToInt(cash*STATCONSTANTS.cashBoosterMultiplier());
    }

    public float getBossHealth()
    {
        return currentBossHealth;
    }

    public bool hasParatrooper()
    {
        Debug.Log("Paratroopers : "+lvlHasParatrooper);
        return lvlHasParatrooper;
    }
}
