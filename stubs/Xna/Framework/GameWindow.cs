// Stand-in for XNA's GameWindow, written for this program: a WinForms form that shows the back buffer
// and records the keys pressed in it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class GameWindow
    {
        internal static GameWindow Current;
        internal readonly GameForm Form = new GameForm();
        bool allowUserResizing;

        internal GameWindow()
        {
            Current = this;
            Form.FormBorderStyle = FormBorderStyle.FixedSingle;
            // XNA opens its window in the middle of the screen, where the pointer can reach the
            // window's centre that mouse look puts it back to.
            Form.StartPosition = FormStartPosition.CenterScreen;
            Form.KeyPreview = true;
            Form.KeyDown += (s, e) => Keyboard.Pressed.Add(Keyboard.FromWinForms(e.KeyCode));
            Form.KeyUp += (s, e) => Keyboard.Pressed.Remove(Keyboard.FromWinForms(e.KeyCode));
            Form.Deactivate += (s, e) => Keyboard.Pressed.Clear();
            Form.ClientSizeChanged += (s, e) => ClientSizeChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> ClientSizeChanged;

        public Rectangle ClientBounds
        {
            get
            {
                System.Drawing.Point p = Form.PointToScreen(System.Drawing.Point.Empty);
                return new Rectangle(p.X, p.Y, Form.ClientSize.Width, Form.ClientSize.Height);
            }
        }

        public bool AllowUserResizing
        {
            get { return allowUserResizing; }
            set
            {
                allowUserResizing = value;
                if (Form.FormBorderStyle != FormBorderStyle.None)
                    Form.FormBorderStyle = Border;
            }
        }

        FormBorderStyle Border { get { return allowUserResizing ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; } }

        internal void SetSize(bool fullScreen, int width, int height)
        {
            Form.FormBorderStyle = fullScreen ? FormBorderStyle.None : Border;
            if (fullScreen)
                Form.Bounds = new System.Drawing.Rectangle(0, 0, width, height);
            // Mono raises ClientSizeChanged even for the size the form already has.
            else if (Form.ClientSize != new Size(width, height))
                Form.ClientSize = new Size(width, height);
        }
    }

    class GameForm : Form
    {
        internal Bitmap Frame;

        public GameForm()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
        }

        protected override void OnPaintBackground(PaintEventArgs e) { }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Frame != null)
                e.Graphics.DrawImageUnscaled(Frame, 0, 0);
        }
    }
}
