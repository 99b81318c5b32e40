// Stand-in for XNA's Game, written for this program: a fixed-step Update/Draw loop in a WinForms window.
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsDeviceManager;
        bool exiting;

        public Game()
        {
            Content = new ContentManager();
            Window = new GameWindow();
            Window.Form.FormClosed += (s, e) => exiting = true;
        }

        public ContentManager Content { get; private set; }
        public GraphicsDevice GraphicsDevice { get; internal set; }
        public GameWindow Window { get; private set; }
        public bool IsFixedTimeStep { get; set; } = true;
        public TimeSpan TargetElapsedTime { get; set; } = TimeSpan.FromTicks(166667);

        // Creates the device, shows the window, runs Initialize (and so LoadContent), then one Update and
        // one Draw per step until Exit is called or the window is closed.
        public void Run()
        {
            graphicsDeviceManager.CreateDevice();
            Window.Form.Show();
            Initialize();
            Window.Form.Activate();
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan total = TimeSpan.Zero, last = TimeSpan.Zero, deadline = TimeSpan.Zero;
            while (!exiting)
            {
                Application.DoEvents();
                if (exiting)
                    break;
                TimeSpan now = clock.Elapsed, elapsed = IsFixedTimeStep ? TargetElapsedTime : now - last;
                last = now;
                total += elapsed;
                GameTime gameTime = new GameTime(total);
                Update(gameTime);
                if (exiting)
                    break;
                Draw(gameTime);
                GraphicsDevice.Present();
                if (!IsFixedTimeStep)
                    continue;
                // When a step runs late, the schedule restarts from now and no time is made up.
                // XNA's fixed-step loop instead calls Update more than once before drawing, to
                // catch up.
                deadline += TargetElapsedTime;
                TimeSpan wait = deadline - clock.Elapsed;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
                else
                    deadline = clock.Elapsed;
            }
            Window.Form.Close();
        }

        public void Exit()
        {
            exiting = true;
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        public void Dispose()
        {
            if (GraphicsDevice != null)
                UnloadContent();
            GraphicsDevice = null;
            Window.Form.Dispose();
        }
    }
}
