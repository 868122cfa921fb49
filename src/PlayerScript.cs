/*
 * Player controller. It holds health, armor and barricade values and splits incoming damage
 * between them in setDamage. It drives the hit overlays, the low-health and death responses, and
 * the per-frame jitter and clamped sideways movement. A wave starts in order: moveplayer teleports
 * the player and stores the spawner, updatePlayerDetails refills stats and starts that spawner,
 * then showGuns and onShowGunComplete restore the guns, HUD and fire control. The shield ignores
 * damage for a time based on the XP booster level.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour
{
    public HudScript hudScript;
    public bool immortal;


    public GameObject guns;
    
    public MouseLook controlScript;
    
    public GameObject shield;
    
    public GameObject HUDItems;
    public float dirNum;
	private const float SHIELD_OFFSET_TIME = 1;
	/// <summary>
	/// Seconds used for both the shield's scale-up and scale-down tweens.
	/// </summary>
	private const float SHIELD_TWEEN_TIME = 2;
    private const float MAX_HEALTH = 100;
    /// <summary>
    /// Barricade capacity. The fraction barricadeHealth / 20 is passed to breakPiece.
    /// </summary>
    private const float MAX_BARRICADE_HEALTH = 20;
    
    public bool isHit;
    
    private Bullet hitBullet;
    private float health,armor;
    
    private bool isDead = false;
	private float shieldTime = 5;
	/// <summary>
	/// Flips sign every frame in Update, so the player jitters by ±5E-06 on local X with no net
	/// drift.
	/// </summary>
	private float offsetForShake = -1;
    public Transform movTransform;
	private Vector3 startLocalPos;
    private NavMeshAgent agent;
    private bool isShieldEnabled = false;

    public GameObject BloodSplat,TotalUnitsDialogue;
    public tk2dSprite hitSprite;
    private bool isHitSpriteAnimating;
    public AudioSource deathSound, heartBeatSound;
    public AudioSource completeSound;
    public GameObject[] hitEffects;
    private float barricadeHealth = MAX_BARRICADE_HEALTH;
    private float hitTweenTime = 0.12f;
    /// <summary>
    /// Index into the hitEffects ring. hitEffect advances it and HitFadeRoutine steps it back.
    /// </summary>
    private int hitCounts = 0;
    
    /// <summary>
    /// Largest sideways offset allowed on either side of the starting point.
    /// </summary>
    [Range(1f, 5f)]
    public float movementLimit;
    /// <summary>
    /// Net sideways offset accumulated by Update's moves, kept inside ±movementLimit.
    /// </summary>
    private float distanceCounter = 0;
    public float moveSpeed = 4f;
    private float currentMoveSpeed = 0;

    private BarricadeScript currentBarricade;

    public static event System.Action OnShieldDisaled;
    public static event System.Action OnGameOver;
    public tk2dFadingScript fadeScript;
    private EnemySpawnManager tempSpawner;

    void Start()
    {

        // Cached for moveToNewPosition, which toggles the agent around the teleport.
        agent = GetComponent<NavMeshAgent>();
    }

    public BarricadeScript Barricade
    {
        get
        {
            return currentBarricade;
        }
        set
        {
            currentBarricade = value;
        }
    }

    /// <summary>
    /// Needs Barricade to be assigned first. It passes the remaining fraction, for example 10 / 20
    /// = 0.5.
    /// </summary>
    private void AnimateBarricade(float damagePercent)
    {
        currentBarricade.breakPiece(damagePercent);
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
    private void updateStartingHealth()
    {
        health = PreferenceManager.getPlayeHealth();
        // Armor selection is 1-based, so selection 1 reads armorValue[0]. The barricade is also
        // refilled here.
        armor = STATCONSTANTS.armorValue[PreferenceManager.getSelectedArmor() - 1];
        hudScript.updateArmor(armor);
        hudScript.updateHealth(health);
        barricadeHealth = MAX_BARRICADE_HEALTH;
    }
	
    public void onMovementComplete()
    {
       
    }
	/// <summary>
	/// Translate uses local space. A step is moveSpeed × deltaTime, for example 4 × 0.02 = 0.08. A
	/// step is taken only if the result stays strictly inside ±movementLimit, so the player stops
	/// short of the limit rather than being clamped to it. With both flags set, the two steps
	/// cancel.
	/// </summary>
	void Update()
	{
        offsetForShake *= -1f;
		transform.Translate((5E-06f * offsetForShake),0,0);

        if (Constants.isMoveLeft)
        {

            currentMoveSpeed = (moveSpeed * Time.deltaTime);
            if ((distanceCounter - currentMoveSpeed) > -movementLimit)
            {
                distanceCounter -= currentMoveSpeed;
                transform.Translate(-currentMoveSpeed, 0, 0);
            }
        }
        if (Constants.isMoveRight)
        {
            currentMoveSpeed = (moveSpeed * Time.deltaTime);
            if ((distanceCounter + currentMoveSpeed) < movementLimit)
            {
                distanceCounter += currentMoveSpeed;
                transform.Translate(currentMoveSpeed, 0, 0);
            }
        }
	}


    /// <summary>
    /// The target is not used. The call only shows the blood splat and sets isGotHit.
    /// </summary>
    public void CalculateEnemyDirection(Transform target)
    {
        BloodSplat.SetActive(true);
        Constants.isGotHit = true;
        }

        /// <summary>
        /// Returns the side of targetDir relative to fwd about up. With fwd (0,0,1) and target
        /// (1,0,0), the cross product is (0,1,0), giving 1. A target to the left gives -1, and a
        /// collinear target gives 0.
        /// </summary>
        float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
        {
            Vector3 perp = Vector3.Cross(fwd, targetDir);
            float dir = Vector3.Dot(perp, up);

            if (dir > 0.0f)
            {
                return 1.0f;
            }
            else if (dir < 0.0f)
            {
                return -1.0f;
            }
            else
            {
                return 0.0f;
            }
        }
     

        void gameoverFunctionality()
        {
                // isDead is set before OnGameOver is raised, so handlers see isPlayerDead() as
                // true. The event is skipped when it has no subscribers.
                isDead = true;
                if (OnGameOver != null)
                    OnGameOver();
        }

        void loadLoadingScene()
        {
			Methods.LoadScene("LoadingScene");
        }

    void OnTriggerEnter(Collider collider)
    { 
    }


        /// <summary>
        /// Damage applies only when the shield is off and getGameTutorialShowin() is true. It goes
        /// to the barricade while crouching with barricade left, else to armor while armor remains,
        /// else to health. Excess never carries over: armor 5 hit for 12 becomes 0 and health stays
        /// the same. Health is not clamped and can go negative. Barricade hits skip the sprite
        /// fade, but hitEffect still runs.
        /// </summary>
        public void setDamage(float pDamage,LMC.UnitId firedUnitId)
        {
            bool hitEffectEnabled = true;
            if ((!isShieldEnabled) && PreferenceManager.getGameTutorialShowin())
            {
                hitEffect();

                if (hudScript.PlayerCrouching && barricadeHealth != 0)
                {
                    barricadeHealth -= pDamage;
                    if (barricadeHealth < 0)
                    {
                        barricadeHealth = 0;
                    }
                    AnimateBarricade(barricadeHealth / MAX_BARRICADE_HEALTH);
                    hitEffectEnabled = false;
                }
                else if (armor != 0)
                {
                    armor -= pDamage;
                    if (armor < 0)
                    {
                        armor = 0;
                    }
                    hudScript.updateArmor(armor);
                }
                else
                {
                    health -= pDamage;
                    hudScript.updateHealth(health);
                }
                if (hitEffectEnabled)
                {
                    animateHitEffect();
                }

            }
            // This check runs on every call, even when damage was skipped. While health stays at
            // or below 0, each call replays the death sound and, unless immortal, raises game over
            // again.
            if (health <= 0)
            {
                BloodSplat.gameObject.SetActive(false);
                Methods.stopSound(heartBeatSound);
                Methods.playSound(deathSound);
                if (!immortal)
                {
                    gameoverFunctionality();
                }
            }
            else if (health < 30)
            {
                BloodSplat.SetActive(true);
                Methods.playSound(heartBeatSound);
            }

        }

        /// <summary>
        /// Picks the next hit effect in the ring, shows it, and schedules its hiding after 0.5
        /// seconds. HitFadeRoutine also decrements hitCounts, so overlapping hits cycle through the
        /// effects and the index drifts back toward 0 when hits stop.
        /// </summary>
        void hitEffect()
        {
            hitEffects[hitCounts%hitEffects.Length].gameObject.SetActive(true);
            StartCoroutine(HitFadeRoutine(hitEffects[hitCounts%hitEffects.Length].gameObject, 0.5f));
            hitCounts++;
            if (hitCounts >= hitEffects.Length)
                hitCounts = 0;
        }

        /// <summary>
        /// While a fade is running, resetting alphaTimer restarts it at full alpha instead of
        /// starting a second coroutine.
        /// </summary>
        void animateHitEffect()
        {
            if (!isFading)
                StartCoroutine(FadeRoutine(hitSprite, 0.5f));
            else
                alphaTimer = 0;
        }

        /// <summary>
        /// Shows hitSprite for hitTweenTime, 0.12 seconds, through hitEffectRoutine.
        /// </summary>
        void onHitStart()
        {
            isHitSpriteAnimating = true;
            hitSprite.gameObject.SetActive(true);

            StartCoroutine("hitEffectRoutine");
        }



        IEnumerator hitEffectRoutine()
        {
            yield return new WaitForSeconds(hitTweenTime);
            hitSprite.gameObject.SetActive(false);
            isHitSpriteAnimating = false;
        }

        public bool isPlayerDead()
        {
            return isDead;
        }

        // Calls the  coroutine to player movement
        public void moveplayer(Transform moveTransForm,EnemySpawnManager spawn)
        {
            // Movement is disabled here. In this class it is only ever set to disabled again,
            // never re-enabled.
            controlScript.isMovementDisabled = true;
            moveTransForm.gameObject.SetActive(true);
            StartCoroutine(moveToNewPosition(moveTransForm,spawn));
        }

        // stops the player at the specified transform
        IEnumerator moveToNewPosition(Transform targetTransform , EnemySpawnManager spawner)
        {
            // Enables the agent, disables it and enables it again with 0.1 second waits, then sets
            // the position while it is enabled and disables it. The whole move takes about 0.2
            // seconds.
            agent.enabled = true;
            yield return new WaitForSeconds(0.1f);
            agent.enabled = false;
            yield return new WaitForSeconds(0.1f);
            agent.enabled = true;
            transform.position = targetTransform.position;
            agent.enabled = false;
            transform.eulerAngles = targetTransform.eulerAngles;
            // Zeroes the look and gun local rotations so the view faces exactly along the target's
            // rotation.
            controlScript.transform.localEulerAngles = Vector3.zero;
            controlScript.GunParent.transform.localEulerAngles = Vector3.zero;
            Methods.stopSound(completeSound);
            if (!PreferenceManager.getGameTutorialShowin())
            {
                Debug.Log("Show tutorial");
                controlScript.isMovementDisabled = true;
            }
            // Kept for updatePlayerDetails, which starts this spawner.
            tempSpawner = spawner;
        }

        void setAngleForTutorial()
        {
            hudScript.TutorialPanel.SetActive(true);
        }
        /// <summary>
        /// Must follow moveToNewPosition for a spawner to start. Unity's object bool test skips a
        /// spawner that is null or destroyed. showGuns runs 0.1 seconds later.
        /// </summary>
        public void updatePlayerDetails()
        {
            updateStartingHealth();
            controlScript.updateGunAndRate();
             
            if(tempSpawner)
            {
                tempSpawner.gameObject.SetActive(true);
                tempSpawner.startSpawning();
            }
            Invoke("showGuns", 0.1f);
        }

        public void hideGuns()
        {
            HUDItems.SetActive(false);
            // Fire control turns off after 1 second while the guns tilt to 45° on X over 2
            // seconds.
            Invoke("disableFire",1f);
            LeanTween.rotateX(guns, 45, 2);
        }

    void disableFire()
    {
        controlScript.disableFireControl();
    }

        public void showGuns()
        {
            // Tilts the guns back over 1 second. onShowGunComplete runs only after this tween
            // ends.
            LeanTween.rotateX(guns, 0, 1).setOnComplete(onShowGunComplete) ;
            hudScript.aim.SetActive(true);
            fadeScript.startFading();

            controlScript.updateGun();
        }


        public void onShowGunComplete()
        {
            hudScript.updateHUD();
            hudScript.disableEnableHudCamera();
            HUDItems.SetActive(true);
            controlScript.enableFireControl();
            controlScript.InitialReload();
            // The unit count dialogue appears 0.2 seconds later, and only when
            // getGameTutorialShowin() is true.
            Invoke("showMissionMessage", 0.2f);
        }

        void showMissionMessage()
        {
            if (PreferenceManager.getGameTutorialShowin())
            {
                TotalUnitsDialogue.SetActive(true);
            }
        }

        #region ShieldFunctionality
        public void enableShield()
        {
            // Calls made while the shield is active are ignored, so the duration does not restart.
            // Both coroutines are started by name so disableShield can stop spinShield by name.
            if (!isShieldEnabled)
            {
                isShieldEnabled = true;
                LeanTween.scale(shield, Vector3.one, SHIELD_TWEEN_TIME);
                StartCoroutine("disableShield");
                StartCoroutine("spinShield");
            }
        }

        IEnumerator spinShield()
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();
                // Spins the shield 10 degrees per second around Y.
                shield.transform.Rotate(0, 10 * Time.deltaTime, 0);
                yield return Methods._sync(this);
            }
        }

        IEnumerator disableShield()
        {
            // Lasts the XP booster level plus 1 seconds; level 2 gives 3 seconds. At level 0 this
            // is shorter than the 2 second scale-up, so shrinking starts before the shield is full
            // size.
            yield return new WaitForSeconds(PreferenceManager.getXpBoosterLevel() + 1);
            isShieldEnabled = false;
            LeanTween.scale(shield, Vector3.zero, SHIELD_TWEEN_TIME);
            StopCoroutine("spinShield");
            if (OnShieldDisaled != null)
                OnShieldDisaled.Invoke();
        }
        #endregion ShieldFunctionality
        public void setHealth(float pValue)
        {
            health = pValue;
        }

        public float getHealth()
        {
            return health;
        }
    /// <summary>
    /// Shared timer for FadeRoutine. animateHitEffect sets it to 0 to restart a running fade.
    /// </summary>
    float alphaTimer = 0;
        /// <summary>
        /// Hides one hit effect after the given time and steps the ring index back.
        /// </summary>
        IEnumerator  HitFadeRoutine(GameObject sprite, float time){
            yield return new WaitForSeconds(time);
            sprite.gameObject.SetActive(false);
            if (hitCounts > 0)
                hitCounts--;

        }
        /// <summary>
        /// True while FadeRoutine runs, which keeps animateHitEffect from starting a second fade.
        /// </summary>
        bool isFading = false;
        IEnumerator FadeRoutine(tk2dSprite sprite,float pTime)
        {
            sprite.gameObject.SetActive(true);
            isFading = true;
            Color startColor = sprite.color;
            float pAlpha = 0;
            float timePercent = 0;
            while(timePercent < 1)
            {
            alphaTimer += Time.deltaTime;
              timePercent = alphaTimer / pTime;
            // Alpha falls linearly from 1 to 0 over pTime. With pTime 0.5, alpha is 0.5 after 0.25
            // seconds. RGB is kept from the start color.
            pAlpha = Mathf.Lerp(1f, 0, timePercent);
                sprite.color = new Color(startColor.r, startColor.g, startColor.b, pAlpha);
            yield return null;
            }
            alphaTimer = 0;
            sprite.gameObject.SetActive(false);
            // Hides the sprite and resets it to opaque white so the next fade starts from full
            // alpha.
            sprite.color = new Color(1, 1, 1, 1);
            isFading = false;
        }

}
