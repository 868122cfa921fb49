using UnityEngine;

/// <summary>
/// An enemy's health bar. Enabling the script shows the bar and disabling it hides it.
/// </summary>
public class HealthScript : MonoBehaviour
{
    /// <summary>
    /// The enemy's model, whose Renderer tells whether the enemy is on screen.
    /// </summary>
    public GameObject renderObject;
    public Transform bar;

    void OnEnable()
    {
        bar.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        bar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the bar's length to the fraction of health left, from 1 down to 0.
    /// </summary>
    public void setHealth(float fraction)
    {
        Vector3 scale = bar.localScale;
        bar.localScale = new Vector3(fraction, scale.y, scale.z);
    }
}
