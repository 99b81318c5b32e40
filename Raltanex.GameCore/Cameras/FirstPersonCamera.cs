using System;
using Microsoft.Xna.Framework;

namespace Raltanex.GameCore.Cameras
{
    /// <summary>
    /// Keeps two view matrices: the confirmed one used for drawing and a tentative "next" one that
    /// moves and rotations change. Callers test the next one for collisions, then call ConfirmMove
    /// or RejectMove.
    /// </summary>
    public class FirstPersonCamera : GameComponent
    {
        /// <summary>
        /// Gets and sets the rotation of the camera on the Y axis.
        /// </summary>
        public float YRotation { get; set; }

        /// <summary>
        /// Gets and sets the rotation of the camera on the X axis.
        /// </summary>
        public float XRotation { get; set; }

        /// <summary>
        /// Enables or disables watching and moving around.
        /// </summary>
        public bool LockTranslation { get; set; }

        /// <summary>
        /// Bounding size of collision detection. First is horizontal and Y = vertical.
        /// </summary>
        Vector3 boundingBoxSize = new Vector3(1.3f, 1.5f, 1.3f);

        /// <summary>
        /// This is bounding box of player's next step position.
        /// </summary>
        public BoundingBox NextPositionBoundingBox
        {
            get
            {
                // Box spans twice boundingBoxSize on each axis around NextPosition, e.g. 2.6 x 3.0
                // x 2.6 with the default size.
                nextPositionBoundingBox.Min = NextPosition - boundingBoxSize;
                nextPositionBoundingBox.Max = NextPosition + boundingBoxSize;
                // move a bit lower, because we want the detections to hit if player is even below the point
                nextPositionBoundingBox.Min.Y -= boundingBoxSize.Y;
                // Shifting both Y bounds down by the half-height puts the box's top at the eye
                // point and its bottom 3.0 below it with default sizes.
                nextPositionBoundingBox.Max.Y -= boundingBoxSize.Y;
                return nextPositionBoundingBox;
            }
        }
        BoundingBox nextPositionBoundingBox = new BoundingBox();

        /// <summary>
        /// This is bounding box of current player's position.
        /// </summary>
        public BoundingBox CurrentPositionBoundingBox
        {
            get
            {
                currentPositionBoundingBox.Min = Position - boundingBoxSize;
                currentPositionBoundingBox.Max = Position + boundingBoxSize;
                // move a bit lower, because we want the detections to hit if player is even below the point
                currentPositionBoundingBox.Min.Y -= boundingBoxSize.Y;
                currentPositionBoundingBox.Max.Y -= boundingBoxSize.Y;
                return currentPositionBoundingBox;
            }
        }
        BoundingBox currentPositionBoundingBox = new BoundingBox();

        Vector3 elevatorBoundingBoxSize = new Vector3(1, 3, 1);
        /// <summary>
        /// Bounding box for elevator detection.
        /// </summary>
        public BoundingBox ElevatorBoundingBox
        {
            get
            {
                // Unlike the other boxes this one is not lowered, so it reaches 3 above and 3
                // below the next position.
                elevatorBoundingBox.Min = NextPosition - elevatorBoundingBoxSize;
                elevatorBoundingBox.Max = NextPosition + elevatorBoundingBoxSize;
                return elevatorBoundingBox;
            }
        }
        BoundingBox elevatorBoundingBox = new BoundingBox();

        /// <summary>
        /// Gets or sets the position of the camera in world space.
        /// </summary>
        public Vector3 Position
        {
            // The view matrix maps world to camera space, so its inverse's translation is the
            // camera's world position.
            get { return Matrix.Invert(viewMatrix).Translation; }
            set
            {
                Matrix inverted = Matrix.Invert(viewMatrix);
                inverted.Translation = value;
                // Setting Position also overwrites the pending next matrix, which drops any
                // unconfirmed move or rotation.
                viewMatrix = nextViewMatrix = Matrix.Invert(inverted);
            }
        }

        /// <summary>
        /// Gets or sets the next watching point.
        /// </summary>
        public Vector3 NextPosition
        {
            get { return Matrix.Invert(nextViewMatrix).Translation; }
            set
            {
                // Built from the next view matrix, so a rotation not yet confirmed is kept.
                Matrix inverted = Matrix.Invert(nextViewMatrix);
                inverted.Translation = value;
                nextViewMatrix = Matrix.Invert(inverted);
            }
        }

        /// <summary>
        /// Matrix of next watching point. This matrix can be confirmed by calling ConfirmMove methods.
        /// </summary>
        public Matrix NextViewMatrix
        {
            get { return nextViewMatrix; }
        }

        /// <summary>
        /// Gets the current watching matrix. This matrix will be confirmed / used to compute result view matrix, after calling ConfirmMove method.
        /// </summary>
        public Matrix ViewMatrix
        {
            get { return viewMatrix; }
        }

        public Matrix ViewMatrixInverted
        {
            get { return Matrix.Invert(viewMatrix); }
        }

        /// <summary>
        /// Gets or sets the speed of rotations.
        /// </summary>
        public float RotStep
        {
            // The modifier is applied when the value is read, so a caller who reads RotStep and
            // writes it back multiplies the stored step by StepKoef.
            get { return rotStep * stepKoef; }
            set { rotStep = value; }
        }

        /// <summary>
        /// Gets or sets the speed of translations.
        /// </summary>
        public float MoveStep
        {
            get { return moveStep * stepKoef; }
            set { moveStep = value; }
        }

        /// <summary>
        /// Gets or sets the step of Jump
        /// </summary>
        public float JumpStep
        {
            // Jump step is not scaled by StepKoef, unlike RotStep and MoveStep.
            get { return jumpStep; }
            set { jumpStep = value; }
        }

        /// <summary>
        /// Speed modifier for all steps.
        /// </summary>
        public float StepKoef
        {
            get { return stepKoef; }
            set { stepKoef = value; }
        }

        /// <summary>
        /// Gets the direction the camera is pointing at.
        /// </summary>
        public Vector3 LookAtDirection
        {
            get
            {
                // rotates lookat to target direction
                Vector3 target = Vector3.Transform(lookat, Matrix.Invert(ViewMatrix));

                // returns relative directional vector to the target = new target position - current position
                return target - Position;
            }
        }

        /// <summary>
        /// Gets the direction opposite to the one the camera is pointing at.
        /// </summary>
        public Vector3 LookAtDirectionBackward
        {
            get
            {
                // rotates lookat to target direction
                Vector3 target = Vector3.Transform(lookatBackward, Matrix.Invert(ViewMatrix));

                // returns relative directional vector to the target = new target position - current position
                return target - Position;
            }
        }

        public bool DisableGravity { get; set; }

        public float GravityStep
        {
            get
            {
                return gravityStep;
            }
        }

        public float Gravity
        {
            // 980 / 60 / 2000 is about 0.00817 added to the fall speed on each GravityMove call.
            get { return 980f / 60 / 2000; }
        }

        /// <summary>
        /// How much will camera rotate after every rotation step.
        /// </summary>
        float rotStep = MathHelper.ToRadians(1.5f);
        /// <summary>
        /// How much will camera move / translate after every MoveX or MoveZ or MoveY call.
        /// </summary>
        float moveStep = 0.33f;
        /// <summary>
        /// How much will camera move / translate after every Jump.
        /// </summary>
        float jumpStep = 1 / 4f;
        /// <summary>
        /// This value is multiplies by RotSep and MoveStep every time before moving.
        /// </summary>
        float stepKoef = 1;
        /// <summary>
        /// View matrixof next watching point.
        /// </summary>
        Matrix nextViewMatrix;
        /// <summary>
        /// Current watching matrix.
        /// </summary>
        Matrix viewMatrix;
        /// <summary>
        /// Constructor, which sets basic 'zero' matrix and default lookat vector.
        /// </summary>
        /// <param name="game"></param>
        public FirstPersonCamera(Game game)
            : base(game)
        {
            viewMatrix = Matrix.CreateLookAt(Vector3.Zero, new Vector3(0, 0, -1), new Vector3(0, 1, 0));
            // Initial watching point.
            lookat = new Vector3(0, 0, -1);
            // Also initial lookat backward.
            lookatBackward = new Vector3(0, 0, 1);
            // Sets the next watching matrix.
            nextViewMatrix = viewMatrix;
        }

        public Vector3 lookat;
        public Vector3 lookatBackward;

        float maxJumpCount = 12;
        float jumpCount = 0;
        /// <summary>
        /// Simulates Jumping
        /// </summary>
        public void Jump()
        {
            if (!LockTranslation)
            {
                // Allows 13 calls (jumpCount 0 through 12) before the jump stops lifting, until a
                // reset or DisableGravity clears jumpCount.
                if (jumpCount > maxJumpCount || LockTranslation) return;
                MoveY(JumpStep);
                jumpCount ++;
            }
        }

        float gravityStep = 0;
        public void GravityMove(bool reset)
        {
            // need to close elevator first...
            if (DisableGravity)
            {
                gravityStep = 0;
                jumpCount = 0;
                DisableGravity = false;
                return;
            }

            if (reset)
            {
                gravityStep = 0;
                jumpCount = 0;
                return;
            }

            // Fall speed grows each call, so the drop is quadratic: after 3 calls the camera has
            // fallen Gravity times 1+2+3, about 0.049.
            gravityStep += Gravity;
            MoveY(-gravityStep);
        }

        /// <summary>
        /// Moves the camera horizontally relative to its current orientation.
        /// </summary>
        public void MoveX(float step)
        {
            if (!LockTranslation)
            {
                // Post-multiplying by a translation moves along the world X axis of the view
                // space, not relative to the look direction.
                nextViewMatrix *= Matrix.CreateTranslation(step, 0, 0);
            }
        }

        /// <summary>
        /// Moves the camera forwards or backwards relative to its current orientation.
        /// This can't move upwards / downwards, that's a different story - MoveZ doesn't support yRotation.
        /// </summary>
        public void MoveZ(float step)
        {
            if (!LockTranslation)
            {
                // really ugly, but works ok !!! :-) ... probably :-)
                Vector3 move = new Vector3(0, 0, step);
                // Only YRotation is used, so looking up or down never changes walking height.
                Matrix rotation = Matrix.CreateRotationY(YRotation);
                Vector3 rotated = Vector3.Transform(move, rotation);
                NextPosition += rotated;
            }
        }

        /// <summary>
        /// Moves the camera up and down.
        /// </summary>
        /// <param name="step"></param>
        public void MoveY(float step)
        {
            // MoveY ignores LockTranslation, so gravity and Jump's lift apply even when
            // translation is locked.
            NextPosition += new Vector3(0, step, 0);
        }

        /// <summary>
        /// Rotates the camera horizontally around the Y axis.
        /// </summary>
        /// <param name="angleRadians">The amount in radians to rotate the camera by.</param>
        public void RotateY(float angleRadians)
        {
            YRotation -= angleRadians;
            ApplyRotationToNextViewMatrix();
        }

        /// <summary>
        /// Rotates the camera vertically around the X axis.
        /// </summary>
        /// <param name="angleRadians">The amount in radians to rotate the camera by.</param>
        public void RotateX(float angleRadians)
        {
            // we don't make full loops so we just don't support it.
            if (Math.Abs(XRotation - angleRadians) > Math.PI / 4)
                return;

            XRotation -= angleRadians;
            ApplyRotationToNextViewMatrix();
        }

        /// <summary>
        /// Creates next view matrix, based on current position and applied rotation.
        /// </summary>
        public void ApplyRotationToNextViewMatrix()
        {
            // combine both rotations
            Matrix rotation = Matrix.CreateRotationX(XRotation) * Matrix.CreateRotationY(YRotation);

            // rotates lookat (initial watching position of the camera) to target direction
            Vector3 target = Vector3.Transform(lookat, rotation);

            // the point the camera looks at is the next position + the target direction
            Vector3 cameraLookat = NextPosition + target;

            // calculates a vector for the up direction of the camera
            Vector3 up = new Vector3(0, 1, 0);

            // rotate the vector to up as well
            Vector3 upRotated = Vector3.Transform(up, rotation);

            // sets the next view matrix of camera
            nextViewMatrix = Matrix.CreateLookAt(NextPosition, cameraLookat, upRotated);
        }

        /// <summary>
        /// Confirms the next view matrix, setting it as matrix used for view of our camera.
        /// Used in Collision detections.
        /// Note: This confirms the current view matrix (next point). This doesn't add a movement/rotation to
        /// current view matrix (current point). If you want to do that, use for example MoveZ, MoveY, RotateX, RotateY,
        /// or prepare your own nextViewMatrix and then call this method.
        /// </summary>
        public void ConfirmMove()
        {
            viewMatrix = nextViewMatrix;
        }

        /// <summary>
        /// Rejects the next move... used for example when auto-correction (after collision with wall) corrects
        /// our invalid point (that's out - back to initial point) ...
        /// </summary>
        public void RejectMove()
        {
            nextViewMatrix = viewMatrix;
        }
    }
}
