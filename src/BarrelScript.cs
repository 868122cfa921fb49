using UnityEngine;

/// <summary>
/// A barrel that blows up once when shot: it disappears and an "A_Explosion" goes off where it
/// stood.
/// </summary>
public class BarrelScript : MonoBehaviour
{
    public Explosion explosionPrefab;

    private bool hasExploded;

    public void playExplosion()
    {
        if (hasExploded)
        {
            return;
        }
        hasExploded = true;
        explosionPrefab.Spawn(transform.position);
        gameObject.SetActive(false);
    }
}
