using System.Collections.Generic;
using DeflexionV4;

namespace DeflexionGameController
{
    public enum GameStatus
    {
        InitializedGame, CheckGameStatus, AIThinking, AIThinkFinish, AIThinkAct, GameOver
    }

    public class GameStatusArgs : System.EventArgs
    {
        private GameStatus mStatus;

        public GameStatusArgs(GameStatus status)
        {
            mStatus = status;
        }
        public GameStatus Status
        {
            get { return mStatus; }
        }
    }

    public delegate void GameStatusChangedHandler(object sender, GameStatusArgs e);

    /// <summary>
    /// Controls a game between two players on the shared Environment: it passes the turn after
    /// each successful action and reports the game's status.
    /// </summary>
    public class DoublePlayersGC
    {
        public event GameStatusChangedHandler GameStatusChanged;

        protected Dictionary<PieceColor, IPlayer> Players;

        public IPlayer CurrentPlayer
        {
            get { return Players[DeflexionV4.Environment.WhosTurn]; }
        }

        /// <summary>
        /// Loads the layout (see Environment.InitializeGame) and gives Golden the first move; false,
        /// with the old game left as it was, when it does not load.
        /// </summary>
        public bool InitializeGame(int layout)
        {
            if (!DeflexionV4.Environment.InitializeGame(layout))
                return false;
            DeflexionV4.Environment.ResetPlayer();
            return true;
        }

        /// <summary>
        /// Sets up a game between two players at this computer. Returns false when the layout
        /// fails to initialize.
        /// </summary>
        public bool CreateGame(int layout)
        {
            if (InitializeGame(layout))
            {
                Players = new Dictionary<PieceColor, IPlayer>(2);
                Players[PieceColor.Golden] = new LocalDoublePlayer(PieceColor.Golden);
                Players[PieceColor.Golden].StatusChanged += new PlayerStatusChangedHandler(Player_StatusChanged);
                Players[PieceColor.Silver] = new LocalDoublePlayer(PieceColor.Silver);
                Players[PieceColor.Silver].StatusChanged += new PlayerStatusChangedHandler(Player_StatusChanged);
                OnGameStatusChanged(new GameStatusArgs(GameStatus.InitializedGame));
                return true;
            }
            else
            {
                return false;
            }
        }

        protected virtual void OnGameStatusChanged(GameStatusArgs e)
        {
            if (GameStatusChanged != null)
            {
                GameStatusChanged(this, e);
            }
        }

        /// <summary>
        /// A successful action ends the game when its shot hit a Pharaoh, else passes the turn; a
        /// failed one changes nothing.
        /// </summary>
        protected virtual void Player_StatusChanged(object sender, PlayerStatusArgs e)
        {
            if (e.Status == PlayerStatus.MovePieceSuccess || e.Status == PlayerStatus.RotatePieceSuccess)
            {
                if (DeflexionV4.Environment.IsGameOver)
                {
                    OnGameStatusChanged(new GameStatusArgs(GameStatus.GameOver));
                }
                else
                {
                    DeflexionV4.Environment.SwapPlayer();
                    OnGameStatusChanged(new GameStatusArgs(GameStatus.CheckGameStatus));
                }
            }
        }
    }
}
