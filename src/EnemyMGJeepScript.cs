/*
 * A fat zombie enemy with the same animation hooks as the female zombie but no attack sound.
 * onMgJeepSpawn starts walking, runs the shared EnemyScript spawn and announces the unit the first
 * time one ever spawns. Idle plays on starting fire and after each attack, and attack plays on
 * each shot. Death plays the die animation, then the base death sound and achievement, a random
 * bonus and the kill counters.
 */
using UnityEngine;

public class EnemyMGJeepScript : EnemyScript
{

    AnimationClip clip;
    public GameObject gunObject;
    Vector3 baseGunScale;
    public GameObject HeadArea, arrow, model;

    public void onMgJeepSpawn(float pHealth, float pStopDistace, bool isTUnit, Transform exitTransform)
    {
		anim.playAnimation(ZombieAnimationHandler.AnimState.Walk);

        // isTUnit is passed through, so this unit can carry the target-unit halo.
        onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
		
		
		if(!PreferenceManager.IsEnemey2)
		{
	        PreferenceManager.IsEnemey2 = true;

			Debug.Log("For 1st Time" + this.gameObject.name);
			
			HudScript hud = Methods.getHud();
			
			Constants.NEW_UNIT_NAME = "Fat Zombie";
			Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);
			hud.onNewUnitSpawn();
	    }
    }

    public override void OnStartingFire()
    {
		anim.playAnimation(ZombieAnimationHandler.AnimState.Idle);
    }

    public override void OnGunFired()
    {
		Debug.Log("playing attack anim");
		anim.playAnimation(ZombieAnimationHandler.AnimState.Attack);
    }

    public override void OnAttackDone()
    {
		anim.playAnimation(ZombieAnimationHandler.AnimState.Idle);
    }

    public override void playDeathAnimation()
    {
		anim.playAnimation(ZombieAnimationHandler.AnimState.Die);
		
        base.playDeathAnimation();
        Constants.killBonus += (Methods.getRandomNumber(5, 7));
        Constants.kill_count_Fat++;


		Constants.total_kill++;

		if(PreferenceManager.getGameTutorialShowin())
		{
            SingeltonBase<GAManager>.Instance.LogDesignEvent(("Level" + PreferenceManager.getLevelNumber().ToString()) + ":Enemy" + Constants.total_kill);
		}
    }
}
