// Stand-in for the maker's Raltanex.WinFormsUtils.Controls.AdvancedListBox, written for this program.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Raltanex.WinFormsUtils.Controls
{
    /// <summary>
    /// A list of files: takes dropped files and AddItem paths whose extension is in AcceptedFiles
    /// (e.g. ".jpg;.png", any case) up to AcceptedFilesMaximum items; Delete removes the selected.
    /// </summary>
    public class AdvancedListBox : ListBox
    {
        public AdvancedListBox(IContainer container)
        {
            container.Add(this);
        }

        public string AcceptedFiles { get; set; }
        public int AcceptedFilesMaximum { get; set; }

        public event EventHandler ItemsChanged;

        public void AddItem(string path)
        {
            if (Items.Count >= AcceptedFilesMaximum)
                return;
            if (!string.IsNullOrEmpty(AcceptedFiles) && !AcceptedFiles.Split(';')
                    .Any(ext => string.Equals(ext.Trim(), Path.GetExtension(path), StringComparison.OrdinalIgnoreCase)))
                return;
            Items.Add(new ComboItem(Path.GetFileName(path), path));
            OnItemsChanged();
        }

        protected virtual void OnItemsChanged()
        {
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null)
                foreach (string file in files)
                    AddItem(file);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && SelectedItems.Count > 0)
            {
                foreach (object item in SelectedItems.Cast<object>().ToList())
                    Items.Remove(item);
                OnItemsChanged();
            }
        }
    }
}
