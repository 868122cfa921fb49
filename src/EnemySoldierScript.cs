/*
 * Soldier enemy that maps EnemyScript's lifecycle callbacks onto ZombieAnimationHandler states.
 * Spawning plays Shamble, starting fire and a finished attack play Idle, a gun fire plays Attack,
 * and death plays Die. It also toggles the head area and the marker arrow, and adds kill bonus and
 * analytics.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
    AnimationClip clip;
    public GameObject gunObject,HeadArea,arrow,model;
    Vector3 baseGunScale;

    /// <summary>
    /// The arrow is shown when asked for, or on any level up to atleastShowArrowLevel. With a
    /// threshold of 2, levels 1 and 2 always show it. Nothing here hides it before death.
    /// </summary>
    public void onSpawn(bool pShowArrow)
    {
        HeadArea.SetActive(true);
        anim.playAnimation(ZombieAnimationHandler.AnimState.Shamble);
        if (pShowArrow || ( PreferenceManager.getLevelNumber() <= Constants.atleastShowArrowLevel ) )
        {
            arrow.SetActive(true);
        }
    }
    public override void OnStartingFire()
    {
        anim.playAnimation(ZombieAnimationHandler.AnimState.Idle);
        
    }
    /// <summary>
    /// Unlike the vehicle enemies, this does not call base.OnGunFired, so only the animation
    /// changes here.
    /// </summary>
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
        // Die is played before the base death handling runs. The arrow and HeadArea are turned off
        // around that call.
        anim.playAnimation(ZombieAnimationHandler.AnimState.Die);
        arrow.SetActive(false);
        base.playDeathAnimation();
        HeadArea.SetActive(false);
        // Bonus comes from getRandomNumber(5, 7), and the kill is counted in kill_count_male
        // before total_kill is raised for the event.
        Constants.killBonus += Methods.getRandomNumber(5 , 7);
        Constants.kill_count_male += 1;
        Constants.total_kill+=1;
        if (PreferenceManager.getGameTutorialShowin())
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":"+"Enemy"+Constants.total_kill.ToString());
        }
    }
}
