using System;
using System.Drawing;
using System.Windows.Forms;
using DeflexionAI;
using DeflexionGameController;

namespace DeflexionV4
{
    /// <summary>
    /// The game window: the board drawn by DeflecxionDrawer, the menus that start, save, load and
    /// stop a game, and the mouse and buttons that move and rotate the pieces of the side to move.
    /// </summary>
    public partial class frmMain : Form
    {
        private DeflecxionDrawer drawer;
        private DoublePlayersGC game;
        /// <summary>
        /// True from AIThinking to AIThinkAct: the search moves pieces on the shared board, so the
        /// board is not drawn and takes no input.
        /// </summary>
        private bool thinking;
        private PieceColor fallenColor;
        /// <summary>
        /// The selected piece as it is dragged; null when no drag is under way.
        /// </summary>
        private Bitmap dragImage;

        public frmMain()
        {
            InitializeComponent();
            drawer = new DeflecxionDrawer();
            ShowGame();
        }

        private bool CanPlay
        {
            get
            {
                AIGameController ai = game as AIGameController;
                return game != null && !thinking && !Environment.IsGameOver && !Environment.Firing
                    && !(game.CurrentPlayer is AIPlayer) && !(ai != null && ai.IsAIStep);
            }
        }

        /// <summary>
        /// The layout is the menu item's Tag (see Environment.InitializeGame).
        /// </summary>
        private void mnuLayout_Click(object sender, EventArgs e)
        {
            int layout = int.Parse((string)((ToolStripItem)sender).Tag);
            bool beamShown = tmrFire.Enabled;
            tmrFire.Stop();
            DoublePlayersGC previous = game;
            AIGameController ai = mnuComputerOff.Checked ? null : new AIGameController();
            game = ai ?? new DoublePlayersGC();
            game.GameStatusChanged += new GameStatusChangedHandler(game_GameStatusChanged);
            bool created;
            if (ai == null)
            {
                created = game.CreateGame(layout);
            }
            else
            {
                int level = mnuLevel3.Checked ? 3 : (mnuLevel2.Checked ? 2 : 1);
                created = ai.CreateGame(mnuComputerGolden.Checked ? PieceColor.Golden : PieceColor.Silver, layout, level);
            }
            if (!created)
            {
                // Nothing was loaded: the running game, and its beam, go on.
                game = previous;
                tmrFire.Enabled = beamShown;
            }
            ShowGame();
        }

        private void mnuSaveGame_Click(object sender, EventArgs e)
        {
            Environment.SaveGame();
        }

        private void mnuStopGame_Click(object sender, EventArgs e)
        {
            tmrFire.Stop();
            Environment.StopGame();
            game = null;
            ShowGame();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mnuComputerPlayer_Click(object sender, EventArgs e)
        {
            mnuComputerOff.Checked = sender == mnuComputerOff;
            mnuComputerGolden.Checked = sender == mnuComputerGolden;
            mnuComputerSilver.Checked = sender == mnuComputerSilver;
        }

        private void mnuLevel_Click(object sender, EventArgs e)
        {
            mnuLevel1.Checked = sender == mnuLevel1;
            mnuLevel2.Checked = sender == mnuLevel2;
            mnuLevel3.Checked = sender == mnuLevel3;
        }

        /// <summary>
        /// The computer's statuses come from a worker thread; they are handled on the window's own.
        /// </summary>
        private void game_GameStatusChanged(object sender, GameStatusArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new GameStatusChangedHandler(game_GameStatusChanged), sender, e);
                return;
            }
            switch (e.Status)
            {
                case GameStatus.AIThinking:
                    thinking = true;
                    break;
                case GameStatus.AIThinkAct:
                    thinking = false;
                    break;
                case GameStatus.GameOver:
                    fallenColor = Environment.deadPiece.Color;
                    break;
            }
            menuStrip1.Enabled = !thinking;
            ShowGame();
            // The beam shows for a second; the computer stops it itself when its turn starts.
            if (!thinking && Environment.Firing && (Environment.IsGameOver || !(game.CurrentPlayer is AIPlayer)))
            {
                tmrFire.Start();
            }
        }

        /// <summary>
        /// Removes the piece the beam hit.
        /// </summary>
        private void tmrFire_Tick(object sender, EventArgs e)
        {
            tmrFire.Stop();
            Environment.StopFire();
            ShowGame();
        }

        /// <summary>
        /// Draws the board and says whose turn it is; while the computer thinks the picture drawn
        /// before stays.
        /// </summary>
        private void ShowGame()
        {
            if (thinking)
            {
                lblStatus.Text = "The computer is thinking...";
                return;
            }
            picBoard.Image = drawer.GetCurrentView();
            if (game == null)
                lblStatus.Text = "No game: choose Game, New game.";
            else if (Environment.IsGameOver)
                lblStatus.Text = "Game over: the " + fallenColor + " Pharaoh fell.";
            else
                lblStatus.Text = game.CurrentPlayer.Color + " to move.";
        }

        private void picBoard_MouseDown(object sender, MouseEventArgs e)
        {
            if (!CanPlay || e.Button != MouseButtons.Left)
                return;
            Point at = drawer.GetBoardPoint(e.X, e.Y);
            MovablePiece piece = Environment.CheckBoard[at.X, at.Y].Piece as MovablePiece;
            if (piece != null && piece.Color == Environment.WhosTurn)
            {
                Environment.SelectedPiece = piece;
                Environment.TargetSquares = piece.GetMovableSquares();
                dragImage = drawer.GetTop(e.Location);
            }
            else
            {
                Environment.SelectedPiece = null;
                Environment.TargetSquares = null;
            }
            ShowGame();
        }

        private void picBoard_MouseMove(object sender, MouseEventArgs e)
        {
            if (!CanPlay || !picBoard.ClientRectangle.Contains(e.Location))
                return;
            if (dragImage != null)
            {
                Bitmap view = drawer.GetMoveView(Environment.SelectedPiece.Position);
                using (Graphics g = Graphics.FromImage(view))
                {
                    g.DrawImage(dragImage, e.X - dragImage.Width / 2, e.Y - dragImage.Height / 2);
                }
                picBoard.Image = view;
            }
            else
            {
                picPreview.Image = drawer.GetBottom(e.Location);
            }
        }

        /// <summary>
        /// Releasing on another square asks the current player to move there; the player refuses
        /// a square that is not a target.
        /// </summary>
        private void picBoard_MouseUp(object sender, MouseEventArgs e)
        {
            if (dragImage == null)
                return;
            dragImage = null;
            ShowGame();
            Point from = Environment.SelectedPiece.Position;
            if (CanPlay && picBoard.ClientRectangle.Contains(e.Location))
            {
                Point to = drawer.GetBoardPoint(e.X, e.Y);
                if (to != from)
                {
                    game.CurrentPlayer.MovePiece(from, to);
                }
            }
        }

        /// <summary>
        /// The angle is the button's Tag.
        /// </summary>
        private void btnRotate_Click(object sender, EventArgs e)
        {
            if (CanPlay && Environment.SelectedPiece != null)
            {
                game.CurrentPlayer.RotatePiece(Environment.SelectedPiece.Position, int.Parse((string)((Button)sender).Tag));
            }
        }
    }
}
