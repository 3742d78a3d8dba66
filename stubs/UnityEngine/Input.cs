// Stand-in for Unity's Input: the host sets the mouse position and presses buttons and keys; a press is "down"
// during the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<int> _pendingButtons = new HashSet<int>(), _buttons = new HashSet<int>();
        static readonly HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>(), _keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) { return _buttons.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return _buttons.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }

        /// <summary>Host: the button is pressed and released during the next frame.</summary>
        public static void PressMouseButton(int button) { _pendingButtons.Add(button); }

        /// <summary>Host: the key is pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) { _pendingKeys.Add(key); }

        internal static void BeginFrame()
        {
            _buttons.UnionWith(_pendingButtons); _pendingButtons.Clear();
            _keys.UnionWith(_pendingKeys); _pendingKeys.Clear();
        }

        internal static void EndFrame() { _buttons.Clear(); _keys.Clear(); }

        internal static void Clear() { _pendingButtons.Clear(); _pendingKeys.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }
}
