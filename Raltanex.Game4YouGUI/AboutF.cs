using System.Windows.Forms;

namespace Raltanex.Game4YouGUI
{
    /// <summary>
    /// About box: product, version, and the donor's name or "Unregistered". Kept and shown again on
    /// each About click.
    /// </summary>
    public partial class AboutF : Form
    {
        public AboutF(string name)
        {
            InitializeComponent();

            this.lblVersion.Text = "Version " + typeof(AboutF).Assembly.GetName().Version;
            this.lblRegistered.Text = string.IsNullOrEmpty(name) ? "Unregistered version" : "Registered to " + name;
        }
    }
}
