/*
 * Runs a loading action on a background thread through the delegate's BeginInvoke while Draw shows
 * a centered message on black. Working is set before the action starts and cleared from the
 * completion callback, so the game loop can poll it.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Raltanex.GameCore.GameUtils
{
    public class GameLoader
    {
        private Game game;
        private SpriteBatch spriteBatch;
        private SpriteFont font;
        public bool Working
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }

        public GameLoader(Game game, SpriteFont font)
        {
            this.game = game;
            this.spriteBatch = new SpriteBatch(game.GraphicsDevice);
            this.font = font;
        }
        public void Start(string text, Action loadingAction)
        {
            Text = text;
            Working = true;
            // The action is passed as the state object so the callback can get it back to call
            // EndInvoke.
            loadingAction.BeginInvoke(ActionCompletedCallback, loadingAction);
        }
        public void ActionCompletedCallback(IAsyncResult asyncResult)
        {
            // EndInvoke releases the call and rethrows what the action threw, so a failed load
            // is not reported as finished.
            ((Action)asyncResult.AsyncState).EndInvoke(asyncResult);
            // Runs on the background thread, not the game thread.
            Working = false;
        }

        public void Draw()
        {
            if (Working)
            {
                game.GraphicsDevice.Clear(Color.Black);
                game.GraphicsDevice.BlendState = BlendState.AlphaBlend;
                game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                spriteBatch.Begin();
                // Centers by subtracting half the measured text size from the viewport center: an
                // 800-wide viewport and 200-wide text give x = 300.
                spriteBatch.DrawString(font, Text, new Vector2(game.GraphicsDevice.Viewport.Width / 2 - font.MeasureString(Text).X / 2, game.GraphicsDevice.Viewport.Height / 2 - font.MeasureString(Text).Y / 2), Color.FromNonPremultiplied(254, 254, 254, 254));
                spriteBatch.End();
            }
        }
    }
}
