/*
 * Draws screen overlay text and a modal text box over the scene, and turns keyboard state changes
 * into typed text for that box. Callers set the Info_* strings or Timer_InfoText and call Draw
 * once per frame, and Timer_InfoText counts down with each Draw. For input, StartEditMode opens
 * the box, then the caller stores the current state in LastKeyboardState and calls EditModeUpdate.
 * EditModeUpdate maps single keys through GetString into TextBox_EnteredText and runs the commit
 * action on Enter. The constructor loads the font and textures and publishes itself as the static
 * Instance, so the last one built wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Raltanex.Game4You.GameObjects;
using Raltanex.GameCore.GameUtils;

namespace Raltanex.Game4You.Logic
{
	public class TextManager
	{
		/// <summary>
		/// Number of Draw calls a Timer_InfoText message stays visible after it is set.
		/// </summary>
		private const int INFO_DURATION_FRAMES = 100;
		private Game game;
		private SpriteBatch spriteBatch;
		private SpriteFont font;
		private Texture2D textEditBaseTexture;
		private Texture2D infoTextBaseTexture;
		private int ignoreKeyStateCount;
		private Vector2 textBoxPosition;
		private Action actionOnCommit;
		private int timerInfoDuration;
		private string timer_InfoText;
		private string textBox_TopLine;
		private Texture2D currentTextEditBaseTexture;
		private Texture2D questionTextBaseTexture;
		private FadeText fadeText;
		private SpriteBatch fadeSprite;
		private bool okCancel;

        public string Info_LeftTopText { get; set; }

        public string Info_LeftTopText2 { get; set; }

        public string Info_AboveCenterText { get; set; }

        public string Info_CenterText { get; set; }

        public string Info_BottomRight { get; set; }

        public string Info_RightTopText2 { get; set; }

		public string Timer_InfoText
		{
			get
			{
				return timer_InfoText;
			}
			set
			{
				// Only a non-empty value restarts the countdown. Assigning null or empty hides the
				// text but leaves the counter as it was.
				if (!string.IsNullOrEmpty(value))
				{
					timerInfoDuration = INFO_DURATION_FRAMES;
				}
				timer_InfoText = value;
			}
		}

		public string TextBox_TopLine
		{
			get
			{
				return textBox_TopLine;
			}
			set
			{
				string untrimmedText = value;
				// Drops one trailing character at a time until the measured width fits 40 pixels
				// inside the plain edit texture, even when the question texture is the current
				// one. For example, with a 400-pixel texture the limit is 360, so a 380-pixel line
				// is shortened until it measures 360 or less.
				while (font.MeasureString(value).X > textEditBaseTexture.Width - 40)
				{
					value = value.Remove(value.Length - 1);
				}
				textBox_TopLine = value;
				// This substring of untrimmedText is exactly the part removed above,
				// or empty when nothing was cut.
				TextBox_TopLine2 = untrimmedText.Substring(value.Length);
			}
		}

		public string TextBox_TopLine2 { get; set; }

		public StringBuilder TextBox_EnteredText { get; set; }

		public string TextBox_BottomLine { get; set; }

        public bool IsInEditMode { get; private set; }

		public static TextManager Instance { get; set; }

		private KeyboardState OldKeyState { get; set; }

		public KeyboardState LastKeyboardState { get; set; }

		public Keys[] LastEnteredKeys
		{
			get
			{
				// Calls GetPressedKeys on every access, so each read builds a new array.
				return LastKeyboardState.GetPressedKeys();
			}
		}

		public BuildingDoorGameObject CurrentDoor
		{
			get;
			set;
		}

		public TextManager(Game game)
		{
			spriteBatch = new SpriteBatch(game.GraphicsDevice);
			fadeSprite = new SpriteBatch(game.GraphicsDevice);
			font = game.Content.Load<SpriteFont>("Fonts/KootenayFont");
			textEditBaseTexture = game.Content.Load<Texture2D>("Textures/TextEditBase2");
			infoTextBaseTexture = game.Content.Load<Texture2D>("Textures/InfoTextBase");
			questionTextBaseTexture = game.Content.Load<Texture2D>("Textures/QuestionTextBase");
			currentTextEditBaseTexture = textEditBaseTexture;
			this.game = game;
			TextBox_EnteredText = new StringBuilder();
			Instance = this;
		}

        public void ShowCenterInfo(string text, int frames)
        {
			// The timing arguments passed to FadeText are 0, frames, 3 × frames and 4 × frames, so
			// one frames value scales the whole fade. Any fade still running is replaced.
			fadeText = new FadeText(text, 0, frames, frames * 3, frames * 4, true);
			fadeText.Working = true;
        }

		public void Draw()
		{
			Viewport viewport = game.GraphicsDevice.Viewport;
			// The box is centred horizontally, with its middle at two thirds of the height, using
			// integer arithmetic. For an 800x600 viewport and a 400x200 texture, x = 200 and y =
			// 600 / 3 * 2 - 100 = 300. The plain edit texture's size sets the position even when
			// the question texture is drawn.
			int x = (viewport.Width - textEditBaseTexture.Width) / 2;
			int y = game.GraphicsDevice.Viewport.Height / 3 * 2 - textEditBaseTexture.Height / 2;
			textBoxPosition = new Vector2(x, y);

			spriteBatch.Begin();

			if (!string.IsNullOrEmpty(Info_LeftTopText))
			{
				spriteBatch.DrawString(font, Info_LeftTopText, new Vector2(20f, 10f), Color.White);
			}

            if (!string.IsNullOrEmpty(Info_LeftTopText2))
			{
                spriteBatch.DrawString(font, Info_LeftTopText2, new Vector2(20f, 30f), Color.White);
			}

			if (!string.IsNullOrEmpty(Info_BottomRight))
			{
				// The bottom-right and centred texts are placed using screenWidth and screenHeight
				// of Game4YouClass, not the viewport that positions the box.
				spriteBatch.DrawString(font, 
					Info_BottomRight, 
					new Vector2(((Game4YouClass)game).screenWidth - font.MeasureString(Info_BottomRight).X - 20, 
						((Game4YouClass)game).screenHeight - font.MeasureString(Info_BottomRight).Y - 25), 
					Color.White);
			}

			if (!string.IsNullOrEmpty(Info_AboveCenterText))
			{
				spriteBatch.DrawString(font, Info_AboveCenterText, 
					new Vector2(((Game4YouClass)game).screenWidth / 2 - font.MeasureString(Info_AboveCenterText).X / 2, 
				    ((Game4YouClass)game).screenHeight / 2 - font.MeasureString(Info_AboveCenterText).Y / 2 - 20), 
					Color.White);
			}

			if (!string.IsNullOrEmpty(Info_CenterText))
			{
				spriteBatch.DrawString(font, Info_CenterText, 
					new Vector2(((Game4YouClass)game).screenWidth / 2 - font.MeasureString(Info_CenterText).X / 2, 
					    ((Game4YouClass)game).screenHeight / 2 - font.MeasureString(Info_CenterText).Y / 2), 
					Color.White);
			}

			if (!string.IsNullOrEmpty(Timer_InfoText))
			{
				spriteBatch.Draw(infoTextBaseTexture, textBoxPosition, Color.White);
				spriteBatch.DrawString(font, Timer_InfoText, new Vector2(textBoxPosition.X + 75f, textBoxPosition.Y + 32f), Color.White);
				// The countdown runs only while the text is drawn. When it reaches zero the setter
				// receives null, which does not restart it.
				timerInfoDuration--;
				if (timerInfoDuration <= 0)
				{
					Timer_InfoText = null;
				}
			}

			if (fadeText != null && fadeText.Working)
			{
				// The fade uses its own batch with non-premultiplied blending. The main batch was
				// begun with default deferred sorting, so its sprites are sent at its End and
				// appear over the fade text.
				this.fadeSprite.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
				fadeText.Draw(new Vector2(
					((Game4YouClass)this.game).screenWidth / 2 - this.font.MeasureString(fadeText.Text).X / 2,
					((Game4YouClass)this.game).screenHeight / 5 * 2), fadeSprite, font);
				fadeSprite.End();
				// Restores alpha blending for whatever is drawn after the fade batch.
				this.game.GraphicsDevice.BlendState = BlendState.AlphaBlend;
			}

			if (IsInEditMode)
			{
				spriteBatch.Draw(currentTextEditBaseTexture, textBoxPosition, Color.White);
				// In OK/Cancel mode the question line is centred in the box. Otherwise it sits at
				// the left, with the second line below it.
				if (okCancel && !string.IsNullOrEmpty(TextBox_TopLine))
				{
					spriteBatch.DrawString(font, TextBox_TopLine, 
						new Vector2(textBoxPosition.X + (currentTextEditBaseTexture.Width - this.font.MeasureString(TextBox_TopLine).X) / 2,
					    textBoxPosition.Y + 36f), Color.White);
				}
				if (!okCancel && !string.IsNullOrEmpty(TextBox_TopLine))
				{
					spriteBatch.DrawString(font, TextBox_TopLine, new Vector2(textBoxPosition.X + 20f, textBoxPosition.Y + 20f), Color.White);
				}
				if (!string.IsNullOrEmpty(TextBox_TopLine2))
				{
					spriteBatch.DrawString(font, TextBox_TopLine2, new Vector2(textBoxPosition.X + 20f, textBoxPosition.Y + 45f), Color.White);
				}
				if (TextBox_EnteredText.Length > 0)
				{
					spriteBatch.DrawString(font, TextBox_EnteredText, new Vector2(textBoxPosition.X + 40f, textBoxPosition.Y + 85f), Color.White);
				}
				if (!string.IsNullOrEmpty(TextBox_BottomLine))
				{
					spriteBatch.DrawString(font, TextBox_BottomLine, new Vector2(textBoxPosition.X + 20f, textBoxPosition.Y + 130f), Color.White);
				}
			}

			spriteBatch.End();
			// SpriteBatch leaves depth testing off, so the default depth state is restored for 3D
			// drawing in the next frame.
			game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
		}

		/// <summary>
		/// Sets up the box for a new prompt. The texture follows okCancel, the top line goes
		/// through the trimming setter, and the bottom line and entered text are cleared. Enter
		/// only runs actionOnCommit, so the box stays open until something calls EndEditMode.
		/// </summary>
		public void StartEditMode(string topLineText, Action actionOnCommit, bool okCancel)
		{
			this.okCancel = okCancel;
			if (okCancel)
			{
				currentTextEditBaseTexture = questionTextBaseTexture;
			}
			else
			{
				currentTextEditBaseTexture = textEditBaseTexture;
			}
			this.actionOnCommit = actionOnCommit;
			TextBox_TopLine = topLineText;
			TextBox_BottomLine = string.Empty;
			TextBox_EnteredText.Clear();
			IsInEditMode = true;
			// The next ten EditModeUpdate calls whose state differs from the last accepted one
			// return early without accepting it, so keys still held from opening the box are not
			// typed.
			ignoreKeyStateCount = 10;
		}

		public void EndEditMode()
		{
			IsInEditMode = false;
		}

		public void EditModeUpdate()
		{
			// Acting only on a change of state means a held key is typed once, not repeated.
			// Releasing all keys is also a change; outside OK/Cancel mode it reaches the append
			// path with no keys and adds nothing.
			if (OldKeyState == LastKeyboardState)
			{
				return;
			}
			if (ignoreKeyStateCount > 0)
			{
				ignoreKeyStateCount--;
				return;
			}
			// This is recorded before the chord check, so a multi-key state such as Shift+A is
			// consumed and dropped rather than retried.
			OldKeyState = LastKeyboardState;
			if (LastEnteredKeys.Length > 1)
			{
				return;
			}
			if (LastEnteredKeys.Contains<Keys>(Keys.Escape))
			{
				IsInEditMode = false;
				TextBox_EnteredText.Clear();
			}
			else if (LastEnteredKeys.Contains<Keys>(Keys.Enter))
			{
				// Enter runs the commit action and clears the entry but does not close the box, so
				// actionOnCommit must be set. In OK/Cancel mode, Enter and Escape are the only
				// keys acted on.
				actionOnCommit.Invoke();
				TextBox_EnteredText.Clear();
			}
			else
			{
				if (okCancel)
				{
					return;
				}
				if (LastEnteredKeys.Contains<Keys>(Keys.Back))
				{
					if (TextBox_EnteredText.Length > 0)
					{
						TextBox_EnteredText.Remove(TextBox_EnteredText.Length - 1, 1);
					}
				}
				else
				{
					if (LastEnteredKeys.Length > 0)
					{
						// Any newly typed key clears the bottom line, so a message placed there
						// disappears on the next keystroke.
						TextBox_BottomLine = "";
					}
					TextBox_EnteredText.Append(GetString(LastEnteredKeys));
				}
			}
		}

		/// <summary>
		/// Maps keys to characters without looking at shift state, so letters are always uppercase
		/// and both digit rows give digits. OemMinus gives '_' and OemQuestion gives '/'. The
		/// listed navigation and system keys, and any key not listed, add nothing, so the result
		/// may be empty.
		/// </summary>
		public StringBuilder GetString(Keys[] pressedKeys)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (Keys keys in pressedKeys)
			{
				switch(keys)
				{
				case Keys.PageUp:
						break;
				case Keys.PageDown:
						break;
				case Keys.End:
						break;
				case Keys.Home:
						break;
				case Keys.Left:
						break;
				case Keys.Up:
						break;
				case Keys.Right:
						break;
				case Keys.Down:
						break;
				case Keys.Select:
						break;
				case Keys.Print:
						break;
				case Keys.Execute:
						break;
				case Keys.PrintScreen:
						break;
				case Keys.Insert:
						break;
				case Keys.Delete:
						break;
				case Keys.Help:
						break;
				case Keys.LeftWindows:
						break;
				case Keys.RightWindows:
						break;
				case Keys.Apps:
						break;
				case Keys.Sleep:
						break;
				case Keys.OemPlus:
						break;
					case Keys.A:
						stringBuilder.Append('A');
						break;
					case Keys.B:
						stringBuilder.Append('B');
						break;
					case Keys.C:
						stringBuilder.Append('C');
						break;
					case Keys.D:
						stringBuilder.Append('D');
						break;
					case Keys.E:
						stringBuilder.Append('E');
						break;
					case Keys.F:
						stringBuilder.Append('F');
						break;
					case Keys.G:
						stringBuilder.Append('G');
						break;
					case Keys.H:
						stringBuilder.Append('H');
						break;
					case Keys.I:
						stringBuilder.Append('I');
						break;
					case Keys.J:
						stringBuilder.Append('J');
						break;
					case Keys.K:
						stringBuilder.Append('K');
						break;
					case Keys.L:
						stringBuilder.Append('L');
						break;
					case Keys.M:
						stringBuilder.Append('M');
						break;
					case Keys.N:
						stringBuilder.Append('N');
						break;
					case Keys.O:
						stringBuilder.Append('O');
						break;
					case Keys.P:
						stringBuilder.Append('P');
						break;
					case Keys.Q:
						stringBuilder.Append('Q');
						break;
					case Keys.R:
						stringBuilder.Append('R');
						break;
					case Keys.S:
						stringBuilder.Append('S');
						break;
					case Keys.T:
						stringBuilder.Append('T');
						break;
					case Keys.U:
						stringBuilder.Append('U');
						break;
					case Keys.V:
						stringBuilder.Append('V');
						break;
					case Keys.W:
						stringBuilder.Append('W');
						break;
					case Keys.X:
						stringBuilder.Append('X');
						break;
					case Keys.Y:
						stringBuilder.Append('Y');
						break;
					case Keys.Z:
						stringBuilder.Append('Z');
						break;
					case Keys.D0:
						stringBuilder.Append('0');
						break;
					case Keys.D1:
						stringBuilder.Append('1');
						break;
					case Keys.D2:
						stringBuilder.Append('2');
						break;
					case Keys.D3:
						stringBuilder.Append('3');
						break;
					case Keys.D4:
						stringBuilder.Append('4');
						break;
					case Keys.D5:
						stringBuilder.Append('5');
						break;
					case Keys.D6:
						stringBuilder.Append('6');
						break;
					case Keys.D7:
						stringBuilder.Append('7');
						break;
					case Keys.D8:
						stringBuilder.Append('8');
						break;
					case Keys.D9:
						stringBuilder.Append('9');
						break;
					case Keys.NumPad0:
						stringBuilder.Append('0');
						break;
					case Keys.NumPad1:
						stringBuilder.Append('1');
						break;
					case Keys.NumPad2:
						stringBuilder.Append('2');
						break;
					case Keys.NumPad3:
						stringBuilder.Append('3');
						break;
					case Keys.NumPad4:
						stringBuilder.Append('4');
						break;
					case Keys.NumPad5:
						stringBuilder.Append('5');
						break;
					case Keys.NumPad6:
						stringBuilder.Append('6');
						break;
					case Keys.NumPad7:
						stringBuilder.Append('7');
						break;
					case Keys.NumPad8:
						stringBuilder.Append('8');
						break;
					case Keys.NumPad9:
						stringBuilder.Append('9');
						break;
					case Keys.OemSemicolon:
						stringBuilder.Append(';');
						break;
					case Keys.OemQuotes:
						stringBuilder.Append('\'');
						break;
					case Keys.OemQuestion:
						stringBuilder.Append('/');
						break;
					case Keys.OemPeriod:
						stringBuilder.Append('.');
						break;
					case Keys.OemMinus:
						stringBuilder.Append('_');
						break;
					case Keys.OemComma:
						stringBuilder.Append(',');
						break;
					case Keys.Space:
						stringBuilder.Append(' ');
						break;
				default:
						continue;
				}
			}
			return stringBuilder;
		}
	}
}
