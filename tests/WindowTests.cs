/*
 * Drives the main window through its menu items and its modal Save and Load dialogs, then checks
 * the board and the status label. A menu click that opens a dialog does not return until that
 * dialog closes. So SaveAs and Load first start a timer with Answer, and only then click the menu
 * item. The timer ticks inside the dialog's message loop, fills in the dialog and presses a
 * button, which closes the dialog and lets the click return.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DeflexionV4.Tests
{
    public class WindowTests
    {
        private static void Click(Form form, string item)
        {
            Find(form.MainMenuStrip.Items, item).PerformClick();
        }

        /// <summary>
        /// Mono's ToolStripItemCollection.Find does not search the sub-menus.
        /// </summary>
        private static ToolStripItem Find(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                // An item matches by its own Name first. Otherwise the search goes down into a
                // menu item's drop-down, and null comes back when nothing matches.
                ToolStripItem found = item.Name == name ? item : (menu == null ? null : Find(menu.DropDownItems, name));
                if (found != null) return found;
            }
            return null;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Child controls are searched at any depth, and a name that is not found throws at the
            // [0] index.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Answers the next dialog of type T once its modal loop runs.
        /// </summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks through the message loop, so it keeps ticking while a
            // modal dialog runs its own loop on this thread.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog != null && dialog.Visible)
                {
                    // The timer stops before answering, so a dialog is answered only once.
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        private static void SaveAs(frmMain window, string name, string button)
        {
            Answer<frmSavedGame>(delegate(frmSavedGame dialog)
            {
                Find<TextBox>(dialog, "txtName").Text = name;
                Find<Button>(dialog, button).PerformClick();
            });
            Click(window, "mnuSaveGame");
        }

        private static void Load(frmMain window, string name, string button)
        {
            Answer<frmLoadGame>(delegate(frmLoadGame dialog)
            {
                Find<ListBox>(dialog, "lstGames").SelectedItem = name;
                Find<Button>(dialog, button).PerformClick();
            });
            Click(window, "mnuLoadGame");
        }

        [Fact]
        public void NewGameItemStartsAGame_StopGameEndsIt()
        {
            using (frmMain window = new frmMain())
            {
                window.Show();
                Click(window, "mnuDefault");
                // Snapshot writes position, colour, type and angle for each piece, so the text
                // "Golden Pharaoh" shows that side's Pharaoh is on the board.
                Assert.Contains("Golden Pharaoh", Board.Snapshot(PieceColor.Golden));
                Assert.Contains("Silver Pharaoh", Board.Snapshot(PieceColor.Silver));
                Assert.Equal("Golden to move.", Find<Label>(window, "lblStatus").Text);

                Click(window, "mnuStopGame");
                // Once the game is stopped, no movable piece is left on the board.
                Assert.Equal("", Board.Snapshot());
            }
        }

        [Fact]
        public void SaveGameWritesTheNamedFile_LoadGameBringsItBack_EmptyNameOrCancelChangeNothing()
        {
            // Leftover files are removed first, so the checks below reflect only this run.
            File.Delete("SavedGames/window test.xml");
            File.Delete("SavedGames/cancelled.xml");
            using (frmMain window = new frmMain())
            {
                window.Show();
                Click(window, "mnuDynasty");
                MovablePiece pharaoh = (MovablePiece)Environment.CheckBoard[5, 1].Piece;
                // The Pharaoh is moved directly through Environment, so the saved board differs
                // from a freshly loaded layout.
                Environment.MovePiece(pharaoh, new System.Drawing.Point(5, 2));
                Environment.StopFire();
                string saved = Board.Snapshot();

                SaveAs(window, "window test", "btnOK");
                Assert.True(File.Exists("SavedGames/window test.xml"));
                int files = Directory.GetFiles("SavedGames").Length;
                SaveAs(window, "", "btnOK");
                SaveAs(window, "cancelled", "btnCancel");
                // An empty name and a cancelled save must write no file, which is why the file
                // count stays the same.
                Assert.Equal(files, Directory.GetFiles("SavedGames").Length);

                Click(window, "mnuStopGame");
                Load(window, "window test", "btnCancel");
                Assert.Equal("", Board.Snapshot());
                // Cancelling the load with no game running leaves the board empty and the status
                // showing no game.
                Assert.StartsWith("No game", Find<Label>(window, "lblStatus").Text);

                Load(window, "window test", "btnLoad");
                Assert.Equal(saved, Board.Snapshot());
                Assert.Equal("Golden to move.", Find<Label>(window, "lblStatus").Text);

                // The turn is passed to Silver, so a later label of "Silver to move." proves that
                // the running game was not reloaded.
                Environment.SwapPlayer();
                Load(window, "window test", "btnCancel");   // the running game goes on
                Assert.Equal(saved, Board.Snapshot());
                Assert.Equal("Silver to move.", Find<Label>(window, "lblStatus").Text);
            }
        }
    }
}
