/*
 * Turns touchpad input into camera yaw and pitch, passes joystick direction to the HUD's move
 * controls, and fires the selected gun with raycasts from bulletCastPoint along this transform's
 * forward axis. updateGun must run before any shot, because it sets obratia_CurrentGun and
 * firePosition[0], which both firing paths read. Held fire (onDown/onUp or the Z key) runs the
 * fireRoutine loop, which waits on fireAnimOver or reloadOver between shots; OnTap is a separate
 * single-shot path gated by canFire. A lethal shot can instead start the kill-shot sequence:
 * PlayKillShot starts killShot, which slows time and tweens a bullet to the hit point, and
 * killShotAnimFinish applies the damage. The firing code stores the target in the shared fields
 * enemy, hit and shotDamage for killShotAnimFinish to read later, and the clip count lives in
 * Constants.totalFires.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    /// <summary>
    /// Seconds the blood splat stays visible before disableBloodSplat hides it. WaitForSeconds uses
    /// scaled time, so during the kill shot's slow motion this takes longer in real time.
    /// </summary>
    private const float BLOODSPLAT_DISABLE_TIME = 0.2f;
	private bool isTouchOver = true;
	/// <summary>
	/// Raised from Update the first time the joystick is pushed left or right while the tutorial
	/// preference getter returns false; tutorialMoved keeps it to once per component instance.
	/// </summary>
	public static event Action OnCrouchBtnPressed;
    /// <summary>
    /// Starts true, so Update ignores the touchpad and joystick until enableFireControl clears it.
    /// PlayKillShot sets it again and killShot clears it once time scale is back to 1.
    /// </summary>
    public bool isMovementDisabled = true;
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    /// <summary>
    /// Only MouseXAndY is handled in OnTouchPadMove; with the other values, touch input leaves the
    /// rotation unchanged.
    /// </summary>
    public RotationAxes axes = RotationAxes.MouseXAndY;

    /// <summary>
    /// Accumulated pitch in degrees, clamped to minimumY..maximumY and negated when applied, so a
    /// positive value tilts the view up.
    /// </summary>
    private float rotationY;

    public Bullet bulletPrefab;

    private bool isDown;
    /// <summary>
    /// Gates only OnTap. It is cleared on each tap and by disableFireControl, and set again by
    /// enableFire after fireRate or by enableFireControl. fireRoutine never reads it.
    /// </summary>
    private bool canFire;
    public GameObject Player;
    public Canon Gun;
    private int mGrenadeLauncherReLoadingTime;
    private int mGrenadeLauncherTotalDelay;
    private FingerGestures.SwipeDirection direction;
    /// <summary>
    /// Accumulated yaw in degrees. It is clamped only when isTutorial is set, otherwise it grows
    /// freely; as a Euler Y angle any value wraps to the same heading.
    /// </summary>
    public float rotationX;
    private Animator Left;
    private Animator Right;
    public GameObject Gun1;
    public GameObject Gun2;
    public GameObject Gun3;
    public GameObject Gun4;
    public GameObject Gun5;
    public GameObject Gun6;
    public GameObject Gun7;
    public GameObject Gun8;
    public GameObject Gun9;
    public GameObject Gun10;
    public GameObject Gun11;
    public Animator Gun1Left;
    public Animator Gun1Right;
    public Animator Gun2Left;
    public Animator Gun3Left;
    public Animator Gun3Right;
    public Animator Gun4Left;
    public Animator Gun4Right;
    public Animator Gun5Anim;
    public Animator Gun6Left;
    public Animator Gun6Right;
    public Animator Gun7Left;
    public Animator Gun7Right;
    public Animator Gun8Left;
    public Animator Gun8Right;
    public Animator Gun9Left;
    public Animator Gun9Right;
    public Animator Gun10anim;
    public Animator Gun11anim;
    /// <summary>
    /// Last raycast result, shared by both firing paths and read again by killShotAnimFinish when
    /// the kill-shot tween ends.
    /// </summary>
    private RaycastHit hit;
    public Transform bulletCastPoint;
    private GameObject MuzzleFlashLeft;
    private GameObject MuzzleFlashRight;

    public GameObject Gun1MuzzleLeft;
    public GameObject Gun1MuzzleRight;
    public GameObject Gun2MuzzleLeft;
    public GameObject Gun2MuzzleRight;
    public GameObject Gun3MuzzleLeft;
    public GameObject Gun3MuzzleRight;
    public GameObject Gun4MuzzleLeft;
    public GameObject Gun4MuzzleRight;
    public GameObject Gun5Muzzle;
    public GameObject Gun6MuzzleLeft;
    public GameObject Gun6MuzzleRight;
    public GameObject Gun7MuzzleLeft;
    public GameObject Gun7MuzzleRight;
    public GameObject Gun8MuzzleLeft;
    public GameObject Gun8MuzzleRight;
    public GameObject Gun9MuzzleLeft;
    public GameObject Gun9MuzzleRight;
    public GameObject Gun10Muzzle;
    public GameObject Gun11Muzzle;
    /// <summary>
    /// Chooses which flash animateMuzzle shows next: true plays the right flash, false the left,
    /// and each call flips it.
    /// </summary>
    private bool SwitchMuzzle = true;
    private bool isSingleBarrel = true;
    /// <summary>
    /// 1-based gun number from preferences; index arrays with CurrentGun - 1.
    /// </summary>
    private int CurrentGun = 1;
    public GameObject BloodSplat;
    public DragRecognizer drag;
    private Vector3 MuzzleScale;
    private Vector3 MuzzleScale1;
    private Vector3 MuzzleScale2;
    private Vector3 MuzzleScale3;
    private Vector3 MuzzleScale4;
    private Vector3 MuzzleScale5;
    private Vector3 MuzzleScale6;
    private Vector3 MuzzleScale7;
    private Vector3 MuzzleScale8;
    private Vector3 MuzzleScale9;
    private Vector3 MuzzleScale10;
    private Vector3 MuzzleScale11;
    public bool isEnabled;
    private AudioSource g1Sound;
    private AudioSource g2Sound;
    public AudioSource shellSound;
    private HudScript hud;

    bool isPressed = false;
    bool isReloading = false;
    bool isFireAnimationPlaying = false;

    public tk2dSprite FireButton;
    public Transform[] firePoints;
    int firePtIndex = 0;
    int fireMaterialId = 0;
    public GameObject killShotBullet;
    public GameObject flare;
    public BlurEffect blur;
    /// <summary>
    /// Target and damage of the latest hit. The kill-shot path does not apply damage at once;
    /// killShotAnimFinish reads these later.
    /// </summary>
    EnemyScript enemy;
    float shotDamage = 0;
    /// <summary>
    /// One-element array created in Start and filled by updateGun with the current gun's muzzle;
    /// showFireEffectRoutine spawns effects at index 0.
    /// </summary>
    Transform[] firePosition;
    public SpriteRenderer[] jsRend;

    public AudioSource[] gunLeftSound;
    public AudioSource[] gunRightSound;
    public AudioSource reloadSound;
    public GameObject GunParent;
    public ObraTiaGunScript[] obratia_NewGuns;
    private ObraTiaGunScript obratia_CurrentGun;

    private List<float> rotArrayX = new List<float>();
    private List<float> rotArrayY = new List<float>();

    /// <summary>
    /// Caches the HUD found by its "Hud" tag, builds the bullet and explosion pools, and records
    /// the starting local rotation.
    /// </summary>
    void Start()
    {
        firePosition = new Transform[1];
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
        bulletPrefab.CreatePool();
        bulletPrefab.explosionPrefab.CreatePool();

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
        {
            // This keeps the physics engine from adding torque to the rotation that OnTouchPadMove
            // writes through localEulerAngles.
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        originalRotation = transform.localRotation;
    }

    /// <summary>
    /// Gun index from preferences is 1-based and must fall within 1..obratia_NewGuns.Length. The
    /// previous gun is disabled before the new one is activated.
    /// </summary>
    public void updateGun()
    {
        // For example, a stored value of 3 selects obratia_NewGuns[2]. A value outside 1..Length
        // makes the array index throw.
        CurrentGun = PreferenceManager.getSelectedGun();
        if (obratia_CurrentGun != null)
        {
            obratia_CurrentGun.Disable();
        }
        obratia_CurrentGun = obratia_NewGuns[CurrentGun - 1];
        obratia_CurrentGun.Activate();
        // These defaults are reset on every call, so a gun without its own case never inherits a
        // limit from the gun chosen before.
        fireMaterialId = 1;
        minimumY = -60F;
        switch (CurrentGun)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                // Guns 5 to 11 change the lower pitch limit. Guns 1 to 4 keep the default set
                // above.
                minimumY = -30f;
                break;
            case 6:
                minimumY = -30f;
                break;
            case 7:
                minimumY = -30f;
                break;
            case 8:
                minimumY = -40f;
                break;
            case 9:
                minimumY = -40f;
                break;
            case 10:
                minimumY = -40f;
                break;
            case 11:
                minimumY = -40f;
                break;
        }
        // This must follow the assignment of obratia_CurrentGun, so effects spawn at the new gun's
        // muzzle.
        firePosition[0] = obratia_CurrentGun.Muzzle.transform;
        setGunsFiringRate();
    }

    /// <summary>
    /// Deactivates the eleven GunN objects; each field must be assigned in the Inspector or
    /// SetActive throws.
    /// </summary>
    void setAllGunsFalse()
    {
        Gun1.SetActive(false);
        Gun2.SetActive(false);
        Gun3.SetActive(false);
        Gun4.SetActive(false);
        Gun5.SetActive(false);

        Gun6.SetActive(false);
        Gun7.SetActive(false);
        Gun8.SetActive(false);
        Gun9.SetActive(false);
        Gun10.SetActive(false);
        Gun11.SetActive(false);
    }

    public void updateGunAndRate()
    {
        updateGun();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// sensitivity and smoothing are not read in this class. The touchpad deltas are added to the
    /// rotation as raw degrees.
    /// </summary>
    public float sensitivity = 250F;
    /// <summary>
    /// The yaw limits apply only while isTutorial is true. minimumY is overwritten by updateGun for
    /// each gun.
    /// </summary>
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;

    float rotAverageY = 0F;
    float rotAverageX = 0F;
    public float smoothing = 3F;

    private Quaternion originalRotation;

    void Update()
    {
        // The pause and movement checks end the frame only while isPressed is set. Otherwise the
        // Z-key checks below still run even when movement is disabled.
        if (isPressed)
        {
            if (Methods.isPaused())
            {
                return;
            }
            if (isMovementDisabled)
            {
                return;
            }
        }
        if (!isMovementDisabled)
        {
            var mX = TouchControlsKit.InputManager.GetAxis("Touchpad", "Horizontal");
            var mY = TouchControlsKit.InputManager.GetAxis("Touchpad", "Vertical");
            // Only an exact 1 or -1 counts as a move. Any other value, including 0, releases the
            // HUD move buttons.
            float moveDirection = Methods.Sign(TouchControlsKit.InputManager.GetAxis("Joystick", "Horizontal"));
            if (moveDirection == 1)
            {
                if (!PreferenceManager.getGameTutorialShowin() && !tutorialMoved)
                {
                    tutorialMoved = true;
                    OnCrouchBtnPressed();
                }
                hud.moveRight();
            }
            else if (moveDirection == -1)
            {
                if (!PreferenceManager.getGameTutorialShowin() && !tutorialMoved)
                {
                    tutorialMoved = true;
                    OnCrouchBtnPressed();
                }
                hud.moveLeft();
            }
            else
            {
                hud.onMoveButtonUp();
            }
            // This runs every frame movement is enabled, so touchpad input and HUD movement are
            // applied in the same pass.
            OnTouchPadMove(mX, mY);
        }
        // The Z key mirrors the fire button: pressing it starts the firing loop and releasing it
        // stops the loop.
        if (Input.GetKeyDown(KeyCode.Z))
        {
            onDown();
        }
        if (Input.GetKeyUp(KeyCode.Z))
        {
            onUp();
        }
    }

    /// <summary>
    /// Sprite 15 shows the button as pressed. The coroutine is started by name because
    /// StopCoroutine(string) in onUp stops only coroutines started by name.
    /// </summary>
    public void onDown()
    {
        FireButton.SetSprite(15);
            base.StartCoroutine("fireRoutine");
    }

    /// <summary>
    /// Stopping fireRoutine does not stop a reloadOver or fireAnimOver it started. Those still
    /// clear their flags, and the next onDown waits for them at the top of fireRoutine.
    /// </summary>
    public void onUp()
    {
        if (Constants.IsFirstTime)
        {

        }
        FireButton.SetSprite(16);
        base.StopCoroutine("fireRoutine");
    }

    void setGunsFiringRate()
    {

    }

    /// <summary>
    /// Re-arms OnTap after the current gun's fireRate seconds, measured in scaled time.
    /// </summary>
    private IEnumerator enableFire()
    {
        yield return new WaitForSeconds(obratia_CurrentGun.fireRate);
        canFire = true;
    }

    /// <summary>
    /// Single-shot path. It raises totalFires but never starts a reload itself. Compared with
    /// fireRoutine, it skips the kill shot on levels that are multiples of 5 and uses distance
    /// thresholds of 2 for the head and 5 for the body.
    /// </summary>
    public void OnTap()
    {
        if (canFire)
        {
            Constants.totalFires++;
            isDown = true;
            canFire = false;
            obratia_CurrentGun.fire();
            StartCoroutine("enableFire");
            // The ray has no length limit and reports only the first collider hit; a miss skips
            // all damage and barrel handling.
            if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
            {
                Debug.Log("HitObject" + hit.collider.gameObject.name);
                if (hit.collider.gameObject.name.Equals("Head"))
                {
                    enemy = hit.transform.GetComponent<EnemyScript>();
                    showFireEffect();
                    // For example, if the gun's damage were 40 and BASE_HEADSHOT_DAMAGE were 60,
                    // shotDamage would be 100 and any enemy below 100 health would qualify for a
                    // kill shot.
                    shotDamage = obratia_CurrentGun.damage + Constants.BASE_HEADSHOT_DAMAGE;
                    // Kill shot is only offered when this hit would kill (health below
                    // shotDamage), and never on levels that are a multiple of 5. For example, level
                    // 10 gives 10 % 5 == 0, so normal damage applies.
                    if (Constants.isKillShot && enemy.health < shotDamage && PreferenceManager.getLevelNumber() % 5 != 0)
                    {
                        // Past 2 units the enemy's health script is turned off and the cinematic
                        // plays; damage then arrives only in killShotAnimFinish.
                        float distance = Vector3.Distance(enemy.gameObject.transform.position, transform.position);
                        if (distance > 2)
                        {
                            enemy.healthScript.enabled = false;
                            PlayKillShot(hit);
                        }
                        else
                        {
                            enemy.setDamage(shotDamage);
                            // This test runs after setDamage, so it reads the health left after
                            // the hit.
                            if (enemy.health < shotDamage && enemy.health > 0)
                            {
                                hud.ShowHeadShot();
                            }
                            if (!Constants.isKillShot)
                            {
                                animateBloodSplat(hit.point);
                            }
                        }
                    }
                    else
                    {
                        enemy.setDamage(shotDamage);
                        if (enemy.health < shotDamage && enemy.health > 0)
                        {
                            hud.ShowHeadShot();
                        }
                        if (!Constants.isKillShot)
                        {
                            animateBloodSplat(hit.point);
                        }
                    }
                }
                // A collider named Head takes only the headshot damage, even though its transform is
                // the enemy's, tagged enemy.
                else if (hit.transform.tag.Equals("enemy"))
                {
                    enemy = hit.transform.GetComponent<EnemyScript>();
                    showFireEffect();
                    shotDamage = obratia_CurrentGun.damage;
                    if (Constants.isKillShot && enemy.health < shotDamage && PreferenceManager.getLevelNumber() % 5 != 0)
                    {
                        float distance = Vector3.Distance(enemy.gameObject.transform.position, transform.position);
                        if (distance > 5)
                        {
                            enemy.healthScript.enabled = false;
                            PlayKillShot(hit);
                        }
                        else
                        {
                            enemy.setDamage(shotDamage);
                            if (!Constants.isKillShot)
                            {
                                animateBloodSplat(hit.point);
                            }
                        }
                    }
                    else
                    {
                        enemy.setDamage(shotDamage);
                        if (!Constants.isKillShot)
                        {
                            animateBloodSplat(hit.point);
                        }
                    }
                }
                // This is a separate check from the enemy branches, so it runs on every hit.
                if (hit.transform.tag.Equals("Barrel"))
                {
                    BarrelScript barrel = hit.transform.GetComponent<BarrelScript>();
                    barrel.playExplosion();
                }
            }
        }
    }
    bool tutorialMoved = false;
    /// <summary>
    /// Start position of killShotBullet, saved in killShot and restored in killShotAnimFinish.
    /// </summary>
    private Vector3 origPos;
    public bool isTutorial = false;
    /// <summary>
    /// Repeats the pause and movement guards, so calls from outside Update obey them too.
    /// </summary>
    void OnTouchPadMove(float pX, float pY)
    {
        if (Methods.isPaused())
        {
            return;
        }
        if (isMovementDisabled)
        {
            return;
        }
        isTouchOver = false;


        if (axes == RotationAxes.MouseXAndY)
        {
            // Worked example: rotationY 55 plus pY 10 gives 65, clamped to the default maximumY of
            // 60. With gun 5 the lower bound becomes -30.
            rotationX += pX;
            rotationY += pY;
            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
            if (isTutorial)
            {
                rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
            }

            // Pitch goes on X and yaw on Y, with no roll. Setting local angles keeps the rotation
            // relative to the parent.
            Vector3 ro = new Vector3(-rotationY, rotationX, 0);
            if (isTutorial && rotationX > minimumX && rotationX < maximumX)
            {
                transform.localEulerAngles = ro;
            }
            else
            {
                transform.localEulerAngles = ro;
            }
        }
    }

    /// <summary>
    /// Affects only OnTap; a held fire button keeps shooting through fireRoutine.
    /// </summary>
    public void disableFireControl()
    {
        canFire = false;
    }

    /// <summary>
    /// Besides re-arming OnTap, this unlocks look and move input and shows the joystick sprites.
    /// </summary>
    public void enableFireControl()
    {
        canFire = true;
		isMovementDisabled=false;
        jsVisible(true);
    }

    /// <summary>
    /// Maps gun ids 1..11 to their stored rates. Any other id, including 0 or a negative, returns
    /// -1.
    /// </summary>
    public int getAirgunRate(int id)
    {
        if (id == 1)
        {
            return PreferenceManager.getAirGunRate1();
        }
        else if (id == 2)
        {
            return PreferenceManager.getAirGunRate2();
        }
        else if (id == 3)
        {
            return PreferenceManager.getAirGunRate3();
        }
        else if (id == 4)
        {
            return PreferenceManager.getAirGunRate4();
        }
        else if (id == 5)
        {
            return PreferenceManager.getAirGunRate5();
        }
        else if (id == 6)
        {
            return PreferenceManager.getAirGunRate6();
        }
        else if (id == 7)
        {
            return PreferenceManager.getAirGunRate7();
        }
        else if (id == 8)
        {
            return PreferenceManager.getAirGunRate8();
        }
        else if (id == 9)
        {
            return PreferenceManager.getAirGunRate9();
        }
        else if (id == 10)
        {
            return PreferenceManager.getAirGunRate10();
        }
        else if (id == 11)
        {
            return PreferenceManager.getAirGunRate11();
        }
        return -1;
    }


    private void showFireEffect()
    {

    }

    /// <summary>
    /// Spawns four pooled fire effects at the muzzle, 0.1 s apart, about 0.4 s in all. It does
    /// nothing visible when isSingleBarrel is false, though it still waits.
    /// </summary>
    private IEnumerator showFireEffectRoutine()
    {
        int loopTime = 4;
        for (int numOfBullets = 0; numOfBullets < loopTime; numOfBullets++)
        {
            if (isSingleBarrel)
            {
                if (firePosition[0] == null)
                {
                    Debug.Log("Null firepos");
                }
                FireEffectParticleScript fireEffect = PoolHandler.Instance.getFireEffect(firePosition[0].position);
                fireEffect.fire(transform.eulerAngles, fireMaterialId);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Field-of-view targets in degrees and the tween length in seconds. animateMuzzle also uses
    /// ZOOM_TIME for how long the flash shrinks.
    /// </summary>
    protected const float ZOOM_IN = 33.0f;
    protected const float ZOOM_OUT = 60.0f;
    protected const float ZOOM_TIME = 0.3f;

    public enum ZoomState
    {
        ZoomIn,
        ZoomOut
    }

    public ZoomState currentZoomState = ZoomState.ZoomOut;

    private void zoomIn()
    {
    }

    private void zoomOut()
    {
    }

    /// <summary>
    /// Toggles between zoomed in and out. A call during a running zoom is ignored, so two zoom
    /// routines never fight over the field of view.
    /// </summary>
    public void ZoomAim()
    {
        if (isZooming)
        {
            return;
        }
        ZoomState state = (currentZoomState == ZoomState.ZoomIn) ? ZoomState.ZoomOut : ZoomState.ZoomIn;
        StartCoroutine(ZoomRoutine(state , ZOOM_TIME));
    }

    public Camera _cam;

    protected bool isZooming = false;

    public IEnumerator ZoomRoutine(ZoomState state , float pTime)
    {
        float timer = 0;
        float from = 0;
        float to = 0;
        float current = 0f;
        float percentElapsed = 0f;


        currentZoomState = state;
        if (state == ZoomState.ZoomIn)
        {
            from = ZOOM_OUT;
            to = ZOOM_IN;
            // Gun offsets are indexed by the same 1-based selected gun as updateGun.
            LeanTween.moveLocal(GunParent , Constants.GunZoomPositions[PreferenceManager.getSelectedGun() - 1] , pTime); 
        }
        else
        {
            from = ZOOM_IN;
            to = ZOOM_OUT;
            LeanTween.moveLocal(GunParent , new Vector3(0f , 0.05f , 0f) , pTime);

        }

        isZooming = true;
        // Example zooming in: with pTime 0.3 and timer 0.15, percentElapsed is 0.5 and the field
        // of view is Lerp(60, 33, 0.5) = 46.5. On the last pass the clamp makes it end exactly at
        // the target.
        while (timer <= pTime)
        {
            timer += Time.deltaTime;
            percentElapsed = timer / pTime;
            if (percentElapsed > 1.0f)
            {
                percentElapsed = 1.0f;
            }
            current = Mathf.Lerp(from , to , percentElapsed);
            _cam.fieldOfView = current;
            yield return null;
        }
        isZooming = false;
    }

    /// <summary>
    /// Shows or hides every joystick renderer; an empty array does nothing.
    /// </summary>
    public void jsVisible(bool flag)
    {
        for (int i = 0; i < jsRend.Length; i++)
        {
            jsRend[i].enabled = flag;
        }
    }

    /// <summary>
    /// First waits out a reload or fire cooldown left from an earlier press, then fires once per
    /// cycle until onUp stops it. Unlike OnTap, it has no level-5 exclusion and uses a 4-unit
    /// threshold for both head and body.
    /// </summary>
    private IEnumerator fireRoutine()
    {
        while (isReloading || isFireAnimationPlaying)
        {
            yield return null;
        }
        while (true)
        {
        Constants.totalFires++;
        obratia_CurrentGun.fire();
        isFireAnimationPlaying = true;
        if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
        {
            if (hit.collider.gameObject.name.Equals("Head"))
            {
                enemy = hit.transform.GetComponent<EnemyScript>();
                showFireEffect();
                shotDamage = obratia_CurrentGun.damage + Constants.BASE_HEADSHOT_DAMAGE;
                if (Constants.isKillShot && enemy.health < shotDamage)
                {
                    float distance = Vector3.Distance(enemy.gameObject.transform.position, transform.position);
                    if (distance > 4)
                    {
                        enemy.healthScript.enabled = false;
                        PlayKillShot(hit);
                    }
                    else
                    {
                        // Head hits mark the enemy as killed by a headshot before damage is
                        // applied, so setDamage can see the flag.
                        enemy.isKilledByHeadShot = true;
                        hud.ShowHeadShot();
                        enemy.setDamage(shotDamage);
                    }
                }
                else
                {
                    enemy.isKilledByHeadShot = true;
                    hud.ShowHeadShot();
                    enemy.setDamage(shotDamage);
                    if (!Constants.isKillShot)
                    {
                        animateBloodSplat(hit.point);
                    }
                }
            }
            else if (hit.transform.tag.Equals("enemy"))
            {
                enemy = hit.transform.GetComponent<EnemyScript>();
                showFireEffect();
                shotDamage = obratia_CurrentGun.damage;
                if (Constants.isKillShot && enemy.health < shotDamage)
                {
                    float distance = Vector3.Distance(enemy.gameObject.transform.position, transform.position);
                    if (distance > 4)
                    {
                        enemy.healthScript.enabled = false;
                        PlayKillShot(hit);
                    }
                    else
                    {
                        enemy.setDamage(shotDamage);
                        if (!Constants.isKillShot)
                        {
                            animateBloodSplat(hit.point);

                        }
                    }
                }
                else
                {
                    enemy.setDamage(shotDamage);
                    if (!Constants.isKillShot)
                    {
                        animateBloodSplat(hit.point);

                    }
                }
            }
            if (hit.transform.tag.Equals("Barrel"))
            {
                BarrelScript barrel = hit.transform.GetComponent<BarrelScript>();
                barrel.playExplosion();
            }
        }
            // The clip count lives in the shared Constants.totalFires, which OnTap also
            // increments. A reload starts once the count reaches clipSize, also when OnTap has
            // pushed it past.
            if (Constants.totalFires >= obratia_CurrentGun.clipSize)
            {
                // Yielding on the nested coroutine pauses the loop until reloadOver finishes and
                // resets totalFires to 0.
                yield return StartCoroutine(reloadOver());
            }
            else
            {
                // The next shot follows only after fireRate seconds have passed.
                yield return StartCoroutine(fireAnimOver());
            }
        }
    }

    /// <summary>
    /// waiting is set before the coroutine starts, so killShot blocks until the tween callback
    /// clears it. Only active objects tagged Rocket are found and hidden.
    /// </summary>
    public void PlayKillShot(RaycastHit pos)
    {
        waiting = true;
        hud.aim.SetActive(false);
        GameObject[] rockets = GameObject.FindGameObjectsWithTag("Rocket");
        isMovementDisabled = true;
        for (int i = 0; i < rockets.Length; i++)
        {
            rockets[i].SetActive(false);
        }
        StartCoroutine(killShot(pos));
    }
    private bool waiting = true;
    /// <summary>
    /// At a time scale of 0.01, the Invoke delays of 0.01 and 0.04 scaled seconds fire after about
    /// 1 and 4 real seconds.
    /// </summary>
    IEnumerator killShot(RaycastHit hit)
    {
        hud.hudItems.SetActive(false);
        jsVisible(false);
        Vector3 pos = hit.point;
        flare.gameObject.SetActive(true);
        origPos = killShotBullet.transform.position;
        killShotBullet.SetActive(true);
        Time.timeScale = 0.01f;
        LeanTween.move(killShotBullet, pos, 0.07f).setOnComplete(killShotAnimFinish);
        Invoke("settflareOff", 0.01f);
        Invoke("settBlurOff", 0.04f);

        while (waiting)
        {
            yield return null;
        }
        // deltaTime is scaled, so each step adds 5 × real frame time × timeScale. This growth is
        // exponential and takes about ln(100)/5 ≈ 0.92 real seconds to reach 1. The line after the
        // loop snaps any overshoot back to exactly 1.
        while (Time.timeScale < 1)
        {
            Time.timeScale += Time.deltaTime * 5;
            yield return null;

        }
        Time.timeScale = 1;
        isMovementDisabled = false;
    }

    /// <summary>
    /// Tween completion callback. Damage is applied only here, after the bullet arrives, using the
    /// shotDamage and hit stored by the firing code, so both must not change between the shot and
    /// this call. Clearing isKillShot makes later shots take the normal damage path.
    /// </summary>
    void killShotAnimFinish()
    {
        if (enemy != null)
        {
            enemy.setDamage(shotDamage);
            animateBloodSplat(hit.point);

        }
        waiting = false;
        killShotBullet.transform.position = origPos;
        killShotBullet.SetActive(false);
        Constants.isKillShot = false;
    }

    /// <summary>
    /// Called by name through Invoke from killShot.
    /// </summary>
    void settflareOff()
    {
        flare.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by name through Invoke. It returns early when no blur component is assigned.
    /// </summary>
    void settBlurOff()
    {
        if (blur == null)
        {
            return;
        }
        blur.enabled = false;
    }

    /// <summary>
    /// Each call plays the shell sound and one barrel: the flash is reset to MuzzleScale and
    /// shrinks to zero over ZOOM_TIME.
    /// </summary>
    void animateMuzzle()
    {
        Methods.playSound(shellSound);
        if (SwitchMuzzle == true)
        {
                    MuzzleFlashRight.SetActive(true);
                    MuzzleFlashRight.transform.localScale = MuzzleScale;

                    LeanTween.scale(MuzzleFlashRight, Vector3.zero, ZOOM_TIME).setOnComplete(onMuzzleComplete);
            SwitchMuzzle = false;
            Methods.playSound(g1Sound);
        }
        else
        {
                    MuzzleFlashLeft.SetActive(true);
                    MuzzleFlashLeft.transform.localScale = MuzzleScale;

                    LeanTween.scale(MuzzleFlashLeft, Vector3.zero, ZOOM_TIME).setOnComplete(onMuzzleComplete);

            SwitchMuzzle = true;
            Methods.playSound(g2Sound);
        }
    }

    void onMuzzleComplete()
    {
        if (SwitchMuzzle == true)
        {
            MuzzleFlashRight.SetActive(false);
            MuzzleFlashLeft.transform.localScale = Vector3.zero;
        }
        else
        {
            MuzzleFlashLeft.SetActive(false);
            MuzzleFlashLeft.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// A single shared splat object is moved to each hit. A second hit within the delay moves it
    /// again and starts another timer, and the earlier timer can hide it sooner.
    /// </summary>
    void animateBloodSplat(Vector3 pos)
    {
        BloodSplat.transform.position = pos;
        BloodSplat.SetActive(true);
        StartCoroutine("disableBloodSplat");
    }

    private IEnumerator disableBloodSplat()
    {
            yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
            BloodSplat.SetActive(false);

    }

    /// <summary>
    /// Sets State to 0 on both cached animators after 0.8 s; Left and Right must be assigned before
    /// this runs.
    /// </summary>
    IEnumerator StopBarrel()
    {
        yield return new WaitForSeconds(.8f);
        Left.SetInteger("State", 0);
        Right.SetInteger("State", 0);
    }

    /// <summary>
    /// Sets State to 1 on both animators after 0.2 s.
    /// </summary>
    IEnumerator SlowBarrel()
    {
        yield return new WaitForSeconds(.2f);
        Left.SetInteger("State", 1);
        Right.SetInteger("State", 1);
    }

    /// <summary>
    /// Plays the reload sound after a 0.1 s scaled delay.
    /// </summary>
    IEnumerator reloadGun()
    {
        yield return new WaitForSeconds(0.1f);
        Methods.playSound(reloadSound);

    }

    /// <summary>
    /// Runs a reload cycle outside the firing loop. isReloading holds back a fire press made
    /// meanwhile until the cycle ends.
    /// </summary>
    public void InitialReload()
    {
        StartCoroutine(reloadOver());
    }

    /// <summary>
    /// Example: with fireRate 0.2 and reloadTime 1.5, the reload takes 1.7 scaled seconds. Only at
    /// the end are both flags cleared and the shared shot count set back to 0.
    /// </summary>
    IEnumerator reloadOver()
    {
        isReloading = true;
        yield return new WaitForSeconds(obratia_CurrentGun.fireRate);
        obratia_CurrentGun.reload();
        yield return new WaitForSeconds(obratia_CurrentGun.reloadTime);
        isReloading = false;
        isFireAnimationPlaying = false;
        Constants.totalFires = 0;
    }

    /// <summary>
    /// Cooldown between shots in fireRoutine; clearing the flag lets a later onDown start firing at
    /// once.
    /// </summary>
    IEnumerator fireAnimOver()
    {
        yield return new WaitForSeconds(obratia_CurrentGun.fireRate);
        isFireAnimationPlaying = false;
    }
}
