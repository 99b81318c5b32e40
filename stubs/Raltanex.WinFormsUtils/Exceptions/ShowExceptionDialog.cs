// Stand-in for the maker's Raltanex.WinFormsUtils.Exceptions.ShowExceptionDialog, written for this program.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Raltanex.WinFormsUtils.Exceptions
{
    /// <summary>A modal dialog showing an exception's message and, below it, its details.</summary>
    public class ShowExceptionDialog : Form
    {
        public DialogResult ShowDialog(Exception exception, string title)
        {
            Text = title;
            ClientSize = new Size(560, 340);
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new TextBox { Text = exception.ToString(), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill });
            Controls.Add(new Label { Text = exception.Message, Dock = DockStyle.Top, Height = 60, Padding = new Padding(6) });
            Controls.Add(ok);
            AcceptButton = CancelButton = ok;
            return ShowDialog();
        }
    }
}
