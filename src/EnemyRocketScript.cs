using UnityEngine;
using System.Collections;

/// <summary>
/// A rocket fired by an enemy. It chases the player, deals its damage on arrival and goes back to
/// its pool.
/// </summary>
public class EnemyRocketScript : MonoBehaviour
{
    private const float HIT_DISTANCE = 0.5f;

    public float speed = 20f;

    public void followFire(float damage)
    {
        StartCoroutine(followRoutine(damage));
    }

    IEnumerator followRoutine(float damage)
    {
        GameObject player = Methods.getPlayer();
        while (Vector3.Distance(transform.position, player.transform.position) > HIT_DISTANCE)
        {
            // Turns before moving, so it never looks at a point it already stands on.
            transform.LookAt(player.transform.position);
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
            yield return null;
        }
        player.GetComponent<PlayerScript>().setDamage(damage, LMC.UnitId.RocketJeep);
        this.Recycle();
    }
}
