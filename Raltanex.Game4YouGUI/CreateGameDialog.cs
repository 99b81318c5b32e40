using Raltanex.Game4You.Common.Types;
using Raltanex.WinFormsUtils;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Raltanex.Game4YouGUI {
    /// <summary>
    /// Form reprezentuje dialog pro kontrolu, konverzi a finální uložení game pack-u.
    /// </summary>
    public partial class CreateGameDialog : Form {
        public String OutputFileName { get; set; }

        /// <summary>
        /// Aktuálně editované nastavení.
        /// </summary>
        private WorldContainerData settings;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="settings">Nastavení generujícího se světa.</param>        
        public CreateGameDialog(WorldContainerData settings) {
            InitializeComponent();

            // uložení předaného nastavení:
            this.settings = settings;

            // Nastavení správného názvu labelu:
            int enemies = (int) Math.Round((settings.buildingsCount + settings.secondaryBuildingsCount) * 1.5f);
            // The default is 1.5 times the building total, rounded half to even. For example, 3
            // buildings give 4.5, so 4, with a maximum of 9.
            lblEnemiesCount.Text = String.Format(Properties.Resources.T007, enemies);                        
            // Maximum is set before Value because NumericUpDown rejects a Value above Maximum, and
            // the designer limit of 1000 may be lower than the default. The maximum is three times
            // the building total.
            numericEnemiesCount.Maximum = (settings.buildingsCount + settings.secondaryBuildingsCount) * 3;
            numericEnemiesCount.Value = enemies;
            this.settings.enemiesCount = enemies;

            // vykreslení nasatvení světa:
            summaryRichTextBox1.Settings = settings;
        }

        /// <summary>
        /// Handler události načtení formuláře.
        /// </summary>
        private void CreateGameDialog_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Event handler události kliknutí na tlačítko pro výběr finálního souboru.
        /// </summary>
        private void btnFinishFile_Click(object sender, EventArgs e) {
            if (openFileDialogAnyFile.ShowDialog() == DialogResult.OK) {
                var fileInfo = new System.IO.FileInfo(openFileDialogAnyFile.FileName);
                // Files larger than 1 GiB (2^30 bytes) are refused, and the previous path stays in
                // the box.
                if (fileInfo.Length > WorldContainerData.CN_MAX_FINISH_FILE_LENGTH) {
                    MessageBoxUtils.InfoOkFormat(Properties.Resources.T006);
                    return;
                }
                txbFinishFile.Text = openFileDialogAnyFile.FileName;                
            }
        }

        /// <summary>
        /// Event handler události kliknutí na tlačítko pro vygenerování game packu.
        /// </summary>
        private void btnCreateGame_Click(object sender, EventArgs e) {

            // Nastavení progressBaru:
            this.saveFileDialog.FileName = settings.containerSettingsID;
            this.progressBar.Step = 1;
            // One step per group plus one per texture. For example, 2 groups with 3 and 1 textures
            // give a maximum of 6.
            this.progressBar.Maximum = settings.Content.Count;
            foreach (CustomBuildingContentGroup contentGroup in settings.Content) {
                this.progressBar.Maximum += contentGroup.BuildingTexturesFiles.Count;
            }

            // Ukládání Game4YOu:            
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                // DoEvents in the progress callback pumps messages, so the buttons are disabled to
                // keep this handler from starting again during the save.
                btnFinishFile.Enabled = btnCreateGame.Enabled = false;
                // úprava settings objektu:
                settings.FinishFilePath = txbFinishFile.Text;
                settings.TextIntro = txbIntroText.Text;
                settings.TextOutro = txbOutroText.Text;
                settings.enemiesCount = (int)numericEnemiesCount.Value;
                settings.Author = txbAuthor.Text;
                // Zpracování vnitřní textury budov - nutná konverze na PNG a zmenšení:
                foreach (CustomBuildingContentGroup contentGroup in this.settings.Content) {
                    foreach (String originalTextureFilename in contentGroup.BuildingTexturesFiles) {
                        // Disposing the image releases the lock Image.FromFile keeps on the source
                        // file.
                        using (Image original = Image.FromFile(originalTextureFilename)) {
                            using (System.IO.MemoryStream ms = Utils.ImageTools.ResizeImageKeepAspectRatio(512, original, 90)) { // omezení: maximální jedna strana 512 px.
                                // Entries are appended in the same order as BuildingTexturesFiles.
                                contentGroup.BuildingTexturesData.Add(ms.ToArray());
                            }
                        }
                        CustomBuildingContentGroupProcessed();
                    }
                }                
                // samotné vytvoření souboru:
                WorldContainerData.ToFile(settings, this.saveFileDialog.FileName, CustomBuildingContentGroupProcessed);                                
                // Nastavení návratové hodnoty:
                this.DialogResult = DialogResult.OK;
                // This is the only place that sets the value, after the file is written.
                this.OutputFileName = this.saveFileDialog.FileName;
                // Uzavření dialogu:
                this.Close();
            }
        }

        /// <summary>
        /// Pomocná metoda ohraničující progress bar.
        /// </summary>        
        public void CustomBuildingContentGroupProcessed() {
            // Calls beyond the counted steps leave the bar full instead of passing Maximum.
            if (this.progressBar.Value + this.progressBar.Step < this.progressBar.Maximum) {
                this.progressBar.Increment(this.progressBar.Step);
            } else {
                this.progressBar.Value = this.progressBar.Maximum;
            }
            // Lets the bar repaint while the work runs on the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Event handler události stisku klávesy.
        /// </summary>
        private void CreateGameDialog_KeyDown(object sender, KeyEventArgs e) {
            // KeyPreview is on, so Escape closes the dialog even when a text box has focus.
            if (e.KeyCode == Keys.Escape) {
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Event handler události změněné hodnoty.
        /// </summary>
        private void numericEnemiesCount_ValueChanged(object sender, EventArgs e) {
            // Reassigning Settings redraws the summary with the new value.
            this.settings.enemiesCount = (int)numericEnemiesCount.Value;
            summaryRichTextBox1.Settings = settings;
        }

        /// <summary>
        /// Event handler události změněného autora.
        /// </summary>
        private void txbAuthor_TextChanged(object sender, EventArgs e) {
            settings.Author = txbAuthor.Text;
            summaryRichTextBox1.Settings = settings;
        }

        /// <summary>
        /// Event handler po validaci textu.
        /// </summary>
        private void txbIntroText_Validated(object sender, EventArgs e) {
            txbIntroText.Text = WorldContainerData.NormalizeText(txbIntroText.Text);
        }

        /// <summary>
        /// Event handler po validaci textu.
        /// </summary>
        private void txbOutroText_Validated(object sender, EventArgs e) {
            txbOutroText.Text = WorldContainerData.NormalizeText(txbOutroText.Text);
        }
    }
}
