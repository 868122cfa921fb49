using UnityEngine;

/// <summary>
/// Plays a zombie animation through the Animator's "State" integer.
/// </summary>
public class ZombieAnimationHandler : MonoBehaviour
{
    public enum AnimState
    {
        Idle,
        Walk,
        Shamble,
        Attack,
        Hit,
        Die,
        Crawl,
        FallToFace,
        Running
    }

    public Animator animator;

    public void playAnimation(AnimState state)
    {
        animator.SetInteger("State", (int)state);
    }
}
