/*
 * A female zombie enemy whose hooks map EnemyScript's attack cycle onto animations: idle when it
 * starts firing, attack with a sound on each shot, and idle again when the attack ends. This
 * parameterless onSpawn only starts walking and announces the unit, with its direction, the first
 * time one ever spawns. The shared health setup lives in EnemyScript's four-argument onSpawn.
 * Death plays the die animation, then adds a random bonus and bumps the kill counters.
 */
using UnityEngine;

public class EnemyCommandoScript : EnemyScript {

    AnimationClip clip;
    public GameObject gunObject;
    Vector3 baseGunScale;
    public AudioSource fireSound;
    public GameObject HeadArea,arrow,model;


    public void onSpawn()
	{
		anim.playAnimation(ZombieAnimationHandler.AnimState.Walk);
		
		if(!PreferenceManager.IsEnemey1)
		{
	        PreferenceManager.IsEnemey1 = true;

			Debug.Log("For 1st Time" + this.gameObject.name);
			
			HudScript hud = Methods.getHud();
			
			Constants.NEW_UNIT_NAME = "Female Zombie";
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
        Methods.playSound(fireSound);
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
        Constants.kill_count_Female++;
		
		Constants.total_kill++;
		
		if(PreferenceManager.getGameTutorialShowin())
		{
            SingeltonBase<GAManager>.Instance.LogDesignEvent(("Level" + PreferenceManager.getLevelNumber().ToString()) + ":Enemy" + Constants.total_kill);
		}
    }
}
