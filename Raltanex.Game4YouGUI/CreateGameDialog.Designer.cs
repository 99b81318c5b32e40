namespace Raltanex.Game4YouGUI {
    partial class CreateGameDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateGameDialog));
            this.btnFinishFile = new System.Windows.Forms.Button();
            this.txbFinishFile = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txbOutroText = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txbIntroText = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCreateGame = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogAnyFile = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.summaryRichTextBox1 = new Raltanex.Game4YouGUI.Controls.SummaryRichTextBox(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txbAuthor = new System.Windows.Forms.TextBox();
            this.lblEnemiesCount = new System.Windows.Forms.Label();
            this.numericEnemiesCount = new System.Windows.Forms.NumericUpDown();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEnemiesCount)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFinishFile
            // 
            this.btnFinishFile.Location = new System.Drawing.Point(407, 259);
            this.btnFinishFile.Name = "btnFinishFile";
            this.btnFinishFile.Size = new System.Drawing.Size(120, 28);
            this.btnFinishFile.TabIndex = 5;
            this.btnFinishFile.Text = "Select file";
            this.btnFinishFile.UseVisualStyleBackColor = true;
            this.btnFinishFile.Click += new System.EventHandler(this.btnFinishFile_Click);
            // 
            // txbFinishFile
            // 
            this.txbFinishFile.Location = new System.Drawing.Point(27, 262);
            this.txbFinishFile.Name = "txbFinishFile";
            this.txbFinishFile.Size = new System.Drawing.Size(359, 22);
            this.txbFinishFile.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(24, 242);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(105, 17);
            this.label7.TabIndex = 22;
            this.label7.Text = "Game finish file";
            // 
            // txbOutroText
            // 
            this.txbOutroText.Location = new System.Drawing.Point(27, 156);
            this.txbOutroText.Name = "txbOutroText";
            this.txbOutroText.Size = new System.Drawing.Size(359, 22);
            this.txbOutroText.TabIndex = 2;
            this.txbOutroText.Validated += new System.EventHandler(this.txbOutroText_Validated);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 136);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 17);
            this.label6.TabIndex = 20;
            this.label6.Text = "Game outro text";
            // 
            // txbIntroText
            // 
            this.txbIntroText.Location = new System.Drawing.Point(27, 103);
            this.txbIntroText.Name = "txbIntroText";
            this.txbIntroText.Size = new System.Drawing.Size(359, 22);
            this.txbIntroText.TabIndex = 1;
            this.txbIntroText.Validated += new System.EventHandler(this.txbIntroText_Validated);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 83);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 17);
            this.label5.TabIndex = 18;
            this.label5.Text = "Game intro text";
            // 
            // btnCreateGame
            // 
            this.btnCreateGame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateGame.Location = new System.Drawing.Point(461, 520);
            this.btnCreateGame.Name = "btnCreateGame";
            this.btnCreateGame.Size = new System.Drawing.Size(108, 35);
            this.btnCreateGame.TabIndex = 27;
            this.btnCreateGame.Text = "Create game";
            this.btnCreateGame.UseVisualStyleBackColor = true;
            this.btnCreateGame.Click += new System.EventHandler(this.btnCreateGame_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "g4u";
            this.saveFileDialog.Filter = "Game4You files (*.g4u)|*.g4u";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.summaryRichTextBox1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(557, 161);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Summary";
            // 
            // summaryRichTextBox1
            // 
            this.summaryRichTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.summaryRichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.summaryRichTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryRichTextBox1.Location = new System.Drawing.Point(3, 18);
            this.summaryRichTextBox1.Name = "summaryRichTextBox1";
            this.summaryRichTextBox1.ReadOnly = true;
            this.summaryRichTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.summaryRichTextBox1.Settings = null;
            this.summaryRichTextBox1.Size = new System.Drawing.Size(551, 140);
            this.summaryRichTextBox1.TabIndex = 0;
            this.summaryRichTextBox1.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txbAuthor);
            this.groupBox2.Controls.Add(this.lblEnemiesCount);
            this.groupBox2.Controls.Add(this.numericEnemiesCount);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.txbIntroText);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.txbOutroText);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.btnFinishFile);
            this.groupBox2.Controls.Add(this.txbFinishFile);
            this.groupBox2.Location = new System.Drawing.Point(12, 179);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(557, 296);
            this.groupBox2.TabIndex = 30;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "General attributes";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 17);
            this.label1.TabIndex = 29;
            this.label1.Text = "Author";
            // 
            // txbAuthor
            // 
            this.txbAuthor.Location = new System.Drawing.Point(27, 49);
            this.txbAuthor.Name = "txbAuthor";
            this.txbAuthor.Size = new System.Drawing.Size(192, 22);
            this.txbAuthor.TabIndex = 0;
            this.txbAuthor.TextChanged += new System.EventHandler(this.txbAuthor_TextChanged);
            // 
            // lblEnemiesCount
            // 
            this.lblEnemiesCount.AutoSize = true;
            this.lblEnemiesCount.Location = new System.Drawing.Point(24, 186);
            this.lblEnemiesCount.Name = "lblEnemiesCount";
            this.lblEnemiesCount.Size = new System.Drawing.Size(131, 17);
            this.lblEnemiesCount.TabIndex = 26;
            this.lblEnemiesCount.Text = "Number of enemies";
            // 
            // numericEnemiesCount
            // 
            this.numericEnemiesCount.Location = new System.Drawing.Point(27, 206);
            this.numericEnemiesCount.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericEnemiesCount.Name = "numericEnemiesCount";
            this.numericEnemiesCount.Size = new System.Drawing.Size(192, 22);
            this.numericEnemiesCount.TabIndex = 3;
            this.numericEnemiesCount.ValueChanged += new System.EventHandler(this.numericEnemiesCount_ValueChanged);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 481);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(557, 33);
            this.progressBar.TabIndex = 31;
            // 
            // CreateGameDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(577, 567);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCreateGame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateGameDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create game";
            this.Load += new System.EventHandler(this.CreateGameDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CreateGameDialog_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEnemiesCount)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnFinishFile;
        private System.Windows.Forms.TextBox txbFinishFile;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txbOutroText;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txbIntroText;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnCreateGame;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialogAnyFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private Controls.SummaryRichTextBox summaryRichTextBox1;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblEnemiesCount;
        private System.Windows.Forms.NumericUpDown numericEnemiesCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txbAuthor;
    }
}
