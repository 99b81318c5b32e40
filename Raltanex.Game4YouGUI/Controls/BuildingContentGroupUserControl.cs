using System;
using System.Windows.Forms;
using Raltanex.Game4You.Common.Types;
using Raltanex.WinFormsUtils;

namespace Raltanex.Game4YouGUI.Controls
{
    /// <summary>
    /// Editor of one building of the advanced mode. It writes every change straight into the bound
    /// CustomBuildingContentGroup; with no bound building it is empty and disabled. The door
    /// question and answer are shown only for main buildings.
    /// </summary>
    public partial class BuildingContentGroupUserControl : UserControl
    {
        /// <summary>
        /// Null while no building is bound and while the editors are being filled; every change
        /// handler checks it before writing.
        /// </summary>
        private CustomBuildingContentGroup dataBoundItem;
        private bool isMainBuilding;

        public BuildingContentGroupUserControl()
        {
            InitializeComponent();
        }

        public string Caption
        {
            get { return this.groupBox1.Text; }
            set { this.groupBox1.Text = value; }
        }

        /// <summary>
        /// Only hides the door fields; their text is still loaded from and written to the bound
        /// building while hidden.
        /// </summary>
        public bool IsMainBuilding
        {
            get { return this.isMainBuilding; }
            set
            {
                this.isMainBuilding = value;
                this.lblDoorQuestion.Visible = this.txbDoorQuestion.Visible = value;
                this.lblDoorAnswer.Visible = this.txbDoorAnswer.Visible = value;
            }
        }

        public CustomBuildingContentGroup DataBoundItem
        {
            get { return this.dataBoundItem; }
            set
            {
                // Unbound while the editors are filled, so their change handlers write nothing back.
                this.dataBoundItem = null;
                this.txbBuildingText.Text = value != null ? value.BuildingText : string.Empty;
                this.txbSong.Text = value != null ? value.SongPath : string.Empty;
                this.txbDoorQuestion.Text = value != null ? value.DoorQuestion : string.Empty;
                this.txbDoorAnswer.Text = value != null ? value.DoorAnswer : string.Empty;
                this.lbPictures.Items.Clear();
                if (value != null)
                {
                    // Items added here raise ItemsChanged while unbound; bound, that handler would
                    // clear BuildingTexturesFiles while this loop still reads it.
                    foreach (string file in value.BuildingTexturesFiles)
                        this.lbPictures.AddItem(file);
                }
                this.dataBoundItem = value;
                this.groupBox1.Enabled = value != null;
            }
        }

        private void txbBuildingText_TextChanged(object sender, EventArgs e)
        {
            if (this.dataBoundItem != null)
                this.dataBoundItem.BuildingText = this.txbBuildingText.Text;
        }

        private void txbDoorQuestion_TextChanged(object sender, EventArgs e)
        {
            if (this.dataBoundItem != null)
                this.dataBoundItem.DoorQuestion = this.txbDoorQuestion.Text;
        }

        private void txbDoorAnswer_TextChanged(object sender, EventArgs e)
        {
            if (this.dataBoundItem != null)
                this.dataBoundItem.DoorAnswer = this.txbDoorAnswer.Text;
        }

        /// <summary>
        /// The box is read-only, so SongPath changes only through Select and Clear; Clear stores an
        /// empty string, not null.
        /// </summary>
        private void txbSong_TextChanged(object sender, EventArgs e)
        {
            if (this.dataBoundItem != null)
                this.dataBoundItem.SongPath = this.txbSong.Text;
        }

        private void btnSelectSong_Click(object sender, EventArgs e)
        {
            if (this.openFileDialogSong.ShowDialog() == DialogResult.OK)
                this.txbSong.Text = this.openFileDialogSong.FileName;
        }

        private void btnClearSong_Click(object sender, EventArgs e)
        {
            this.txbSong.Text = string.Empty;
        }

        private void btnAddPictures_Click(object sender, EventArgs e)
        {
            if (this.openFileDialogImages.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in this.openFileDialogImages.FileNames)
                    this.lbPictures.AddItem(file);
            }
        }

        /// <summary>
        /// Rebuilds the whole list on every change, so removals and the box's order carry over; the
        /// stored path is each item's Value, not its text.
        /// </summary>
        private void lbPictures_ItemsChanged(object sender, EventArgs e)
        {
            if (this.dataBoundItem == null)
                return;
            this.dataBoundItem.BuildingTexturesFiles.Clear();
            foreach (ComboItem item in this.lbPictures.Items)
                this.dataBoundItem.BuildingTexturesFiles.Add(item.Value.ToString());
        }
    }
}
