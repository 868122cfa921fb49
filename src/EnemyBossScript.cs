/*
 * A boss tank enemy built on EnemyScript. onBossSpawn runs the shared spawn without target-unit
 * status and shows the model with its particles off. The first shot it ever fires, tracked by a
 * saved preference, announces the new unit on the HUD. On death it swaps the model for the blast
 * object, adds a random kill bonus and logs analytics events. Five seconds later it hides the
 * guns, resets powers and completes the level.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class EnemyBossScript : EnemyScript {

    private const float animZ = 1;
    const float speed = 200;
    public ParticleSystem particles;
    public GameObject blastAnimObject;
    public GameObject model;
    public AudioSource fireSound;

    public void onBossSpawn(float pHealth, float pStopDistace, Transform exitTransform)
    {
        onSpawn(pHealth, pStopDistace, false, exitTransform);

        Methods.playParticles(particles, false);
        blastAnimObject.SetActive(false);
        model.SetActive(true);
    }

    public override void OnGunFired()
    {
        base.OnGunFired();
		
		if(!PreferenceManager.IsEnemey7)
		{
	        PreferenceManager.IsEnemey7 = true;

			Debug.Log("For 1st Time" + this.gameObject.name);
			
			HudScript hud = Methods.getHud();
			
			Constants.NEW_UNIT_NAME = "Enemy Boss Tank";
			hud.onNewUnitSpawn();
	    }

    }
    void lvlComplete()
    {
        // hud is the base-class field found by tag during onSpawn.
        hud.player.hideGuns();
        hud.resetPowers();
        hud.lvlComplete();

    }

    public override void OnStartingFire()
    {
    }

    public override void playDeathAnimation()
    {
        base.playDeathAnimation();

		Constants.total_kill++;

		if(PreferenceManager.getGameTutorialShowin())
		{
            SingeltonBase<GAManager>.Instance.LogDesignEvent(("Level" + PreferenceManager.getLevelNumber().ToString()) + ":Enemy" + Constants.total_kill);
		}
		
        Methods.playParticles(particles, true);
        model.SetActive(false);
        blastAnimObject.SetActive(true);

        Constants.killBonus += (Methods.getRandomNumber(26, 29));

        GameAnalytics.NewDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":BossKiled");

        Invoke("lvlComplete", 5);
    }
}
