// Stand-in for Unity's UnityEngine.Input (no Unity here): fed by EngineLoop.PressKey / Click / SetMousePosition;
// "Down"/"Up" flags hold for exactly one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static bool s_ClickQueued, s_UpNext, s_MouseDown, s_MouseUp, s_MouseHeld;

        /// <summary>
        /// Settable here; in Unity, mousePosition is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        /// <summary>
        /// Only the left button (0) can ever report a press or release here, for this method and
        /// the next; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp;

        internal static void Queue(KeyCode key) => s_Queued.Add(key);

        internal static void QueueClick(Vector3 pos)
        {
            mousePosition = pos;
            s_ClickQueued = true;
        }

        internal static void BeginFrame()
        {
            s_Down.UnionWith(s_Queued);
            s_Queued.Clear();
            if (s_ClickQueued)
            {
                s_ClickQueued = false;
                s_MouseDown = s_MouseHeld = s_UpNext = true;
            }
            else if (s_UpNext)
            {
                s_UpNext = s_MouseHeld = false;
                s_MouseUp = true;
            }
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_MouseDown = s_MouseUp = false;
        }

        internal static void Reset()
        {
            s_Queued.Clear();
            EndFrame();
            s_ClickQueued = s_UpNext = s_MouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }
}
