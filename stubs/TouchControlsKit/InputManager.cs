// Stand-in for Touch Controls Kit's input manager: answers the axis values that the host feeds in.
using System.Collections.Generic;
using UnityEngine;

namespace TouchControlsKit
{
    public static class InputManager
    {
        private static Dictionary<string, float> axes = new Dictionary<string, float>();

        // Host side, not the kit's API: what the player's touch on that control would give.
        public static void SetAxis(string controlName, string axisName, float value)
        {
            axes[controlName + "/" + axisName] = value;
        }

        public static float GetAxis(string controlName, string axisName)
        {
            if (axisName == "Horizontal")
            {
                foreach (SpriteRender.JoystickSpriteRenderer joystick in UnityEngine.Object.FindObjectsOfType<SpriteRender.JoystickSpriteRenderer>())
                {
                    if (joystick.name == controlName && !joystick.enableAxisX)
                    {
                        return 0;
                    }
                }
            }
            float value;
            axes.TryGetValue(controlName + "/" + axisName, out value);
            return value;
        }
    }
}
