using UnityEngine;

/// <summary>
/// A mine laid by the player. The enemy that walks into it takes Damage and recycles it.
/// </summary>
public class MineItemScript : MonoBehaviour
{
    public float Damage;

    public void onRecycle()
    {
        this.Recycle();
    }
}
