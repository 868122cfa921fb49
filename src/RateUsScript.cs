using UnityEngine;

/// <summary>
/// The rate-us prompt that the result screen shows now and then. Rating opens the game's store
/// page and stops the prompt for good; later just closes it.
/// </summary>
public class RateUsScript : MonoBehaviour
{
    void onRate()
    {
        PreferenceManager.HasRatedUs = true;
        Application.OpenURL("market://details?id=" + AdManager.PACKAGE_NAME);
        gameObject.SetActive(false);
    }

    void onLater()
    {
        gameObject.SetActive(false);
    }
}
