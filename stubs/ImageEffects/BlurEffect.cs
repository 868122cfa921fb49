// Stand-in for Unity's blur image effect: the type only; the game switches it through enabled.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
