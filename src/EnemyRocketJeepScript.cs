/*
 * Rocket jeep enemy built on EnemyScript. Each gun fire takes a rocket from PoolHandler at
 * firePosition and launches it with fireDamage. The first fire while IsEnemey3 is unset also
 * announces the unit on the HUD. On death the jeep model is swapped for a blast object and
 * particles, and the kill counters and an analytics event are updated. Spawning undoes those death
 * visuals.
 */
using UnityEngine;
public class EnemyRocketJeepScript : EnemyScript
{

    private const float animZ = 1;
    private const float speed = 200;
    public ParticleSystem particles;
    private EnemyRocketScript rocket;
    public GameObject model, blastAnimObject;
    public AudioSource fireSound;

    /// <summary>
    /// Restores the model and hides the blast object and particles, which playDeathAnimation turned
    /// on.
    /// </summary>
    public void onRocketJeepSpawn(float pHealth, float pStopDistace,bool isTUnit, Transform exitTransform)
    {
        onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
        blastAnimObject.SetActive(false);
        model.SetActive(true);
        Methods.playParticles(particles, false);
        particles.gameObject.SetActive(false);
    }
    public override void OnGunFired()
    {
        base.OnGunFired();
        // The rocket is kept in a field, but each fire overwrites it with a newly fetched one.
        rocket = PoolHandler.Instance.getEnemyRocket(firePosition.position);
        rocket.followFire(fireDamage);
        if (!PreferenceManager.IsEnemey3)
        {
            PreferenceManager.IsEnemey3 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy Rocket Jeep";
            hud.onNewUnitSpawn();

        }
    }
    public override void OnStartingFire()
    {
    }
    public override void playDeathAnimation()
    {
        base.playDeathAnimation();

        // Raised before logging, so the event string counts this kill. For example, level 2 with 5
        // earlier kills logs "Level2:Enemy6".
        Constants.total_kill+=1;
        if (PreferenceManager.getGameTutorialShowin())
        {
            
            
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":" + "Enemy" + Constants.total_kill.ToString());
            
        }
        // The particle object was deactivated at spawn, so it must be reactivated before
        // playParticles can show anything.
        particles.gameObject.SetActive(true);
        model.SetActive(false);
        Methods.playParticles(particles, true);
        blastAnimObject.SetActive(true);

        // Adds a random bonus from getRandomNumber(17, 20) and counts the kill under
        // kill_count_rocketjeep.
        Constants.killBonus += Methods.getRandomNumber(17, 20);
        Constants.kill_count_rocketjeep += 1;
    }
}
