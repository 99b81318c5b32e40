/*
 * A projectile that travels in a straight line from its start position and spins as it flies. Two
 * static tetrahedron meshes, one for enemy shots and one for the player's, are built on the first
 * construction and then shared. Enemy shots are turned to face their direction about Y only.
 * Player shots copy the rotation of the current camera, so they point wherever the player is
 * looking. StartPosition, ShootRange and LastCollisionGameObject are exposed for other code; this
 * class does not check the range itself.
 */
using System;
using Raltanex.GameCore.Elements3D;
using Raltanex.Game4You.Common.Enums;
using Microsoft.Xna.Framework;

namespace Raltanex.Game4You.GameObjects
{
    public class ShootGameObject : GameObject
    {
        static TetrahedronColoredElement3D EnemyShootElement3D;
        static TetrahedronColoredElement3D PlayerShootElement3D;

        /// <summary>
        /// Added to Position in full on every Update, so its length is the distance the shot
        /// travels per update.
        /// </summary>
        Vector3 direction;
        Vector3 startPosition;
        bool isEnemy;

        Matrix toTargetRotation;
        float angle;

        public Vector3 StartPosition
        {
            get { return startPosition; }
        }

        public GameObject LastCollisionGameObject { get; set; } 

        public float ShootRange { get; set; }

        public ShootGameObject(Game game,
            Vector3 size, Vector3 startPosition, Vector3 direction, float shootRange, float velocity, bool isEnemy)
        {
            this.game = game;
            this.direction = direction;
            this.startPosition = startPosition;
            this.Position = startPosition;
            this.ShootRange = shootRange;
            this.isEnemy = isEnemy;

            if(EnemyShootElement3D == null)
                EnemyShootElement3D = new TetrahedronColoredElement3D(game, Vector3.Zero, 0.1f, 2f,
                Color.FromNonPremultiplied(153, 25, 0, 250),
                Color.FromNonPremultiplied(198, 70, 45, 250),
                Color.FromNonPremultiplied(243, 115, 90, 250),
                Color.AntiqueWhite);

            if (PlayerShootElement3D == null)
                PlayerShootElement3D = new TetrahedronColoredElement3D(game, Vector3.Zero, 0.1f, 2f,
                Color.FromNonPremultiplied(200, 170, 100, 250),
                Color.FromNonPremultiplied(245, 216, 142, 250),
                Color.FromNonPremultiplied(255, 246, 172, 250),
                Color.AntiqueWhite);

            if (isEnemy)
            {
                this.Element3D = EnemyShootElement3D;
                // Measures the angle from the -Z axis toward +X. For direction (1,0,0) the angle
                // is 90°, and rotating by -90° about Y turns -Z into +X.
                float angle = (float)Math.Atan2(direction.X, -direction.Z);
                toTargetRotation = Matrix.CreateRotationY(-angle);
            }
            else
            {
                this.Element3D = PlayerShootElement3D;

                Vector3 objPosition, objScale;
                Quaternion objRotation;
                Matrix invertedView = CurrentPlayer.Camera.ViewMatrixInverted;

                    // The inverted view matrix places the camera in the world. Only its rotation
                    // is kept; its scale and position are discarded.
                    invertedView.Decompose(out objScale, out objRotation, out objPosition);

                toTargetRotation = Matrix.CreateFromQuaternion(objRotation);
            }
        }

        public override void Update()
        {
            // Spins the shot 30° per update around its own axis.
            angle += 30;
            // Lays the tetrahedron on its side, spins it, aims it, then moves it into place. World
            // is built before the step is added, so the shot is drawn at its previous position.
            this.World = Matrix.CreateRotationX(MathHelper.ToRadians(-90)) * 
                Matrix.CreateRotationZ(MathHelper.ToRadians(angle)) * 
                toTargetRotation *
                Matrix.CreateTranslation(this.Position);

            this.Position += direction;
        }
    }
}
