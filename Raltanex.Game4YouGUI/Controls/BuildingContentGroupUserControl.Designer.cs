namespace Raltanex.Game4YouGUI.Controls
{
    partial class BuildingContentGroupUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblBuildingText = new System.Windows.Forms.Label();
            this.txbBuildingText = new System.Windows.Forms.TextBox();
            this.lblSong = new System.Windows.Forms.Label();
            this.txbSong = new System.Windows.Forms.TextBox();
            this.btnSelectSong = new System.Windows.Forms.Button();
            this.btnClearSong = new System.Windows.Forms.Button();
            this.lblDoorQuestion = new System.Windows.Forms.Label();
            this.txbDoorQuestion = new System.Windows.Forms.TextBox();
            this.lblDoorAnswer = new System.Windows.Forms.Label();
            this.txbDoorAnswer = new System.Windows.Forms.TextBox();
            this.lblPictures = new System.Windows.Forms.Label();
            this.btnAddPictures = new System.Windows.Forms.Button();
            this.lbPictures = new Raltanex.WinFormsUtils.Controls.AdvancedListBox(this.components);
            this.openFileDialogSong = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogImages = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblBuildingText);
            this.groupBox1.Controls.Add(this.txbBuildingText);
            this.groupBox1.Controls.Add(this.lblSong);
            this.groupBox1.Controls.Add(this.txbSong);
            this.groupBox1.Controls.Add(this.btnSelectSong);
            this.groupBox1.Controls.Add(this.btnClearSong);
            this.groupBox1.Controls.Add(this.lblDoorQuestion);
            this.groupBox1.Controls.Add(this.txbDoorQuestion);
            this.groupBox1.Controls.Add(this.lblDoorAnswer);
            this.groupBox1.Controls.Add(this.txbDoorAnswer);
            this.groupBox1.Controls.Add(this.lblPictures);
            this.groupBox1.Controls.Add(this.btnAddPictures);
            this.groupBox1.Controls.Add(this.lbPictures);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(884, 240);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblBuildingText
            // 
            this.lblBuildingText.AutoSize = true;
            this.lblBuildingText.Location = new System.Drawing.Point(12, 22);
            this.lblBuildingText.Name = "lblBuildingText";
            this.lblBuildingText.Size = new System.Drawing.Size(92, 17);
            this.lblBuildingText.TabIndex = 0;
            this.lblBuildingText.Text = "Building text";
            // 
            // txbBuildingText
            // 
            this.txbBuildingText.Location = new System.Drawing.Point(12, 42);
            this.txbBuildingText.Name = "txbBuildingText";
            this.txbBuildingText.Size = new System.Drawing.Size(410, 22);
            this.txbBuildingText.TabIndex = 1;
            this.txbBuildingText.TextChanged += new System.EventHandler(this.txbBuildingText_TextChanged);
            // 
            // lblSong
            // 
            this.lblSong.AutoSize = true;
            this.lblSong.Location = new System.Drawing.Point(12, 72);
            this.lblSong.Name = "lblSong";
            this.lblSong.Size = new System.Drawing.Size(40, 17);
            this.lblSong.TabIndex = 2;
            this.lblSong.Text = "Song";
            // 
            // txbSong
            // 
            this.txbSong.Location = new System.Drawing.Point(12, 92);
            this.txbSong.Name = "txbSong";
            this.txbSong.ReadOnly = true;
            this.txbSong.Size = new System.Drawing.Size(250, 22);
            this.txbSong.TabIndex = 3;
            this.txbSong.TextChanged += new System.EventHandler(this.txbSong_TextChanged);
            // 
            // btnSelectSong
            // 
            this.btnSelectSong.Location = new System.Drawing.Point(268, 89);
            this.btnSelectSong.Name = "btnSelectSong";
            this.btnSelectSong.Size = new System.Drawing.Size(75, 28);
            this.btnSelectSong.TabIndex = 4;
            this.btnSelectSong.Text = "Select";
            this.btnSelectSong.UseVisualStyleBackColor = true;
            this.btnSelectSong.Click += new System.EventHandler(this.btnSelectSong_Click);
            // 
            // btnClearSong
            // 
            this.btnClearSong.Location = new System.Drawing.Point(347, 89);
            this.btnClearSong.Name = "btnClearSong";
            this.btnClearSong.Size = new System.Drawing.Size(75, 28);
            this.btnClearSong.TabIndex = 5;
            this.btnClearSong.Text = "Clear";
            this.btnClearSong.UseVisualStyleBackColor = true;
            this.btnClearSong.Click += new System.EventHandler(this.btnClearSong_Click);
            // 
            // lblDoorQuestion
            // 
            this.lblDoorQuestion.AutoSize = true;
            this.lblDoorQuestion.Location = new System.Drawing.Point(12, 122);
            this.lblDoorQuestion.Name = "lblDoorQuestion";
            this.lblDoorQuestion.Size = new System.Drawing.Size(160, 17);
            this.lblDoorQuestion.TabIndex = 6;
            this.lblDoorQuestion.Text = "Exit door question";
            // 
            // txbDoorQuestion
            // 
            this.txbDoorQuestion.Location = new System.Drawing.Point(12, 142);
            this.txbDoorQuestion.Name = "txbDoorQuestion";
            this.txbDoorQuestion.Size = new System.Drawing.Size(410, 22);
            this.txbDoorQuestion.TabIndex = 7;
            this.txbDoorQuestion.TextChanged += new System.EventHandler(this.txbDoorQuestion_TextChanged);
            // 
            // lblDoorAnswer
            // 
            this.lblDoorAnswer.AutoSize = true;
            this.lblDoorAnswer.Location = new System.Drawing.Point(12, 172);
            this.lblDoorAnswer.Name = "lblDoorAnswer";
            this.lblDoorAnswer.Size = new System.Drawing.Size(150, 17);
            this.lblDoorAnswer.TabIndex = 8;
            this.lblDoorAnswer.Text = "Exit door answer";
            // 
            // txbDoorAnswer
            // 
            this.txbDoorAnswer.Location = new System.Drawing.Point(12, 192);
            this.txbDoorAnswer.Name = "txbDoorAnswer";
            this.txbDoorAnswer.Size = new System.Drawing.Size(410, 22);
            this.txbDoorAnswer.TabIndex = 9;
            this.txbDoorAnswer.TextChanged += new System.EventHandler(this.txbDoorAnswer_TextChanged);
            // 
            // lblPictures
            // 
            this.lblPictures.AutoSize = true;
            this.lblPictures.Location = new System.Drawing.Point(440, 22);
            this.lblPictures.Name = "lblPictures";
            this.lblPictures.Size = new System.Drawing.Size(250, 17);
            this.lblPictures.TabIndex = 10;
            this.lblPictures.Text = "Pictures (drop files here, Delete removes)";
            // 
            // btnAddPictures
            // 
            this.btnAddPictures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddPictures.Location = new System.Drawing.Point(756, 14);
            this.btnAddPictures.Name = "btnAddPictures";
            this.btnAddPictures.Size = new System.Drawing.Size(116, 28);
            this.btnAddPictures.TabIndex = 11;
            this.btnAddPictures.Text = "Add pictures";
            this.btnAddPictures.UseVisualStyleBackColor = true;
            this.btnAddPictures.Click += new System.EventHandler(this.btnAddPictures_Click);
            // 
            // lbPictures
            // 
            this.lbPictures.AcceptedFiles = ".jpg;.jpeg;.png";
            this.lbPictures.AcceptedFilesMaximum = 5000;
            this.lbPictures.AllowDrop = true;
            this.lbPictures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPictures.FormattingEnabled = true;
            this.lbPictures.ItemHeight = 16;
            this.lbPictures.Location = new System.Drawing.Point(440, 46);
            this.lbPictures.Name = "lbPictures";
            this.lbPictures.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbPictures.Size = new System.Drawing.Size(432, 180);
            this.lbPictures.TabIndex = 12;
            this.lbPictures.ItemsChanged += new System.EventHandler(this.lbPictures_ItemsChanged);
            // 
            // openFileDialogSong
            // 
            this.openFileDialogSong.Filter = "Audio files (*.mp3;*.wma)|*.mp3;*.wma";
            // 
            // openFileDialogImages
            // 
            this.openFileDialogImages.Filter = "Images (*.jpg;*.jpeg;*.png)|*.jpg;*.jpeg;*.png";
            this.openFileDialogImages.Multiselect = true;
            // 
            // BuildingContentGroupUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox1);
            this.Name = "BuildingContentGroupUserControl";
            this.Size = new System.Drawing.Size(884, 240);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblBuildingText;
        private System.Windows.Forms.TextBox txbBuildingText;
        private System.Windows.Forms.Label lblSong;
        private System.Windows.Forms.TextBox txbSong;
        private System.Windows.Forms.Button btnSelectSong;
        private System.Windows.Forms.Button btnClearSong;
        private System.Windows.Forms.Label lblDoorQuestion;
        private System.Windows.Forms.TextBox txbDoorQuestion;
        private System.Windows.Forms.Label lblDoorAnswer;
        private System.Windows.Forms.TextBox txbDoorAnswer;
        private System.Windows.Forms.Label lblPictures;
        private System.Windows.Forms.Button btnAddPictures;
        private Raltanex.WinFormsUtils.Controls.AdvancedListBox lbPictures;
        private System.Windows.Forms.OpenFileDialog openFileDialogSong;
        private System.Windows.Forms.OpenFileDialog openFileDialogImages;
    }
}
