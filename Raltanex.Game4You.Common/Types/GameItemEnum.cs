using System;

namespace Raltanex.Game4You.Common.Types
{
    /// <summary>
    /// Enum for specific game item.
    /// </summary>
    public enum GameItemEnum
    {
        Player,
        Enemy,
        Shoot
    }
}
