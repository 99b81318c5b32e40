/*
 * Player character driven by a first-person camera. Each frame Update regenerates health and
 * advances shots. It then moves the camera in two phases, horizontal movement with sliding along
 * walls and then gravity, and after a collision test against the blocks each proposed next
 * position is confirmed or rejected. Collision tests also record which building the player is
 * inside, and ResetPlayer uses that building as the respawn area. When health reaches zero a fade
 * starts and locks movement, and the fade's completion calls ResetPlayer; BeginFinishGame likewise
 * starts a second fade that ends in EndFinishGame and closes the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Raltanex.GameCore.Cameras;
using Raltanex.GameCore.GameUtils;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.Common.Enums;

namespace Raltanex.Game4You.Beings
{
    public class Player : Being
    {
        #region fields

        /// <summary>
        /// Gravity step beyond which a fall is fatal: Update sets Health to 0 when
        /// Camera.GravityStep exceeds it after a gravity move.
        /// </summary>
        const float CN_DEADLY_GRAVITY_STEP = .7f;
        public event EventHandler PlayerReseted;
        public WorldContainerData Settings { get; private set; }
        public List<DoorKeyGameObject> Keys { get; set; }

        public List<BuildingDoorGameObject.DoorQuestion> Questions { get; set; }

        public FirstPersonCamera Camera { get; set; }

        /// <summary>
        /// This is the box UpdateShoots tests against when the player is among beingsToKill.
        /// </summary>
        public override BoundingBox BeingBoundingBox
        {
            get
            {
                return Camera.CurrentPositionBoundingBox;
            }
        }
        public Keys[] FirstPlayerKeys
        {
            get
            {
                return ((Game4YouClass)game).FirstPlayerKeys;
            }
        }

        /// <summary>
        /// Building with the highest MainBuildingIndex the player has entered so far; the
        /// CurrentBuilding setter raises it but never lowers it.
        /// </summary>
        public RandomBuildingBlock MaxIndexMainBuilding { get; set; }

        private RandomBuildingBlock currentBuilding;
        public RandomBuildingBlock CurrentBuilding
        {
            get
            {
                return currentBuilding;
            }
            // Assigned from IsCollision whenever the player's box touches a building's inner box,
            // so it holds the most recently touched building.
            set
            {
                currentBuilding = value;

                if (MaxIndexMainBuilding == null || currentBuilding.MainBuildingIndex > MaxIndexMainBuilding.MainBuildingIndex)
                {
                    MaxIndexMainBuilding = currentBuilding;
                }
            }
        }


        FadeOutBackground fadeOutBackground;
        FadeOutBackground fadeOutFinishBackground;
        SpriteBatch spriteBatch;
        SpriteFont font;

        #endregion

        /// <summary>
        /// Starts the finish fade and locks camera translation while the outro text is shown; when
        /// a finish file path is set, the heading switches to the file variant. The game closes
        /// only when this fade completes and calls EndFinishGame.
        /// </summary>
        public void BeginFinishGame()
        {
            fadeOutFinishBackground.Working = true;
            Camera.LockTranslation = true;
            TextManager.Instance.Info_AboveCenterText = EnumsConst.TEXT_GAME_OVER;
            TextManager.Instance.Info_CenterText = Settings.TextOutro;

            TextManager.Instance.Info_BottomRight = "Do like Game4You and want to support future development? Please visit support-site.example.";

            if (!string.IsNullOrEmpty(Settings.FinishFilePath))
            {
                TextManager.Instance.Info_AboveCenterText = EnumsConst.TEXT_GAME_OVER_FILE;
            }
        }

        /// <summary>
        /// Completion callback of the finish fade. With a finish file configured it fetches the
        /// file and opens the containing folder, through the shell on Windows NT or through
        /// xdg-open elsewhere with the path quoted so spaces survive, before exiting the game.
        /// </summary>
        public void EndFinishGame()
        {
            if (!string.IsNullOrEmpty(Settings.FinishFilePath))
            {
                Settings.GetFinishFile();

                string folder = System.IO.Path.GetDirectoryName(Settings.FinishFilePath);
                System.Diagnostics.Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT ? new System.Diagnostics.ProcessStartInfo(folder) : new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + folder + "\""));
            }
            Camera.Game.Exit();
        }

        #region constructors

        /// <summary>
        /// Both fades receive their completion action here: the death fade calls ResetPlayer and
        /// the finish fade calls EndFinishGame. The HealthChanged subscription ties death handling
        /// to the Health setter.
        /// </summary>
        public Player(Microsoft.Xna.Framework.Game game, FirstPersonCamera camera, WorldContainerData settings)
        {
            this.game = game;
            Keys = new List<DoorKeyGameObject>();
            Questions = new List<BuildingDoorGameObject.DoorQuestion>();
            Camera = camera;

            fadeOutBackground = new FadeOutBackground(camera.Game, 180, 240, new Action(ResetPlayer));
            fadeOutFinishBackground = new FadeOutBackground(camera.Game, 120, 540, new Action(EndFinishGame));
            Settings = settings;

            HealthChanged += new EventHandler(Player_HealthChanged);

            spriteBatch = new SpriteBatch(game.GraphicsDevice);

            font = game.Content.Load<SpriteFont>("Fonts/KootenayFont");

        }

        #endregion

        /// <summary>
        /// Runs on every Health assignment; at 0 it turns sound down, starts the death fade and
        /// locks camera translation until ResetPlayer clears it.
        /// </summary>
        void Player_HealthChanged(object sender, EventArgs e)
        {
            if (health == 0)
            {
                SoundBlock.SetMinVolume();

                fadeOutBackground.Working = true;
                Camera.LockTranslation = true;
            }
        }

        /// <summary>
        /// Respawns inside CurrentBuilding, so the player must have entered a building at least
        /// once before this runs. Setting Health to 100 raises HealthChanged again, which does
        /// nothing above 0, and PlayerReseted then lets listeners react to the respawn.
        /// </summary>
        public void ResetPlayer()
        {
            Camera.GravityMove(true);
            Camera.Position = CurrentBuilding.GetFreePosition(4f);
            Camera.LockTranslation = false;
            Health = 100;
            if (PlayerReseted != null)
            {
                PlayerReseted(this, null);
            }
        }

        public override void Draw(BoundingFrustum boundingObject, Matrix projection)
        {
            // Read each frame so the HUD follows viewport size changes.
            viewportSize = new Vector2(game.GraphicsDevice.Viewport.Width, game.GraphicsDevice.Viewport.Height);

            if (fadeOutBackground.Working)
            {
                fadeOutBackground.Draw(StaticContent.Texture_Black, new Rectangle(0, 0, ((Game4YouClass)Camera.Game).screenWidth, ((Game4YouClass)Camera.Game).screenHeight));
            }
            if (fadeOutFinishBackground.Working)
            {
                fadeOutFinishBackground.Draw(StaticContent.Texture_Black, new Rectangle(0, 0, ((Game4YouClass)Camera.Game).screenWidth, ((Game4YouClass)Camera.Game).screenHeight));
            }

            // HUD anchored to the right edge: key icon 60 px and heart icon 130 px from the edge,
            // with the text starting 100 px from it. The format {0:d3} pads health to three
            // digits, so 7 shows as 007, followed by the key count. The crosshair is centred by
            // subtracting half its size from the viewport centre.
            spriteBatch.Begin();
            spriteBatch.Draw(StaticContent.Texture_Key24, new Vector2(viewportSize.X - 60, 12), Color.White);
            spriteBatch.Draw(StaticContent.Texture_Heart24, new Vector2(viewportSize.X - 130, 12), Color.White);
            spriteBatch.Draw(StaticContent.Texture_ShootTarget, new Vector2(game.GraphicsDevice.Viewport.Width / 2 - StaticContent.Texture_ShootTarget.Width / 2, game.GraphicsDevice.Viewport.Height / 2 - StaticContent.Texture_ShootTarget.Height / 2), Color.White * 1f);

            spriteBatch.DrawString(font, string.Format("{0:d3}     {1}", Health, Keys.Count), new Vector2(viewportSize.X - 100, 10), Color.White);
            spriteBatch.End();

            // SpriteBatch changes the depth state, so it is restored before the 3D shots are
            // drawn; otherwise they would not be depth-tested.
            game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            foreach (var shoot in shoots)
            {
                shoot.Draw(projection, Camera.ViewMatrix);
            }

        }

        public const int CN_RESET_MAINBUILDING_INDEX_OFFSET = 0;

        int frameCounter = 0;



        public override void Update(GameTime gameTime, List<Block> gameBlocks, List<Being> beingsToKill)
        {
            // Wrapping at int.MaxValue keeps the counter from overflowing. Every 60th frame a
            // living player regains 1 health, capped at 100 by the setter, and a player at 0 does
            // not regenerate.
            frameCounter++;
            if (frameCounter == int.MaxValue)
            {
                frameCounter = 0;
            }
            if (frameCounter % 60 == 0 && Health > 0)
            {
                Health += 1;
            }

            UpdateShoots(gameBlocks, beingsToKill);

            // Horizontal phase: test the camera's proposed position. Floors, roofs and tetrahedra
            // only block; any other blocking object lets the player slide along it while a forward
            // or backward key is held.
            GameObject goCollision = IsCollision(CurrentPlayer.Camera.NextPositionBoundingBox, gameBlocks);
            if (goCollision != null)
            {
                Camera.RejectMove();
                if (!(goCollision is FloorGameObject) && !(goCollision is RoofGameObject) && !(goCollision is TetraHedronColoredGameObject))
                {
                    if (FirstPlayerKeys.Contains(Microsoft.Xna.Framework.Input.Keys.Up) || FirstPlayerKeys.Contains(Microsoft.Xna.Framework.Input.Keys.W))
                    {
                        MoveAlongWall(goCollision, gameBlocks, Camera.LookAtDirection);
                    }
                    if (FirstPlayerKeys.Contains(Microsoft.Xna.Framework.Input.Keys.Down) || FirstPlayerKeys.Contains(Microsoft.Xna.Framework.Input.Keys.S))
                    {
                        MoveAlongWall(goCollision, gameBlocks, Camera.LookAtDirectionBackward);
                    }
                }
            }
            else
            {
                Camera.ConfirmMove();
            }

            // Gravity phase: GravityMove(false) makes a second proposal that is tested the same
            // way. A step past CN_DEADLY_GRAVITY_STEP kills the player; landing on a block rejects
            // the fall and calls GravityMove(true), the same call ResetPlayer makes.
            Camera.GravityMove(false);
            if (Camera.GravityStep > CN_DEADLY_GRAVITY_STEP)
            {
                CurrentPlayer.Health = 0;
            }

            if (IsCollision(CurrentPlayer.Camera.NextPositionBoundingBox, gameBlocks) != null)
            {
                Camera.RejectMove();
                Camera.GravityMove(true);
            }
            else
            {
                Camera.ConfirmMove();
            }
        }


        /// <summary>
        /// Returns the first object DetectCollision reports for bb, or null. As a side effect it
        /// sets CurrentBuilding for each building whose inner box bb touches, and it shows that
        /// building's text once, clearing the text afterwards. Blocks after the first collision are
        /// not visited, so a building later in the list is not detected in that call.
        /// </summary>
        private GameObject IsCollision(BoundingBox bb, List<Block> gameBlocks)
        {
            GameObject gameObjectCollision = null;
            foreach (var item in gameBlocks)
            {
                //detect player is in a main building
                if (item is RandomBuildingBlock)
                {
                    BoundingBox innerBB = ((RandomBuildingBlock)item).InnerBoundingBox;
                    if (innerBB.Intersects(bb))
                    {
                        CurrentPlayer.CurrentBuilding = ((RandomBuildingBlock)item);

                        if (!string.IsNullOrEmpty(((RandomBuildingBlock)item).BuildingText))
                        {
                            TextManager.Instance.ShowCenterInfo(((RandomBuildingBlock)item).BuildingText, 90);
                            ((RandomBuildingBlock)item).BuildingText = null;
                        }
                    }
                }

                if (item.ThisBoundingBox != null)
                {
                    // Box overlap is only a prefilter; DetectCollision with GameItemEnum.Player
                    // picks the object actually hit.
                    if (item.ThisBoundingBox.Value.Contains(bb) != ContainmentType.Disjoint)
                    {
                        gameObjectCollision = item.DetectCollision(bb, GameItemEnum.Player, null);
                        if (gameObjectCollision != null)
                        {
                            return gameObjectCollision;
                        }
                    }
                }
            }

            return gameObjectCollision;
        }

        /// <summary>
        /// Slides along the blocking object: the wall direction runs from its right centre point to
        /// its left and is flipped when it points against the movement direction. For example,
        /// moving along (1,0,0) against a wall vector (−2,0,0) gives a dot product of −2, so the
        /// vector becomes (2,0,0), normalized to (1,0,0), and the move adds half a MoveStep along
        /// it.
        /// </summary>
        private void MoveAlongWall(GameObject collisionGameObject, List<Block> gameBlocks, Vector3 cameraDirection)
        {
            var wallVector = collisionGameObject.CenterLeftPoint - collisionGameObject.CenterRightPoint;

            var dotProduct = Vector3.Dot(cameraDirection, wallVector);
            if (dotProduct < 0)
            {
                wallVector = collisionGameObject.CenterRightPoint - collisionGameObject.CenterLeftPoint;
            }

            wallVector.Normalize();

            // For walls oriented neither LeftRight nor DownTop, the slide is tried at +45° around
            // the Y axis and, if that collides, at −45°; IsCollision confirms or rejects each
            // attempt.
            if (collisionGameObject is WallGameObject && ((WallGameObject)collisionGameObject).Orientation != EnumsConst.WallOrientation.LeftRight && ((WallGameObject)collisionGameObject).Orientation != EnumsConst.WallOrientation.DownTop)
            {
                var rotation = Matrix.CreateRotationY(MathHelper.ToRadians(45.0f));
                var transformAngle = Vector3.Transform(wallVector, rotation);

                Camera.NextPosition += Vector3.Multiply(transformAngle, Camera.MoveStep / 2);

                if (IsCollision(CurrentPlayer.Camera.NextPositionBoundingBox, gameBlocks) != null)
                {
                    Camera.RejectMove();

                    rotation = Matrix.CreateRotationY(MathHelper.ToRadians(-45.0f));
                    transformAngle = Vector3.Transform(wallVector, rotation);

                    Camera.NextPosition += Vector3.Multiply(transformAngle, Camera.MoveStep / 2);
                    if (IsCollision(CurrentPlayer.Camera.NextPositionBoundingBox, gameBlocks) != null)
                    {
                        Camera.RejectMove();
                    }
                    else
                    {
                        Camera.ConfirmMove();
                    }
                }
                else
                {
                    Camera.ConfirmMove();
                }
            }
            else//rotate 90 
            {
                // Other objects slide straight along the wall vector with a single collision
                // check.
                Camera.NextPosition += Vector3.Multiply(wallVector, Camera.MoveStep / 2);

                if (IsCollision(CurrentPlayer.Camera.NextPositionBoundingBox, gameBlocks) != null)
                {
                    Camera.RejectMove();
                }
                else
                {
                    Camera.ConfirmMove();
                }
            }
        }

        public void AddKey(DoorKeyGameObject key)
        {
            Keys.Add(key);
        }

        /// <summary>
        /// Only a living player can fire. The shot starts 1.75 units in front of the camera along
        /// the view direction, uses that scaled vector as its direction, and gets CN_SHOOT_RANGE as
        /// its range.
        /// </summary>
        public void Shoot()
        {
            if (Health > 0) //no can shoot m..
            {
                Vector3 forward = Camera.ViewMatrixInverted.Forward;
                forward.Normalize();
                forward = Vector3.Multiply(forward, 1.75f);
                shoots.Add(new ShootGameObject(game, new Vector3(0.25f, 0.25f, 0.25f), (Camera.Position + forward), forward, CN_SHOOT_RANGE, 0f, false));

                StaticContent.ContentCommon.Sound_Shoot.Play();
            }
        }

        #region Vector2

        /// <summary>
        /// Refreshed at the start of each Draw and used to place the HUD.
        /// </summary>
        Vector2 viewportSize;
        #endregion
        /// <summary>
        /// Removes the first matching key; the HUD key count in Draw shows the change on the next
        /// frame.
        /// </summary>
        public void RemoveKey(DoorKeyGameObject key)
        {
            Keys.Remove(key);
        }
    }
}
