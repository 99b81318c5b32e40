using Raltanex.Game4You.Common.Types;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Raltanex.Game4YouGUI.Controls
{

    public class SummaryRichTextBox : RichTextBox
    {
        /// <summary>
        /// Template with placeholders TEXT1 to TEXT5. Each \b before a placeholder is closed by the
        /// \b0 that follows it, which keeps only the values bold.
        /// </summary>
        string rtfTemplate = @"{\rtfTemplate\ansi\ansicpg1250\deff0\deflang1051\deflangfe1051{\fonttbl{\f0\fswiss\fprq2\fcharset238 Calibri;}}
                        {\*\generator Msftedit 5.41.21.2509;}\viewkind4\uc1\pard\nowidctlpar\f0\fs22\par
                        Game identificator: \b TEXT1\b0\par
                        Number of primary buildings: \b TEXT2\b0\par
                        Number of secondary buildings: \b TEXT3\par
                        \b0 Number of enemies: \b TEXT4\par
                        \b0 Author:\b  TEXT5\par
                        }";

        public SummaryRichTextBox()
        {
            this.InitializeComponent();
        }

        public SummaryRichTextBox(System.ComponentModel.IContainer container)
        {
            // Registers this control with the container, so disposing the container also disposes
            // it.
            container.Add(this);

            this.InitializeComponent();
        }

        private System.ComponentModel.IContainer components;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern long HideCaret(IntPtr hwnd);

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        private WorldContainerData settings;

        public WorldContainerData Settings
        {
            get
            {
                return this.settings;
            }
            set
            {
                this.settings = value;
                // Setting null keeps the previously shown text, so the panel does not clear.
                if (value != null)
                {
                    // The texts are escaped, so backslashes, braces and letters outside ASCII
                    // show as written. Placeholders are replaced in order, so a value that itself
                    // contains TEXT2 to TEXT5 would be replaced by a later call.
                    Rtf = rtfTemplate.Replace("TEXT1", Escape(value.containerSettingsID))
                        .Replace("TEXT2", value.buildingsCount.ToString())
                        .Replace("TEXT3", value.secondaryBuildingsCount.ToString())
                        .Replace("TEXT4", value.enemiesCount.ToString())
                        .Replace("TEXT5", Escape(value.Author));
                }
            }
        }

        /// <summary>
        /// Writes \, { and } as RTF escapes and a letter outside ASCII as \uN?; no text (an author
        /// not typed yet) gives an empty string.
        /// </summary>
        private static string Escape(string text)
        {
            return string.Concat((text ?? string.Empty).Select(c => c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? "\\u" + (short)c + "?" : c.ToString()));
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Runs after the base handler on every message, because the base handling of focus,
            // click and paint messages can show the caret again. Hiding it only once would not
            // keep it hidden.
            HideCaret(this.Handle);
        }
    }
}
