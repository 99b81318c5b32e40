using System.Windows.Forms;

namespace Raltanex.Game4YouGUI
{
    /// <summary>
    /// Small window the game shows while it loads and generates the world; the game writes the
    /// current step into label1.
    /// </summary>
    public partial class GameLoaderForm : Form
    {
        public GameLoaderForm()
        {
            InitializeComponent();
        }
    }
}
