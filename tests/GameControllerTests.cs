/*
 * Tests for the two-player and computer game controllers, driven through their players and
 * observed through the GameStatusChanged and StatusChanged events. The tests also check the board
 * strings from Board.Snapshot and the turn and firing flags on Environment. After any move that
 * fires the beam, a test calls Environment.StopFire to end the shot and settle the board before
 * the next step or test. Record must be attached before CreateGame so that the InitializedGame
 * status is caught.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using DeflexionAI;
using DeflexionGameController;
using Xunit;

namespace DeflexionV4.Tests
{
    public class GameControllerTests
    {
        private static List<GameStatus> Record(DoublePlayersGC game)
        {
            List<GameStatus> statuses = new List<GameStatus>();
            // Statuses are added in the order the controller raises them, so the last entry is the
            // latest status.
            game.GameStatusChanged += delegate(object sender, GameStatusArgs e) { statuses.Add(e.Status); };
            return statuses;
        }

        [Fact]
        public void TwoPlayerGame_LegalMoveAndRotationPassTheTurn_IllegalOnesChangeNothing()
        {
            DoublePlayersGC game = new DoublePlayersGC();
            List<GameStatus> statuses = Record(game);
            Assert.True(game.CreateGame(0));
            Assert.Equal(GameStatus.InitializedGame, statuses[0]);
            IPlayer golden = game.CurrentPlayer;
            List<PlayerStatus> reports = new List<PlayerStatus>();
            golden.StatusChanged += delegate(object sender, PlayerStatusArgs e) { reports.Add(e.Status); };
            string layout = Board.Snapshot();

            golden.MovePiece(new Point(3, 2), new Point(5, 2));   // two squares away
            golden.MovePiece(new Point(3, 5), new Point(3, 6));   // Silver's Pyramid
            golden.RotatePiece(new Point(5, 1), 90);              // an Obelisk does not turn
            // Each failed attempt raises its own report, in call order, and none of them moves a
            // piece, passes the turn or fires.
            Assert.Equal(new List<PlayerStatus> { PlayerStatus.MovePieceFail, PlayerStatus.MovePieceFail, PlayerStatus.RotatePieceFail }, reports);
            Assert.Equal(layout, Board.Snapshot());
            Assert.Equal(PieceColor.Golden, Environment.WhosTurn);
            Assert.False(Environment.Firing);

            // This time the piece moves one square into an empty square, which is a legal move.
            golden.MovePiece(new Point(3, 2), new Point(4, 2));
            // The three failures are reports 0 to 2, so this success is report 3.
            Assert.Equal(PlayerStatus.MovePieceSuccess, reports[3]);
            Assert.Equal(GameStatus.CheckGameStatus, statuses[statuses.Count - 1]);
            Assert.Equal(PieceColor.Silver, Environment.WhosTurn);
            Assert.Equal(PieceType.Pyramid, Environment.CheckBoard[4, 2].Piece.Type);
            // A legal move fires the beam, and Firing stays set until StopFire is called.
            Assert.True(Environment.Firing);
            Environment.StopFire();

            string moved = Board.Snapshot();
            // The player object still belongs to Golden, and Golden is refused because it is now
            // Silver's turn.
            golden.MovePiece(new Point(4, 2), new Point(4, 3));   // not Golden's turn
            Assert.Equal(PlayerStatus.MovePieceFail, reports[4]);
            Assert.Equal(moved, Board.Snapshot());

            Assert.Equal(PieceColor.Silver, game.CurrentPlayer.Color);
            game.CurrentPlayer.RotatePiece(new Point(3, 5), 90);
            // The test expects an angle of 270 after the 90-degree turn, and the turn then passes
            // back to Golden.
            Assert.Equal(270, Environment.CheckBoard[3, 5].Piece.Angle);
            Assert.Equal(PieceColor.Golden, Environment.WhosTurn);
            Environment.StopFire();
        }

        [Fact]
        public void AShotThatHitsAPharaohEndsTheGameAndPassesNoTurn()
        {
            DoublePlayersGC game = new DoublePlayersGC();
            List<GameStatus> statuses = Record(game);
            Assert.True(game.CreateGame(0));
            // The small board replaces layout 0 after the controller has been created, so the
            // controller plays on it.
            Board.LoadPharaohInReach();

            game.CurrentPlayer.MovePiece(new Point(2, 4), new Point(1, 5));   // the Djed swaps

            Assert.Equal(GameStatus.GameOver, statuses[statuses.Count - 1]);
            // With no CheckGameStatus raised, the turn is never passed, and it stays with Golden.
            Assert.DoesNotContain(GameStatus.CheckGameStatus, statuses);
            Assert.True(Environment.IsGameOver);
            Assert.Equal(PieceColor.Golden, Environment.WhosTurn);
            // The swap puts Golden's Obelisk where the Djed stood.
            Assert.Equal(PieceType.Obelisk, Environment.CheckBoard[2, 4].Piece.Type);
            // The beam is drawn down column 1 while it fires.
            Color beam = new DeflecxionDrawer().GetCurrentView().GetPixel(75, 175);
            // Pixel (75, 175) is the centre of square (1, 3), since 75/50 gives column 1 and
            // 175/50 gives row 3.
            Assert.True(beam.R > 200 && beam.G < 60 && beam.B < 60, beam.ToString());
            // The hit Pharaoh stays on the board while the shot is still firing.
            Assert.NotNull(Environment.CheckBoard[6, 5].Piece);

            Environment.StopFire();
            // Only StopFire removes the piece the beam hit.
            Assert.Null(Environment.CheckBoard[6, 5].Piece);
            Assert.False(Environment.Firing);
        }

        [Fact]
        public void ComputerAsGolden_MovesFirstOnTheCallingThread_AndLeavesSilverToMove()
        {
            // Layout 0 is loaded here only to take a snapshot of it, which is later checked to
            // have changed.
            Environment.UnloadGame();
            Environment.InitializeGame(0);
            string layout = Board.Snapshot();
            AIGameController game = new AIGameController();
            List<int> actThreads = new List<int>();
            game.GameStatusChanged += delegate(object sender, GameStatusArgs e)
            {
                if (e.Status == GameStatus.AIThinkAct) actThreads.Add(Thread.CurrentThread.ManagedThreadId);
            };

            // The computer plays Golden, and Golden moves first, so the computer acts inside this
            // call.
            Assert.True(game.CreateGame(PieceColor.Golden, 0, 1));

            // Exactly one AIThinkAct event is raised, and it is on this test's thread, so
            // CreateGame returns only after the computer's move.
            Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, actThreads);
            // Once its move is made, the computer no longer holds the step, and Silver is left to
            // move.
            Assert.False(game.IsAIStep);
            Assert.Equal(PieceColor.Silver, Environment.WhosTurn);
            Assert.NotEqual(layout, Board.Snapshot());
            Environment.StopFire();
        }

        [Fact]
        public void ComputerAsSilver_AnswersAHumanMove()
        {
            AIGameController game = new AIGameController();
            ManualResetEvent acted = new ManualResetEvent(false);
            game.GameStatusChanged += delegate(object sender, GameStatusArgs e)
            {
                if (e.Status == GameStatus.AIThinkAct) acted.Set();
            };
            Assert.True(game.CreateGame(PieceColor.Silver, 0, 1));
            Assert.Equal(PieceColor.Golden, Environment.WhosTurn);
            string silver = Board.Snapshot(PieceColor.Silver);

            game.CurrentPlayer.MovePiece(new Point(3, 2), new Point(4, 2));

            // The computer's answer may come later than the human move, so the test waits on the
            // event for up to 60 seconds.
            Assert.True(acted.WaitOne(60000));
            // After Silver answers, the turn is back with Golden, and Silver's pieces have
            // changed.
            Assert.Equal(PieceColor.Golden, Environment.WhosTurn);
            Assert.NotEqual(silver, Board.Snapshot(PieceColor.Silver));
            Environment.StopFire();
        }

        [Fact]
        public void FindBestStep_LeavesTheBoardAsItWas_TakesAPharaohInReach_AndLooksPastASideWithNoSteps()
        {
            Environment.UnloadGame();
            Board.LoadPharaohInReach();
            string before = Board.Snapshot();

            // The search runs one level deep, from Golden's side, within the widest score bounds
            // AIPlayer defines.
            HistoryStep step = new AIPlayer(PieceColor.Golden, 1).FindBestStep(1, true, AIPlayer.MinScore, AIPlayer.MaxScore);

            // The search tries steps on the real board, so it must undo every trial step and leave
            // both the pieces and the turn as they were.
            Assert.Equal(before, Board.Snapshot());
            Assert.Equal(PieceColor.Golden, Environment.WhosTurn);
            Assert.Equal(new Point(2, 4), new Point(step.Before.X, step.Before.Y));
            Assert.Equal(new Point(1, 5), new Point(step.After.X, step.After.Y));
            // The best step is the Djed swap that lets the beam hit Silver's Pharaoh.
            Assert.Equal(PieceType.Pharaoh, step.DeadPiece.Type);

            // Silver's Pharaoh is shut in at (2,8): after most Golden steps Silver has none.
            PieceDefinitions pieces = new PieceDefinitions();
            pieces.Add(5, 1, PieceType.Pharaoh, PieceColor.Golden, 0);
            pieces.Add(2, 7, PieceType.Obelisk, PieceColor.Golden, 0);
            pieces.Add(3, 7, PieceType.Obelisk, PieceColor.Golden, 0);
            pieces.Add(3, 8, PieceType.Obelisk, PieceColor.Golden, 0);
            pieces.Add(2, 8, PieceType.Pharaoh, PieceColor.Silver, 0);
            Environment.LoadPiece(pieces);
            before = Board.Snapshot();

            // At two levels the search must still return a step, even where Silver has no step to
            // answer with. It must also leave the board restored afterwards.
            Assert.NotNull(new AIPlayer(PieceColor.Golden, 2).FindBestStep(2, true, AIPlayer.MinScore, AIPlayer.MaxScore));
            Assert.Equal(before, Board.Snapshot());
            Assert.Equal(PieceColor.Golden, Environment.WhosTurn);
        }
    }
}
