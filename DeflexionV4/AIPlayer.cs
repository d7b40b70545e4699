/*
 * Chooses the computer's step by searching the shared CheckBoard. GetAllPossibleSteps lists every
 * move and quarter-turn rotation for one color. FindBestStep applies each step with TryMove,
 * scores it with CalculateScore or a deeper recursive search, and undoes it with RollbackMove.
 * TryMove and RollbackMove must be called in pairs: between them they swap the current player,
 * record any piece the step removes, and grow and shrink the tab indent used in the think log.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using DeflexionGameController;

namespace DeflexionV4
{
    public class AIPlayer : LocalDoublePlayer
    {
        /// <summary>
        /// The controller passes these as the initial alpha and beta of the root search window.
        /// </summary>
        public static readonly int MaxScore = 9000000;
        public static readonly int MinScore = -9000000;

        private PieceColor oppColor;
        private int level;

        private int test;
        /// <summary>
        /// The controller uses this as the search depth in plies.
        /// </summary>
        public int AILevel { get { return level; } }
        public StringBuilder stepScore;

        /// <summary>
        /// Weights indexed by PieceType. Types whose value is 4 or more fall outside the array and
        /// are not scored.
        /// </summary>
        int[] pieceValue = new int[4];
        /// <summary>
        /// Search log with one line per tried step, indented by search depth, followed by that
        /// step's score.
        /// </summary>
        public StringBuilder think = new StringBuilder();
        /// <summary>
        /// Grows by one tab in TryMove and shrinks by one in RollbackMove, so its length equals the
        /// number of steps currently applied.
        /// </summary>
        private string tab = "";

        public AIPlayer(PieceColor color, int level)
            : base(color)
        {
            // A Pharaoh is weighted far above all other pieces combined, so losing or taking one
            // outweighs any material count.
            pieceValue[(int)PieceType.Pharaoh] = 100000;
            pieceValue[(int)PieceType.Obelisk] = 10;
            pieceValue[(int)PieceType.Pyramid] = 5;
            pieceValue[(int)PieceType.Djed] = 2;
            this.level = level;
            if (color == PieceColor.Golden)
                oppColor = PieceColor.Silver;
            else
                oppColor = PieceColor.Golden;
        }

        /// <summary>
        /// Lists steps for the AI's color when isMyTurn is true, and for the opponent otherwise. A
        /// move keeps the angle and changes the square; a rotation keeps the square and changes the
        /// angle, which is how TryMove and RollbackMove tell them apart.
        /// </summary>
        protected List<HistoryStep> GetAllPossibleSteps(bool isMyTurn)
        {
            PieceColor color = isMyTurn ? mColor : oppColor;
            List<HistoryStep> steps = new List<HistoryStep>();
            Square square;
            MovablePiece piece;

            Square[,] board = Environment.CheckBoard;
            int maxX = board.GetUpperBound(0);
            int maxY = board.GetUpperBound(1);
            for (int i = board.GetLowerBound(0); i <= maxX; i++)
            {
                for (int j = board.GetLowerBound(1); j <= maxY; j++)
                {
                    square = board[i, j];
                    piece = square.Piece as MovablePiece;

                    // Squares without a MovablePiece are skipped.
                    if (piece == null)
                        continue;

                    if (piece.Color == color)
                    {
                        foreach (Square toPos in piece.GetMovableSquares())
                        {
                            PieceDefinition before = new PieceDefinition();
                            before.SetValue(
                                piece.Position.X, piece.Position.Y,
                                piece.Type, piece.Color, piece.Angle);

                            PieceDefinition after = new PieceDefinition();
                            after.SetValue(
                                toPos.Position.X, toPos.Position.Y,
                                piece.Type, piece.Color, piece.Angle);

                            steps.Add(new HistoryStep(before, after));
                        }
                        if (piece.CanRotate)
                        {
                            PieceDefinition before = new PieceDefinition();
                            before.SetValue(piece.Position.X, piece.Position.Y, piece.Type, piece.Color, piece.Angle);
                            PieceDefinition after = new PieceDefinition();
                            // Rotations are offered both ways by 90 degrees, so from angle 0 the
                            // two steps end at 90 and -90.
                            after.SetValue(piece.Position.X, piece.Position.Y, piece.Type, piece.Color, piece.Angle + 90);
                            PieceDefinition after2 = new PieceDefinition();
                            after2.SetValue(piece.Position.X, piece.Position.Y, piece.Type, piece.Color, piece.Angle - 90);
                            steps.Add(new HistoryStep(before, after));
                            steps.Add(new HistoryStep(before, after2));
                        }
                    }
                }
            }

            return steps;
        }

        /// <summary>
        /// Negamax with alpha-beta pruning. Each step is applied, scored and rolled back, so the
        /// board is unchanged on return, also when an exception is thrown. Returns null when the side
        /// has no steps or an exception is thrown.
        /// </summary>
        public HistoryStep FindBestStep(int depth, bool isMyMove, int alpha, int beta)
        {
            HistoryStep applied = null;
            try
            {
                List<HistoryStep> steps = GetAllPossibleSteps(isMyMove);
                // Stays 0 if no step raises alpha, in which case the first step is returned.
                int bestPos = 0;
                for (int i = 0; i < steps.Count; i++)
                {
                    HistoryStep currentStep = steps[i];
                    TryMove(currentStep, i);
                    // Kept until rollback so the catch block can undo a step that is still on the
                    // board.
                    applied = currentStep;
                    if (Environment.IsGameOver)
                    {
                        // CalculateScore counts from the AI's side. Negating it on the opponent's
                        // ply makes every score relative to the side moving at that ply, as
                        // negamax requires.
                        currentStep.Score = CalculateScore() * (isMyMove ? 1 : -1);
                    }
                    else
                    {
                        if (depth == 1)
                        {
                            currentStep.Score = CalculateScore() * (isMyMove ? 1 : -1);
                        }
                        else
                        {
                            // The child window is (-beta, -alpha) and its result is negated. For
                            // example, a root window of (-9000000, 9000000) stays symmetric at
                            // every ply. A reply of null, the other side having no steps, is
                            // scored as the board stands.
                            HistoryStep reply = FindBestStep(depth - 1, !isMyMove, -beta, -alpha);
                            currentStep.Score = reply == null ? CalculateScore() * (isMyMove ? 1 : -1) : -reply.Score;
                        }
                    }
                    think.AppendLine(tab + currentStep.Score.ToString());
                    RollbackMove(currentStep);
                    applied = null;
                    // Fail-hard cutoff: the step is already rolled back, its score is clamped to
                    // beta, and the remaining steps are not tried.
                    if (currentStep.Score >= beta)
                    {
                        currentStep.Score = beta;
                        return currentStep;
                    }
                    // Example: at the root with alpha -9000000, a step scoring 10 raises alpha to
                    // 10, and the next child's window becomes (-9000000, -10).
                    if (currentStep.Score > alpha)
                    {
                        alpha = currentStep.Score;
                        bestPos = i;
                    }
                }
                if (steps.Count > 0)
                    return steps[bestPos];
                else
                    return null;

            }
            catch
            {
                if (applied != null) RollbackMove(applied);
                return null;
            }
        }

        /// <summary>
        /// Material balance: own pieces add their weight and the opponent's subtract it. Own
        /// Pharaoh and two Pyramids against the opponent's Pharaoh and one Obelisk gives 100010 -
        /// 100010 = 0.
        /// </summary>
        private int CalculateScore()
        {
            int score = 0;

            foreach (Square square in Environment.CheckBoard)
            {
                if (square.Piece != null && (int)square.Piece.Type < pieceValue.Length)
                {
                    score += pieceValue[(int)square.Piece.Type] * (square.Piece.Color == mColor ? 1 : -1);
                    test++;
                }
            }
            return score;
        }

        private void RollbackMove(HistoryStep step)
        {
            // The removed piece is restored first, so if the moved piece was itself the one
            // removed, the lookup below finds it again on its After square.
            if (step.DeadPiece != null)
            {
                Point pos = step.DeadPiecePos;
                Environment.CheckBoard[pos.X, pos.Y].Piece = step.DeadPiece;
            }

            MovablePiece piece = Environment.CheckBoard[step.After.X, step.After.Y].Piece as MovablePiece;

            if (piece == null)
                return;

            if (step.After.Angle == step.Before.Angle)
            {
                piece.Move(new Point(step.Before.X, step.Before.Y));
            }
            else
            {
                // Rotating by Before minus After undoes the turn, for example 0 - 90 = -90.
                piece.Rotate(step.Before.Angle - step.After.Angle);
            }


            // Swaps back the player changed in TryMove and removes the indent it added.
            Environment.SwapPlayer();
            tab = tab.Substring(1, tab.Length - 1);
        }

        private void TryMove(HistoryStep step, int j)
        {
            // The piece is looked up at the Before square, so a step must be applied to the board
            // position it was generated from.
            MovablePiece piece = Environment.CheckBoard[step.Before.X, step.Before.Y].Piece as MovablePiece;
            if (piece == null)
                return;
            think.AppendFormat(tab + "{2} - {1}:{0}", step, piece.Type, j);
            if (step.After.Angle == step.Before.Angle)
            {
                InnerMove(piece, new Point(step.After.X, step.After.Y));
            }
            else
            {
                InnerRotate(piece, step.After.Angle - step.Before.Angle);
            }
            // A piece removed by the step is stored on the step so RollbackMove can put it back.
            if (Environment.deadPiece != null)
            {
                step.DeadPiece = Environment.deadPiece;
                step.DeadPiecePos = Environment.deadPiece.Position;
                think.AppendFormat("{0}[{1},{2}] dead.", step.DeadPiece.Type, step.DeadPiecePos.X, step.DeadPiecePos.Y);
            }
            think.AppendLine();
            Environment.StopFire();
            // The player is swapped so the board's turn follows the search ply; RollbackMove swaps
            // it back.
            Environment.SwapPlayer();
            tab += "\t";
        }

    }
}
