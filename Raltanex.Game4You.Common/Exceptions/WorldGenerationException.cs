/*
 * Exception type that adds nothing beyond a message passed to Exception.
 */
using System;

namespace Raltanex.Game4You.Common.Exceptions
{
    public class WorldGenerationException : Exception
    {
        public WorldGenerationException(string message)
            : base(message)
        {
        }
    }
}
