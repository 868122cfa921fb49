/*
 * A helicopter enemy that takes EnemyScript's non-navmesh path. onCopterSpawn runs the shared
 * spawn and turns particle emission off. Starting to fire sets off an endless local-Z ping-pong
 * and, once ever, a HUD new-unit announcement. Death skips the base death sound and spins and
 * drops the copter over three seconds. Meanwhile showParticles waits two seconds, then plays the
 * death sound and starts emitting.
 */
using UnityEngine;
using System.Collections;

public class EnemyCopterScript : EnemyScript
{
    private const float speed = 5f;
    public ParticleEmitter particles;

    public override void playDeathAnimation()
    {
		PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEROIC");
		
        Constants.killBonus += (Methods.getRandomNumber(21, 24));
        Constants.kill_count_copter++;

        StopCoroutine("rotateAroundPlayer");
        LeanTween.rotateY(gameObject, 1080, 3);
        LeanTween.moveY(gameObject, -10, 3);
        StartCoroutine("showParticles");
        Invoke("crashSound", 2);
		
		Constants.total_kill++;

		if(PreferenceManager.getGameTutorialShowin())
		{
            SingeltonBase<GAManager>.Instance.LogDesignEvent(("Level" + PreferenceManager.getLevelNumber().ToString()) + ":Enemy" + Constants.total_kill);
		}
    }

    private IEnumerator showParticles()
    {
        yield return new WaitForSeconds(2);
        Methods.playSound(deathSound);
        particles.emit = true;
    }

    public override void  OnStartingFire()
    {
        // Moves toward the current Z plus 20 over 8 seconds after a 2 second delay, then back and
        // forth until stopped.
        LeanTween.moveLocalZ(gameObject, transform.position.z + 20, 8).setLoopPingPong().setDelay(2);
		
		if(!PreferenceManager.IsEnemey4)
		{
	        PreferenceManager.IsEnemey4 = true;

			Debug.Log("For 1st Time" + this.gameObject.name);
			
			HudScript hud = Methods.getHud();
			
			Constants.NEW_UNIT_NAME = "Enemy Heli copter";
			hud.onNewUnitSpawn();
	    }
    }

    IEnumerator rotateAroundPlayer()
    {
        while (true)
        {
            transform.RotateAround(getTarget().transform.position, Vector3.up, 5 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    public void onCopterSpawn(float pHealth, float pStopDistace, bool isTUnit, Transform exitTransform)
    {
        base.onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
        particles.emit = false;
    }
}
