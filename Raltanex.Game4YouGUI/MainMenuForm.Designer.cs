namespace Raltanex.Game4YouGUI
{
    partial class MainMenuForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenuForm));
            this.tsGenerateGame = new System.Windows.Forms.ToolStripMenuItem();
            this.tsGenerateGameAdvanced = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.tsPlayGame = new System.Windows.Forms.ToolStripMenuItem();
            this.tsHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsShowHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsReportBug = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogAudio = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogImages = new System.Windows.Forms.OpenFileDialog();
            this.btnPlay = new System.Windows.Forms.Button();
            this.hideableTabControl1 = new Raltanex.WinFormsUtils.Controls.HideableTabControl(this.components);
            this.tpPlayGame = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblVisibleDistance = new System.Windows.Forms.Label();
            this.trackBarVisibility = new System.Windows.Forms.TrackBar();
            this.lblMouseSensitivity = new System.Windows.Forms.Label();
            this.trackBarMouseSensitivity = new System.Windows.Forms.TrackBar();
            this.chbFullScreen = new System.Windows.Forms.CheckBox();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.tpGenerateGame = new System.Windows.Forms.TabPage();
            this.labelAudioInfo = new System.Windows.Forms.Label();
            this.labelPicturesInfo = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCreateGame = new System.Windows.Forms.Button();
            this.numBuildingsCount = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.btnAddPictures = new System.Windows.Forms.Button();
            this.lbPictures = new Raltanex.WinFormsUtils.Controls.AdvancedListBox(this.components);
            this.btnAddMusic = new System.Windows.Forms.Button();
            this.lbAudioFiles = new Raltanex.WinFormsUtils.Controls.AdvancedListBox(this.components);
            this.tpGenerateGameAdvanced = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.bindingNavigatorSecondaryBuildings = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingSourceSecondaryBuildings = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.secBindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bindingNavigatorMainBuildings = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingSourceMainBuildings = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnCreateGameAdvanced = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsLabelInputFile = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsLabelOutputPath = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsLabelSpring = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDonate = new System.Windows.Forms.ToolStripDropDownButton();
            this.summaryRichTextBox1 = new Raltanex.Game4YouGUI.Controls.SummaryRichTextBox(this.components);
            this.secBuildingContentGroupUserControl = new Raltanex.Game4YouGUI.Controls.BuildingContentGroupUserControl();
            this.mainBuildingContentGroupUserControl = new Raltanex.Game4YouGUI.Controls.BuildingContentGroupUserControl();
            this.menuStrip.SuspendLayout();
            this.hideableTabControl1.SuspendLayout();
            this.tpPlayGame.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVisibility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMouseSensitivity)).BeginInit();
            this.tpGenerateGame.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBuildingsCount)).BeginInit();
            this.tpGenerateGameAdvanced.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorSecondaryBuildings)).BeginInit();
            this.bindingNavigatorSecondaryBuildings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSecondaryBuildings)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorMainBuildings)).BeginInit();
            this.bindingNavigatorMainBuildings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMainBuildings)).BeginInit();
            this.panel3.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsGenerateGame
            // 
            this.tsGenerateGame.AutoToolTip = true;
            this.tsGenerateGame.CheckOnClick = true;
            this.tsGenerateGame.Image = global::Raltanex.Game4YouGUI.Properties.Resources.CreateGameQ32;
            this.tsGenerateGame.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsGenerateGame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsGenerateGame.Name = "tsGenerateGame";
            this.tsGenerateGame.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.tsGenerateGame.Size = new System.Drawing.Size(148, 56);
            this.tsGenerateGame.Text = "Build game (Quick)";
            this.tsGenerateGame.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsGenerateGame.ToolTipText = "Quick mode";
            this.tsGenerateGame.Click += new System.EventHandler(this.tsGenerateGame_Click);
            // 
            // tsGenerateGameAdvanced
            // 
            this.tsGenerateGameAdvanced.AutoToolTip = true;
            this.tsGenerateGameAdvanced.CheckOnClick = true;
            this.tsGenerateGameAdvanced.Image = ((System.Drawing.Image)(resources.GetObject("tsGenerateGameAdvanced.Image")));
            this.tsGenerateGameAdvanced.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsGenerateGameAdvanced.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsGenerateGameAdvanced.Name = "tsGenerateGameAdvanced";
            this.tsGenerateGameAdvanced.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.tsGenerateGameAdvanced.Size = new System.Drawing.Size(178, 56);
            this.tsGenerateGameAdvanced.Text = "Build Game (Advanced)";
            this.tsGenerateGameAdvanced.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsGenerateGameAdvanced.ToolTipText = "Advanced mode";
            this.tsGenerateGameAdvanced.Click += new System.EventHandler(this.tsGenerateGameAdvanced_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsPlayGame,
            this.tsGenerateGame,
            this.tsGenerateGameAdvanced,
            this.tsHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip.ShowItemToolTips = true;
            this.menuStrip.Size = new System.Drawing.Size(909, 60);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.TabStop = true;
            this.menuStrip.Text = "menuStrip1";
            // 
            // tsPlayGame
            // 
            this.tsPlayGame.AutoToolTip = true;
            this.tsPlayGame.CheckOnClick = true;
            this.tsPlayGame.Image = global::Raltanex.Game4YouGUI.Properties.Resources.play32;
            this.tsPlayGame.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsPlayGame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsPlayGame.Name = "tsPlayGame";
            this.tsPlayGame.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.tsPlayGame.Size = new System.Drawing.Size(135, 56);
            this.tsPlayGame.Text = "Load&&Play game";
            this.tsPlayGame.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsPlayGame.Click += new System.EventHandler(this.tsPlayGame_Click);
            // 
            // tsHelp
            // 
            this.tsHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsShowHelp,
            this.toolStripSeparator5,
            this.tsReportBug,
            this.tsAbout});
            this.tsHelp.Image = global::Raltanex.Game4YouGUI.Properties.Resources.Help_32;
            this.tsHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsHelp.Name = "tsHelp";
            this.tsHelp.Size = new System.Drawing.Size(53, 56);
            this.tsHelp.Text = "Help";
            this.tsHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // tsShowHelp
            // 
            this.tsShowHelp.Name = "tsShowHelp";
            this.tsShowHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.tsShowHelp.Size = new System.Drawing.Size(195, 24);
            this.tsShowHelp.Text = "Help";
            this.tsShowHelp.Click += new System.EventHandler(this.tsShowHelp_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(192, 6);
            // 
            // tsReportBug
            // 
            this.tsReportBug.Name = "tsReportBug";
            this.tsReportBug.Size = new System.Drawing.Size(195, 24);
            this.tsReportBug.Text = "Report a bug";
            this.tsReportBug.ToolTipText = "mailto:support@vendor.example";
            this.tsReportBug.Click += new System.EventHandler(this.tsReportBug_Click);
            // 
            // tsAbout
            // 
            this.tsAbout.Name = "tsAbout";
            this.tsAbout.Size = new System.Drawing.Size(195, 24);
            this.tsAbout.Text = "About Game4You";
            this.tsAbout.Click += new System.EventHandler(this.tsAbout_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Game4You files (*.g4u)|*.g4u";
            // 
            // openFileDialogAudio
            // 
            this.openFileDialogAudio.Filter = "Audio files (*.mp3;*.wma)|*.mp3;*.wma";
            this.openFileDialogAudio.Multiselect = true;
            // 
            // openFileDialogImages
            // 
            this.openFileDialogImages.Filter = "Images (*.jpg;*.jpeg;*.png)|*.jpg;*.jpeg;*.png";
            this.openFileDialogImages.Multiselect = true;
            // 
            // btnPlay
            // 
            this.btnPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPlay.Enabled = false;
            this.btnPlay.Location = new System.Drawing.Point(783, 24);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(108, 41);
            this.btnPlay.TabIndex = 2;
            this.btnPlay.Text = "Play";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // hideableTabControl1
            // 
            this.hideableTabControl1.Controls.Add(this.tpPlayGame);
            this.hideableTabControl1.Controls.Add(this.tpGenerateGame);
            this.hideableTabControl1.Controls.Add(this.tpGenerateGameAdvanced);
            this.hideableTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hideableTabControl1.HideTabItems = true;
            this.hideableTabControl1.Location = new System.Drawing.Point(0, 60);
            this.hideableTabControl1.Name = "hideableTabControl1";
            this.hideableTabControl1.SelectedIndex = 0;
            this.hideableTabControl1.Size = new System.Drawing.Size(909, 638);
            this.hideableTabControl1.TabIndex = 1;
            // 
            // tpPlayGame
            // 
            this.tpPlayGame.Controls.Add(this.groupBox2);
            this.tpPlayGame.Controls.Add(this.groupBox1);
            this.tpPlayGame.Controls.Add(this.panel5);
            this.tpPlayGame.Location = new System.Drawing.Point(0, 0);
            this.tpPlayGame.Name = "tpPlayGame";
            this.tpPlayGame.Padding = new System.Windows.Forms.Padding(3);
            this.tpPlayGame.Size = new System.Drawing.Size(909, 638);
            this.tpPlayGame.TabIndex = 0;
            this.tpPlayGame.Text = "tabPage1";
            this.tpPlayGame.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 271);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(903, 364);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Controls";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(897, 343);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 21;
            this.pictureBox1.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.summaryRichTextBox1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 91);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(903, 180);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Game summary";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.GhostWhite;
            this.panel5.Controls.Add(this.lblVisibleDistance);
            this.panel5.Controls.Add(this.trackBarVisibility);
            this.panel5.Controls.Add(this.lblMouseSensitivity);
            this.panel5.Controls.Add(this.trackBarMouseSensitivity);
            this.panel5.Controls.Add(this.chbFullScreen);
            this.panel5.Controls.Add(this.btnPlay);
            this.panel5.Controls.Add(this.btnOpenFile);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(903, 88);
            this.panel5.TabIndex = 19;
            // 
            // lblVisibleDistance
            // 
            this.lblVisibleDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVisibleDistance.AutoSize = true;
            this.lblVisibleDistance.Location = new System.Drawing.Point(487, 18);
            this.lblVisibleDistance.Name = "lblVisibleDistance";
            this.lblVisibleDistance.Size = new System.Drawing.Size(106, 17);
            this.lblVisibleDistance.TabIndex = 7;
            this.lblVisibleDistance.Text = "Visible distance";
            // 
            // trackBarVisibility
            // 
            this.trackBarVisibility.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarVisibility.AutoSize = false;
            this.trackBarVisibility.Enabled = false;
            this.trackBarVisibility.LargeChange = 1;
            this.trackBarVisibility.Location = new System.Drawing.Point(620, 14);
            this.trackBarVisibility.Minimum = 2;
            this.trackBarVisibility.Name = "trackBarVisibility";
            this.trackBarVisibility.Size = new System.Drawing.Size(136, 28);
            this.trackBarVisibility.TabIndex = 6;
            this.trackBarVisibility.Value = 4;
            this.trackBarVisibility.ValueChanged += new System.EventHandler(this.trackBarVisibility_ValueChanged);
            // 
            // lblMouseSensitivity
            // 
            this.lblMouseSensitivity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMouseSensitivity.AutoSize = true;
            this.lblMouseSensitivity.Location = new System.Drawing.Point(181, 18);
            this.lblMouseSensitivity.Name = "lblMouseSensitivity";
            this.lblMouseSensitivity.Size = new System.Drawing.Size(115, 17);
            this.lblMouseSensitivity.TabIndex = 5;
            this.lblMouseSensitivity.Text = "Mouse sensitivity";
            // 
            // trackBarMouseSensitivity
            // 
            this.trackBarMouseSensitivity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarMouseSensitivity.AutoSize = false;
            this.trackBarMouseSensitivity.LargeChange = 1;
            this.trackBarMouseSensitivity.Location = new System.Drawing.Point(322, 14);
            this.trackBarMouseSensitivity.Maximum = 5;
            this.trackBarMouseSensitivity.Minimum = -5;
            this.trackBarMouseSensitivity.Name = "trackBarMouseSensitivity";
            this.trackBarMouseSensitivity.Size = new System.Drawing.Size(136, 28);
            this.trackBarMouseSensitivity.TabIndex = 4;
            this.trackBarMouseSensitivity.ValueChanged += new System.EventHandler(this.trackBarMouseSensitivity_ValueChanged);
            // 
            // chbFullScreen
            // 
            this.chbFullScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chbFullScreen.AutoSize = true;
            this.chbFullScreen.Checked = true;
            this.chbFullScreen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbFullScreen.Location = new System.Drawing.Point(441, 56);
            this.chbFullScreen.Name = "chbFullScreen";
            this.chbFullScreen.Size = new System.Drawing.Size(94, 21);
            this.chbFullScreen.TabIndex = 3;
            this.chbFullScreen.Text = "FullScreen";
            this.chbFullScreen.UseVisualStyleBackColor = true;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(14, 24);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(108, 41);
            this.btnOpenFile.TabIndex = 0;
            this.btnOpenFile.Text = "Open file";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // tpGenerateGame
            // 
            this.tpGenerateGame.Controls.Add(this.labelAudioInfo);
            this.tpGenerateGame.Controls.Add(this.labelPicturesInfo);
            this.tpGenerateGame.Controls.Add(this.panel2);
            this.tpGenerateGame.Controls.Add(this.btnAddPictures);
            this.tpGenerateGame.Controls.Add(this.lbPictures);
            this.tpGenerateGame.Controls.Add(this.btnAddMusic);
            this.tpGenerateGame.Controls.Add(this.lbAudioFiles);
            this.tpGenerateGame.Location = new System.Drawing.Point(0, 0);
            this.tpGenerateGame.Name = "tpGenerateGame";
            this.tpGenerateGame.Padding = new System.Windows.Forms.Padding(3);
            this.tpGenerateGame.Size = new System.Drawing.Size(909, 638);
            this.tpGenerateGame.TabIndex = 1;
            this.tpGenerateGame.Text = "tabPage2";
            this.tpGenerateGame.UseVisualStyleBackColor = true;
            // 
            // labelAudioInfo
            // 
            this.labelAudioInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.765218F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelAudioInfo.Location = new System.Drawing.Point(38, 477);
            this.labelAudioInfo.Name = "labelAudioInfo";
            this.labelAudioInfo.Size = new System.Drawing.Size(826, 54);
            this.labelAudioInfo.TabIndex = 20;
            this.labelAudioInfo.Text = "label6";
            this.labelAudioInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelPicturesInfo
            // 
            this.labelPicturesInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.765218F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelPicturesInfo.Location = new System.Drawing.Point(38, 209);
            this.labelPicturesInfo.Name = "labelPicturesInfo";
            this.labelPicturesInfo.Size = new System.Drawing.Size(826, 54);
            this.labelPicturesInfo.TabIndex = 19;
            this.labelPicturesInfo.Text = "label5";
            this.labelPicturesInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.GhostWhite;
            this.panel2.Controls.Add(this.btnCreateGame);
            this.panel2.Controls.Add(this.numBuildingsCount);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(903, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnCreateGame
            // 
            this.btnCreateGame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateGame.Location = new System.Drawing.Point(762, 10);
            this.btnCreateGame.Name = "btnCreateGame";
            this.btnCreateGame.Size = new System.Drawing.Size(136, 28);
            this.btnCreateGame.TabIndex = 2;
            this.btnCreateGame.Text = "Create game";
            this.btnCreateGame.UseVisualStyleBackColor = true;
            this.btnCreateGame.Click += new System.EventHandler(this.btnCreateGame_Click);
            // 
            // numBuildingsCount
            // 
            this.numBuildingsCount.Location = new System.Drawing.Point(174, 14);
            this.numBuildingsCount.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numBuildingsCount.Name = "numBuildingsCount";
            this.numBuildingsCount.Size = new System.Drawing.Size(120, 22);
            this.numBuildingsCount.TabIndex = 1;
            this.numBuildingsCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numBuildingsCount.ValueChanged += new System.EventHandler(this.numBuildingsCount_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "Number of buildings";
            // 
            // btnAddPictures
            // 
            this.btnAddPictures.Location = new System.Drawing.Point(8, 93);
            this.btnAddPictures.Name = "btnAddPictures";
            this.btnAddPictures.Size = new System.Drawing.Size(248, 28);
            this.btnAddPictures.TabIndex = 1;
            this.btnAddPictures.Text = "Add pictures";
            this.btnAddPictures.UseVisualStyleBackColor = true;
            this.btnAddPictures.Click += new System.EventHandler(this.btnAddPictures_Click);
            // 
            // lbPictures
            // 
            this.lbPictures.AcceptedFiles = ".jpg;.jpeg;.png";
            this.lbPictures.AcceptedFilesMaximum = 5000;
            this.lbPictures.AllowDrop = true;
            this.lbPictures.FormattingEnabled = true;
            this.lbPictures.ItemHeight = 16;
            this.lbPictures.Location = new System.Drawing.Point(8, 127);
            this.lbPictures.Name = "lbPictures";
            this.lbPictures.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbPictures.Size = new System.Drawing.Size(885, 244);
            this.lbPictures.TabIndex = 2;
            this.lbPictures.ItemsChanged += new System.EventHandler(this.lbPictures_ItemsChanged);
            // 
            // btnAddMusic
            // 
            this.btnAddMusic.Location = new System.Drawing.Point(8, 381);
            this.btnAddMusic.Name = "btnAddMusic";
            this.btnAddMusic.Size = new System.Drawing.Size(248, 28);
            this.btnAddMusic.TabIndex = 3;
            this.btnAddMusic.Text = "Add audio files";
            this.btnAddMusic.UseVisualStyleBackColor = true;
            this.btnAddMusic.Click += new System.EventHandler(this.btnAddMusic_Click);
            // 
            // lbAudioFiles
            // 
            this.lbAudioFiles.AcceptedFiles = ".mp3;.wma";
            this.lbAudioFiles.AcceptedFilesMaximum = 200;
            this.lbAudioFiles.AllowDrop = true;
            this.lbAudioFiles.FormattingEnabled = true;
            this.lbAudioFiles.ItemHeight = 16;
            this.lbAudioFiles.Location = new System.Drawing.Point(8, 415);
            this.lbAudioFiles.Name = "lbAudioFiles";
            this.lbAudioFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbAudioFiles.Size = new System.Drawing.Size(885, 180);
            this.lbAudioFiles.TabIndex = 4;
            this.lbAudioFiles.ItemsChanged += new System.EventHandler(this.lbAudioFiles_ItemsChanged);
            // 
            // tpGenerateGameAdvanced
            // 
            this.tpGenerateGameAdvanced.Controls.Add(this.panel4);
            this.tpGenerateGameAdvanced.Controls.Add(this.panel1);
            this.tpGenerateGameAdvanced.Controls.Add(this.panel3);
            this.tpGenerateGameAdvanced.Location = new System.Drawing.Point(0, 0);
            this.tpGenerateGameAdvanced.Name = "tpGenerateGameAdvanced";
            this.tpGenerateGameAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.tpGenerateGameAdvanced.Size = new System.Drawing.Size(909, 638);
            this.tpGenerateGameAdvanced.TabIndex = 2;
            this.tpGenerateGameAdvanced.Text = "tabPage3";
            this.tpGenerateGameAdvanced.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.bindingNavigatorSecondaryBuildings);
            this.panel4.Controls.Add(this.secBuildingContentGroupUserControl);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(3, 350);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(903, 285);
            this.panel4.TabIndex = 9;
            // 
            // bindingNavigatorSecondaryBuildings
            // 
            this.bindingNavigatorSecondaryBuildings.AddNewItem = null;
            this.bindingNavigatorSecondaryBuildings.BindingSource = this.bindingSourceSecondaryBuildings;
            this.bindingNavigatorSecondaryBuildings.CountItem = this.toolStripLabel1;
            this.bindingNavigatorSecondaryBuildings.DeleteItem = null;
            this.bindingNavigatorSecondaryBuildings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.secBindingNavigatorDeleteItem,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripSeparator2,
            this.toolStripTextBox1,
            this.toolStripLabel1,
            this.toolStripSeparator3,
            this.toolStripButton5,
            this.toolStripButton6});
            this.bindingNavigatorSecondaryBuildings.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorSecondaryBuildings.MoveFirstItem = this.toolStripButton3;
            this.bindingNavigatorSecondaryBuildings.MoveLastItem = this.toolStripButton6;
            this.bindingNavigatorSecondaryBuildings.MoveNextItem = this.toolStripButton5;
            this.bindingNavigatorSecondaryBuildings.MovePreviousItem = this.toolStripButton4;
            this.bindingNavigatorSecondaryBuildings.Name = "bindingNavigatorSecondaryBuildings";
            this.bindingNavigatorSecondaryBuildings.PositionItem = this.toolStripTextBox1;
            this.bindingNavigatorSecondaryBuildings.Size = new System.Drawing.Size(903, 27);
            this.bindingNavigatorSecondaryBuildings.TabIndex = 0;
            this.bindingNavigatorSecondaryBuildings.Text = "bindingNavigator2";
            // 
            // bindingSourceSecondaryBuildings
            // 
            this.bindingSourceSecondaryBuildings.DataSource = typeof(Raltanex.Game4You.Common.Types.CustomBuildingContentGroup);
            this.bindingSourceSecondaryBuildings.CurrentChanged += new System.EventHandler(this.bindingSourceSecondaryBuildings_CurrentChanged);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(45, 24);
            this.toolStripLabel1.Text = "of {0}";
            this.toolStripLabel1.ToolTipText = "Total number of items";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.RightToLeftAutoMirrorImage = true;
            this.toolStripButton1.Size = new System.Drawing.Size(187, 24);
            this.toolStripButton1.Text = "Add secondary building";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // secBindingNavigatorDeleteItem
            // 
            this.secBindingNavigatorDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject("secBindingNavigatorDeleteItem.Image")));
            this.secBindingNavigatorDeleteItem.Name = "secBindingNavigatorDeleteItem";
            this.secBindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.secBindingNavigatorDeleteItem.Size = new System.Drawing.Size(142, 24);
            this.secBindingNavigatorDeleteItem.Text = "Remove building";
            this.secBindingNavigatorDeleteItem.Click += new System.EventHandler(this.secBindingNavigatorDeleteItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.RightToLeftAutoMirrorImage = true;
            this.toolStripButton3.Size = new System.Drawing.Size(23, 24);
            this.toolStripButton3.Text = "Move first";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.RightToLeftAutoMirrorImage = true;
            this.toolStripButton4.Size = new System.Drawing.Size(23, 24);
            this.toolStripButton4.Text = "Move previous";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.AccessibleName = "Position";
            this.toolStripTextBox1.AutoSize = false;
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new System.Drawing.Size(50, 26);
            this.toolStripTextBox1.Text = "0";
            this.toolStripTextBox1.ToolTipText = "Current position";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.RightToLeftAutoMirrorImage = true;
            this.toolStripButton5.Size = new System.Drawing.Size(23, 24);
            this.toolStripButton5.Text = "Move next";
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.RightToLeftAutoMirrorImage = true;
            this.toolStripButton6.Size = new System.Drawing.Size(23, 24);
            this.toolStripButton6.Text = "Move last";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.mainBuildingContentGroupUserControl);
            this.panel1.Controls.Add(this.bindingNavigatorMainBuildings);
            this.panel1.Location = new System.Drawing.Point(3, 61);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(895, 277);
            this.panel1.TabIndex = 4;
            // 
            // bindingNavigatorMainBuildings
            // 
            this.bindingNavigatorMainBuildings.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bindingNavigatorMainBuildings.BindingSource = this.bindingSourceMainBuildings;
            this.bindingNavigatorMainBuildings.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigatorMainBuildings.DeleteItem = null;
            this.bindingNavigatorMainBuildings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorAddNewItem,
            this.bindingNavigatorDeleteItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem});
            this.bindingNavigatorMainBuildings.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorMainBuildings.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigatorMainBuildings.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigatorMainBuildings.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigatorMainBuildings.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigatorMainBuildings.Name = "bindingNavigatorMainBuildings";
            this.bindingNavigatorMainBuildings.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigatorMainBuildings.Size = new System.Drawing.Size(895, 27);
            this.bindingNavigatorMainBuildings.TabIndex = 0;
            this.bindingNavigatorMainBuildings.Text = "bindingNavigator1";
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorAddNewItem.Image")));
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorAddNewItem.Size = new System.Drawing.Size(171, 24);
            this.bindingNavigatorAddNewItem.Text = "Add primary building";
            // 
            // bindingSourceMainBuildings
            // 
            this.bindingSourceMainBuildings.DataSource = typeof(Raltanex.Game4You.Common.Types.CustomBuildingContentGroup);
            this.bindingSourceMainBuildings.CurrentChanged += new System.EventHandler(this.bindingSourceMainBuildings_CurrentChanged);
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(45, 24);
            this.bindingNavigatorCountItem.Text = "of {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorDeleteItem.Size = new System.Drawing.Size(142, 24);
            this.bindingNavigatorDeleteItem.Text = "Remove building";
            this.bindingNavigatorDeleteItem.Click += new System.EventHandler(this.bindingNavigatorDeleteItem_Click);
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 24);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 24);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 27);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Position";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 26);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 24);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 24);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.GhostWhite;
            this.panel3.Controls.Add(this.btnCreateGameAdvanced);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(903, 49);
            this.panel3.TabIndex = 0;
            // 
            // btnCreateGameAdvanced
            // 
            this.btnCreateGameAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateGameAdvanced.Location = new System.Drawing.Point(762, 10);
            this.btnCreateGameAdvanced.Name = "btnCreateGameAdvanced";
            this.btnCreateGameAdvanced.Size = new System.Drawing.Size(136, 28);
            this.btnCreateGameAdvanced.TabIndex = 0;
            this.btnCreateGameAdvanced.Text = "Create game";
            this.btnCreateGameAdvanced.UseVisualStyleBackColor = true;
            this.btnCreateGameAdvanced.Click += new System.EventHandler(this.btnCreateGameAdvanced_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.tsLabelInputFile,
            this.tsLabelOutputPath,
            this.tsLabelSpring,
            this.tsDonate});
            this.statusStrip.Location = new System.Drawing.Point(0, 698);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 13, 0);
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.Size = new System.Drawing.Size(909, 28);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 22;
            this.statusStrip.Text = "statusStripOutputPath";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(161, 23);
            this.toolStripStatusLabel1.Text = "Current Game4You file:";
            // 
            // tsLabelInputFile
            // 
            this.tsLabelInputFile.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this.tsLabelInputFile.IsLink = true;
            this.tsLabelInputFile.Name = "tsLabelInputFile";
            this.tsLabelInputFile.Size = new System.Drawing.Size(47, 23);
            this.tsLabelInputFile.Text = "None";
            this.tsLabelInputFile.Click += new System.EventHandler(this.tsLabelInputFile_Click);
            // 
            // tsLabelOutputPath
            // 
            this.tsLabelOutputPath.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.tsLabelOutputPath.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this.tsLabelOutputPath.IsLink = true;
            this.tsLabelOutputPath.Name = "tsLabelOutputPath";
            this.tsLabelOutputPath.Size = new System.Drawing.Size(0, 23);
            this.tsLabelOutputPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsLabelSpring
            // 
            this.tsLabelSpring.Name = "tsLabelSpring";
            this.tsLabelSpring.Size = new System.Drawing.Size(596, 23);
            this.tsLabelSpring.Spring = true;
            // 
            // tsDonate
            // 
            this.tsDonate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDonate.Image = global::Raltanex.Game4YouGUI.Properties.Resources.Donate22;
            this.tsDonate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsDonate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDonate.Name = "tsDonate";
            this.tsDonate.ShowDropDownArrow = false;
            this.tsDonate.Size = new System.Drawing.Size(60, 26);
            this.tsDonate.Text = "Donate Game4You (http://vendor.example/Donate.aspx)";
            this.tsDonate.ToolTipText = "Donate Game4You (http://vendor.example/Donate.aspx)";
            this.tsDonate.Click += new System.EventHandler(this.tsDonate_Click);
            // 
            // summaryRichTextBox1
            // 
            this.summaryRichTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.summaryRichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.summaryRichTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryRichTextBox1.Location = new System.Drawing.Point(3, 18);
            this.summaryRichTextBox1.Name = "summaryRichTextBox1";
            this.summaryRichTextBox1.ReadOnly = true;
            this.summaryRichTextBox1.Settings = null;
            this.summaryRichTextBox1.Size = new System.Drawing.Size(897, 159);
            this.summaryRichTextBox1.TabIndex = 0;
            this.summaryRichTextBox1.Text = "";
            // 
            // secBuildingContentGroupUserControl
            // 
            this.secBuildingContentGroupUserControl.BackColor = System.Drawing.Color.Ivory;
            this.secBuildingContentGroupUserControl.Caption = "";
            this.secBuildingContentGroupUserControl.DataBoundItem = null;
            this.secBuildingContentGroupUserControl.IsMainBuilding = false;
            this.secBuildingContentGroupUserControl.Location = new System.Drawing.Point(5, 34);
            this.secBuildingContentGroupUserControl.Name = "secBuildingContentGroupUserControl";
            this.secBuildingContentGroupUserControl.Size = new System.Drawing.Size(884, 240);
            this.secBuildingContentGroupUserControl.TabIndex = 1;
            // 
            // mainBuildingContentGroupUserControl
            // 
            this.mainBuildingContentGroupUserControl.BackColor = System.Drawing.SystemColors.Control;
            this.mainBuildingContentGroupUserControl.Caption = "";
            this.mainBuildingContentGroupUserControl.DataBoundItem = null;
            this.mainBuildingContentGroupUserControl.IsMainBuilding = true;
            this.mainBuildingContentGroupUserControl.Location = new System.Drawing.Point(3, 30);
            this.mainBuildingContentGroupUserControl.Name = "mainBuildingContentGroupUserControl";
            this.mainBuildingContentGroupUserControl.Size = new System.Drawing.Size(886, 240);
            this.mainBuildingContentGroupUserControl.TabIndex = 1;
            // 
            // MainMenuForm
            // 
            this.AcceptButton = this.btnPlay;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(115F, 115F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(909, 726);
            this.Controls.Add(this.hideableTabControl1);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.statusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainMenuForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Game4You 1.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainMenuForm_FormClosing);
            this.Load += new System.EventHandler(this.MainMenuForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainMenuForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainMenuForm_DragEnter);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.hideableTabControl1.ResumeLayout(false);
            this.tpPlayGame.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVisibility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMouseSensitivity)).EndInit();
            this.tpGenerateGame.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBuildingsCount)).EndInit();
            this.tpGenerateGameAdvanced.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorSecondaryBuildings)).EndInit();
            this.bindingNavigatorSecondaryBuildings.ResumeLayout(false);
            this.bindingNavigatorSecondaryBuildings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSecondaryBuildings)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorMainBuildings)).EndInit();
            this.bindingNavigatorMainBuildings.ResumeLayout(false);
            this.bindingNavigatorMainBuildings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMainBuildings)).EndInit();
            this.panel3.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Raltanex.WinFormsUtils.Controls.HideableTabControl hideableTabControl1;
        private System.Windows.Forms.TabPage tpPlayGame;
        private System.Windows.Forms.TabPage tpGenerateGame;
        private System.Windows.Forms.ToolStripMenuItem tsPlayGame;
        private System.Windows.Forms.ToolStripMenuItem tsGenerateGame;
        private System.Windows.Forms.ToolStripMenuItem tsGenerateGameAdvanced;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.TabPage tpGenerateGameAdvanced;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numBuildingsCount;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnAddMusic;
        private Raltanex.WinFormsUtils.Controls.AdvancedListBox lbAudioFiles;
        private System.Windows.Forms.Button btnAddPictures;
        private Raltanex.WinFormsUtils.Controls.AdvancedListBox lbPictures;
        private System.Windows.Forms.OpenFileDialog openFileDialogAudio;
        private System.Windows.Forms.OpenFileDialog openFileDialogImages;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.BindingNavigator bindingNavigatorMainBuildings;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.BindingSource bindingSourceMainBuildings;
        private Raltanex.Game4YouGUI.Controls.BuildingContentGroupUserControl mainBuildingContentGroupUserControl;
        private System.Windows.Forms.Panel panel2;
        private Raltanex.Game4YouGUI.Controls.BuildingContentGroupUserControl secBuildingContentGroupUserControl;
        private System.Windows.Forms.BindingSource bindingSourceSecondaryBuildings;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.BindingNavigator bindingNavigatorSecondaryBuildings;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton secBindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.Button btnCreateGame;
        private System.Windows.Forms.Label labelAudioInfo;
        private System.Windows.Forms.Label labelPicturesInfo;
        private System.Windows.Forms.Panel panel5;
        private Raltanex.Game4YouGUI.Controls.SummaryRichTextBox summaryRichTextBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnCreateGameAdvanced;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelInputFile;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelOutputPath;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelSpring;
        private System.Windows.Forms.ToolStripDropDownButton tsDonate;
        private System.Windows.Forms.ToolStripMenuItem tsHelp;
        private System.Windows.Forms.ToolStripMenuItem tsShowHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsReportBug;
        private System.Windows.Forms.ToolStripMenuItem tsAbout;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.CheckBox chbFullScreen;
        private System.Windows.Forms.TrackBar trackBarMouseSensitivity;
        private System.Windows.Forms.Label lblMouseSensitivity;
        private System.Windows.Forms.Label lblVisibleDistance;
        private System.Windows.Forms.TrackBar trackBarVisibility;
    }
}
