using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Small helpers shared by the game scripts: lookups, pause, sound, random numbers and scenes.
/// </summary>
public static class Methods
{
    public static HudScript getHud()
    {
        return GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
    }

    public static GameObject getPlayer()
    {
        return GameObject.FindGameObjectWithTag("Player");
    }

    public static void pauseGame()
    {
        Time.timeScale = 0;
    }

    public static void resumeGame()
    {
        Time.timeScale = 1;
    }

    public static bool isPaused()
    {
        return Time.timeScale == 0;
    }

    public static void playSound(AudioSource sound)
    {
        sound.Play();
    }

    public static void stopSound(AudioSource sound)
    {
        sound.Stop();
    }

    public static void playParticles(ParticleSystem ps, bool play)
    {
        if (play)
        {
            ps.Play();
        }
        else
        {
            ps.Stop();
        }
    }

    /// <summary>
    /// A whole number from min up to max - 1.
    /// </summary>
    public static int getRandomNumber(int min, int max)
    {
        return Random.Range(min, max);
    }

    public static void Shuffle(int[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int temp = array[i];
            array[i] = array[j];
            array[j] = temp;
        }
    }

    public static void Shuffle(List<GameObject> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            GameObject temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// -1, 0 or 1. Unlike Mathf.Sign, 0 gives 0.
    /// </summary>
    public static int Sign(float value)
    {
        if (value > 0)
        {
            return 1;
        }
        if (value < 0)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 2 when the enemy is left of where the player aims (the controlScript's view), else 1 (the
    /// new-unit pop-up arrows).
    /// </summary>
    public static int GetNewUnitDirection(Transform enemy)
    {
        if (getPlayer().GetComponent<PlayerScript>().controlScript.transform.InverseTransformPoint(enemy.position).x < 0)
        {
            return 2;
        }
        return 1;
    }

    /// <summary>
    /// Yielded at the end of each pass of a game loop: it holds the loop while the game is paused.
    /// </summary>
    public static object _sync(MonoBehaviour mono)
    {
        return mono.StartCoroutine(waitWhilePaused());
    }

    private static IEnumerator waitWhilePaused()
    {
        while (isPaused())
        {
            yield return null;
        }
    }
}
