/*
 * Tank enemy built on EnemyScript. When it starts firing it runs a coroutine that keeps turning
 * the turret toward getTarget(). The first start while IsEnemey5 is unset announces the unit on
 * the HUD. Each shot plays a sound and a recoil: the barrel is squashed and the body pushed back,
 * then both are tweened home. Death hides the body and turret, shows a blast with particles, and
 * updates the kill counters and an analytics event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyTankScript : EnemyScript
{
    private const float animZ = 1;
    /// <summary>
    /// Turret turn rate in degrees per second for RotateTowards.
    /// </summary>
    private const float speed = 200;
    public GameObject tankBarrel, tankTop,body;
    public  ParticleSystem particles;
    private Vector3 barrelBaseScale,basePosition;
    public GameObject blastAnimObject;
    public AudioSource fireSound;

    public void onTankSpawn(float pHealth,float pStopDistace, bool isTUnit, Transform exitTransform)
    {
        // Restores the body, turret and hidden blast object, which playDeathAnimation changes.
        onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
        Methods.playParticles(particles, false);
        body.SetActive(true);
        tankTop.SetActive(true);
        blastAnimObject.SetActive(false);
    }
    public override void OnGunFired()
    {
        base.OnGunFired();
        Methods.playSound(fireSound);
        // Base scale and position are read at each shot, so the recoil tweens back to whatever was
        // current at that moment.
        barrelBaseScale = tankBarrel.transform.localScale;
        basePosition = transform.position;

        // Barrel (1,1,1) becomes (2,0.5,1). Z is set to 1 rather than taken from the base scale.
        tankBarrel.transform.localScale = new Vector3(barrelBaseScale.x * 2, barrelBaseScale.y / 2, 1);
        
        // Pushes the tank 0.1 units against its forward direction. The move tween returns it over
        // 1 second, while the barrel takes 0.3 seconds.
        transform.position = (basePosition - transform.forward * 0.1f);
        
        LeanTween.scale(tankBarrel, barrelBaseScale, 0.3f);
        LeanTween.move(transform.gameObject, basePosition, 1f);

    
    }
    public override void OnStartingFire()
    {
        // Started by name, and the coroutine loops forever. It ends only if it is stopped or the
        // object is disabled.
        StartCoroutine("moveTankHead");

        if (!PreferenceManager.IsEnemey5)
        {
            PreferenceManager.IsEnemey5 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME="Enemy Tank";
            hud.onNewUnitSpawn();

        }

    }


    /// <summary>
    /// Each pass waits for the end of the frame, then turns the turret at most speed × deltaTime
    /// degrees toward the target. At 60 fps that is about 3.3° per frame.
    /// </summary>
    IEnumerator moveTankHead()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            Quaternion q = Quaternion.LookRotation(getTarget().transform.position - tankTop.transform.position);
            tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation, q, speed * Time.deltaTime);
            yield return Methods._sync(this);
        }
    }

    public override void playDeathAnimation()
    {
        base.playDeathAnimation();

        // Particles play and the blast object is shown while the body and turret are hidden. Bonus
        // comes from getRandomNumber(25, 28).
        Methods.playParticles(particles, true);
        body.SetActive(false);
        tankTop.SetActive(false);
        blastAnimObject.SetActive(true);
        PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
        Constants.killBonus += Methods.getRandomNumber(25, 28);
        Constants.kill_count_tank += 1;
        // Raised before the event is built, so the logged count includes this tank.
        Constants.total_kill += 1;
        if (PreferenceManager.getGameTutorialShowin())
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":" + "Enemy" + Constants.total_kill.ToString());
        }
    }
}
