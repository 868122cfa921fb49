using UnityEngine;

/// <summary>
/// Steps through day and night settings, one active at a time.
/// </summary>
public class DayNightCycle : MonoBehaviour
{
    public GameObject[] settings;

    private int current;

    /// <summary>
    /// Turns the current setting off and the next one on, wrapping after the last.
    /// </summary>
    public void changeTime()
    {
        settings[current].SetActive(false);
        current = (current + 1) % settings.Length;
        settings[current].SetActive(true);
    }
}
