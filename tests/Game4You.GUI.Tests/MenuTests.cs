using System;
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

        private static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        private static void Call(object o, string handler, EventArgs e = null)
        {
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, e ?? EventArgs.Empty });
        }

        /// <summary>Runs action and closes the modal window it opens (no one can click it), returning that window.</summary>
        private static Form CloseModal(Action action)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            Form modal = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                modal = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.Modal && !before.Contains(f));
                if (modal == null)
                    return;
                timer.Stop();
                modal.Close();
            };
            timer.Start();
            action();
            timer.Dispose();
            Assert.NotNull(modal);
            return modal;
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
                Get<NumericUpDown>(menu, "numBuildingsCount").Value = 5;
                Assert.Equal(string.Format(Resources.T004, 50), Get<Button>(menu, "btnAddPictures").Text);
                for (int i = 0; i < 6; i++)
                    Get<AdvancedListBox>(menu, "lbAudioFiles").AddItem("/music/s" + i + ".mp3");
                for (int i = 0; i < 23; i++)
                    Get<AdvancedListBox>(menu, "lbPictures").AddItem("/pictures/p" + i + ".jpg");
                Assert.False(Get<Label>(menu, "labelPicturesInfo").Visible);

                var world = Get<WorldContainerData>(CloseModal(() => Call(menu, "btnCreateGame_Click")), "settings");

                Assert.Equal(3, world.buildingsCount);
                Assert.Equal(2, world.secondaryBuildingsCount);
                Assert.Equal(new[] { true, false, true, false, false }, world.Content.Select(c => c.IsSecondaryBuilding));
                Assert.Equal(Enumerable.Range(0, 5).Select(i => "/music/s" + i + ".mp3"), world.Content.Select(c => c.SongPath));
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

                Assert.Equal(Resources.T011, MessageText(CloseModal(() => Call(menu, "btnCreateGameAdvanced_Click"))));
                Assert.Null(Get<CreateGameDialog>(menu, "createGameDialog"));
                Assert.Equal(Resources.T008, MessageText(CloseModal(() => Call(menu, "toolStripButton1_Click"))));
                Assert.Single(secondary);

                Get<ToolStripButton>(menu, "bindingNavigatorAddNewItem").PerformClick();
                Get<ToolStripButton>(menu, "bindingNavigatorAddNewItem").PerformClick();
                Get<ToolStripButton>(menu, "bindingNavigatorMoveLastItem").PerformClick();
                var editor = Get<BuildingContentGroupUserControl>(menu, "mainBuildingContentGroupUserControl");
                Assert.Equal(string.Format(Resources.T009, 3), editor.Caption);
                Get<TextBox>(editor, "txbBuildingText").Text = "Third house";
                Get<TextBox>(editor, "txbDoorQuestion").Text = "2+2?";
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
                WorldContainerData.ToFile(new WorldContainerData { buildingsCount = 3, Author = "Eva" }, good, null);

                var menu = new MainMenuForm(bad);
                Assert.StartsWith(Resources.T001, MessageText(CloseModal(() => menu.Show())));
                Assert.False(Get<Button>(menu, "btnPlay").Enabled);

                var drop = new DataObject(DataFormats.FileDrop, new[] { good });
                Call(menu, "MainMenuForm_DragDrop", new DragEventArgs(drop, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));

                Assert.True(Get<Button>(menu, "btnPlay").Enabled);
                Assert.Equal(good, menu.Game4YouFile);
                Assert.Equal(good, Get<ToolStripStatusLabel>(menu, "tsLabelInputFile").Text);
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
                Get<CheckBox>(menu, "chbFullScreen").Checked = false;
                Get<TrackBar>(menu, "trackBarVisibility").Value = 7;
                Get<TrackBar>(menu, "trackBarMouseSensitivity").Value = -3;
                menu.Close();

                Settings.Default.Reload();
                menu = new MainMenuForm(string.Empty);
                menu.Show();
                Assert.False(Get<CheckBox>(menu, "chbFullScreen").Checked);
                Assert.Equal(7, Get<TrackBar>(menu, "trackBarVisibility").Value);
                Assert.Equal(-3, Get<TrackBar>(menu, "trackBarMouseSensitivity").Value);
                Assert.Equal("Visible distance [ 7 ]", Get<Label>(menu, "lblVisibleDistance").Text);

                Call(menu, "btnPlay_Click");
                Assert.Equal(700f, menu.Game4YouSettings.VisibleDistance);
                Assert.False(menu.Game4YouSettings.FullScreen);
                Assert.Equal(0.002f / 2.5f, menu.Game4YouSettings.MouseSensitivity, 6);
                Settings.Default.Reset();
            });
        }

        [Fact]
        public void AboutShowsUnregisteredCopyMoreThanOnce()
        {
            OnUiThread(() =>
            {
                var menu = new MainMenuForm(string.Empty);
                menu.Show();
                var about = CloseModal(() => Call(menu, "tsAbout_Click"));
                Assert.Same(about, CloseModal(() => Call(menu, "tsAbout_Click")));
                Assert.Equal("Unregistered version", Get<Label>(about, "lblRegistered").Text);
                Assert.True(Get<ToolStripItem>(menu, "tsDonate").Visible);
                menu.Close();
            });
        }
    }
}
