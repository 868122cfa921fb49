/*
 * Base behaviour for pooled enemy units. onSpawn resets per-life state, counts the unit in and
 * starts one movement coroutine: navmesh chasing when a NavMeshAgent exists, otherwise a straight
 * plane run or a copter flight. At firing distance a unit calls startFiring, whose startFire loop
 * damages the player around the virtual OnStartingFire, OnGunFired and OnAttackDone hooks.
 * Subclasses fill these hooks with animations. setDamage drives hit, crawl and anger reactions;
 * when health runs out it updates the shared counters, calls playDeathAnimation, raises
 * OnEnemyKilled and recycles the object after recycleDelay.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {

	/// <summary>
	/// The event is static, so it is shared by every enemy and holds its subscribers until they
	/// unsubscribe. setDamage raises it once per death.
	/// </summary>
	public static event System.Action OnEnemyKilled;
	
	/// <summary>
	/// In the PointAtoB routines, a unit within this distance of targetTransform counts as escaped.
	/// </summary>
	private const float EXIT_DISTANCE_OFFSET = 5;
	private const float ANGRY_SPEED = 2f;

	public  LMC.UnitId unitId;
	/// <summary>
	/// Set together with health from pHealth on each spawn. health / MAX_HEALTH is the ratio used
	/// for the bar and for the 0.5 crawl and anger thresholds.
	/// </summary>
	private float MAX_HEALTH;	
	
    public Canon gun;
    public float rotationSpeed;
    public float moveSpeed;	
	private GameObject target;
    public float health;
    private float stopDistance;
    private Bullet hitBullet;
    private PlayerScript playerScript;
    private bool isFiring, isAlive;
    private Transform targetTransform;
    private UnityEngine.NavMeshAgent agent;
    private float distance;
    public float fireRate, fireDamage, startDelay;
    private RaycastHit hit;
    public Transform firePosition;
    public GameObject MuzzleFlash;
    public GameObject fireComponent;
    public GameObject Head;
    public float recycleDelay;
    private Vector3 MuzzleScale;

    public AudioSource spawnSound;
    public AudioSource hitSound;
    public AudioSource attackSound;
    public AudioSource deathSound;
    public HudScript hud;
    public bool isRocket = false;
    private bool isInVul = false;
	public HealthScript healthScript;

	public bool isPlane;
	public bool isTank;
	public bool isCopter;
	
	public float planeFireDistance;
	public float planeReturnDistance;
	public float planeLookBackTime;

	public float movementSpeed;
	
	public bool isKilledByHeadShot;
	private bool isTUnit;
	public GameObject tUnitHalo;

	bool isHit, isCrawling;
	
	bool shouldBeAngry, isAngry;
	/// <summary>
	/// The sign flips every frame in moveToTargetSimple, so the 0.000001 sideways nudge alternates
	/// and cancels out over each pair of frames.
	/// </summary>
	float offsetForShake = -1;
	bool isBaseSpeedSet;
	/// <summary>
	/// Captured once from the agent's first speed, so a unit reused after turning angry does not
	/// keep ANGRY_SPEED as its base.
	/// </summary>
	float baseSpeed;
	
	public ZombieAnimationHandler anim;
	protected bool shouldCrawl;
	
	private SkullDistance skull;
	bool isDownFirstTime;

	public bool Invulnerable
	{
		get
		{
			return isInVul;
		}
		set
		{
			isInVul = value;
		}
	}
	
    /// <summary>
    /// Must run on every reuse of a pooled unit, because all per-life flags, health and movement
    /// are reset here.
    /// </summary>
    public void onSpawn(float pHealth, float pStopDistamce, bool pTUnit, Transform exitTransform)
    {
#region Init
		isHit = isCrawling = false;
		isDownFirstTime = false;
		shouldBeAngry = isAngry = false;
		
        Methods.playSound(spawnSound);
		
		// Integer Random.Range(0, 100) yields 0 to 99, so 20 values pass, giving a 20% chance.
		// Crawling itself only happens above level 5, in setDamage.
		shouldCrawl = Random.Range(0, 100) < 20 ? true : false;
		
		// Anger is rolled, also at 20%, only from level 5; otherwise it stays false from the reset
		// above.
		if (PreferenceManager.getLevelNumber() >= 5)
	    	shouldBeAngry = Random.Range(0, 100) < 20 ? true : false;
		
		// A previous life may have ended crawling with a lowered collider.
		setColliderStanding();
		
        Constants.UNITS_IN_SCENE++;
        Constants.totalSpawn++;
		
        LMC.g_enemiesKilled++;
		
        if (Constants.totalEnemies < Constants.totalSpawn)
        {
        }


        healthScript = gameObject.GetComponent<HealthScript>();
        MAX_HEALTH = health = pHealth;
        stopDistance = pStopDistamce;
        isAlive = true;
        isFiring = false;
		gameObject.GetComponent<Collider>().enabled = true;
		
		isTUnit = pTUnit;
		if (isTUnit && tUnitHalo!=null)
		{
			tUnitHalo.SetActive(true);
		}
		
		if (Head != null)
		{
			Head.SetActive(true);
		}
		
		hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
#endregion
		
		
		#region NavMesh	
		
		// These lookups run while agent is still null. For units without a NavMeshAgent they
		// therefore repeat on every spawn; for navmesh units they run only on the first spawn.
		if (agent==null)
        {
            agent = gameObject.GetComponent<UnityEngine.NavMeshAgent>();

			// In PointAtoB missions no player target is cached, so the chase routines below skip
			// their target!=null branch. The player script is cached in every mission.
			if (Constants.currentMissionType != Constants.MissionType.PointAtoB)
            {
                target = GameObject.FindGameObjectWithTag("Player");
                targetTransform = target.transform;
                playerScript = target.GetComponent<PlayerScript>();
            }
            else
            {
                playerScript = Methods.getPlayer().GetComponent<PlayerScript>();
            }

            if (MuzzleFlash != null)
            {
                MuzzleScale = MuzzleFlash.transform.localScale;
            }
        }
		
		if(agent!=null) 
		{			
			if(!isBaseSpeedSet)
			{
				baseSpeed = agent.speed;
				isBaseSpeedSet = true;
			}
			agent.speed = baseSpeed;				
			agent.enabled = true;

			// Matches the distance at which moveToTargetNavMesh switches to firing.
			agent.stoppingDistance = stopDistance;
			StartCoroutine("moveToTargetNavMesh");
		}
		else if (isPlane)
		{
			StartCoroutine("planeStraightRoutine");
		}
		else if (isCopter)
		{
			StartCoroutine("moveToTargetSimple");
		}
#endregion

		// The bar stays hidden until the first damage, when setHealthBar turns it on.
		healthScript.enabled = false;
		
		// playerScript is set on the first spawn.
		skull = hud.unitDirection.showSkull(playerScript.controlScript.transform, transform, healthScript.renderObject.GetComponent<Renderer>());
    }
	
	/// <summary>
	/// Ends a hit stagger. It waits 0.4 s right after the fall to crawling, 0.1 s while crawling or
	/// 0.7 s otherwise, then returns a living unit to shamble, crawl or, if firing, idle. Clearing
	/// isHit lets moveToTargetNavMesh steer again.
	/// </summary>
	IEnumerator hitOverRoutine()
	{				
		if(isDownFirstTime)
		{
			isDownFirstTime = false;
			yield return new WaitForSeconds(0.4f);
		}
		else
			yield return new WaitForSeconds(isCrawling ? 0.1f : 0.7f);

		if(isAlive)
		{
			if(!isFiring)
			{
				if(!isCrawling)
				{
					anim.playAnimation(ZombieAnimationHandler.AnimState.Shamble);
				}
				else
				{
					anim.playAnimation(ZombieAnimationHandler.AnimState.Crawl);
				}
			}
			else
			{
				anim.playAnimation(ZombieAnimationHandler.AnimState.Idle);
			}
		}
		isHit = false;
	}
	
    /// <summary>
    /// Each frame: while isHit the agent is halted, and beyond stopDistance it steers to the
    /// player. Within stopDistance the unit faces the player (tanks excepted) and starts firing
    /// once, since isFiring blocks repeats. A dead player or stopped gameplay ends firing, and
    /// without a cached target the loop idles.
    /// </summary>
    IEnumerator moveToTargetNavMesh()
    {		
		while(true)
        {
            yield return new WaitForEndOfFrame();			

			if (target!=null)
            {
                if (!playerScript.isPlayerDead() && !Constants.hasGameplayStopped)
                {
                    distance = Vector3.Distance(targetTransform.position, transform.position);
                    if (distance > stopDistance)
                    {
                        if (this.gameObject.activeSelf)
						{
							if(isHit)
							{
								agent.Stop(true);
							}
							else
                            	agent.SetDestination(targetTransform.position);
						}
                    }
                    else if (!isFiring)
                    {
						if(!isTank)
							transform.LookAt(targetTransform.position);
						
                        startFiring();
                    }
                }
                else
                {
                    stopFiring();
                }
            }
            yield return Methods._sync(this);
        }
    }
	
    /// <summary>
    /// Flies toward the player without a navmesh, turning by rotationSpeed and advancing by
    /// moveSpeed each frame. At stopDistance it fires and ends its own coroutine through
    /// stopMovement.
    /// </summary>
    IEnumerator moveToTargetSimple()
    {
		customLookAt();		
		while (true)
        {
			yield return new WaitForEndOfFrame();			
			
			offsetForShake *= -1;
			transform.Translate(0.000001f * offsetForShake , 0, 0);
			
            if (target != null)
            {
                if (!playerScript.isPlayerDead() && !Constants.hasGameplayStopped)
                {
                    distance = Vector3.Distance(targetTransform.position, transform.position);
                    if (distance > stopDistance)
                    {
                        transform.rotation = Quaternion.Slerp(transform.rotation, 
														      Quaternion.LookRotation(target.transform.position - transform.position),
														      rotationSpeed * Time.deltaTime);	
						
						transform.position += transform.forward * moveSpeed * Time.deltaTime;
						
						// Height is pinned at 55, so pitching toward the player never changes the
						// flying altitude.
						transform.position = new Vector3(transform.position.x, 55, transform.position.z);
                    }
                    else if (!isFiring)
                    {
                        startFiring();
						
						stopMovement();
                    }
                }
                else if (isFiring)
                {                    
                    stopFiring();
                }
            }
            yield return Methods._sync(this);
        }
    }
	
	/// <summary>
	/// hasFired only gates the turn. After coming within planeFireDistance, the plane turns 180°
	/// over planeLookBackTime once it is farther than planeReturnDistance, then waits to close in
	/// again. startFiring needs isFiring false, so the attack loop from the first pass keeps
	/// running.
	/// </summary>
	IEnumerator planeStraightRoutine()
	{		
		customLookAt();
		
		Vector3 startPos = transform.position;
		float distance = Vector3.Distance(transform.position, target.transform.position);
		bool hasFired = false;
		
		while(true)
		{
			yield return null;
			
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			
			distance = Vector3.Distance(transform.position, target.transform.position);
			
			if(!hasFired)
			{
				if(distance < planeFireDistance)
				{
					hasFired = true;
										
					if(!isFiring)
					{
						startFiring();
					}								
				}
			}
			else if(distance > planeReturnDistance)
			{
				LeanTween.rotateY(gameObject, transform.eulerAngles.y + 180, planeLookBackTime).setOnComplete(OnRotationComplete);
				
				hasFired = false;
			}			
			yield return Methods._sync(this);
		}		
	}
	
	public void OnRotationComplete()
	{
		Debug.Log("OnRotationComplete");
		customLookAt();
	}
	
	/// <summary>
	/// Aims at the target but keeps only the yaw, so the unit stays level.
	/// </summary>
	void customLookAt()
	{
		transform.LookAt(target.transform.position);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

    void stopFiring()
    {
        if (agent != null)
        {
        }
        isFiring = false;
        StopCoroutine("startFire");
	}

    void startFiring()
    {		
		setColliderStanding();
        if (agent != null)
        {
            agent.Stop();
        }
        isFiring = true;
		isCrawling = false;
		
		OnStartingFire();
        StartCoroutine("startFire");

    }

    /// <summary>
    /// Damage sources are told apart by collider name. An airstrike first clears invulnerability
    /// except in the tutorial. In PointAtoB missions, touching the exit trigger counts as an
    /// escape.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.name.Equals("A_Explosion"))
        {
			if(!PreferenceManager.getGameTutorialShowin())
			{
				Invulnerable = false; 
			}			
            setDamage(Constants.AIRSTRIKE_DAMAGE);
        }
        else if (collider.name.Equals("Mine"))
        {
            MineItemScript mine = collider.GetComponent<MineItemScript>();
			setDamage(mine.Damage);
			if (mine != null)
            {
                mine.onRecycle();
            }
        }
        else if (collider.name.Equals("P_Explosion"))
        {
            setDamage(Constants.LASER_DAMAGE);
		}
		
		if (Constants.currentMissionType == Constants.MissionType.PointAtoB)
            if (collider.name.Equals(Constants.N_EXITTRIGGER))
                PABRecycle();
    }

    /// <summary>
    /// While a kill shot is active the bar is hidden, except on objects whose name contains "7".
    /// </summary>
    void setHealthBar()
    {
		if(!isAlive)
		{
			return;
		}

		if(Constants.isKillShot && !name.Contains("7"))
		{
			healthScript.enabled = false;
		}
		else
		{
        	healthScript.enabled = true;
		}

        healthScript.setHealth(health / MAX_HEALTH);
		
    }

    /// <summary>
    /// Invulnerable units lose no health but still reach the death check. Example: MAX_HEALTH 100,
    /// health 60 and damage 15 leave 45, a ratio of 0.45. Above level 5, a crawl-rolled unit that
    /// is neither firing nor crawling falls and crawls. An anger-rolled unit that is not firing
    /// runs at ANGRY_SPEED and stops staggering.
    /// </summary>
    public void setDamage(float damage)
    {
		if(!Invulnerable)
		{
			health -= damage;
			
			Methods.playSound(hitSound);
			
			if(!shouldBeAngry)
			{
				if(!isCrawling)
			    	anim.playAnimation(ZombieAnimationHandler.AnimState.Hit);
					
				if(shouldCrawl && PreferenceManager.getLevelNumber() > 5)
					if(!isFiring && !isCrawling)
						if((health/MAX_HEALTH) < 0.5f)
						{
							isCrawling = true;
							isDownFirstTime = true;
							anim.playAnimation(ZombieAnimationHandler.AnimState.FallToFace);
							setColliderCrawl();
						}
			}
			else if(!isFiring && !isAngry)
			{
				if((health/MAX_HEALTH) < 0.5f)
				{
					StopCoroutine("hitOverRoutine");
					isAngry = true;
					anim.playAnimation(ZombieAnimationHandler.AnimState.Running);
					if(agent!=null)
						agent.speed = ANGRY_SPEED;
				}
			}
			
			// A running hitOverRoutine is restarted, so repeated hits extend the stagger.
			if(!isAngry)
			{
				if(isHit)
				{
					StopCoroutine("hitOverRoutine");
				}			
				
				isHit = true;
				StartCoroutine("hitOverRoutine");
			}
	    }

        setHealthBar();
		// isAlive makes the death handling run once, even if more damage arrives before recycling.
		if (health <= 0 && isAlive)
        {	
#region Unit_Cleaning
	        LMC.g_enemyUnitsRemaining--;
	        Constants.UNITS_IN_SCENE--;

	        // With one unit left, setkillShot re-checks after 0.9 s before flagging a kill shot,
	        // so a count that changes meanwhile does not set it.
	        if (LMC.g_enemyUnitsRemaining == 1)
	        {
	            StartCoroutine("setkillShot");
	        }


	        healthScript.enabled = false;
	        if (Head != null)
	        {
	            Head.SetActive(false);
	        }
	        isAlive = false;
	        transform.GetComponent<Collider>().enabled = false;
			
	        stopFiring();
			
			stopMovement();
			
			if(agent!=null)
				agent.enabled = false;
#endregion

			#region Kill_Shot
			
			float distance = Vector3.Distance(playerScript.gameObject.transform.position, gameObject.transform.position);
			// A kill from more than 35 units away is announced as a distance shot.
			if(distance > 35)
			{
				hud.ShowDistanceShot();
			}
			
			#endregion
			
			playDeathAnimation();

            if (Constants.currentMissionType == Constants.MissionType.KillTUnit)
            {
                OnTUnitDeath();
            }
			
			if(OnEnemyKilled!=null)OnEnemyKilled();
			
			skull.gameObject.SetActive(false);
			if(isKilledByHeadShot)
			{
				Constants.totalCoinsByHeadShots++;
				isKilledByHeadShot = false;
				Debug.Log("Coin Awarded for KillShot");
			}
			
            StartCoroutine("recycleSelf");
        }
    }
	
	/// <summary>
	/// Stops only the routines this unit could be running: the navmesh one when an agent exists,
	/// otherwise both flight routines.
	/// </summary>
	void stopMovement()
	{
		if(agent != null)
		{
            StopCoroutine("moveToTargetNavMesh");
		}
		else
		{
			StopCoroutine("moveToTargetSimple");
			StopCoroutine("planeStraightRoutine");
		}
	}

    IEnumerator recycleSelf()
    {
        yield return new WaitForSeconds(recycleDelay);
        this.Recycle();
    }

    public virtual void playDeathAnimation()
    {
        Methods.playSound(deathSound);

		PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_SUBJECT_UNLOCKED");
    }

    IEnumerator setkillShot()
    {
        yield return new WaitForSeconds(0.9f);
        if (LMC.g_enemyUnitsRemaining == 1)
        {
            Constants.isKillShot = true;
        }
    }

    /// <summary>
    /// One cycle runs OnGunFired, waits 0.1 s, plays the sound and damages the player, waits 0.6 s,
    /// calls OnAttackDone, then waits fireRate. Example: startDelay 1 and fireRate 1 give the first
    /// hit at 1.1 s and then one hit every 1.7 s. The loop ends on the player's death or through
    /// stopFiring.
    /// </summary>
    IEnumerator startFire()
    {
        yield return new WaitForSeconds(startDelay);
        while (!playerScript.isPlayerDead())
        {
			OnGunFired();
		
            yield return new WaitForSeconds(0.1f);
			
            Methods.playSound(attackSound);
            playerScript.CalculateEnemyDirection(transform);
            //set damage to player
            playerScript.setDamage(fireDamage, unitId);
			
            yield return new WaitForSeconds(0.6f);
			
			OnAttackDone();
			
            //wait for next fire
            yield return new WaitForSeconds(fireRate);
        }
    }
	
	public virtual void OnGunFired()
	{
		
	}
	
	public virtual void OnAttackDone()
	{
		
	}
	
	public virtual void OnStartingFire()
	{
		
	}

    /// <summary>
    /// Shows the flash at its saved scale and shrinks it to zero over 0.1 s; onMuzzleComplete then
    /// hides it.
    /// </summary>
    void animateMuzzle()
    {
        MuzzleFlash.SetActive(true);
        MuzzleFlash.transform.localScale = MuzzleScale;
        LeanTween.scale(MuzzleFlash, Vector3.zero, 0.1f).setOnComplete(onMuzzleComplete);
    }

    void onMuzzleComplete()
    {
        MuzzleFlash.SetActive(false);
    }

    public GameObject getTarget()
    {
        return target;
    }

    /// <summary>
    /// Ignored once gameplay has stopped. Only units whose id matches UnitToKill_Id count, and
    /// reaching Total_UnitToKill stops gameplay and completes the level.
    /// </summary>
    public void OnTUnitDeath()
    {
        if (Constants.hasGameplayStopped)
        {
            return;
        }
        if ((int)this.unitId == Constants.UnitToKill_Id)
        {
            Constants.UnitToKill_Count++;
            if (tUnitHalo != null)
            {
                tUnitHalo.SetActive(false);
            }
            if (Constants.UnitToKill_Count == Constants.Total_UnitToKill)
            {
                //Mission Complete
                Constants.hasGameplayStopped = true;
                hud.switchHandler.OnLevelComplete();
            }
        }
    }

    #region PointAtoB 

    /// <summary>
    /// distance is updated at the end of each frame, so the escape check uses the previous frame's
    /// value. Once the loop ends, the agent is halted.
    /// </summary>
    private IEnumerator PABmoveToTargetNavMesh()
    {
        float distance = Vector3.Distance(transform.position, targetTransform.position);
        while (!playerScript.isPlayerDead() && isAlive && !Constants.hasGameplayStopped)
        {
            yield return new WaitForEndOfFrame();
            agent.destination = targetTransform.position;
            if (distance <= EXIT_DISTANCE_OFFSET)
            {
                PABRecycle();
            }
            distance = Vector3.Distance(transform.position, targetTransform.position);
            yield return Methods._sync(this);
        }
        agent.Stop();
    }

    private IEnumerator PABmoveToTargetSimple()
    {
        float distance = Vector3.Distance(transform.position, targetTransform.position);
        while (!playerScript.isPlayerDead() && isAlive && !Constants.hasGameplayStopped)
        {
            yield return new WaitForEndOfFrame();
            transform.rotation = Quaternion.Slerp(transform.rotation,
                                                  Quaternion.LookRotation(targetTransform.position - transform.position),
                                                  rotationSpeed * Time.deltaTime);
            transform.position += transform.forward * moveSpeed * Time.deltaTime;
            if (distance <= EXIT_DISTANCE_OFFSET)
            {
                PABRecycle();
            }
            distance = Vector3.Distance(transform.position, targetTransform.position);
            yield return Methods._sync(this);
        }
    }

    /// <summary>
    /// Counts an escape, and the count reaching PAB_UnitToEscape stops gameplay and ends the game.
    /// </summary>
    private void PABRecycle()
    {
        Constants.PAB_CurrentEscapeCount++;
        if (Constants.PAB_CurrentEscapeCount >= Constants.PAB_UnitToEscape)
        {
            Constants.hasGameplayStopped = true;
            hud.gameOver();
        }
        this.Recycle();
    }
	#endregion
	
	/// <summary>
	/// The cast assumes the collider is a CapsuleCollider and throws InvalidCastException
	/// otherwise; setColliderStanding puts the centre back at 0.81.
	/// </summary>
	void setColliderCrawl()
	{				
		CapsuleCollider collider = (CapsuleCollider)(gameObject.GetComponent<Collider>());
		Vector3 center = collider.center;
		collider.center = new Vector3(center.x, 0, center.y);
	}
	
	void setColliderStanding()
	{		
		CapsuleCollider collider = (CapsuleCollider)(gameObject.GetComponent<Collider>());
		collider.center = new Vector3(0, 0.81f, 0);
	}
}
