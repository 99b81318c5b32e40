/*
 * Builds a random line of walls through the centre of a parent building block and registers itself
 * as the parent's WallsBlock. The line runs along the X axis unless the parent is deeper in Z, and
 * its zvlnenie is drawn at random from maxZvlnenie to -1.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Common.Enums;

namespace Raltanex.Game4You.Blocks
{
    public class RandomWallsBlock : Block
    {
        WallGameObject LastWall
        {
            // Last throws when GameObjects is empty, and the cast throws when the final entry is
            // not a WallGameObject.
            get { return (WallGameObject)GameObjects.Last(); }
        }
       
        public RandomWallsBlock(Game game, RandomBuildingBlock parentBlock, int maxZvlnenie, EnumsConst.ExteriorType exteriorType)
            : base()
        {
            this.game = game;
            parentBlock.WallsBlock = this;
            // maxZvlnenie must be -1 or lower; any value of 0 or more throws before any walls are
            // built.
            if (maxZvlnenie > -1)
                throw new ArgumentException("RandomWallsBlock max zvlenenie musi byt menise ako -1");
            // The upper bound of Random.Next is exclusive, so zvlnenie falls in maxZvlnenie..-1.
            int zvlnenie = rnd.Next(maxZvlnenie, 0);
            StartGridPosition = parentBlock.CenterGridPosition + new Vector3(2, 0, 0);
            Vector3 endPosition = parentBlock.CenterGridPosition + new Vector3(-2, 0, 1);
            EnumsConst.Side orientationSide = EnumsConst.Side.Left;
            EnumsConst.WallOrientation lastOrientation = EnumsConst.WallOrientation.LeftRight;
            // By default the line runs from 2 cells +X of the centre to 2 cells -X, one cell over
            // in Z, built toward Left and ending on LeftRight. A parent deeper in Z than X uses +Z
            // 2 to -Z 2 toward Top, ending on DownTop; equal sizes keep the X layout.
            if (parentBlock.GridSize.Z > parentBlock.GridSize.X)
            {
                StartGridPosition = parentBlock.CenterGridPosition + new Vector3(0, 0, 2);
                endPosition = parentBlock.CenterGridPosition + new Vector3(1, 0, -2);
                orientationSide = EnumsConst.Side.Top;
                lastOrientation = EnumsConst.WallOrientation.DownTop;
            }
            WallGameObject firstWall = new WallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.DownTop, parentBlock.contentProfile.WallTexture);
            firstWall.GridPosition = StartGridPosition;
            // The lambda ignores prevWall and only checks whether currentWall's orientation equals
            // the captured lastOrientation.
            GameObjects.AddRange(firstWall.BuildWallsTo(firstWall, game, orientationSide, endPosition, zvlnenie, exteriorType,
                (prevWall, currentWall) => { return currentWall.Orientation == lastOrientation; }, parentBlock.contentProfile.WallTexture));
            Init(StartGridPosition);
        }
    }
}
