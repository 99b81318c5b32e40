// Stand-in for XNA's Keyboard and KeyboardState, written for this program: the keys held down in the game window.
using System.Collections.Generic;
using System.Linq;
using WinKeys = System.Windows.Forms.Keys;

namespace Microsoft.Xna.Framework.Input
{
    public static class Keyboard
    {
        internal static readonly HashSet<Keys> Pressed = new HashSet<Keys>();

        // WinForms reports Shift, Ctrl and Alt without a side; XNA has no such keys, so they count as the left ones.
        internal static Keys FromWinForms(WinKeys key)
        {
            return key == WinKeys.ShiftKey ? Keys.LeftShift : key == WinKeys.ControlKey ? Keys.LeftControl : key == WinKeys.Menu ? Keys.LeftAlt : (Keys)(int)key;
        }

        public static KeyboardState GetState(PlayerIndex playerIndex)
        {
            return new KeyboardState(Pressed.OrderBy(k => k).ToArray());
        }
    }

    public struct KeyboardState
    {
        readonly Keys[] keys;

        internal KeyboardState(Keys[] keys)
        {
            this.keys = keys;
        }

        public Keys[] GetPressedKeys()
        {
            return keys == null ? new Keys[0] : (Keys[])keys.Clone();
        }

        public static bool operator ==(KeyboardState a, KeyboardState b)
        {
            return a.GetPressedKeys().SequenceEqual(b.GetPressedKeys());
        }

        public static bool operator !=(KeyboardState a, KeyboardState b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is KeyboardState && this == (KeyboardState)obj;
        }

        public override int GetHashCode()
        {
            return keys == null ? 0 : keys.Length;
        }
    }
}
