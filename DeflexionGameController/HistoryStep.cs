using System.Drawing;
using DeflexionV4;

namespace DeflexionGameController
{
    /// <summary>
    /// One step of a piece, as it stood before and after, with the search's score for it and the
    /// piece its shot killed, if any.
    /// </summary>
    public class HistoryStep
    {
        public readonly PieceDefinition Before;
        public readonly PieceDefinition After;
        public int Score;
        public MovablePiece DeadPiece;
        public Point DeadPiecePos;

        public HistoryStep(PieceDefinition before, PieceDefinition after)
        {
            Before = before;
            After = after;
        }
    }
}
