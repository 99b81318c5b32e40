/*
 * Groups game objects into a block that sits on the level grid, and passes drawing, updating and
 * collision queries on to those objects. A subclass first fills GameObjects and then calls Init
 * with a grid start position. Init measures the objects' grid extent to set the four corner
 * positions, the size and the center, and as a side effect it also sets the padded world-space
 * bounding box. Draw culls each object by its position against the view frustum and draws it with
 * the current player's camera. DetectCollision returns the first object in list order that reports
 * a hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltanex.Game4You.Beings;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Microsoft.Xna.Framework;

namespace Raltanex.Game4You.Blocks
{
    public abstract class Block
    {
        /// <summary>
        /// Set by subclasses. CurrentPlayer casts it to Game4YouClass, so a block needs that game
        /// type to draw.
        /// </summary>
        protected Microsoft.Xna.Framework.Game game = null;
        /// <summary>
        /// Null until Init runs. It is built from world positions, unlike the grid positions.
        /// </summary>
        private BoundingBox? thisBoundingBox = null;

        protected static Random rnd = new Random();

        private Vector3 gridSize = Vector3.Zero;

        public BoundingBox? ThisBoundingBox
        {
            get { return thisBoundingBox; }
        }
        public bool IsSecondaryBlock { get; set; }
        public EnumsConst.ExteriorType ExteriorType { get; set; }

        private List<GameObject> gameObjects = new List<GameObject>();

        public Vector3 StartGridPosition { get; set; }
        public Vector3 GridSize
        {
            get { return gridSize; }
            set { gridSize = value; }
        }

        public Vector3 LeftDownGridPosition { get; private set; }
        public Vector3 RightTopGridPosition { get; private set; }

        public Vector3 LeftTopGridPosition { get; private set; }
        public Vector3 RightDownGridPosition { get; private set; }

        public Vector3 CenterGridPosition { get; protected set; }

        /// <summary>
        /// World-space center: each grid coordinate multiplied by CN_CUBE_UNIT_SIZE, the same
        /// factor a subclass divides by when it turns a world start position into the grid position
        /// for Init.
        /// </summary>
        public Vector3 CenterPosition
        {
            get { return new Vector3(CenterGridPosition.X * EnumsConst.CN_CUBE_UNIT_SIZE,
                                     CenterGridPosition.Y * EnumsConst.CN_CUBE_UNIT_SIZE,
                                     CenterGridPosition.Z * EnumsConst.CN_CUBE_UNIT_SIZE); }
        }

        public List<GameObject> GameObjects
        {
            get { return gameObjects; }
        }

        public Player CurrentPlayer
        {
            get { return ((Game4YouClass)game).CurrentPlayer; }
        }

        public virtual void Draw(BoundingFrustum boundingObject, Matrix projection)
        {
            foreach (var go in GameObjects)
            {
                // Only the object's position point is tested. An object whose origin lies outside
                // the frustum is skipped even if part of it would be visible.
                if (boundingObject.Contains(go.Position) != ContainmentType.Disjoint)
                {
                    go.Draw(projection, CurrentPlayer.Camera.ViewMatrix);
                }
            }

        }

        public virtual void Update(GameTime gameTime, BoundingFrustum boundingObject)
        {
            GameObjects.ForEach(go => go.Update());
        }


        /// <summary>
        /// Must run after GameObjects is filled, because FindMinXZMaxXZ reads the first object.
        /// Left and Right follow X, while Down is the largest Z and Top the smallest. Example: X
        /// from 2 to 6 and Z from 1 to 5 give LeftDown (2,Y,5) and RightTop (6,Y,1). The raw size
        /// is (4,0,-4), which the Abs turns into (4,0,4), and the center is (4,Y,3).
        /// </summary>
        protected void Init(Vector3 startGridPosition)
        {
            this.StartGridPosition = startGridPosition;

            var minXZMaxXZ = FindMinXZMaxXZ();
            LeftDownGridPosition = new Vector3(minXZMaxXZ.Item1, StartGridPosition.Y, minXZMaxXZ.Item4);
            RightTopGridPosition = new Vector3(minXZMaxXZ.Item3, StartGridPosition.Y, minXZMaxXZ.Item2);
            LeftTopGridPosition = new Vector3(minXZMaxXZ.Item1, StartGridPosition.Y, minXZMaxXZ.Item2);
            RightDownGridPosition = new Vector3(minXZMaxXZ.Item3, StartGridPosition.Y, minXZMaxXZ.Item4);
            gridSize = RightTopGridPosition - LeftDownGridPosition;
            gridSize.Z = Math.Abs(GridSize.Z);


            CenterGridPosition = LeftDownGridPosition + new Vector3(gridSize.X / 2, 0, -gridSize.Z / 2);
        }

        /// <summary>
        /// Scans every object once for grid-space X/Z extremes and world-space X/Y/Z extremes,
        /// starting from the first object's values. First throws on an empty list. A grid extreme
        /// that gets replaced is cast to int, which drops any fraction. The world extremes, padded
        /// by 10 on every side, become thisBoundingBox, so this call changes state as well as
        /// returning (minX, minZ, maxX, maxZ).
        /// </summary>
        protected Tuple<float, float, float, float> FindMinXZMaxXZ()
        {
            float minX = this.GameObjects.First().GridPosition.X;
            float minZ = this.GameObjects.First().GridPosition.Z;
            float maxX = this.GameObjects.First().GridPosition.X;
            float maxZ = this.GameObjects.First().GridPosition.Z;
            float cX = this.GameObjects.First().Position.X;
            float cY = this.GameObjects.First().Position.Y;
            float cZ = this.GameObjects.First().Position.Z;
            float mcX = this.GameObjects.First().Position.X;
            float mcY = this.GameObjects.First().Position.Y;
            float mcZ = this.GameObjects.First().Position.Z;

            foreach (var go in this.GameObjects)
            {
                minX = go.GridPosition.X < minX ? (int)go.GridPosition.X : minX;
                minZ = go.GridPosition.Z < minZ ? (int)go.GridPosition.Z : minZ;
                maxX = go.GridPosition.X > maxX ? (int)go.GridPosition.X : maxX;
                maxZ = go.GridPosition.Z > maxZ ? (int)go.GridPosition.Z : maxZ;
                cX = go.Position.X < cX ? go.Position.X : cX;
                cY = go.Position.Y < cY ? go.Position.Y : cY;
                cZ = go.Position.Z < cZ ? go.Position.Z : cZ;
                mcX = go.Position.X > mcX ? go.Position.X : mcX;
                mcY = go.Position.Y > mcY ? go.Position.Y : mcY;
                mcZ = go.Position.Z > mcZ ? go.Position.Z : mcZ;
            }

            thisBoundingBox = new BoundingBox(new Vector3(cX - 10f, cY - 10f, cZ - 10f),
                                              new Vector3(mcX + 10f, mcY + 10f, mcZ + 10f));
            return new Tuple<float, float, float, float>(minX, minZ, maxX, maxZ);
        }

        /// <summary>
        /// Returns the first hit in list order, or null if nothing is hit. A call with no trailing
        /// types passes an empty array, not null, so both branches then behave the same. The null
        /// branch runs only when null is passed explicitly.
        /// </summary>
        public virtual GameObject DetectCollision(BoundingBox boundingBox, GameItemEnum gameItemEnum, params Type[] gameObjectTypesToIgnore)
        {
            foreach (var gameObject in this.GameObjects)
            {
                if (gameObjectTypesToIgnore == null)
                {
                    if (gameObject.IsCollision(boundingBox, gameItemEnum))
                    {
                        return gameObject;
                    }
                }
                else if (!gameObjectTypesToIgnore.Contains(gameObject.GetType()) && gameObject.IsCollision(boundingBox, gameItemEnum))
                {
                    return gameObject;
                }
            }
            return null;
        }
    }
}
