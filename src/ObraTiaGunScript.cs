using UnityEngine;

/// <summary>
/// One of the player's guns: its stats, muzzle flash and sounds. MouseLook fires and reloads it.
/// </summary>
public class ObraTiaGunScript : MonoBehaviour
{
    private const float MUZZLE_TIME = 0.05f;

    public GameObject Muzzle;
    public float damage, fireRate, reloadTime;
    public int clipSize;
    public AudioSource fireSound, reloadSound;

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void fire()
    {
        Muzzle.SetActive(true);
        Invoke("hideMuzzle", MUZZLE_TIME);
        Methods.playSound(fireSound);
    }

    public void reload()
    {
        Methods.playSound(reloadSound);
    }

    private void hideMuzzle()
    {
        Muzzle.SetActive(false);
    }
}
