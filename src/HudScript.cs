/*
 * Drives the in-game HUD from two static events, enemy kills and game over, which it subscribes to
 * only while enabled. It refreshes the texts from LMC and the player. Button handlers set shared
 * Constants flags or call PlayerScript and the spawn pools. At the end of a stage, lvlComplete and
 * gameOver mark gameplay stopped and show the result panel, and only gameOver also pauses time.
 * Each power handler checks its own used flag, so a second press in the same stage does nothing.
 */
using UnityEngine;
using System;

/// <summary>
/// The in-game HUD, tagged "Hud": the units, health and armor texts, the pause, move and power
/// buttons, the banners and pop-ups, and the result panel at the end of a stage. Each power works
/// once a stage until resetPowers.
/// </summary>
public class HudScript : MonoBehaviour
{
    private const float BANNER_TIME = 1f;
    private const float MINE_DISTANCE = 8f;

    /// <summary>
    /// Raised before any airstrike explosion spawns, so subscribers run while every enemy is still
    /// in place; it is null when nobody listens.
    /// </summary>
    public static event Action OnAirstrikePressed;

    public PlayerScript player;
    public StoreScript store;
    public GameObject aim;
    public GameObject hudItems;
    public GameObject TutorialPanel;
    public UnitDirectionScript unitDirection;
    public LevelSwitchHandler switchHandler;
    public bool PlayerCrouching;

    public LevelCompleteFailScript levelComplete;
    public NewUnitsScript newUnitPopup;
    public GameObject hudCamera;
    public GameObject headShotBanner, distanceShotBanner;
    public TextMesh unitsText, healthText, armorText;
    /// <summary>
    /// Named "A_Explosion", "P_Explosion" and "Mine": enemies tell damage sources apart by name.
    /// </summary>
    public Explosion airstrikeExplosionPrefab, laserExplosionPrefab;
    public MineItemScript minePrefab;

    /// <summary>
    /// Each flag becomes true on first use and stays true until resetPowers clears all five
    /// together.
    /// </summary>
    private bool airstrikeUsed, shieldUsed, healthUpUsed, minesUsed, laserUsed;

    void OnEnable()
    {
        // Pairing += here with -= in OnDisable keeps the static events from calling a disabled or
        // destroyed HUD.
        PlayerScript.OnGameOver += gameOver;
        EnemyScript.OnEnemyKilled += updateHUD;
    }

    void OnDisable()
    {
        PlayerScript.OnGameOver -= gameOver;
        EnemyScript.OnEnemyKilled -= updateHUD;
    }

    public void updateHealth(float value)
    {
        healthText.text = value.ToString();
    }

    public void updateArmor(float value)
    {
        armorText.text = value.ToString();
    }

    public void updateHUD()
    {
        unitsText.text = LMC.g_enemyUnitsRemaining.ToString();
        // Health is refreshed with the units count because enemies can also change the player's
        // health.
        updateHealth(player.getHealth());
    }

    public void disableEnableHudCamera()
    {
        hudCamera.SetActive(false);
        hudCamera.SetActive(true);
    }

    public void OnPausePressed()
    {
        Methods.pauseGame();
    }

    public void OnResumePressed()
    {
        Methods.resumeGame();
    }

    /// <summary>
    /// Closing the store is what starts a stage: the player's details are set and the spawner that
    /// the player was moved to begins.
    /// </summary>
    public void onStoreClosed()
    {
        store.gameObject.SetActive(false);
        store.topBar.gameObject.SetActive(false);
        player.updatePlayerDetails();
    }

    public void moveLeft()
    {
        Constants.isMoveLeft = true;
    }

    public void moveRight()
    {
        Constants.isMoveRight = true;
    }

    public void onMoveButtonUp()
    {
        Constants.isMoveLeft = false;
        Constants.isMoveRight = false;
    }

    public void ShowHeadShot()
    {
        headShotBanner.SetActive(true);
        // hideBanners hides both banners, so a banner shown 0.5 s after another disappears at 1 s
        // instead of 1.5 s.
        Invoke("hideBanners", BANNER_TIME);
    }

    public void ShowDistanceShot()
    {
        distanceShotBanner.SetActive(true);
        Invoke("hideBanners", BANNER_TIME);
    }

    void hideBanners()
    {
        headShotBanner.SetActive(false);
        distanceShotBanner.SetActive(false);
    }

    public void onNewUnitSpawn()
    {
        newUnitPopup.gameObject.SetActive(true);
    }

    public void lvlComplete()
    {
        Constants.hasGameplayStopped = true;
        levelComplete.gameObject.SetActive(true);
    }

    public void gameOver()
    {
        Constants.isGameOver = true;
        Constants.hasGameplayStopped = true;
        // With timeScale at 0, anything driven by Time.deltaTime halts; lvlComplete leaves time
        // running.
        Methods.pauseGame();
        levelComplete.gameObject.SetActive(true);
    }

    public void disableLvlComplete()
    {
        levelComplete.gameObject.SetActive(false);
    }

    public void resetPowers()
    {
        airstrikeUsed = shieldUsed = healthUpUsed = minesUsed = laserUsed = false;
    }

    void onAirstrikePressed()
    {
        if (airstrikeUsed)
        {
            return;
        }
        airstrikeUsed = true;
        if (OnAirstrikePressed != null)
        {
            OnAirstrikePressed();
        }
        // Only active objects are found, so there is one explosion at each enemy alive at the
        // press.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
        {
            airstrikeExplosionPrefab.Spawn(enemy.transform.position);
        }
    }

    void onInVulPressed()
    {
        if (shieldUsed)
        {
            return;
        }
        shieldUsed = true;
        player.enableShield();
    }

    void onHealthUpPressed()
    {
        if (healthUpUsed)
        {
            return;
        }
        healthUpUsed = true;
        // Health goes back to the saved full value, not the current value plus a bonus.
        player.setHealth(PreferenceManager.getPlayeHealth());
        updateHealth(player.getHealth());
    }

    void onMinesPressed()
    {
        if (minesUsed)
        {
            return;
        }
        minesUsed = true;
        // The mine lands 8 units ahead: a player at the origin facing +z gets it at (0, 0, 8).
        minePrefab.Spawn(player.transform.position + player.transform.forward * MINE_DISTANCE);
    }

    /// <summary>
    /// Strikes where the aim points: the first thing along the camera's forward axis.
    /// </summary>
    void onLaserPressed()
    {
        if (laserUsed)
        {
            return;
        }
        laserUsed = true;
        RaycastHit hit;
        // If the ray hits nothing, no explosion spawns, but laserUsed is already true, so the
        // power is spent.
        if (Physics.Raycast(player.controlScript.bulletCastPoint.position, player.controlScript.transform.forward, out hit))
        {
            laserExplosionPrefab.Spawn(hit.point);
        }
    }
}
