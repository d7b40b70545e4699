/*
 * Holds the whole game state in static members: the 12 by 10 board of squares, the two laser guns,
 * the current beam, the selection, whose turn it is and the piece hit by the last shot. The static
 * constructor builds the angle-to-step table and a bare board with a wall border and both guns.
 * InitializeGame reads a piece layout from XML, and LoadPiece rebuilds that bare board before
 * placing the pieces; SaveGame writes the pieces back out. A move or rotation ends in
 * PlayerActionComplete, which fires the mover's gun and checks for a hit Pharaoh, and StopFire
 * later stops both guns and takes the hit piece off its square.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace DeflexionV4
{
    public class Environment
    {
        /// <summary>
        /// Set once in the static constructor; the board array is sized from these and indexed as
        /// [x, y], so x runs 0..BoardWidth-1 and y runs 0..BoardHeight-1.
        /// </summary>
        public static readonly int BoardHeight;
        public static readonly int BoardWidth;

        private static bool mIsGameOver = false;
        public static bool IsGameOver
        {
            get { return mIsGameOver; }
            set { mIsGameOver = value; }
        }
        /// <summary>
        /// Replaced by a new array on every InitEnvironment, so a reference to the old array held
        /// elsewhere no longer matches the live board.
        /// </summary>
        public static Square[,] CheckBoard;
        public static LaserGun GoldenLaserGun;
        public static LaserGun SilverLaserGun;

        public static Beam Beam;

        public static Square SelectedSquare;
        public static MovablePiece SelectedPiece;

        public static List<Square> TargetSquares;   

        /// <summary>
        /// Maps an angle in degrees to a one-square step; 90 means +y (down the array's second
        /// index), 270 means -y.
        /// </summary>
        private static Dictionary<int, Size> direction;

        private static Sound soundBegin = new Sound(new SoundOwner(), Application.StartupPath + "\\sounds\\NEW.WAV");

        /// <summary>
        /// Starts as Golden and is changed only by SwapPlayer and ResetPlayer; InitEnvironment
        /// leaves it alone.
        /// </summary>
        private static PieceColor mWhosTurn = PieceColor.Golden;

        private static bool mIsActionCompleted = false;

        static Environment()
        {
            BoardHeight = 10;
            BoardWidth = 12;

            direction = new Dictionary<int, Size>(4);    //unit of direction
            direction.Add(0, new Size(1, 0));
            direction.Add(90, new Size(0, 1));
            direction.Add(180, new Size(-1, 0));
            direction.Add(270, new Size(0, -1));

            // Runs after the sizes are set because the new board array is sized from them.
            InitEnvironment();
        }

        /// <summary>
        /// Resets all per-game state except whose turn it is, and rebuilds an empty board with its
        /// border, square colors and two newly created guns.
        /// </summary>
        private static void InitEnvironment()
        {
            IsGameOver = false;

            SelectedSquare = null;
            SelectedPiece = null;

            TargetSquares = null;

            mIsActionCompleted = false;
            
            deadPiece = null;
            CheckBoard = new Square[BoardWidth, BoardHeight];
            
            for (int x = 0; x < BoardWidth; x++)
            {
                for (int y = 0; y < BoardHeight; y++)
                {
                    // Square colors: column 1 is golden and column 10 silver; (2,1) and (2,8) are
                    // silver and (9,1) and (9,8) golden; every other square is blank.
                    if (x == 1)
                    {
                        CheckBoard[x, y] = new Square(PieceColor.Golden, new Point(x, y));
                    }
                    else if ((x == 2 && y == 1) || (x == 2 && y == BoardHeight - 2))
                    {
                        CheckBoard[x, y] = new Square(PieceColor.Silver, new Point(x, y));
                    }
                    else if ((x == 9 && y == 1) || (x == 9 && y == 8))
                    {
                        CheckBoard[x, y] = new Square(PieceColor.Golden, new Point(x, y));
                    }
                    else if (x == 10)
                    {
                        CheckBoard[x, y] = new Square(PieceColor.Silver, new Point(x, y));
                    }
                    else
                    {
                        CheckBoard[x, y] = new Square(PieceColor.Blank, new Point(x, y));
                    }
                    // Outer ring of the board: (1,0) gets the golden gun aimed at 90 (+y, into the
                    // board) and (10,9) the silver gun aimed at 270 (-y); every other border
                    // square gets a wall.
                    if (x == 0 || x == BoardWidth - 1 || y == 0 || y == BoardHeight - 1)
                    {
                        if (x == 1 && y == 0)
                        {
                            // The chained assignment puts the gun on its square and also keeps it
                            // in the static field that Firing, StopFire and PlayerActionComplete
                            // use.
                            CheckBoard[x, y].Piece = GoldenLaserGun = new LaserGun(PieceColor.Golden, 90);
                        }
                        else if (x == 10 && y == 9)
                        {
                            CheckBoard[x, y].Piece = SilverLaserGun = new LaserGun(PieceColor.Silver, 270);
                        }
                        else
                        {
                            CheckBoard[x, y].Piece = new Wall();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Loads a layout and starts the game
        /// </summary>
        /// <param name="layout">
        /// 0 : default layout
        /// 1 : IMHOTEP layout
        /// 2 : DYNASTY layout
        /// 3 : saved game
        /// 4 : current checkboard
        /// </param>

        public static bool InitializeGame(int layout)
        {
            // Stays false unless a layout was actually read; then the board is left as it was and
            // false is returned.
            bool statusCheck = false;
            // Cases 0, 1, 2 and 4 read a fixed file by a path relative to the current directory,
            // and case 3 asks the user for a saved game. Any other layout number leaves
            // statusCheck false, so the method returns false without touching the board.
            PieceDefinitions pieces = new PieceDefinitions();
            XmlSerializer serializer = new XmlSerializer(typeof(PieceDefinitions));

            FileStream fs = null;

            try
            {
                switch (layout)
                {
                    case 0:
                        // A missing or unreadable layout file throws; the catch below returns false.
                        fs = new FileStream(@"Layout\Pieces.xml",
                                                              FileMode.Open);
                        pieces = (PieceDefinitions)serializer.Deserialize(fs);
                        fs.Close();
                        if (soundBegin != null)
                        {
                            soundBegin.Play();
                        }
                        statusCheck = true;
                        break;
                    case 1:
                        fs = new FileStream(@"Layout\IMHOTEP.xml",
                                                              FileMode.Open);
                        pieces = (PieceDefinitions)serializer.Deserialize(fs);
                        fs.Close();
                        if (soundBegin != null)
                        {
                            soundBegin.Play();
                        }
                        statusCheck = true;
                        break;
                    case 2:
                        fs = new FileStream(@"Layout\DYNASTY.xml",
                                                              FileMode.Open);
                        pieces = (PieceDefinitions)serializer.Deserialize(fs);
                        fs.Close();
                        if (soundBegin != null)
                        {
                            soundBegin.Play();
                        }
                        statusCheck = true;
                        break;
                    case 3:
                        frmLoadGame frm = new frmLoadGame();
                        frm.ShowDialog();

                        // Cancelling the dialog or giving an empty name returns false with the
                        // board unchanged.
                        if (frm.DialogResult == DialogResult.Yes)
                        {
                            if (frm.loadName != "")
                            {
                                string des = @"SavedGames\" + frm.loadName + ".xml";
                                // A missing or malformed save file is handled here: the stream is
                                // closed and false is returned before anything is loaded.
                                try
                                {
                                    fs = new FileStream(des, FileMode.Open);
                                    pieces = (PieceDefinitions)serializer.Deserialize(fs);
                                    fs.Close();
                                    if (soundBegin != null)
                                    {
                                        soundBegin.Play();
                                    }
                                    statusCheck = true;
                                }
                                catch
                                {
                                    if (fs != null) fs.Close();
                                    return false;
                                }
                            }
                            else statusCheck = false;
                        }
                        else statusCheck = false;
                        break;
                    case 4:
                        fs = new FileStream(@"Layout\CurrentCheckBoard.xml",
                                                              FileMode.Open);
                        pieces = (PieceDefinitions)serializer.Deserialize(fs);
                        fs.Close();
                        if (soundBegin != null)
                        {
                            soundBegin.Play();
                        }
                        statusCheck = true;
                        break;
                }

                if (!statusCheck)
                    return false;

                // Only reached after a file was read; the begin sound has already been started at
                // this point.
                LoadPiece(pieces);
            }
            catch
            {
                // Also reached when LoadPiece throws, by which time InitEnvironment has already
                // cleared the board.
                if (fs != null) fs.Close();
                return false;
            }
            return statusCheck;
        }

        /// <summary>
        /// Starts from a fresh board, then puts each definition's piece from Piece.Factory on its
        /// square. A later definition for the same X and Y replaces an earlier one, and a
        /// coordinate outside the board throws.
        /// </summary>
        public static void LoadPiece(PieceDefinitions pieces)
        {
            InitEnvironment();

            foreach (PieceDefinition pd in pieces)
            {
                CheckBoard[pd.X, pd.Y].Piece = Piece.Factory(pd.Type, pd.Color, pd.Angle);
            }
        }

        /// <summary>
        /// Collects the pieces on the board, lets the user name the save in a dialog, and writes
        /// the list as XML under SavedGames.
        /// </summary>
        public static void SaveGame()
        {
            PieceDefinitions pieces = new PieceDefinitions();

            for (int x = 0; x < BoardWidth; x++)
            {
                for (int y = 0; y < BoardHeight; y++)
                {
                    // Guns and walls are left out because InitEnvironment recreates them whenever
                    // a layout is loaded.
                    if (CheckBoard[x, y].Piece != null
                        && CheckBoard[x, y].Piece.Type != PieceType.LaserGun
                        && CheckBoard[x, y].Piece.Type != PieceType.Wall)
                    {
                        PieceDefinition pd = new PieceDefinition();

                        pd.X = x;
                        pd.Y = y;
                        pd.Type = CheckBoard[x, y].Piece.Type;
                        pd.Color = CheckBoard[x, y].Piece.Color;
                        pd.Angle = CheckBoard[x, y].Piece.Angle;

                        pieces.Add(pd);
                    }
                }
            }


            XmlSerializer serializer =
                new XmlSerializer(typeof(PieceDefinitions));

            frmSavedGame frm = new frmSavedGame(GetName());
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
            {
                if (frm.SaveName != "")
                {
                    string des = @"SavedGames\" + frm.SaveName + ".xml";
                    try
                    {
                        // FileMode.Create overwrites a save of the same name; any failure, such as
                        // a missing SavedGames folder, is only shown in a message box.
                        FileStream fs = new FileStream(des, FileMode.Create);
                        serializer.Serialize(fs, pieces);
                        fs.Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

            }
        }

        /// <summary>
        /// Default save name from the current time, with parts unpadded and day before month; for
        /// example 2014, 5 March, 09:07:03 gives "201453973".
        /// </summary>
        private static string GetName()
        {
            DateTime date = DateTime.Now;
            return date.Year.ToString() + date.Day.ToString()
                + date.Month.ToString() + date.Hour.ToString()
                + date.Minute.ToString() + date.Second.ToString();
        }


        /// <summary>
        /// Clears the board back to walls and guns and gives the turn to Golden; StopGame does the
        /// same.
        /// </summary>
        public static void UnloadGame()
        {
            InitEnvironment();
            ResetPlayer();

        }
        public static void StopGame()
        {
            InitEnvironment();
            ResetPlayer();
        }

        /// <summary>
        /// A form passed only as the owner argument when the begin sound is created.
        /// </summary>
        private class SoundOwner : Form { }
        /// <summary>
        /// Normalises first, so -90 becomes 270 and gives (0, -1); an angle that is not a multiple
        /// of 90 has no key, and the dictionary indexer throws.
        /// </summary>
        public static Size AngleToDirection(int angle)
        {
            return direction[FormatAngle(angle)];
        }
        /// <summary>
        /// Lifts the angle to at least 360, then takes the remainder, giving 0..359. For example,
        /// -90 becomes 270 and then 630, and 630 % 360 = 270; 450 skips the loop and gives 90.
        /// </summary>
        public static int FormatAngle(int angle)
        {
            while (angle < 360) angle += 360;
            return angle % 360;
        }
        public static bool Firing
        {
            get
            {
                // Both guns are always set, because InitEnvironment creates them on every reset.
                return GoldenLaserGun.Firing || SilverLaserGun.Firing;
            }
        }

        public static PieceColor WhosTurn
        {
            get
            {
                return mWhosTurn;
            }
        }

        public static bool PieceSelected
        {
            get
            {
                return SelectedPiece != null;
            }
        }

        public static bool IsActionCompleted
        {
            get
            {
                return mIsActionCompleted;
            }

            set
            {
                mIsActionCompleted = value;
            }
        }

        public static void SwapPlayer()
        {
            // Maps underlying value 0 to 1 and 1 to 0, so it toggles between the two colors with
            // those values.
            mWhosTurn = (PieceColor)(1 - (int)mWhosTurn);
        }
        public static void ResetPlayer()
        {
            mWhosTurn = PieceColor.Golden;
        }

        /// <summary>
        /// Set by PieceDead while a beam is being fired, checked in PlayerActionComplete, and
        /// removed from the board by StopFire.
        /// </summary>
        public static MovablePiece deadPiece;

        public static void PieceDead(Piece piece)
        {
            // A hit piece that is not a MovablePiece gives null here, so it is neither removed nor
            // counted for game over.
            deadPiece = piece as MovablePiece;
        }

        public static void BeamStop(Piece piece)
        {

        }

        /// <summary>
        /// Ends a shot: stops both guns, drops the beam, and only now takes the hit piece off its
        /// square.
        /// </summary>
        public static void StopFire()
        {
            GoldenLaserGun.Stop();
            SilverLaserGun.Stop();

            Beam = null;

            // Setting the square's Piece to null empties it; the Square setter links back only on
            // non-null values.
            if (deadPiece != null) deadPiece.Square.Piece = null;
            deadPiece = null;
        }

        public static Square GetSelectSquare(Point p)
        {
            // Also records the square as the selection; a point outside the board throws.
            return SelectedSquare = CheckBoard[p.X, p.Y];
        }

        public static void MovePiece(MovablePiece piece, Point target)
        {
            piece.Move(target);

            // The turn is not swapped here; the gun that fires is the one belonging to the player
            // who just moved.
            PlayerActionComplete();
        }

        public static void RotatePiece(MovablePiece piece, int angle)
        {
            piece.Rotate(angle);

            PlayerActionComplete();
        }

        /// <summary>
        /// Clears the selection, marks the action done, fires the current player's gun and stores
        /// its beam, then decides whether the game is over.
        /// </summary>
        private static void PlayerActionComplete()
        {
            SelectedSquare = null;
            SelectedPiece = null;

            TargetSquares = null;

            mIsActionCompleted = true;

            if (WhosTurn == PieceColor.Golden)
            {
                Beam = GoldenLaserGun.Fire();
            }
            else
            {
                Beam = SilverLaserGun.Fire();
            }

            // Read right after Fire, so the game ends only when this shot hit a Pharaoh; otherwise
            // IsGameOver is reset to false.
            if (deadPiece != null && deadPiece.Type == PieceType.Pharaoh)
            {
                IsGameOver = true;
            }
            else
            {
                IsGameOver = false;
            }
        }
    }
}
