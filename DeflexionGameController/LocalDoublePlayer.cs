/*
 * Defines the player side of a turn: IPlayer is the colour, the move and rotate requests and the
 * StatusChanged event, and LocalDoublePlayer checks each request against the shared Environment
 * board and turn before applying it. Each request reports one success or fail status, which
 * DoublePlayersGC uses to pass the turn or end the game. A refused request never reaches
 * Environment, so the board is left as it was.
 */
using System.Drawing;
using DeflexionV4;

namespace DeflexionGameController
{
    public enum PlayerStatus
    {
        MovePieceSuccess, MovePieceFail, RotatePieceSuccess, RotatePieceFail
    }

    public class PlayerStatusArgs : System.EventArgs
    {
        private PlayerStatus mStatus;

        public PlayerStatusArgs(PlayerStatus status)
        {
            mStatus = status;
        }
        public PlayerStatus Status
        {
            get { return mStatus; }
        }
    }

    public delegate void PlayerStatusChangedHandler(object sender, PlayerStatusArgs e);

    public interface IPlayer
    {
        /// <summary>
        /// Raised once for each MovePiece or RotatePiece call, after any change to the board.
        /// </summary>
        event PlayerStatusChangedHandler StatusChanged;
        PieceColor Color { get; }
        void MovePiece(Point from, Point to);
        void RotatePiece(Point at, int angle);
    }

    /// <summary>
    /// A player at this computer. An action is taken only on a piece of this player's colour in
    /// this colour's turn; StatusChanged reports whether it was taken.
    /// </summary>
    public class LocalDoublePlayer : IPlayer
    {
        protected PieceColor mColor;

        public event PlayerStatusChangedHandler StatusChanged;

        public LocalDoublePlayer(PieceColor color)
        {
            mColor = color;
        }

        public PieceColor Color
        {
            get { return mColor; }
        }

        public void MovePiece(Point from, Point to)
        {
            MovablePiece piece = GetOwnPiece(from);
            // The move is taken only when the target square is one of the squares the piece itself
            // reports as movable.
            if (piece != null && piece.GetMovableSquares().Contains(Environment.CheckBoard[to.X, to.Y]))
            {
                // The board changes before the status goes out, so a listener already sees the new
                // IsGameOver.
                InnerMove(piece, to);
                OnStatusChanged(PlayerStatus.MovePieceSuccess);
            }
            else
            {
                OnStatusChanged(PlayerStatus.MovePieceFail);
            }
        }

        public void RotatePiece(Point at, int angle)
        {
            MovablePiece piece = GetOwnPiece(at);
            // Whether a piece may turn is the piece's own rule, read from CanRotate.
            if (piece != null && piece.CanRotate)
            {
                InnerRotate(piece, angle);
                OnStatusChanged(PlayerStatus.RotatePieceSuccess);
            }
            else
            {
                OnStatusChanged(PlayerStatus.RotatePieceFail);
            }
        }

        private MovablePiece GetOwnPiece(Point at)
        {
            MovablePiece piece = Environment.CheckBoard[at.X, at.Y].Piece as MovablePiece;
            // Null for an empty square, a piece that is not movable, the other colour's piece, or
            // a turn that is not this colour's.
            if (piece != null && piece.Color == mColor && Environment.WhosTurn == mColor)
                return piece;
            else
                return null;
        }

        /// <summary>
        /// Applies the move unchecked; Environment fires the mover's laser and sets IsGameOver.
        /// </summary>
        protected void InnerMove(MovablePiece piece, Point target)
        {
            Environment.MovePiece(piece, target);
        }

        protected void InnerRotate(MovablePiece piece, int angle)
        {
            Environment.RotatePiece(piece, angle);
        }

        /// <summary>
        /// With no subscriber the status is dropped.
        /// </summary>
        private void OnStatusChanged(PlayerStatus status)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, new PlayerStatusArgs(status));
            }
        }
    }
}
