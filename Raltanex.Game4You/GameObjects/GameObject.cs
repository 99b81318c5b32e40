/*
 * Wraps a drawable 3D element with a world matrix, and derives its grid size, bounding box and
 * edge points from that element's initial geometry transformed by the matrix. The constructor,
 * Position and GridPosition all write the same world matrix. Draw passes that matrix to the
 * element, and IsCollision tests against the box it produces.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Raltanex.GameCore.Elements3D;
using Raltanex.Game4You.Beings;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;

namespace Raltanex.Game4You.GameObjects
{
	public class GameObject
	{
		protected Game game;
		protected Vector3 gridSize;
		protected Vector3 gridPosition;
		private Matrix world;
		private BoundingBox thisBoundingBox = new BoundingBox();
        /// <summary>
        /// Shared by every instance, so all objects draw from one random sequence.
        /// </summary>
        protected static Random rnd = new Random();

        public Player CurrentPlayer
        {
            // Casts the game to Game4YouClass on every read, so it throws InvalidCastException if
            // the game is of another type.
            get { return ((Game4YouClass)game).CurrentPlayer; }
        }

		public Matrix CenterWorld { get; protected set; }

		public Vector3 GridSize
		{
			get
			{
				// Only the three cube element types expose InitSize, and any other element throws.
				// Each axis is scaled by 2 / CN_CUBE_UNIT_SIZE, so an InitSize.X of half the unit
				// size gives a grid X of 1.
				Vector3 initSize = default(Vector3);
				if (this.Element3D is CubeColored)
				{
                    initSize = ((CubeColored)Element3D).InitSize;
				}
				else if (this.Element3D is CubeTextured)
				{
					initSize = ((CubeTextured)this.Element3D).InitSize;
				}
				else if (this.Element3D is WallCubeTextured)
				{
					initSize = ((WallCubeTextured)this.Element3D).InitSize;
				}
				else
				{
					throw new NotImplementedException("Prp GridSize je implementovana iba pre CubeColored, CubeTextured a WallCubeTextured.");
				}
				return new Vector3(initSize.X * 2f / EnumsConst.CN_CUBE_UNIT_SIZE, initSize.Y * 2f / EnumsConst.CN_CUBE_UNIT_SIZE, initSize.Z * 2f / EnumsConst.CN_CUBE_UNIT_SIZE);
			}
		}

		public Vector3 GridPosition
		{
			get
			{
				return gridPosition;
			}
			set
			{
				gridPosition = value;
				// Multiplies onto the existing world matrix instead of replacing it, so
				// translations add up. On a pure translation, setting (1,0,0) and then (2,0,0)
				// moves the object 3 units in X, while gridPosition keeps only (2,0,0).
				this.World *= Matrix.CreateTranslation(value * EnumsConst.CN_CUBE_UNIT_SIZE);
			}
		}

        public BaseElement3D Element3D { get; set; }

        public Texture2D Texture { get; set; }

        public EnumsConst.ExteriorType Exterior { get; set; }

        public int GameObjectType { get; set; }

		public Vector3 Position
		{
			get
			{
				return World.Translation;
			}
			set
			{
				// Writes the translation row of the backing field directly and leaves rotation and
				// scale untouched.
				world.Translation = value;
			}
		}

		public BoundingBox ThisBoundingBox
		{
			get
			{
				// Only the two stored corners are transformed. Rotation or negative scale can swap
				// their components, so for each axis the smaller value becomes Min and the larger
				// becomes Max.
				Vector3 transformedMin = Vector3.Transform(Element3D.InitBoundingBox.Min, World);
				Vector3 transformedMax = Vector3.Transform(Element3D.InitBoundingBox.Max, World);
				thisBoundingBox.Min = new Vector3((transformedMin.X < transformedMax.X) ? transformedMin.X : transformedMax.X, (transformedMin.Y < transformedMax.Y) ? transformedMin.Y : transformedMax.Y, (transformedMin.Z < transformedMax.Z) ? transformedMin.Z : transformedMax.Z);
				thisBoundingBox.Max = new Vector3((transformedMin.X > transformedMax.X) ? transformedMin.X : transformedMax.X, (transformedMin.Y > transformedMax.Y) ? transformedMin.Y : transformedMax.Y, (transformedMin.Z > transformedMax.Z) ? transformedMin.Z : transformedMax.Z);
				return thisBoundingBox;
			}
		}

		public Vector3 CenterLeftPoint
		{
			get
			{
				return Vector3.Transform(Element3D.InitCenterLeftPoint, World);
			}
		}

		public Vector3 CenterRightPoint
		{
			get
			{
				return Vector3.Transform(Element3D.InitCenterRightPoint, World);
			}
		}

		public Matrix World
		{
			get
			{
				return this.world;
			}
			set
			{
				this.world = value;
			}
		}

		public GameObject()
		{

		}

		public GameObject(Vector3 translation, BaseElement3D element3D)
		{
			World = Matrix.CreateTranslation(translation);
			Element3D = element3D;
		}

		public virtual bool IsCollision(BoundingBox testedBoundingBox, GameItemEnum gameItemEnum)
		{
			return this.ThisBoundingBox.Intersects(testedBoundingBox);
		}

		public virtual void Draw(Matrix projection, Matrix view)
		{
			Element3D.Draw(projection, view, World);
		}

		public virtual void Update()
		{
		}
	}
}
