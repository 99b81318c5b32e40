/*
 * Builds an elevator shaft from floor, roof, wall and panel objects, and runs a moving platform
 * through a four-state cycle. The geometry is laid out around startGridPosition in one
 * orientation, then every object is turned and shifted toward goToSide. DetectCollision also
 * handles input: when the camera's elevator box touches the platform and only E was entered, it
 * starts a ride, locks the camera and centres it on the platform. Update then moves camera and
 * platform together each frame until a stop is reached. There it snaps the platform into place and
 * releases the camera.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.GameCore.GameUtils;
using Raltanex.Game4You.Logic;
using static Raltanex.Game4You.Logic.StaticContent;
using Microsoft.Xna.Framework.Input;
namespace Raltanex.Game4You.Blocks
{
    public class ElevatorBlock : Block
    {
        /// <summary>
        /// Down and Top are resting states. The Lifting states are set by DetectCollision and ended
        /// by Update on arrival.
        /// </summary>
        public enum ElevatorState { Down, LiftingUp, Top, LiftingDown }
        public ElevatorState State { get; private set; }
        /// <summary>
        /// World units moved per Update by both the platform and the camera during a ride.
        /// </summary>
        float elevatorStep = 0.2f;
        GameObject elevator;
        float elevatorHeight;
        public Vector3 EndGridPosition { get; set; }
        public ElevatorBlock(Game game, EnumsConst.Side goToSide, 
            Vector3 startGridPosition, Vector3 endGridPosition, int zvlnenie, int passageWidth, EnumsConst.ExteriorType exteriorType)
        {
            this.game = game;
            State = ElevatorState.Down;
            // Height in grid units. For example, start Y 0 and end Y 3 give 3, which puts the top
            // stop 15 world units up.
            this.elevatorHeight = (endGridPosition.Y - startGridPosition.Y);
            elevator = new SizeableFloorGameObject(game, exteriorType, ContentElevator.Special1Texture, new Vector3(7.5f, 0.4f, 5f));
            elevator.GridPosition = startGridPosition + new Vector3(1.5f, 0, -2.5f);
            // The platform sits 0.2 units below its cell. Update and MoveToPlayer snap to the same
            // -0.2 offset at either stop, so resting positions match the starting one.
            elevator.Position += new Vector3(0, -0.2f, 0);
            GameObjects.Add(elevator);

            // The shaft is three cells wide: floor tiles at Z 0 and -1, and a roof tile at Z -2 on
            // the top level.
            for (int i = 0; i < 3; i++)
            {
                GameObjects.Add(new FloorGameObject(game, exteriorType, ContentElevator.FloorTexture));
                GameObjects.Last().GridPosition = startGridPosition + new Vector3(i, 0, 0);
                GameObjects.Add(new FloorGameObject(game, exteriorType, ContentElevator.FloorTexture));
                GameObjects.Last().GridPosition = startGridPosition + new Vector3(i, 0, -1);
                GameObjects.Add(new RoofGameObject(game, exteriorType, ContentElevator.RoofTexture));
                GameObjects.Last().GridPosition = startGridPosition + new Vector3(i, elevatorHeight, -2);
            }
            // Four upright walls stand at X 0 and X 2 beside the two floor rows.
            GameObjects.Add(new WallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.DownTop, ContentElevator.WallTexture));
            GameObjects.Last().GridPosition = startGridPosition;
            GameObjects.Add(new WallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.DownTop, ContentElevator.WallTexture));
            GameObjects.Last().GridPosition = startGridPosition + new Vector3(2, 0, 0);
            GameObjects.Add(new WallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.DownTop, ContentElevator.WallTexture));
            GameObjects.Last().GridPosition = startGridPosition + new Vector3(0, 0, -1);
            GameObjects.Add(new WallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.DownTop, ContentElevator.WallTexture));
            GameObjects.Last().GridPosition = startGridPosition + new Vector3(2, 0, -1);
            // One pair of side walls per level, from 0 through elevatorHeight inclusive, so a
            // height of 3 gives 4 pairs at Z -2.
            for (int i = 0; i < elevatorHeight + 1; i++)
            {
                WallGameObject ltrWall = new WallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.DownTop, ContentElevator.ElevatorSideTexture);
                ltrWall.GridPosition = startGridPosition + new Vector3(2, i, -2);
                ltrWall.Element3D = WallGameObject.LTRWallElement3D;
                GameObjects.Add(ltrWall);

                WallGameObject rtlWall = new WallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.DownTop, ContentElevator.ElevatorSideTexture);
                rtlWall.GridPosition = startGridPosition + new Vector3(0, i, -2);
                rtlWall.Element3D = WallGameObject.RTLWallElement3D;
                GameObjects.Add(rtlWall);
            }
            // Taken right after the loop, while the last object added is the top-level
            // right-to-left side wall.
            WallGameObject lastTopSideWall = (WallGameObject)GameObjects.Last();
            //back wall
            GameObjects.Add(new SizeableWallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.LeftRight, ContentElevator.ElevatorPanelTexture, new Vector3(10, 5, 0.4f), true));
            GameObjects.Last().GridPosition = startGridPosition + new Vector3(0.5f, 0, -3);
            // front wall
            GameObjects.Add(new SizeableWallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.LeftRight, ContentElevator.ElevatorPanelTexture, new Vector3(10, 5, 0.4f), false));
            GameObjects.Last().GridPosition = startGridPosition + new Vector3(0.5f, elevatorHeight, -2);

            foreach (var go in GameObjects)
            {
                // Each object is moved so startGridPosition sits at the origin, rotated about Y
                // for goToSide, shifted by a fixed per-side world offset, then moved back. Without
                // the first translation, the rotation would swing the shaft around the world
                // origin. Top gets only the offset, and any other side keeps the unrotated layout.
                go.World *= Matrix.CreateTranslation(-startGridPosition * EnumsConst.CN_CUBE_UNIT_SIZE);
                switch (goToSide)
                {
                    case EnumsConst.Side.Down:
                        go.World *= Matrix.CreateRotationY(MathHelper.ToRadians(180));
                        go.World *= Matrix.CreateTranslation(new Vector3(10, 0, 0));
                        break;
                    case EnumsConst.Side.Left:
                        go.World *= Matrix.CreateRotationY(MathHelper.ToRadians(90));
                        go.World *= Matrix.CreateTranslation(new Vector3(0, 0, 5));
                        break;
                    case EnumsConst.Side.Right:
                        go.World *= Matrix.CreateRotationY(MathHelper.ToRadians(270));
                        go.World *= Matrix.CreateTranslation(new Vector3(5, 0, -10));
                        break;
                    case EnumsConst.Side.Top:
                        go.World *= Matrix.CreateTranslation(new Vector3(-5, 0, -5));
                        break;
                    default:
                        break;
                }
                go.World *= Matrix.CreateTranslation(startGridPosition * EnumsConst.CN_CUBE_UNIT_SIZE);
            }
            // Read after the rotation so the end position follows goToSide; dividing by 5 turns
            // world units back into grid units, and rounding drops the rotation's float error, which
            // would keep the corridor's floor scan from ever meeting its opposite wall.
            EndGridPosition = new Vector3((float)Math.Round(lastTopSideWall.Position.X / EnumsConst.CN_CUBE_UNIT_SIZE), (float)Math.Round(lastTopSideWall.Position.Y / EnumsConst.CN_CUBE_UNIT_SIZE), (float)Math.Round(lastTopSideWall.Position.Z / EnumsConst.CN_CUBE_UNIT_SIZE));
            Init(startGridPosition);
        }
        public override void Update(GameTime gameTime, BoundingFrustum boundingObject)
        {
            // Arrival is tested before stepping, so no step is added once the stop height is
            // reached. For example, with start Y 0 and height 3, the platform climbs from -0.2 by
            // 0.2 per update and passes 15 after about 76 updates. It is then snapped to 14.8,
            // matching the -0.2 offset used at the bottom.
            if (State == ElevatorState.LiftingUp && 
                elevator.Position.Y >= (StartGridPosition.Y + elevatorHeight) * EnumsConst.CN_CUBE_UNIT_SIZE)
            {
                ContentElevator.ElevatorSound.Stop();
                State = ElevatorState.Top;
                // On arrival at either stop, the camera is unlocked and raised by one MoveStep.
                CurrentPlayer.Camera.LockTranslation = false;
                CurrentPlayer.Camera.MoveY(CurrentPlayer.Camera.MoveStep);
                elevator.Position = new Vector3(elevator.Position.X, (StartGridPosition.Y + elevatorHeight) * EnumsConst.CN_CUBE_UNIT_SIZE - 0.2f, elevator.Position.Z);
            }
            if (State == ElevatorState.LiftingDown &&
                elevator.Position.Y <= StartGridPosition.Y * EnumsConst.CN_CUBE_UNIT_SIZE)
            {
                ContentElevator.ElevatorSound.Stop();
                State = ElevatorState.Down;
                CurrentPlayer.Camera.LockTranslation = false;
                CurrentPlayer.Camera.MoveY(CurrentPlayer.Camera.MoveStep);
                elevator.Position = new Vector3(elevator.Position.X, StartGridPosition.Y * EnumsConst.CN_CUBE_UNIT_SIZE - 0.2f, elevator.Position.Z);
            }
            if (State == ElevatorState.LiftingUp)
            {
                
                // Camera and platform move by the same step each frame, so the locked player rides
                // along with the platform.
                CurrentPlayer.Camera.MoveY(elevatorStep);
                CurrentPlayer.Camera.ConfirmMove();
                elevator.World *= Matrix.CreateTranslation(0, elevatorStep, 0);
            }
            if (State == ElevatorState.LiftingDown)
            {
                CurrentPlayer.Camera.MoveY(-elevatorStep);
                CurrentPlayer.Camera.ConfirmMove();
                elevator.World *= Matrix.CreateTranslation(0, -elevatorStep, 0);
            }
        }
        public void MoveToPlayer(Vector3 playerPosition)
        {
            // Jumps the platform to the stop nearer the player, with no sound or animation, when
            // the player is more than 10 world units above or below it. Within 10 units nothing
            // changes. The second test reads the position the first may have just set.
            if (playerPosition.Y - elevator.Position.Y > 10)
            {
                State = ElevatorState.Top;
                elevator.Position = new Vector3(elevator.Position.X, (StartGridPosition.Y + elevatorHeight) * EnumsConst.CN_CUBE_UNIT_SIZE - 0.2f, elevator.Position.Z);
            }

            if (playerPosition.Y - elevator.Position.Y < -10)
            {
                State = ElevatorState.Down;
                elevator.Position = new Vector3(elevator.Position.X, StartGridPosition.Y * EnumsConst.CN_CUBE_UNIT_SIZE - 0.2f, elevator.Position.Z);
            }
        }

        public override GameObject DetectCollision(BoundingBox boundingBox,GameItemEnum gameItemEnum, params Type[] typesToIgnore)
        {
            // The platform is tested against the camera's elevator box, not the boundingBox
            // argument. This block therefore runs on every DetectCollision call, whatever the
            // caller passes.
            if (elevator.IsCollision(CurrentPlayer.Camera.ElevatorBoundingBox, gameItemEnum))
            {
                // A ride starts only when E is the single entered key; anything else shows the
                // prompt text instead.
                if (TextManager.Instance.LastEnteredKeys.Length == 1 && TextManager.Instance.LastEnteredKeys.Contains(Keys.E))
                {
                    // Top is tested before Down, and the Lifting state it sets matches neither
                    // test, so one press changes the state at most once.
                    if (State == ElevatorState.Top)
                    {
                        State = ElevatorState.LiftingDown;
                    }
                    if (State == ElevatorState.Down)
                    {
                        State = ElevatorState.LiftingUp;
                    }
                    ContentElevator.ElevatorSound.Play();
                    CurrentPlayer.Camera.LockTranslation = true;

                    // The camera is centred on the platform's bounding box in X and Z while
                    // keeping its height, so it starts the locked ride over the platform.
                    CurrentPlayer.Camera.Position = new Vector3(
                        Game3DUtils.CenterOfBoundingBox(elevator.ThisBoundingBox).X,
                        CurrentPlayer.Camera.Position.Y,
                        Game3DUtils.CenterOfBoundingBox(elevator.ThisBoundingBox).Z);
                }
                else
                {
                    TextManager.Instance.Info_LeftTopText = EnumsConst.TEXT_STARTELEVATOR;
                }
            }
            // Returns the first object in insertion order, starting with the platform, whose box
            // hits boundingBox. Types are skipped by exact runtime type, so a subclass of an
            // ignored type is still tested. A null or empty typesToIgnore tests every object.
            for (int i = 0; i < GameObjects.Count; i++)
            {
                if (typesToIgnore == null)
                {
                    if (GameObjects[i].IsCollision(boundingBox, gameItemEnum))
                    {
                        return GameObjects[i];
                    }
                }
                else
                {
                    if (!typesToIgnore.Contains(GameObjects[i].GetType()))
                    {
                        if (GameObjects[i].IsCollision(boundingBox, gameItemEnum))
                        {
                            return GameObjects[i];
                        }
                    }
                }
            }
            return null;
        }
    }
}
