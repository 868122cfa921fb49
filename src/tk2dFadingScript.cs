using UnityEngine;
using System.Collections;

/// <summary>
/// The black cover used between screens: enableOverlay covers the screen at once and startFading
/// fades the cover out, in real time so that it also fades while the game is paused.
/// </summary>
public class tk2dFadingScript : MonoBehaviour
{
    public static tk2dFadingScript Instance;

    public tk2dSprite cover;
    public float fadeTime = 0.5f;

    void Awake()
    {
        Instance = this;
    }

    public void enableOverlay()
    {
        StopCoroutine("fadeRoutine");
        cover.color = new Color(0f, 0f, 0f, 1f);
        cover.gameObject.SetActive(true);
    }

    public void startFading()
    {
        StartCoroutine("fadeRoutine");
    }

    IEnumerator fadeRoutine()
    {
        for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime)
        {
            cover.color = new Color(0f, 0f, 0f, 1f - t / fadeTime);
            yield return null;
        }
        cover.gameObject.SetActive(false);
    }
}
