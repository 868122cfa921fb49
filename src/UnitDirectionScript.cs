using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the skulls that point at off-screen enemies: one is reused, or made from the prefab, for
/// each enemy that spawns.
/// </summary>
public class UnitDirectionScript : MonoBehaviour
{
    public SkullDistance skullPrefab;

    private List<SkullDistance> skulls = new List<SkullDistance>();

    public SkullDistance showSkull(Transform playerCamera, Transform enemy, Renderer enemyRenderer)
    {
        SkullDistance skull = null;
        foreach (SkullDistance unused in skulls)
        {
            if (!unused.gameObject.activeSelf)
            {
                skull = unused;
                break;
            }
        }
        if (skull == null)
        {
            skull = Instantiate(skullPrefab);
            skull.transform.parent = transform;
            skulls.Add(skull);
        }
        skull.gameObject.SetActive(true);
        skull.launchSkull(playerCamera, enemy, enemyRenderer);
        return skull;
    }

    public void disableAll()
    {
        foreach (SkullDistance skull in skulls)
        {
            skull.gameObject.SetActive(false);
        }
    }
}
