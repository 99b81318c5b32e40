/*
 * A frame-counted intro sequence. StartIntro stores the durations, turns off the sound radius,
 * starts the sound block, and creates two fading texts with staggered frame marks. Draw is called
 * once per frame after StartIntro. While the second text is running, it draws a black screen with
 * both texts; afterwards it draws the title over a black overlay that fades out. Once currentFrame
 * reaches totalFrames, Stop clears Working and turns the sound radius back on.
 */
using System;
using Raltanex.GameCore.GameUtils;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.Common.Enums;

namespace Raltanex.Game4You.Logic
{
	public class IntroOutroText
	{
		string text;
		Game game;
		SpriteBatch spriteBatch;
		SpriteFont font;
		SpriteFont font22;

		int fadeFrames, holdFrames, titleFrames;
		int totalFrames, currentFrame;

		FadeText creditText, presentText;

		SoundBlock soundBlock;

		public bool Working { get; set; }

		public IntroOutroText(Game game, SoundBlock soundBlock)
		{
			this.game = game;
			spriteBatch = new SpriteBatch(game.GraphicsDevice);
			font = game.Content.Load<SpriteFont>("Fonts/KootenayFont");
			font22 = game.Content.Load<SpriteFont>("Fonts/KootenayFont22");
			this.soundBlock = soundBlock;
		}

		public void StartIntro(string text, int fadeFrames, int holdFrames, int titleFrames)
		{
			this.text = text;
			this.fadeFrames = fadeFrames;
			this.holdFrames = holdFrames;
			this.titleFrames = titleFrames;
			// Total length is credit fade-in, hold, fade-out again for fadeFrames, then the title
			// for titleFrames.
			totalFrames = fadeFrames + holdFrames + fadeFrames + titleFrames;

			// A static flag shared by all sound blocks; it stays set until Stop runs.
			Raltanex.Game4You.Blocks.SoundBlock.SoundRadiusDisabled = true;
			if (soundBlock != null)
			{
				soundBlock.PlayNow();
			}

			// The two texts take the same fade-out marks, but the second starts its fade-in at
			// fadeFrames, after the first has fully appeared.
			creditText = new FadeText("Northwind software (http://northwind.example/)", 0, fadeFrames, fadeFrames + holdFrames, fadeFrames + holdFrames + fadeFrames, false);
			presentText = new FadeText(EnumsConst.TEXT_INTRO, fadeFrames, fadeFrames + holdFrames, fadeFrames + holdFrames, fadeFrames + holdFrames + fadeFrames, false);

			// Working is the caller's signal to keep calling Draw.
			creditText.Working = presentText.Working = Working = true;
		}

		public void Draw()
		{
			spriteBatch.Begin();
			if (presentText.Working)
			{
				spriteBatch.Draw(StaticContent.Texture_Black, new Rectangle(0, 0, ((Game4YouClass)game).screenWidth, ((Game4YouClass)game).screenHeight), Color.Black);
				creditText.Draw(new Vector2(((Game4YouClass)game).screenWidth / 2, ((Game4YouClass)game).screenHeight / 2), spriteBatch, font);
				presentText.Draw(new Vector2(((Game4YouClass)game).screenWidth / 2 + 20, ((Game4YouClass)game).screenHeight / 2 + 30), spriteBatch, font);
			}
			else
			{
				// Black overlay alpha starts near 275 and drops by 225 over half of titleFrames
				// down to 50, then keeps falling, so the scene shows through.
				int overlayAlpha = 50 + (int)Math.Round(225d / (titleFrames / 2) * (totalFrames - titleFrames / 2 - currentFrame));
				// Alpha values above 255 are clamped by Color's int constructor. Example:
				// titleFrames 100, totalFrames 300, frame 200 gives overlay 50 + 4.5·50 = 275 and
				// title 225 + 80 = 305, both drawn at full alpha.
				int titleAlpha = (int)Math.Round(225d / titleFrames * (totalFrames - currentFrame));
				spriteBatch.Draw(StaticContent.Texture_Black, new Rectangle(0, 0, ((Game4YouClass)game).screenWidth, ((Game4YouClass)game).screenHeight), new Color(255, 255, 255, overlayAlpha));
				spriteBatch.DrawString(font22,
					text,
					new Vector2(((Game4YouClass)game).screenWidth / 2 - font22.MeasureString(text).X / 2,
						((Game4YouClass)game).screenHeight / 2 - font22.MeasureString(text).Y / 2),
						new Color(255, 255, 255, titleAlpha + 80));
			}
			spriteBatch.End();

			// These are restored after SpriteBatch so that later 3D drawing gets depth testing and
			// alpha blending again.
			game.GraphicsDevice.BlendState = BlendState.AlphaBlend;
			game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

			// Stop runs on the frame where the count reaches totalFrames, after that frame has
			// been drawn. The counter still advances afterwards.
			if (currentFrame >= totalFrames)
			{
				Stop();
			}
			currentFrame++;
		}

		public void Stop()
		{
			Working = false;
			Raltanex.Game4You.Blocks.SoundBlock.SoundRadiusDisabled = false;
		}
	}
}
