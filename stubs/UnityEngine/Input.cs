// Stand-in for UnityEngine.Input: key presses fed by the host (Engine.KeyDown/KeyUp) are seen by
// GetKeyDown/GetKeyUp during the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly List<KeyCode> pendingDown = new List<KeyCode>();
        static readonly List<KeyCode> pendingUp = new List<KeyCode>();
        static readonly List<KeyCode> down = new List<KeyCode>();
        static readonly List<KeyCode> up = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        internal static void Press(KeyCode key, bool isDown)
        {
            (isDown ? pendingDown : pendingUp).Add(key);
        }

        internal static void BeginFrame()
        {
            down.AddRange(pendingDown);
            up.AddRange(pendingUp);
            pendingDown.Clear();
            pendingUp.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Restart()
        {
            EndFrame();
            pendingDown.Clear();
            pendingUp.Clear();
        }
    }
}
