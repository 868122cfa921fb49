using UnityEngine;

/// <summary>
/// Pools of enemy rockets and fire effects, shared by the whole gameplay scene.
/// </summary>
public class PoolHandler : MonoBehaviour
{
    public static PoolHandler Instance;

    public EnemyRocketScript rocketPrefab;
    public FireEffectParticleScript fireEffectPrefab;

    void Awake()
    {
        Instance = this;
        rocketPrefab.CreatePool();
        fireEffectPrefab.CreatePool();
    }

    public EnemyRocketScript getEnemyRocket(Vector3 position)
    {
        return rocketPrefab.Spawn(position);
    }

    public FireEffectParticleScript getFireEffect(Vector3 position)
    {
        return fireEffectPrefab.Spawn(position);
    }
}
