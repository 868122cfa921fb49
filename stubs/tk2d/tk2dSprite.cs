// Stand-in for 2D Toolkit's sprite: keeps the chosen sprite id and the tint colour.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
    public Color color = Color.white;

    public void SetSprite(int id)
    {
        spriteId = id;
    }
}
