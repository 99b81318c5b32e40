/*
 * Returns the centre of a bounding box, halfway between Min and Max.
 */
using System.Linq;
using Microsoft.Xna.Framework;

namespace Raltanex.GameCore.GameUtils
{
  public class Game3DUtils
  {
    public static Vector3 CenterOfBoundingBox(BoundingBox bb)
    {
      return bb.Min + (bb.Max - bb.Min) / 2f;
    }
  }
}
