using UnityEngine;

/// <summary>
/// A pooled muzzle fire effect that plays once and recycles itself after lifeTime.
/// </summary>
public class FireEffectParticleScript : MonoBehaviour
{
    public ParticleSystem particles;
    public float lifeTime = 0.5f;

    /// <summary>
    /// The material id picks the effect's art only and is not used here.
    /// </summary>
    public void fire(Vector3 eulerAngles, int materialId)
    {
        transform.eulerAngles = eulerAngles;
        particles.Play();
        Invoke("recycleSelf", lifeTime);
    }

    private void recycleSelf()
    {
        this.Recycle();
    }
}
