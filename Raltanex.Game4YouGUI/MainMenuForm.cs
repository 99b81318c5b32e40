/*
 * Main window that either loads a .g4u game file and launches it, or builds a new one from the
 * user's pictures and audio in quick or advanced mode. The load handler restores saved display
 * settings, seeds the building lists behind the two binding sources, and opens any file passed to
 * the constructor. Both build paths fill a WorldContainerData and pass it to CreateGame, which
 * runs CreateGameDialog and, on success, moves to the play tab showing the produced file.
 * openFileDialog.FileName is the shared "current file" that the play button, the status bar and
 * the Game4YouFile property all read. Clicking Play sets DialogResult.OK, fills Game4YouSettings
 * and closes the form, so the caller reads both after it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using System.Windows.Forms;
using System.Drawing;
using Raltanex.Game4YouGUI.Properties;
using Raltanex.WinFormsUtils;
using Raltanex.WinFormsUtils.Controls;
using System.IO;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Utils.Security;
using System.Xml.Linq;
using Raltanex.Utils;
using System.Diagnostics;

namespace Raltanex.Game4YouGUI
{
    public partial class MainMenuForm : Form
    {
        /// <summary>
        /// Used in two places: the load handler seeds this many primary and secondary buildings,
        /// and the delete handlers refuse to go below this count.
        /// </summary>
        private const int CN_MIN_BUILDINGS_COUNT = 1;
        /// <summary>
        /// Replaced by a new dialog on every CreateGame call; it is kept as a field so its
        /// OutputFileName can be read after ShowDialog returns.
        /// </summary>
        CreateGameDialog createGameDialog;
        AboutF aboutF;

        public MainMenuForm(string initGame4YouFile)
        {
            InitializeComponent();

            // Cancel is the default, so closing the window any way other than Play reports Cancel
            // to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.initGame4YouFile = initGame4YouFile;
        }

        /// <summary>
        /// These lists are the DataSource of the two binding sources. Items added through the
        /// navigators land here, and the advanced build reads them directly.
        /// </summary>
        private List<CustomBuildingContentGroup> mainBuildingsData = new List<CustomBuildingContentGroup>();
        private List<CustomBuildingContentGroup> secondaryBuildingsData = new List<CustomBuildingContentGroup>();

        private string initGame4YouFile;

        /// <summary>
        /// Stored in the open dialog itself, so the dialog reopens on the same file and
        /// OpenGame4YouFile can show this name in the status bar.
        /// </summary>
        public string Game4YouFile
        {
            get { return openFileDialog.FileName; }
            set { openFileDialog.FileName = value; }
        }

        /// <summary>
        /// Game4YouSettings returned if MainMenuForm is closed with DialogResult.OK
        /// </summary>
        public GameSettings Game4YouSettings { get; set; }

        /// <summary>
        /// Each stored value must lie within its trackbar's range: 2..10 for visibility and -5..5
        /// for sensitivity.
        /// </summary>
        private void LoadSettings()
        {
            this.chbFullScreen.Checked = Properties.Settings.Default.FullScreen;
            this.trackBarVisibility.Value = Properties.Settings.Default.VisibleDistance;
            this.trackBarMouseSensitivity.Value = Properties.Settings.Default.MouseSensitivity;

            // The label handlers are called directly because ValueChanged does not fire when the
            // stored value equals the designer default.
            trackBarMouseSensitivity_ValueChanged(null, null);
            trackBarVisibility_ValueChanged(null, null);
        }

        private void SaveSettings()
        {
            Properties.Settings.Default.FullScreen = this.chbFullScreen.Checked;
            Properties.Settings.Default.VisibleDistance = this.trackBarVisibility.Value;
            Properties.Settings.Default.MouseSensitivity = this.trackBarMouseSensitivity.Value;
            Properties.Settings.Default.Save();
        }

        private void MainMenuForm_Load(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            LoadSettings();

            // With CN_MIN_BUILDINGS_COUNT at 1, the advanced tab starts with one primary and one
            // secondary building.
            for (int i = 0; i < CN_MIN_BUILDINGS_COUNT; i++)
            {
                mainBuildingsData.Add(new CustomBuildingContentGroup());
                secondaryBuildingsData.Add(new CustomBuildingContentGroup());
            }

            bindingSourceMainBuildings.DataSource = mainBuildingsData;
            bindingSourceSecondaryBuildings.DataSource = secondaryBuildingsData;

            // Called by hand to set the empty-list hints and the button captions before the user
            // changes anything.
            lbAudioFiles_ItemsChanged(null, null);
            lbPictures_ItemsChanged(null, null);
            numBuildingsCount_ValueChanged(null, null);

            // Game4YouFile is set before the open call because OpenGame4YouFile labels the status
            // bar from the dialog's FileName.
            if (!string.IsNullOrEmpty(initGame4YouFile))
            {
                Game4YouFile = initGame4YouFile;
                OpenGame4YouFile(initGame4YouFile);
            }

            tsDonate.Visible = true;
            string name = null;
            try
            {
                // The donate button stays visible unless dticket.xml exists, passes VerifyTicket
                // and names the Game4You product, compared case-insensitively. Any exception in
                // this block is swallowed, and the form keeps its default title.
                string fileName = Path.Combine(Application.StartupPath, "dticket.xml");
                if (File.Exists(fileName))
                {
                    ReliableTicket rt = new ReliableTicket();
                    var l = XDocument.Load(fileName, LoadOptions.None);
                    var dticket = rt.VerifyTicket(l, Resources.RaltanexTicket);
                    if (dticket != null)
                    {
                        var product = dticket.Descendants("Product").First().Value;
                        name = dticket.Descendants("FirstName").First().Value;
                        string lastName = dticket.Descendants("LastName").First().Value;

                        // A ticket for another product returns from the whole load handler at this
                        // point.
                        if (product.ToLower() != "Game4You".ToLower())
                            return;

                        this.Text = string.Format(Resources.T012, this.Text, name + " " + lastName);
                        tsDonate.Visible = false;
                    }
                }
            }
            catch (Exception)
            {
            }

            //Help
            aboutF = new AboutF(name);
        }

        /// <summary>
        /// Each tab switch resets every menu item to regular weight, then bolds the chosen one so
        /// it looks selected.
        /// </summary>
        private void tsPlayGame_Click(object sender, EventArgs e)
        {
            ProcessCheckedMenuStrip();
            this.hideableTabControl1.SelectedTab = tpPlayGame;
            this.tsPlayGame.Font = new Font(this.tsPlayGame.Font, FontStyle.Bold);
        }

        private void tsGenerateGame_Click(object sender, EventArgs e)
        {
            ProcessCheckedMenuStrip();
            this.hideableTabControl1.SelectedTab = tpGenerateGame;
            this.tsGenerateGame.Font = new Font(this.tsGenerateGame.Font, FontStyle.Bold);
        }

        private void tsGenerateGameAdvanced_Click(object sender, EventArgs e)
        {
            ProcessCheckedMenuStrip();
            this.hideableTabControl1.SelectedTab = tpGenerateGameAdvanced;
            this.tsGenerateGameAdvanced.Font = new Font(this.tsGenerateGameAdvanced.Font, FontStyle.Bold);
        }

        private void ProcessCheckedMenuStrip()
        {
            // The cast inside foreach holds only while every item on the menu strip is a
            // ToolStripMenuItem, which the four items added in the designer are.
            foreach (ToolStripMenuItem item in this.menuStrip.Items)
            {
                item.Font = new Font(item.Font, FontStyle.Regular);
            }
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                OpenGame4YouFile(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// If the file fails to parse, an error box is shown and Play keeps its previous enabled
        /// state. Success enables it.
        /// </summary>
        private void OpenGame4YouFile(string game4YouFile)
        {
            try
            {
                WorldContainerData wcd = WorldContainerData.FromFile(null, game4YouFile, false, null);
                summaryRichTextBox1.Settings = wcd;
                // The label shows the dialog's FileName, not the argument, so callers must set
                // Game4YouFile first. The Tag keeps the folder for tsLabelInputFile_Click.
                tsLabelInputFile.Text = openFileDialog.FileName;
                this.tsLabelInputFile.Tag = Path.GetDirectoryName(openFileDialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBoxUtils.ErrorOk(Resources.T001 + ex.Message);
                return;
            }

            this.btnPlay.Enabled = true;
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            // Visible distance is the trackbar step times 100, so the default of 4 gives 400.
            this.Game4YouSettings = new Raltanex.Game4You.Common.Types.GameSettings()
            {
                SoundVolume = 0.8f,
                VisibleDistance = this.trackBarVisibility.Value * 100,
                FullScreen = this.chbFullScreen.Checked,
                MouseSensitivity = 0.002f
            };

            // Sensitivity scales the base 0.002 by (v+2)/2 for positive steps and divides by
            // |v-2|/2 for negative ones. So 3 gives 0.005, -3 gives 0.0008, 0 leaves 0.002, and 5
            // gives 0.007.
            if (this.trackBarMouseSensitivity.Value > 0)
                Game4YouSettings.MouseSensitivity *= ((this.trackBarMouseSensitivity.Value + 2f) / 2);
            if (this.trackBarMouseSensitivity.Value < 0)
                Game4YouSettings.MouseSensitivity /= Math.Abs(((this.trackBarMouseSensitivity.Value - 2f) / 2));

            this.Close();
        }

        /// <summary>
        /// The dialog allows multiple selection. Each picked file goes through AddItem, which can
        /// apply the list box's own extension and count limits.
        /// </summary>
        private void btnAddMusic_Click(object sender, EventArgs e)
        {
            if (openFileDialogAudio.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (var item in openFileDialogAudio.FileNames)
                {
                    lbAudioFiles.AddItem(item);
                }
            }
        }

        private void btnAddPictures_Click(object sender, EventArgs e)
        {
            if (openFileDialogImages.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (var item in openFileDialogImages.FileNames)
                {
                    lbPictures.AddItem(item);
                }
            }
        }

        /// <summary>
        /// Binds the editor control to the selected building and captions it with the building's
        /// 1-based position.
        /// </summary>
        private void bindingSourceMainBuildings_CurrentChanged(object sender, EventArgs e)
        {
            mainBuildingContentGroupUserControl.DataBoundItem = (CustomBuildingContentGroup)bindingSourceMainBuildings.Current;
            mainBuildingContentGroupUserControl.Caption = string.Format(Resources.T009, (bindingSourceMainBuildings.IndexOf(bindingSourceMainBuildings.Current) + 1));
        }

        private void bindingSourceSecondaryBuildings_CurrentChanged(object sender, EventArgs e)
        {
            secBuildingContentGroupUserControl.DataBoundItem = (CustomBuildingContentGroup)bindingSourceSecondaryBuildings.Current;
            secBuildingContentGroupUserControl.Caption = string.Format(Resources.T010, (bindingSourceSecondaryBuildings.IndexOf(bindingSourceSecondaryBuildings.Current) + 1));
        }

        /// <summary>
        /// Secondary buildings are trimmed first so they never outnumber primaries. For example,
        /// deleting from 3 primary and 3 secondary leaves 2 and 2. The delete stops when only
        /// CN_MIN_BUILDINGS_COUNT primaries remain.
        /// </summary>
        private void bindingNavigatorDeleteItem_Click(object sender, EventArgs e)
        {
            if (mainBuildingsData.Count <= CN_MIN_BUILDINGS_COUNT)
                return;

            if (bindingSourceSecondaryBuildings.Count >= this.bindingSourceMainBuildings.Count)
            {
                bindingSourceSecondaryBuildings.RemoveAt(this.bindingSourceSecondaryBuildings.Count - 1);
            }
            this.bindingSourceMainBuildings.RemoveCurrent();
        }

        /// <summary>
        /// Stops at CN_MIN_BUILDINGS_COUNT. Removing a secondary never breaks the rule that
        /// secondaries do not outnumber primaries.
        /// </summary>
        private void secBindingNavigatorDeleteItem_Click(object sender, EventArgs e)
        {
            if (secondaryBuildingsData.Count <= CN_MIN_BUILDINGS_COUNT)
                return;

            this.bindingSourceSecondaryBuildings.RemoveCurrent();
        }

        private void lbPictures_ItemsChanged(object sender, EventArgs e)
        {
            SetInfoText(this.lbPictures, this.labelPicturesInfo, Resources.T002);
        }

        private void lbAudioFiles_ItemsChanged(object sender, EventArgs e)
        {
            SetInfoText(this.lbAudioFiles, this.labelAudioInfo, Resources.T003);
        }

        /// <summary>
        /// Shows the hint text only while the list is empty and hides it as soon as one item is
        /// present.
        /// </summary>
        private void SetInfoText(AdvancedListBox listBox, Label infoLabel, string infoText)
        {
            if (listBox.Items.Count == 0)
            {
                infoLabel.Visible = true;
                infoLabel.Text = infoText;
            }
            else
            {
                infoLabel.Visible = false;
            }
        }

        /// <summary>
        /// The caption suggests ten pictures and one audio file per building. At the default of 10
        /// buildings, that means 100 pictures and 10 audio files.
        /// </summary>
        private void numBuildingsCount_ValueChanged(object sender, EventArgs e)
        {
            btnAddPictures.Text = string.Format(Resources.T004, numBuildingsCount.Value * 10);
            btnAddMusic.Text = string.Format(Resources.T005, numBuildingsCount.Value);
        }

        private void btnCreateGame_Click(object sender, EventArgs e)
        {
            // Primaries get the rounded-up half: 7 buildings split into 4 primary and 3 secondary,
            // and 10 buildings split into 5 and 5.
            int buildingsCount = (int)Math.Ceiling(numBuildingsCount.Value / 2);
            int secBuildingsCount = (int)numBuildingsCount.Value - buildingsCount;
            WorldContainerData settings = new WorldContainerData() { buildingsCount = buildingsCount, secondaryBuildingsCount = secBuildingsCount };

            int count = settings.buildingsCount + settings.secondaryBuildingsCount;
            for (int i = 0; i < count; i++)
            {
                var item = new CustomBuildingContentGroup(settings);
                item.BuildingIndex = i;
                settings.Content.Add(item);
                // Only even indexes are candidates, and marking stops once secBuildingsCount are
                // marked. For 7 buildings the counter marks indexes 0, 2 and 4 as secondary.
                if (i % 2 == 0)
                {
                    if (settings.Content.Where(cg => cg.IsSecondaryBuilding).Count() < settings.secondaryBuildingsCount)
                        item.IsSecondaryBuilding = true;
                }
                // Audio file i goes to building i. Extra audio files are ignored, and buildings
                // past the end of the list get no song.
                if (i < lbAudioFiles.Items.Count)
                {
                    settings.Content[i].SongPath = ((ComboItem)lbAudioFiles.Items[i]).Value.ToString();
                }
            }

            // Pictures are dealt in list order, imagesPerBuilding to each building, with at least
            // one each. With 23 pictures and 10 buildings each gets 2 and the last also takes the
            // 3 left over. With 4 pictures, only the first 4 buildings get one.
            int imagesPerBuilding = (int)Math.Floor(this.lbPictures.Items.Count / (double)count);
            if (imagesPerBuilding == 0)
                imagesPerBuilding = 1;

            List<string> imagesList = new List<string>();
            foreach (ComboItem item in lbPictures.Items)
            {
                imagesList.Add(item.Value.ToString());
            }

            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < imagesPerBuilding; j++)
                {
                    if (imagesList.Count == 0)
                        break;

                    settings.Content[i].BuildingTexturesFiles.Add(imagesList.First());
                    imagesList.RemoveAt(0);
                }
            }
            while (imagesList.Count > 0)
            {
                settings.Content.Last().BuildingTexturesFiles.Add(imagesList.First());
                imagesList.RemoveAt(0);
            }

            CreateGame(settings);
        }

        private void btnCreateGameAdvanced_Click(object sender, EventArgs e)
        {
            // The advanced mode needs at least three primary buildings before anything is built.
            if (this.bindingSourceMainBuildings.Count < 3)
            {
                MessageBoxUtils.InfoOk(Resources.T011);
                return;
            }

            // The counts come from the lists, so each building's index and secondary flag follow
            // which list it sits in, not the order in which it was added.
            WorldContainerData settings = new WorldContainerData() { buildingsCount = mainBuildingsData.Count, secondaryBuildingsCount = secondaryBuildingsData.Count };

            //Loop thought primary buildings
            for (int i = 0; i < mainBuildingsData.Count; i++)
            {
                // The edited objects themselves go into the new settings rather than copies. Each
                // click re-points them to the new ParentSettings. Primary buildings take indexes
                // 0..m-1 and secondary buildings follow at m..m+s-1.
                this.mainBuildingsData[i].BuildingIndex = i;
                this.mainBuildingsData[i].ParentSettings = settings;
                this.mainBuildingsData[i].IsSecondaryBuilding = false;
                settings.Content.Add(this.mainBuildingsData[i]);
            }

            //Loop thought secondary buildings
            for (int i = 0; i < secondaryBuildingsData.Count; i++)
            {
                this.secondaryBuildingsData[i].BuildingIndex = this.mainBuildingsData.Count + i;
                this.secondaryBuildingsData[i].ParentSettings = settings;
                this.secondaryBuildingsData[i].IsSecondaryBuilding = true;
                settings.Content.Add(this.secondaryBuildingsData[i]);
            }

            CreateGame(settings);
        }

        /// <summary>
        /// On OK the produced file becomes the current one. The status bar, openFileDialog and the
        /// play tab are updated as if the user had opened it. A cancelled dialog changes nothing.
        /// </summary>
        private void CreateGame(WorldContainerData settings)
        {
            createGameDialog = new CreateGameDialog(settings);

            if (this.createGameDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                //Goto play tab and load result settings.
                this.hideableTabControl1.SelectedTab = this.tpPlayGame;
                this.summaryRichTextBox1.Settings = settings;
                this.btnPlay.Enabled = true;
                this.openFileDialog.FileName = createGameDialog.OutputFileName;

                //Menu.
                ProcessCheckedMenuStrip();
                this.tsPlayGame.Font = new Font(this.tsPlayGame.Font, FontStyle.Bold);
                this.tsLabelInputFile.Text = openFileDialog.FileName;
                this.tsLabelInputFile.Tag = Path.GetDirectoryName(openFileDialog.FileName);
            }
        }

        private void MainMenuForm_DragEnter(object sender, DragEventArgs e)
        {
            // Only the first dropped file is checked. Anything not ending in .g4u leaves the
            // effect at None, so the drop is refused.
            string[] files = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            if (files != null && files.Length > 0 && Path.GetExtension(files.First()).ToLower() == ".g4u")
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void MainMenuForm_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            // The same check runs again on drop, because DragDrop receives the data independently
            // of DragEnter.
            if (files != null && files.Length > 0 && Path.GetExtension(files.First()).ToLower() == ".g4u")
            {
                //Goto play tab and load result settings.
                this.hideableTabControl1.SelectedTab = this.tpPlayGame;

                ProcessCheckedMenuStrip();
                this.tsPlayGame.Font = new Font(this.tsPlayGame.Font, FontStyle.Bold);

                Game4YouFile = files.First();
                OpenGame4YouFile(files.First());
            }
        }

        /// <summary>
        /// Adds a secondary building unless that would make secondaries equal or outnumber
        /// primaries. Primaries are added by the navigator's built-in AddNewItem button.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (this.bindingSourceSecondaryBuildings.Count >= this.bindingSourceMainBuildings.Count)
            {
                MessageBoxUtils.InfoOk(Resources.T008);
                return;
            }

            this.bindingSourceSecondaryBuildings.AddNew();
        }

        private void tsDonate_Click(object sender, EventArgs e)
        {
            OpenTarget(EnumsConst.URL_DONATE);
        }

        private void tsAbout_Click(object sender, EventArgs e)
        {
            this.aboutF.ShowDialog();
        }

        /// <summary>
        /// The Tag is only set after a file has been opened or created, so before that the click
        /// does nothing.
        /// </summary>
        private void tsLabelInputFile_Click(object sender, EventArgs e)
        {
            if (this.tsLabelInputFile.Tag != null)
                OpenTarget(this.tsLabelInputFile.Tag.ToString());
        }

        private void tsReportBug_Click(object sender, EventArgs e)
        {
            OpenTarget(EnumsConst.URL_SUPPORT_MAIL);
        }

        /// <summary>
        /// Display settings are saved on every close, whether the user pressed Play or cancelled.
        /// </summary>
        private void MainMenuForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.SaveSettings();
        }

        private void trackBarVisibility_ValueChanged(object sender, EventArgs e)
        {
            this.lblVisibleDistance.Text = string.Format("Visible distance [ {0} ]", this.trackBarVisibility.Value);
        }

        private void trackBarMouseSensitivity_ValueChanged(object sender, EventArgs e)
        {
            this.lblMouseSensitivity.Text = string.Format("Mouse sensitivity [ {0} ]", this.trackBarMouseSensitivity.Value);
        }

        /// <summary>
        /// Opens a page, mail link, folder or file: Process.Start on Windows, the desktop's opener
        /// (xdg-open) elsewhere, since Mono's shell-execute throws.
        /// </summary>
        private static void OpenTarget(string target)
        {
            // The non-Windows path wraps the target in double quotes so paths with spaces reach
            // xdg-open as one argument.
            Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT ? new ProcessStartInfo(target) : new ProcessStartInfo("xdg-open", "\"" + target + "\""));
        }

        private void tsShowHelp_Click(object sender, EventArgs e)
        {
            // Opens the bundled HTML help from a Documentation folder next to the executable.
            string filePath = Path.Combine(Application.StartupPath, "Documentation", "Documentation.html");
            OpenTarget(filePath);
        }
    }
}
