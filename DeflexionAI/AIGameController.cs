/*
 * Runs a game between a human and the computer on top of DoublePlayersGC. CreateGame sets up the
 * board, builds one local player and one AIPlayer, and lets the computer move at once when it is
 * Golden. After that, each CheckGameStatus notification that finds the AI as current player starts
 * AIPlayStep on a thread-pool thread. AIPlayStep searches for a step, applies it, and raises
 * AIThinking, AIThinkFinish and AIThinkAct in that order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DeflexionV4;
using DeflexionGameController;

namespace DeflexionAI
{
    public class AIGameController : DoublePlayersGC
    {
        PieceColor AIColor;
        PieceColor HumanColor;
        /// <summary>
        /// True from the start of AIPlayStep until the AI step has been applied or has failed.
        /// </summary>
        public bool IsAIStep = false;
        /// <summary>
        /// Bound to AIPlayStep in CreateGame; BeginInvoke runs the AI turn on a thread-pool thread
        /// rather than inside the status notification.
        /// </summary>
        Action aithread;

        protected override void OnGameStatusChanged(GameStatusArgs e)
        {
            base.OnGameStatusChanged(e);
            // The base handler runs first. The AI statuses raised by AIPlayStep never match
            // CheckGameStatus, so they do not start another turn.
            if (e.Status == GameStatus.CheckGameStatus && CurrentPlayer is AIPlayer)
            {
                aithread.BeginInvoke(null, null);
            }
        }

        private void AIPlayStep()
        {
            IsAIStep = true;
            OnGameStatusChanged(new GameStatusArgs(GameStatus.AIThinking));
            try
            {
                DeflexionV4.Environment.StopFire();
                AIPlayer player = CurrentPlayer as AIPlayer;
                if (player == null)
                {
                    IsAIStep = false;
                    return;
                }

                DateTime thinkStart = DateTime.Now;
                // Searches AILevel plies deep with the widest window, and the result is the step
                // the AI plays.
                HistoryStep step = player.FindBestStep(player.AILevel, true, AIPlayer.MinScore, AIPlayer.MaxScore);
                TimeSpan thinkTime = DateTime.Now.Subtract(thinkStart);
                // Thinking is padded to at least one second: a search that takes 0.3 s sleeps a
                // further 0.7 s before AIThinkFinish.
                TimeSpan limit = new TimeSpan(0, 0, 1);
                if (thinkTime < limit)
                {
                    TimeSpan sleepTime = limit.Subtract(thinkTime);
                    System.Threading.Thread.Sleep(sleepTime);
                }
                OnGameStatusChanged(new GameStatusArgs(GameStatus.AIThinkFinish));
                // An unchanged angle marks a move. Otherwise the rotation amount is the angle
                // difference, for example 90 - 0 = 90.
                if (step.After.Angle == step.Before.Angle)
                {
                    player.MovePiece(new System.Drawing.Point(step.Before.X, step.Before.Y), new System.Drawing.Point(step.After.X, step.After.Y));
                }
                else
                {
                    player.RotatePiece(new System.Drawing.Point(step.Before.X, step.Before.Y), step.After.Angle - step.Before.Angle);
                }
                OnGameStatusChanged(new GameStatusArgs(GameStatus.AIThinkAct));
                IsAIStep = false;
            }
            catch
            {
                // Any failure still raises AIThinkAct and clears IsAIStep, so listeners see the
                // turn end.
                OnGameStatusChanged(new GameStatusArgs(GameStatus.AIThinkAct));
                IsAIStep = false;
            }
        }

        protected override void Player_StatusChanged(object sender, PlayerStatusArgs e)
        {
            switch (e.Status)
            {
                case PlayerStatus.MovePieceFail:
                    break;
                case PlayerStatus.RotatePieceFail:
                    break;
                default:
                    break;
            }
            // Every status, including move and rotate failures, reaches the base handler
            // unchanged.
            base.Player_StatusChanged(sender, e);
        }

        public bool CreateGame(PieceColor AIColor, int layout, int level)
        {
            if (InitializeGame(layout))
            {
                aithread = new Action(AIPlayStep);
                this.AIColor = AIColor;
                // The human always takes the color the AI does not.
                HumanColor = (AIColor == PieceColor.Golden ? PieceColor.Silver : PieceColor.Golden);
                Players = new Dictionary<PieceColor, IPlayer>(2);
                Players[HumanColor] = new LocalDoublePlayer(HumanColor);
                // Both players subscribe to the same handler, so statuses from either reach
                // Player_StatusChanged.
                Players[HumanColor].StatusChanged += new PlayerStatusChangedHandler(Player_StatusChanged);
                Players[AIColor] = new AIPlayer(AIColor, level);
                Players[AIColor].StatusChanged += new PlayerStatusChangedHandler(Player_StatusChanged);
                OnGameStatusChanged(new GameStatusArgs(GameStatus.InitializedGame));
                // When the computer plays Golden, it takes its first turn here, on the calling
                // thread.
                if (AIColor == PieceColor.Golden)
                {
                    AIPlayStep();
                }
                return true;
            }
            else
            {
                // If the layout cannot be initialized, no players are built.
                return false;
            }
        }
    }
}
