// Stand-in for XNA's GameComponent, written for this program.
namespace Microsoft.Xna.Framework
{
    public class GameComponent
    {
        public GameComponent(Game game)
        {
            Game = game;
        }

        public Game Game { get; private set; }
    }
}
