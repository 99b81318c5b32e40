// Stand-in for the maker's Raltanex.WinFormsUtils.Controls.HideableTabControl, written for this program.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Raltanex.WinFormsUtils.Controls
{
    /// <summary>A TabControl whose pages can fill it whole, hiding the tab headers.</summary>
    public class HideableTabControl : TabControl
    {
        private bool hideTabItems;

        public HideableTabControl(IContainer container)
        {
            container.Add(this);
        }

        public bool HideTabItems
        {
            get { return hideTabItems; }
            set { hideTabItems = value; PerformLayout(); }
        }

        public override Rectangle DisplayRectangle
        {
            get { return hideTabItems ? ClientRectangle : base.DisplayRectangle; }
        }
    }
}
