// Stand-in for Touch Controls Kit's joystick renderer: only its switch for the horizontal axis.
using UnityEngine;

namespace TouchControlsKit.SpriteRender
{
    public class JoystickSpriteRenderer : MonoBehaviour
    {
        public bool enableAxisX = true;
    }
}
