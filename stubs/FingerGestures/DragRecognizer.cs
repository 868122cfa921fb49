// Stand-in for the FingerGestures library's drag recognizer: the type only, for a field the game declares.
using UnityEngine;

public class DragRecognizer : MonoBehaviour
{
}
