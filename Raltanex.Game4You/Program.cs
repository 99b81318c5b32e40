/*
 * Entry point: shows the main menu, optionally given a file path argument, and only when it closes
 * with OK runs the game with the chosen file and settings. The game is disposed afterwards, and
 * any exception it throws is shown in a dialog.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Raltanex.Game4YouGUI;
using Raltanex.WinFormsUtils.Exceptions;

namespace Raltanex.Game4You
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // Unhandled exceptions on the Windows Forms thread also go to the error dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainMenuForm mainMenu;
            if (args.Length > 0)
            {
                // The path is made absolute before the current directory changes to the
                // executable's folder, so a relative argument still resolves against the launch
                // directory.
                args[0] = System.IO.Path.GetFullPath(args[0]);
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                mainMenu = new MainMenuForm(args[0]);
            }
            else
            {
                mainMenu = new MainMenuForm(string.Empty);
            }

            Application.Run(mainMenu);
            // Closing the menu without OK ends the program without starting the game.
            if (mainMenu.DialogResult != DialogResult.OK)
            {
                return;
            }

            try
            {
                using (Game4YouClass game = new Game4YouClass(mainMenu.Game4YouFile, mainMenu.Game4YouSettings))
                {
                    game.Run();
                }
            }
            catch (Exception ex)
            {
                new ShowExceptionDialog().ShowDialog(ex, "Game4You - application error");
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            new ShowExceptionDialog().ShowDialog(e.Exception, "Game4You - application error");
        }
    }
}
