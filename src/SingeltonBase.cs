using UnityEngine;

/// <summary>
/// One shared instance of T: the cached one while it lives, else the one in the scene, else a new
/// one on its own GameObject.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // True for a destroyed instance too, so one from an unloaded scene is replaced.
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
