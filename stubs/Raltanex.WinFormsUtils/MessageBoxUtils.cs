// Stand-in for the maker's Raltanex.WinFormsUtils.MessageBoxUtils, written for this program.
using System.Windows.Forms;

namespace Raltanex.WinFormsUtils
{
    public static class MessageBoxUtils
    {
        public static void ErrorOk(string text)
        {
            MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void InfoOk(string text)
        {
            MessageBox.Show(text, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void InfoOkFormat(string format, params object[] args)
        {
            InfoOk(string.Format(format, args));
        }
    }
}
