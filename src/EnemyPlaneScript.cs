/*
 * Plane enemy built on EnemyScript. Spawning runs the base onSpawn with the given values and turns
 * the particle emitter off. The first gun fire while IsEnemey6 is unset announces the unit on the
 * HUD. Death lifts the plane, turns emission on and updates the kill counters and an analytics
 * event.
 */
using UnityEngine;

public class EnemyPlaneScript : EnemyScript
{
    private const float animZ = 1;
    private const float speed = 200;
    public ParticleEmitter particles;
    private EnemyRocketScript rocket;
    public AudioSource fireSound;

    public void onPlaneSpawn(float pHealth, float pStopDistace, bool isTUnit, Transform exitTransform)
    {
        onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
        particles.emit = false;
    }
    public override void OnGunFired()
    {
        base.OnGunFired();

        // Because IsEnemey6 is set right away, later fires by any plane skip the HUD announcement.
        // NEW_UNIT_NAME is assigned before onNewUnitSpawn is called.
        if (!PreferenceManager.IsEnemey6)
        {
            PreferenceManager.IsEnemey6 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy F22 Plane";
            hud.onNewUnitSpawn();

        }
    }
    public override void OnStartingFire()
    {
    }
    public override void playDeathAnimation()
    {
        base.playDeathAnimation();
        // Moves the plane's local Y to 2 over animZ, which is 1 second.
        LeanTween.moveLocalY(gameObject, 2, animZ);
        Constants.killBonus += Methods.getRandomNumber(26, 29);
        Constants.kill_count_plane += 1;
        particles.emit = true;
        Constants.total_kill+=1;
        if (PreferenceManager.getGameTutorialShowin())
        {
            // total_kill was raised just above, so the count in the event includes this kill. For
            // example, level 3 and a count of 12 produce "Level3:Enemy12".
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":"+"Enemy"+Constants.total_kill.ToString());
            
        }
    }
}
