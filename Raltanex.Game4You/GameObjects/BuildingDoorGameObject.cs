/*
 * Models a sliding building door that the player opens by pressing E nearby, after handing over
 * every required key and then answering each attached question. IsCollision drives the door from
 * the player's distance: within 7 it calls OpenDoor, and beyond 20 it calls CloseDoor. OpenDoor
 * and CloseDoor only switch State, and Update then slides the door one fixed step per call until
 * the tracked distance reaches its limit. Questions are answered through TextManager's edit mode
 * with a callback. TextManager.Instance.CurrentDoor marks which door owns the on-screen prompt.
 */
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.Logic;
using static Raltanex.Game4You.Logic.StaticContent;
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System.Collections.Generic;
using System.Linq;

namespace Raltanex.Game4You.GameObjects
{
    public class BuildingDoorGameObject : GameObject
    {
        public class DoorQuestion
        {
            public string Question { get; set; }
            public string Answer { get; set; }
            public bool AnswerEntered { get; set; }
        }

        /// <summary>
        /// Closed becomes Opening in OpenDoor, Opening becomes Open and Closing becomes Closed in
        /// Update, and Open becomes Closing in CloseDoor. OpenDoor and CloseDoor return early when
        /// the door is not in their starting state.
        /// </summary>
        public enum DoorState { Closed, Opening, Open, Closing }

        public enum PathDirection
        {
            FromNextMainPath,
            ToNextMainPath,
            SecondaryPath,
        }

        public List<DoorKeyGameObject> Keys { get; set; }
        public List<DoorQuestion> Questions { get; set; }
        public PathDirection Type { get; set; }
        public EnumsConst.Side BuildingSide { get; private set; }

        private DoorState State;
        /// <summary>
        /// Shared by all doors and created by the first constructor call, so every door uses that
        /// first call's game and texture.
        /// </summary>
        static CubeTextured DoorElement3D;
        SoundEffectInstance openDoorSound;
        SoundEffectInstance lockedDoorSound;
        float openDoorStep;

        /// <summary>
        /// Distance still to slide before the door counts as open. It starts at 4.9, meaning fully
        /// closed, and reaches 0 or below once the door is open.
        /// </summary>
        float remainingOpenDistance = 4.9f;

        public BuildingDoorGameObject(Microsoft.Xna.Framework.Game game, EnumsConst.ExteriorType exteriorType, EnumsConst.Side side)
        {
            if (DoorElement3D == null)
            {
                DoorElement3D = new CubeTextured(game, new Vector3(2.5f, 2.5f, -2.5f), new Vector3(2.5f, 2.5f, 0.1f), ContentCommon.DoorTexture);
            }

            Questions = new List<DoorQuestion>();
            Keys = new List<DoorKeyGameObject>();
            openDoorSound = ContentCommon.Sound_DoorsOpen.CreateInstance();
            lockedDoorSound = ContentCommon.Sound_Locked.CreateInstance();
            // Step per frame, chosen so the slide lasts as long as the opening sound at
            // TARGET_FPS. For example, a 1-second sound at 60 frames per second gives 4.9 / 60,
            // about 0.082 per step.
            openDoorStep = remainingOpenDistance / ((float)ContentCommon.Sound_DoorsOpen.Duration.TotalSeconds * EnumsConst.TARGET_FPS);

            Element3D = DoorElement3D;
            switch (side)
            {
                case EnumsConst.Side.Left:
                case EnumsConst.Side.Right:
                    // Moves the pivot to the cube's offset origin, turns it 90° about Y, then
                    // moves it back, so Left and Right doors stand across the other axis.
                    World = Matrix.CreateTranslation(new Vector3(-2.5f, -2.5f, 2.5f)) *
                            Matrix.CreateRotationY(MathHelper.ToRadians(90)) *
                            Matrix.CreateTranslation(new Vector3(2.5f, 2.5f, -2.5f));
                    break;
                case EnumsConst.Side.Down:
                case EnumsConst.Side.Top:
                    World = Matrix.CreateTranslation(Vector3.Zero);
                    break;
            }
            Exterior = exteriorType;
            BuildingSide = side;

            this.game = game;
        }

        public override void Draw(Matrix projection, Matrix view)
        {
            base.Draw(projection, view);
        }

        public void OpenDoor()
        {
            if (State != DoorState.Closed)
            {
                return;
            }

            TextManager.Instance.CurrentDoor = this;

            // Until E appears among the last entered keys, the door stays closed and only shows
            // the prompt.
            if (TextManager.Instance.LastEnteredKeys == null || !TextManager.Instance.LastEnteredKeys.Contains(Microsoft.Xna.Framework.Input.Keys.E))
            {
                TextManager.Instance.Info_LeftTopText = EnumsConst.TEXT_OPENDOOR;
                return;
            }

            // The player must carry every key this door lists. Matched keys are removed from both
            // the door and the player, so Keys is empty afterwards and later calls skip this check
            // even if questions still block the door.
            if (Keys.Count > 0)
            {
                var neededKeys = ((Game4YouClass)game).CurrentPlayer.Keys.Where(playerKey => Keys.Contains(playerKey)).ToList();

                if (neededKeys.Count() == Keys.Count)
                {
                    for (int i = 0; i < neededKeys.Count; i++)
                    {
                        TextManager.Instance.Timer_InfoText = EnumsConst.TEXT_DOOR_UNLOCKED;
                        Keys.Remove(neededKeys[i]);
                        ((Game4YouClass)game).CurrentPlayer.RemoveKey(neededKeys[i]);
                    }
                    ContentCommon.Sound_Unlock.Play();
                }
                else
                {
                    TextManager.Instance.Timer_InfoText = EnumsConst.TEXT_FIND_KEYS;
                    // The locked sound starts only when it has stopped, so repeated calls do not
                    // restart it.
                    if (lockedDoorSound.State == SoundState.Stopped)
                    {
                        lockedDoorSound.Play();
                    }
                    return;
                }
            }

            // The answered flags are stored on the questions, so a later call resumes at the first
            // question not yet answered.
            var unansweredQuestions = Questions.Where(q => !q.AnswerEntered).ToList();
            if (unansweredQuestions.Count > 0) 
            {
                // The callback checks the first remaining question. The stored answer is
                // upper-cased, but the entered text is compared exactly as typed. A match marks
                // the question answered and then either shows the next question with a cleared
                // input line or, after the last one, ends edit mode and starts opening. A mismatch
                // only shows the wrong-answer text. State stays Closed while any question remains.
                TextManager.Instance.StartEditMode(unansweredQuestions.First().Question, new System.Action(() =>
                    {
                        if (unansweredQuestions.Count == 0)
                        {
                            return;
                        }

                        if (unansweredQuestions.First().Answer.ToUpper() == TextManager.Instance.TextBox_EnteredText.ToString()) 
                        {
                            unansweredQuestions.First().AnswerEntered = true;
                            unansweredQuestions.RemoveAt(0);
                            if (unansweredQuestions.Count == 0) 
                            {
                                TextManager.Instance.EndEditMode();
                                openDoorSound.Play();
                                State = DoorState.Opening;
                            } 
                            else 
                            {
                                TextManager.Instance.TextBox_TopLine = unansweredQuestions.First().Question;
                                TextManager.Instance.TextBox_EnteredText.Clear();
                                TextManager.Instance.TextBox_BottomLine = "";
                            }
                        } 
                        else 
                        {
                            TextManager.Instance.TextBox_BottomLine = EnumsConst.TEXT_WRONG_ANSWER;
                        }
                    }), 
                    false);
                return;
            }

            // Reached only when no keys are left to check and no questions are unanswered.
            openDoorSound.Play();
            State = DoorState.Opening;
        }

        public void CloseDoor()
        {
            if (State != DoorState.Open)
            {
                return;
            }
            State = DoorState.Closing;
        }

        /// <summary>
        /// For the player, distance is measured between the two box centers. Between 7 and 20 the
        /// door state is left as it is, and outside 7 the prompt is cleared only if this door owns
        /// it. The returned result still comes from the base collision test.
        /// </summary>
        public override bool IsCollision(BoundingBox testedBoundingBox, GameItemEnum gameItemEnum)
        {
            if (gameItemEnum == GameItemEnum.Player)
            {
                var dist = Vector3.Distance(GameCore.GameUtils.Game3DUtils.CenterOfBoundingBox(testedBoundingBox), GameCore.GameUtils.Game3DUtils.CenterOfBoundingBox(ThisBoundingBox));
                if (dist <= 7)
                {
                    OpenDoor();
                }
                else if (TextManager.Instance.CurrentDoor == this)
                {
                   TextManager.Instance.Info_LeftTopText = string.Empty;
                }

                if (dist > 20)
                {
                    this.CloseDoor();
                }
            }
            return base.IsCollision(testedBoundingBox, gameItemEnum);
        }

        /// <summary>
        /// Each call moves World by one openDoorStep and changes remainingOpenDistance by the same
        /// amount. Opening ends once the counter is 0 or below, and closing ends once it is back at
        /// 4.9 or above, so each motion stops on the first step that crosses its limit.
        /// </summary>
        public override void Update()
        {
            if (State == DoorState.Opening)
            {
                // Down and Top doors slide along X. Left and Right doors are rotated, so they
                // slide along Z.
                if (BuildingSide == EnumsConst.Side.Down || BuildingSide == EnumsConst.Side.Top)
                {
                    World *= Matrix.CreateTranslation(openDoorStep, 0, 0);
                }
                else
                {
                    World *= Matrix.CreateTranslation(0, 0, (openDoorStep));
                }
                remainingOpenDistance -= openDoorStep;
                if (remainingOpenDistance <= 0)
                {
                    State = DoorState.Open;
                }
            }

            if (State == DoorState.Closing)
            {
                if (BuildingSide == EnumsConst.Side.Down || BuildingSide == EnumsConst.Side.Top)
                {
                    World *= Matrix.CreateTranslation(-openDoorStep, 0, 0);
                }
                else
                {
                    World *= Matrix.CreateTranslation(0, 0, -(openDoorStep));
                }
                remainingOpenDistance += openDoorStep;
                // 4.9 matches the starting value of remainingOpenDistance, which is the fully
                // closed position.
                if (remainingOpenDistance >= 4.9f)
                {
                    State = DoorState.Closed;
                }
            }

        }
    }
}
