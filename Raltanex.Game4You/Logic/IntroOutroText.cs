using System;
using Raltanex.GameCore.GameUtils;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.Common.Enums;

namespace Raltanex.Game4You.Logic
{
	/// <summary>
	/// Intro screen: a credit line and "present" fade over black, then the title text fades in over
	/// the scene.
	/// </summary>
	public class IntroOutroText
	{
		string text;
		Game game;
		SpriteBatch spriteBatch;
		SpriteFont font;
		SpriteFont font22;

		int frames1Text, frames2Text, frames3Text;
		int totalFrames, currentFrame;

		FadeText fadeText1, fadeText2;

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

		public void StartIntro(string text, int frames1Text, int frames2Text, int frames3Text)
		{
			this.text = text;
			this.frames1Text = frames1Text;
			this.frames2Text = frames2Text;
			this.frames3Text = frames3Text;
			// Total length is credit fade-in, hold, fade-out again for frames1Text, then the title
			// for frames3Text.
			totalFrames = frames1Text + frames2Text + frames1Text + frames3Text;

			// Sound radius is turned off for the intro so the intro sound plays at full level;
			// Stop turns it back on.
			Raltanex.Game4You.Blocks.SoundBlock.SoundRadiusDisabled = true;
			if (soundBlock != null)
			{
				soundBlock.PlayNow();
			}

			fadeText1 = new FadeText("Northwind software (http://northwind.example/)", 0, frames1Text, frames1Text + frames2Text, frames1Text + frames2Text + frames1Text, false);
			fadeText2 = new FadeText(EnumsConst.TEXT_INTRO, frames1Text, frames1Text + frames2Text, frames1Text + frames2Text, frames1Text + frames2Text + frames1Text, false);

			fadeText1.Working = fadeText2.Working = Working = true;
		}

		public void Draw()
		{
			spriteBatch.Begin();
			if (fadeText2.Working)
			{
				spriteBatch.Draw(StaticContent.Texture_Black, new Rectangle(0, 0, ((Game4YouClass)game).screenWidth, ((Game4YouClass)game).screenHeight), Color.Black);
				fadeText1.Draw(new Vector2(((Game4YouClass)game).screenWidth / 2, ((Game4YouClass)game).screenHeight / 2), spriteBatch, font);
				fadeText2.Draw(new Vector2(((Game4YouClass)game).screenWidth / 2 + 20, ((Game4YouClass)game).screenHeight / 2 + 30), spriteBatch, font);
			}
			else
			{
				// Black overlay alpha starts near 275 and drops by 225 over half of frames3Text
				// down to 50, then keeps falling, so the scene shows through.
				int overlayAlpha = 50 + (int)Math.Round(225d / (frames3Text / 2) * (totalFrames - frames3Text / 2 - currentFrame));
				// Title alpha falls linearly with the frames left; 80 is added so the text stays
				// visible to the end.
				int titleAlpha = (int)Math.Round(225d / frames3Text * (totalFrames - currentFrame));
				spriteBatch.Draw(StaticContent.Texture_Black, new Rectangle(0, 0, ((Game4YouClass)game).screenWidth, ((Game4YouClass)game).screenHeight), new Color(255, 255, 255, overlayAlpha));
				spriteBatch.DrawString(font22,
					text,
					new Vector2(((Game4YouClass)game).screenWidth / 2 - font22.MeasureString(text).X / 2,
						((Game4YouClass)game).screenHeight / 2 - font22.MeasureString(text).Y / 2),
						new Color(255, 255, 255, titleAlpha + 80));
			}
			spriteBatch.End();

			// SpriteBatch changes the device states, so they are put back for the 3D drawing that
			// comes next.
			game.GraphicsDevice.BlendState = BlendState.AlphaBlend;
			game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

			// Draw moves the intro on, so the intro only advances on frames where it is drawn.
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
