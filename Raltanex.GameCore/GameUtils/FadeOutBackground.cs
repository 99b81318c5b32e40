/*
 * Draws a texture over a rectangle with alpha rising frame by frame, then, after the last visible
 * frame, clears Working, runs an optional callback and resets its frame counter so it can run
 * again.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Raltanex.GameCore.GameUtils
{
    public class FadeOutBackground
    {
        private int fadeToFrame, visibleToFrame;
        private int currentFrame;
        private Game game;

        private SpriteBatch spriteBatch;

        private Action fadeFinishAction;

        public bool Working
        {
            get;
            set;
        }

        public FadeOutBackground(Game game, int fadeToFrame, int visibleToFrame, Action fadeFinishAction)
        {
            this.fadeToFrame = fadeToFrame;
            this.visibleToFrame = visibleToFrame;
            this.fadeFinishAction = fadeFinishAction;
            this.game = game;
            this.spriteBatch = new SpriteBatch(game.GraphicsDevice);
        }

        public void Draw(Texture2D backTexture, Rectangle fadeRect)
        {
            // Frames 0 through visibleToFrame are drawn; the call after that draws nothing and
            // finishes.
            if (currentFrame > visibleToFrame)
            {
                Working = false;
                if (fadeFinishAction != null)
                    fadeFinishAction.Invoke();
                currentFrame = 0;
                return;
            }

            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
            // Alpha grows linearly to 225 at fadeToFrame; with fadeToFrame 45, frame 9 gives
            // round(5 * 9) = 45.
            int alpha = (int)Math.Round(225d / fadeToFrame * currentFrame);
            spriteBatch.Draw(backTexture, fadeRect, new Color(255, 255, 255, alpha));
            spriteBatch.End();

            // Restores blend and depth states after the sprite batch so later 3D drawing uses
            // them.
            game.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            currentFrame++;
        }
    }
}
