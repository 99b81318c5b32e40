/*
 * Draws a text that fades in, stays, then fades out over a number of Draw calls, with currentFrame
 * acting as a clock that each call advances by one. The useAlpha flag picks whether the intensity
 * goes into the alpha of white text or into an equal grey level.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Raltanex.GameCore.GameUtils
{
    public class FadeText
    {
        public string Text { get; set; }

        int fromFrame;
        int toFrame;
        int fadeOutTo;
        int visibleToFrame;
        int currentFrame;
        public bool Working { get; set; }
        bool useAlpha;

        public FadeText(string text, int fromFrame, int toFrame, int visibleToFrame, int fadeOutTo, bool useAlpha)
        {
            this.Text = text;
            this.fromFrame = fromFrame;
            this.toFrame = toFrame;
            this.visibleToFrame = visibleToFrame;
            this.fadeOutTo = fadeOutTo;
            this.useAlpha = useAlpha;
        }

        public void Draw(Vector2 textPosition, SpriteBatch spriteBatch, SpriteFont font)
        {
            // Working is only cleared here, once the clock passes fadeOutTo; nothing in this class
            // sets it true.
            if (currentFrame > fadeOutTo)
                Working = false;

            if (currentFrame > fromFrame && currentFrame <= visibleToFrame)
            {
                // Ramps up to 255 at toFrame; for example fromFrame 0, toFrame 50 and frame 25
                // give 255 - round(5.1 * 25) = 127.
                int color = 255 - (int)Math.Round(255.0 / (toFrame - fromFrame) * (toFrame - currentFrame));
                if (useAlpha)
                {
                    spriteBatch.DrawString(font, Text, textPosition, new Color(255, 255, 255, color));
                }
                else
                {
                    spriteBatch.DrawString(font, Text, textPosition, new Color(color, color, color));
                }
            }

            if (currentFrame > visibleToFrame && currentFrame < fadeOutTo)
            {
                // Falls linearly toward 0 as the clock nears fadeOutTo, scaled by the length of
                // the fade-out span.
                int color = (int)Math.Round(255.0 / (fadeOutTo - visibleToFrame) * (fadeOutTo - currentFrame));
                if (useAlpha)
                {
                    spriteBatch.DrawString(font, Text, textPosition, new Color(255, 255, 255, color));
                }
                else
                {
                    spriteBatch.DrawString(font, Text, textPosition, new Color(color, color, color));
                }
            }

            currentFrame++;
        }
    }
}
