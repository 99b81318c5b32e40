// Stand-in for XNA's GraphicsDeviceManager, written for this program: sizes the window and its back buffer.
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class GraphicsDeviceManager
    {
        readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.graphicsDeviceManager = this;
        }

        public int PreferredBackBufferWidth { get; set; } = 800;
        public int PreferredBackBufferHeight { get; set; } = 480;
        public bool IsFullScreen { get; set; }

        public void ToggleFullScreen()
        {
            IsFullScreen = !IsFullScreen;
            ApplyChanges();
        }

        public void ApplyChanges()
        {
            if (game.GraphicsDevice == null)
                return;
            int width = PreferredBackBufferWidth, height = PreferredBackBufferHeight;
            game.GraphicsDevice.Reset(width, height);
            game.Window.SetSize(IsFullScreen, width, height);
        }

        internal void CreateDevice()
        {
            game.GraphicsDevice = new GraphicsDevice(game.Window.Form);
            ApplyChanges();
        }
    }
}
