using System;
using System.Text;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DeflexionV4.Tests
{
    /// <summary>
    /// Environment is static and shared, so the tests run one at a time and read the board here.
    /// </summary>
    static class Board
    {
        /// <summary>
        /// The movable pieces on the board, of the given colours or of both.
        /// </summary>
        public static string Snapshot(params PieceColor[] colors)
        {
            StringBuilder text = new StringBuilder();
            foreach (Square square in Environment.CheckBoard)
            {
                Piece piece = square.Piece;
                if (piece is MovablePiece && (colors.Length == 0 || Array.IndexOf(colors, piece.Color) >= 0))
                    text.AppendFormat("{0} {1} {2} {3};", square.Position, piece.Color, piece.Type, piece.Angle);
            }
            return text.ToString();
        }

        /// <summary>
        /// Golden's Djed at (2,4) can swap with its Obelisk at (1,5), in Golden's beam, which then
        /// turns along row 5 onto Silver's Pharaoh at (6,5).
        /// </summary>
        public static void LoadPharaohInReach()
        {
            PieceDefinitions pieces = new PieceDefinitions();
            pieces.Add(5, 1, PieceType.Pharaoh, PieceColor.Golden, 0);
            pieces.Add(2, 4, PieceType.Djed, PieceColor.Golden, 0);
            pieces.Add(1, 5, PieceType.Obelisk, PieceColor.Golden, 0);
            pieces.Add(6, 5, PieceType.Pharaoh, PieceColor.Silver, 0);
            Environment.LoadPiece(pieces);
        }
    }
}
