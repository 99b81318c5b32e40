// Stand-in for XNA's Mouse and MouseState, written for this program: the pointer in the game window's
// client coordinates and the left button.
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    public static class Mouse
    {
        public static MouseState GetState()
        {
            System.Drawing.Point p = GameWindow.Current.Form.PointToClient(Control.MousePosition);
            return new MouseState(p.X, p.Y, (Control.MouseButtons & MouseButtons.Left) != 0 ? ButtonState.Pressed : ButtonState.Released);
        }

        public static void SetPosition(int x, int y)
        {
            Cursor.Position = GameWindow.Current.Form.PointToScreen(new System.Drawing.Point(x, y));
        }
    }

    public struct MouseState
    {
        internal MouseState(int x, int y, ButtonState leftButton)
        {
            X = x;
            Y = y;
            LeftButton = leftButton;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public ButtonState LeftButton { get; private set; }
    }

    public enum ButtonState { Released, Pressed }
}
