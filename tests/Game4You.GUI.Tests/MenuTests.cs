/*
 * Drives the main menu and its create-game dialog through their private handlers and fields,
 * reached by reflection, with each test on an STA thread of its own. A modal window blocks the
 * handler that opens it, so AnswerModals polls Application.OpenForms from a WinForms timer, whose
 * ticks still run inside the modal's loop, and answers each new modal in turn. Answers can nest
 * for dialogs that open further dialogs. Mono's WinForms internals are read directly for message
 * box text and file dialog controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4YouGUI;
using Raltanex.Game4YouGUI.Controls;
using Raltanex.Game4YouGUI.Properties;
using Raltanex.WinFormsUtils.Controls;
using Xunit;

namespace Game4You.GUI.Tests
{
    /// <summary>The menu's jobs, driven through the forms' own handlers on a UI thread of their own.</summary>
    public class MenuTests
    {
        /// <summary>
        /// WinForms needs an STA thread for forms, dialogs and drag data. The body's exception is
        /// caught on that thread, carried back after Join and rethrown with its stack trace kept,
        /// after unwrapping the one TargetInvocationException layer that Call adds.
        /// </summary>
        private static void OnUiThread(Action body)
        {
            Exception error = null;
            var thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
        }

        /// <summary>
        /// Reads an instance field, public or not, by name; a wrong name makes GetField return
        /// null, which ends in a NullReferenceException.
        /// </summary>
        private static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Handlers are looked up only among non-public instance methods. The sender is always null
        /// and e defaults to EventArgs.Empty, and whatever the handler throws arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static void Call(object o, string handler, EventArgs e = null)
        {
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, e ?? EventArgs.Empty });
        }

        /// <summary>
        /// Runs action and answers in turn the modal windows it opens (no one can click them), returning those windows.
        /// An answer may open modal windows of its own and answer them with another call.
        /// </summary>
        private static Form[] AnswerModals(Action action, params Action<Form>[] answers)
        {
            // Forms already open, such as the menu itself, are never taken as modals to answer.
            var before = Application.OpenForms.Cast<Form>().ToList();
            var modals = new List<Form>();
            Exception failure = null;
            // A WinForms timer ticks on this thread's message loop, including the nested loop a
            // modal ShowDialog runs, so it fires while action is still blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The newest modal not yet answered is taken; a tick that finds none does nothing.
                var modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !before.Contains(f) && !modals.Contains(f));
                if (modal == null)
                    return;
                modals.Add(modal);
                // The timer stops before the last answer runs, so modals opened by that answer are
                // left to an inner AnswerModals call instead of being taken here.
                if (modals.Count == answers.Length)
                    timer.Stop();
                try
                {
                    answers[modals.Count - 1](modal);
                }
                catch (Exception error)
                {
                    // Thrown out of a tick it would end in an error window no one closes.
                    failure = failure ?? error;
                    // Closing the modal lets the blocked call return, so the error is rethrown
                    // after action instead of the test hanging.
                    modal.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            // Fails when action returned before every answer was used, for example when an
            // expected message box never appeared.
            Assert.Equal(answers.Length, modals.Count);
            return modals.ToArray();
        }

        /// <summary>Runs action and closes the modal window it opens, returning that window.</summary>
        private static Form CloseModal(Action action)
        {
            return AnswerModals(action, modal => modal.Close())[0];
        }

        /// <summary>An answer typing path into Mono's file dialog and pressing its Open or Save button.</summary>
        private static Action<Form> Choose(FileDialog dialog, string path)
        {
            // Reads the private controls of Mono's FileDialog when the answer runs, by which time
            // the shown dialog holds them.
            Func<string, object> part = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            return modal =>
            {
                ((ComboBox)part("fileNameComboBox")).Text = path;
                ((Button)part("openSaveButton")).PerformClick();
            };
        }

        // Mono's MessageBox is a form keeping its text here.
        private static string MessageText(Form messageBox)
        {
            return Get<string>(messageBox, "msgbox_text");
        }

        [Fact]
        public void QuickBuildSplitsBuildingsSongsAndPictures()
        {
            OnUiThread(() =>
            {
                var menu = new MainMenuForm(string.Empty);
                menu.Show();
                // With five buildings, the picture button's caption is expected to be T004 filled
                // with 50.
                Get<NumericUpDown>(menu, "numBuildingsCount").Value = 5;
                Assert.Equal(string.Format(Resources.T004, 50), Get<Button>(menu, "btnAddPictures").Text);
                // Six songs for five buildings leaves one song over, and 23 pictures do not divide
                // evenly by five.
                for (int i = 0; i < 6; i++)
                    Get<AdvancedListBox>(menu, "lbAudioFiles").AddItem("/music/s" + i + ".mp3");
                for (int i = 0; i < 23; i++)
                    Get<AdvancedListBox>(menu, "lbPictures").AddItem("/pictures/p" + i + ".jpg");
                Assert.False(Get<Label>(menu, "labelPicturesInfo").Visible);

                // The create button opens the create-game dialog modally; it is closed without an
                // answer, and the world the menu prepared is read from its private settings field.
                var world = Get<WorldContainerData>(CloseModal(() => Call(menu, "btnCreateGame_Click")), "settings");

                // Of the five buildings, 3 are primary and 2 secondary, with the secondary ones in
                // first and third place.
                Assert.Equal(3, world.buildingsCount);
                Assert.Equal(2, world.secondaryBuildingsCount);
                Assert.Equal(new[] { true, false, true, false, false }, world.Content.Select(c => c.IsSecondaryBuilding));
                // Songs are handed out in list order, so the sixth one is unused.
                Assert.Equal(Enumerable.Range(0, 5).Select(i => "/music/s" + i + ".mp3"), world.Content.Select(c => c.SongPath));
                // 23 pictures over five buildings gives 4 each (23 / 5 rounded down), and the last
                // building takes the rest, 23 − 4 × 4 = 7, ending with p22.
                Assert.Equal(new[] { 4, 4, 4, 4, 7 }, world.Content.Select(c => c.BuildingTexturesFiles.Count));
                Assert.Equal("/pictures/p22.jpg", world.Content[4].BuildingTexturesFiles.Last());
                Assert.False(Get<Button>(menu, "btnPlay").Enabled);
                menu.Close();
            });
        }

        [Fact]
        public void AdvancedBuildRefusesFewPrimaryAndExtraSecondaryBuildings()
        {
            OnUiThread(() =>
            {
                var menu = new MainMenuForm(string.Empty);
                menu.Show();
                var secondary = Get<BindingSource>(menu, "bindingSourceSecondaryBuildings");

                // With no buildings set up, advanced creation is refused with T011 and no dialog
                // object is created.
                Assert.Equal(Resources.T011, MessageText(CloseModal(() => Call(menu, "btnCreateGameAdvanced_Click"))));
                Assert.Null(Get<CreateGameDialog>(menu, "createGameDialog"));
                // toolStripButton1 is refused with T008 as well, and the single secondary entry
                // stays.
                Assert.Equal(Resources.T008, MessageText(CloseModal(() => Call(menu, "toolStripButton1_Click"))));
                Assert.Single(secondary);

                // Two new entries join the one the form starts with; moving to the last shows the
                // third in the editor, whose caption is T009 filled with 3.
                Get<ToolStripButton>(menu, "bindingNavigatorAddNewItem").PerformClick();
                Get<ToolStripButton>(menu, "bindingNavigatorAddNewItem").PerformClick();
                Get<ToolStripButton>(menu, "bindingNavigatorMoveLastItem").PerformClick();
                var editor = Get<BuildingContentGroupUserControl>(menu, "mainBuildingContentGroupUserControl");
                Assert.Equal(string.Format(Resources.T009, 3), editor.Caption);
                // Text typed into the editor's boxes is expected to reach the third group through
                // the binding.
                Get<TextBox>(editor, "txbBuildingText").Text = "Third house";
                Get<TextBox>(editor, "txbDoorQuestion").Text = "2+2?";
                // With three primary buildings the same button now works and a second secondary
                // entry appears.
                Call(menu, "toolStripButton1_Click");
                Assert.Equal(2, secondary.Count);

                var world = Get<WorldContainerData>(CloseModal(() => Call(menu, "btnCreateGameAdvanced_Click")), "settings");

                Assert.Equal(3, world.buildingsCount);
                Assert.Equal(2, world.secondaryBuildingsCount);
                Assert.Equal(new[] { false, false, false, true, true }, world.Content.Select(c => c.IsSecondaryBuilding));
                Assert.Equal("Third house", world.Content[2].BuildingText);
                Assert.Equal("2+2?", world.Content[2].DoorQuestion);
                menu.Close();
            });
        }

        [Fact]
        public void BadPackIsReportedAndDroppedPackOpensForPlay()
        {
            OnUiThread(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "g4u-gui-test");
                Directory.CreateDirectory(folder);
                string bad = Path.Combine(folder, "bad.g4u"), good = Path.Combine(folder, "good.g4u");
                File.WriteAllText(bad, "not a pack");
                // A minimal pack: a default world with only a building count and an author set,
                // written with no progress callback.
                WorldContainerData.ToFile(new WorldContainerData { buildingsCount = 3, Author = "Eva" }, good, null);

                // The bad path is checked while the form is shown, so the error box appears during
                // Show and is closed there; its text must start with T001.
                var menu = new MainMenuForm(bad);
                Assert.StartsWith(Resources.T001, MessageText(CloseModal(() => menu.Show())));
                Assert.False(Get<Button>(menu, "btnPlay").Enabled);

                // A file drop carries an array of paths; the DragEventArgs arguments are the key
                // state, x, y, the allowed effect and the effect.
                var drop = new DataObject(DataFormats.FileDrop, new[] { good });
                Call(menu, "MainMenuForm_DragDrop", new DragEventArgs(drop, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));

                Assert.True(Get<Button>(menu, "btnPlay").Enabled);
                Assert.Equal(good, menu.Game4YouFile);
                Assert.Equal(good, Get<ToolStripStatusLabel>(menu, "tsLabelInputFile").Text);
                // Play is expected to end the menu with DialogResult OK.
                Call(menu, "btnPlay_Click");
                Assert.Equal(DialogResult.OK, menu.DialogResult);
                Directory.Delete(folder, true);
            });
        }

        [Fact]
        public void OptionsAreKeptAcrossCloseAndNewStart()
        {
            OnUiThread(() =>
            {
                var menu = new MainMenuForm(string.Empty);
                menu.Show();
                // Setting the controls fires their change handlers, and closing the form is
                // expected to save the values.
                Get<CheckBox>(menu, "chbFullScreen").Checked = false;
                Get<TrackBar>(menu, "trackBarVisibility").Value = 7;
                Get<TrackBar>(menu, "trackBarMouseSensitivity").Value = -3;
                menu.Close();

                // Reload drops the values held in memory and reads the saved ones, so the new menu
                // sees only what Close actually stored.
                Settings.Default.Reload();
                menu = new MainMenuForm(string.Empty);
                menu.Show();
                Assert.False(Get<CheckBox>(menu, "chbFullScreen").Checked);
                Assert.Equal(7, Get<TrackBar>(menu, "trackBarVisibility").Value);
                Assert.Equal(-3, Get<TrackBar>(menu, "trackBarMouseSensitivity").Value);
                Assert.Equal("Visible distance [ 7 ]", Get<Label>(menu, "lblVisibleDistance").Text);

                Call(menu, "btnPlay_Click");
                // Visibility 7 is expected to become a visible distance of 700.
                Assert.Equal(700f, menu.Game4YouSettings.VisibleDistance);
                Assert.False(menu.Game4YouSettings.FullScreen);
                // Sensitivity −3 is expected to give 0.002 / 2.5 = 0.0008, compared to six decimal
                // places.
                Assert.Equal(0.002f / 2.5f, menu.Game4YouSettings.MouseSensitivity, 6);
                // Resetting to defaults keeps these values out of later tests.
                Settings.Default.Reset();
            });
        }

        [Fact]
        public void CreateGameDialogRefusesHugeRewardAndWritesPackWithSmallPictures()
        {
            OnUiThread(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "g4u-gui-" + Path.GetRandomFileName());
                Directory.CreateDirectory(folder);
                string huge = Path.Combine(folder, "huge.bin"), reward = Path.Combine(folder, "reward.txt"), pack = Path.Combine(folder, "new.g4u");
                // SetLength makes a file of 1 GiB plus one byte without writing its contents.
                using (var stream = File.Create(huge))
                    stream.SetLength((1L << 30) + 1);
                File.WriteAllText(reward, "You won");
                var menu = new MainMenuForm(string.Empty);
                menu.Show();
                foreach (var size in new[] { new Size(1000, 600), new Size(300, 200) })
                {
                    string picture = Path.Combine(folder, size.Width + ".png");
                    using (var bitmap = new Bitmap(size.Width, size.Height))
                        bitmap.Save(picture, ImageFormat.Png);
                    Get<AdvancedListBox>(menu, "lbPictures").AddItem(picture);
                }

                // A single answer fills the whole dialog; every modal it opens is answered by
                // nested calls, which the outer timer no longer sees once it has stopped.
                AnswerModals(() => Call(menu, "btnCreateGame_Click"), dialog =>
                {
                    Get<TextBox>(dialog, "txbAuthor").Text = "Eva";
                    Get<TextBox>(dialog, "txbIntroText").Text = "Welcome";
                    Get<TextBox>(dialog, "txbOutroText").Text = "Well done";
                    Get<NumericUpDown>(dialog, "numericEnemiesCount").Value = 2;
                    var open = Get<OpenFileDialog>(dialog, "openFileDialogAnyFile");
                    var save = Get<SaveFileDialog>(dialog, "saveFileDialog");
                    // Mono's file dialog hangs in a remembered folder that is gone, as this test's folder will be.
                    open.InitialDirectory = save.InitialDirectory = Path.GetTempPath();
                    var finishFile = Get<TextBox>(dialog, "txbFinishFile");
                    string before = finishFile.Text;
                    // Two modals in turn: the open dialog, given the huge file, and then the
                    // refusal message box, which is closed.
                    var refused = AnswerModals(() => Call(dialog, "btnFinishFile_Click"), Choose(open, huge), modal => modal.Close());
                    Assert.Equal(Resources.T006, MessageText(refused[1]));
                    // A refused file leaves the finish-file box as it was.
                    Assert.Equal(before, finishFile.Text);
                    AnswerModals(() => Call(dialog, "btnFinishFile_Click"), Choose(open, reward));
                    Assert.Equal(reward, finishFile.Text);
                    // The save dialog gets the pack path; the create dialog must then close
                    // itself, or the outer call would never return.
                    AnswerModals(() => Call(dialog, "btnCreateGame_Click"), Choose(save, pack));
                });

                Assert.Equal(pack, menu.Game4YouFile);
                Assert.True(Get<Button>(menu, "btnPlay").Enabled);
                menu.Close();
                var read = WorldContainerData.FromFile(new Microsoft.Xna.Framework.Game(), pack, true, null);
                try
                {
                    Assert.Equal(new[] { "Eva", "Welcome", "Well done" }, new[] { read.Author, read.TextIntro, read.TextOutro });
                    Assert.Equal(2, read.enemiesCount);
                    // The reward is stored as its bare name, and GetFinishFile then extracts it to
                    // a full path whose text is checked and deleted.
                    Assert.Equal("reward.txt", read.FinishFilePath);
                    read.GetFinishFile();
                    Assert.Equal("You won", File.ReadAllText(read.FinishFilePath));
                    File.Delete(read.FinishFilePath);
                    // The 1000×600 picture comes back scaled to 512×307 (600 × 512 / 1000 = 307.2,
                    // cut to 307), and the 300×200 one unchanged.
                    Assert.Equal(new[] { 512, 307, 300, 200 }, read.Content.SelectMany(c => c.BuildingTextures).SelectMany(t => new[] { t.Width, t.Height }));
                }
                finally
                {
                    read.Unload();
                    Directory.Delete(folder, true);
                }
            });
        }

        [Fact]
        public void LinksHandHelpMailDonatePageAndPackFolderToTheOpener()
        {
            OnUiThread(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "g4u-gui-" + Path.GetRandomFileName());
                Directory.CreateDirectory(folder);
                string pack = Path.Combine(folder, "links.g4u"), log = Path.Combine(folder, "opened.log"), opener = Path.Combine(folder, "xdg-open");
                WorldContainerData.ToFile(new WorldContainerData { buildingsCount = 3, Author = "Eva" }, pack, null);
                // A shell script named xdg-open that appends each argument it receives as one line
                // of the log.
                File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> \"" + log + "\"\n");
                Process.Start("chmod", "+x \"" + opener + "\"").WaitForExit();
                string path = Environment.GetEnvironmentVariable("PATH");
                // The script's folder goes first on PATH (colon-separated, as on Unix), so it is
                // found before any other opener; finally restores PATH.
                Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
                try
                {
                    var menu = new MainMenuForm(pack);
                    menu.Show();
                    var opened = new string[0];
                    // Help, bug report, donate and the input-file label, in that order.
                    foreach (string link in new[] { "tsShowHelp_Click", "tsReportBug_Click", "tsDonate_Click", "tsLabelInputFile_Click" })
                    {
                        Call(menu, link);
                        // The opener may run after the handler returns, so the log is polled every
                        // 50 ms, for up to 10 s, until it gains one more line; this keeps the
                        // lines in handler order.
                        int wanted = opened.Length + 1;
                        for (var watch = Stopwatch.StartNew(); opened.Length < wanted && watch.ElapsedMilliseconds < 10000; Thread.Sleep(50))
                            opened = File.Exists(log) ? File.ReadAllLines(log) : opened;
                    }
                    menu.Close();

                    // Expected: the local help page, a mailto: link, an address containing Donate,
                    // and the folder that holds the pack.
                    Assert.Equal(4, opened.Length);
                    Assert.EndsWith(Path.Combine("Documentation", "Documentation.html"), opened[0]);
                    Assert.StartsWith("mailto:", opened[1]);
                    Assert.Contains("Donate", opened[2]);
                    Assert.Equal(folder, opened[3]);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                    Directory.Delete(folder, true);
                }
            });
        }

        [Fact]
        public void DonationTicketFailingTheCheckLeavesMenuUnregistered()
        {
            OnUiThread(() =>
            {
                // Built before the ticket exists, so its title serves as the unregistered
                // baseline.
                var plain = new MainMenuForm(string.Empty);
                plain.Show();
                string ticket = Path.Combine(Application.StartupPath, "dticket.xml");
                try
                {
                    // The ticket has a product and a name and nothing more; a menu built while it
                    // exists must keep the baseline title and still show the donate item.
                    File.WriteAllText(ticket, "<Ticket><Product>Game4You</Product><FirstName>Eva</FirstName><LastName>Novak</LastName></Ticket>");
                    var menu = new MainMenuForm(string.Empty);
                    menu.Show();
                    Assert.Equal(plain.Text, menu.Text);
                    Assert.True(Get<ToolStripItem>(menu, "tsDonate").Visible);
                    menu.Close();
                }
                finally
                {
                    // Deleted in finally, since any menu built later would otherwise find this
                    // ticket in the startup folder.
                    File.Delete(ticket);
                }
                plain.Close();
            });
        }
    }
}
