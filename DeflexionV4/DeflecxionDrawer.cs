/*
 * Renders a board game onto bitmaps. The constructor loads a 48-pixel picture for each colour,
 * piece type and angle from the Picture folders under the application base, and each draw call
 * looks a picture up by the piece's Angle text. GetCurrentView and GetMoveView paint the whole
 * board from the shared Environment state: CheckBoard, Firing, Beam, SelectedPiece and
 * TargetSquares. GetBottom and GetTop render the single piece under a pixel point, which they turn
 * into a cell through GetBoardPoint. Each call returns a new Bitmap that the caller owns, and
 * GetCurrentView also plays the beam sound while a shot is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using DeflexionV4.Properties;

namespace DeflexionV4
{
    public class DeflecxionDrawer
    {
        
        
        /// <summary>
        /// Picture table keyed by colour, then piece type. Each ImageList holds that piece's
        /// pictures under angle keys such as "0" or "270", which must match piece.Angle.ToString()
        /// at draw time. Golden and Silver get five types each; Blank gets only Wall.
        /// </summary>
        private Dictionary<PieceColor, Dictionary<PieceType, ImageList>> PiecePictures;
        /// <summary>
        /// Last square found by GetBoardPoint for an in-range pixel. An out-of-range call leaves it
        /// unchanged, and nothing else in this class reads it.
        /// </summary>
        private Square PointedSquare;
        
        /// <summary>
        /// The picture folders are resolved against the application base directory rather than the
        /// working directory, so loading does not depend on where the program was started from.
        /// </summary>
        private string goldenPath = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Picture/Golden");
        private string silverPath = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Picture/Silver");
        private string blankPath = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Picture/Blank");
        /// <summary>
        /// Edge of one board cell in pixels. Every pixel-to-cell and cell-to-pixel conversion here
        /// divides or multiplies by it, and the 48-pixel pictures sit inside it with a one-pixel
        /// margin.
        /// </summary>
        private static readonly int SquareWidth = 50;

        /// <summary>
        /// Beam sound built from sounds\TURN.WAV under the startup folder, with a new SoundOwner
        /// form as its owner. Only GetCurrentView plays it.
        /// </summary>
        Sound _soundBeam = new Sound(new SoundOwner(), Application.StartupPath + "\\sounds\\TURN.WAV");
      
        

        


        

        /// <summary>
        /// Builds the whole picture table up front. Image.FromFile throws when a file is missing,
        /// so construction fails outright instead of leaving gaps. Dictionary.Add throws on a
        /// repeated key, so each colour and each colour/type pair can be added only once.
        /// </summary>
        public DeflecxionDrawer()
        {
            
            PiecePictures = new Dictionary<PieceColor, Dictionary<PieceType, ImageList>>();
            PiecePictures.Add(PieceColor.Golden, new Dictionary<PieceType, ImageList>());
            PiecePictures.Add(PieceColor.Silver, new Dictionary<PieceType, ImageList>());
            PiecePictures.Add(PieceColor.Blank, new Dictionary<PieceType, ImageList>());

            // Only these type lists exist per colour. Drawing a Golden Wall or a Blank Pyramid
            // would therefore throw KeyNotFoundException from the dictionary lookup.
            PiecePictures[PieceColor.Golden].Add(PieceType.Pharaoh, MakeImageList());
            PiecePictures[PieceColor.Golden].Add(PieceType.Obelisk, MakeImageList());
            PiecePictures[PieceColor.Golden].Add(PieceType.Pyramid, MakeImageList());
            PiecePictures[PieceColor.Golden].Add(PieceType.Djed, MakeImageList());
            PiecePictures[PieceColor.Golden].Add(PieceType.LaserGun, MakeImageList());
            PiecePictures[PieceColor.Silver].Add(PieceType.Pharaoh, MakeImageList());
            PiecePictures[PieceColor.Silver].Add(PieceType.Obelisk, MakeImageList());
            PiecePictures[PieceColor.Silver].Add(PieceType.Pyramid, MakeImageList());
            PiecePictures[PieceColor.Silver].Add(PieceType.Djed, MakeImageList());
            PiecePictures[PieceColor.Silver].Add(PieceType.LaserGun, MakeImageList());
            PiecePictures[PieceColor.Blank].Add(PieceType.Wall, MakeImageList());

            // Keys name the angle a picture shows: Pharaoh and Obelisk have only "0", Pyramid has
            // all four quarter turns, Djed has "0" and "90", and LaserGun has "90" and "270". A
            // piece's Angle must produce one of its type's keys when turned into text.
            PiecePictures[PieceColor.Golden][PieceType.Pharaoh].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "Pharaoh0.jpg")));
            PiecePictures[PieceColor.Golden][PieceType.Obelisk].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "Obelisk0.jpg")));
            PiecePictures[PieceColor.Golden][PieceType.Pyramid].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "Pyramid0.jpg")));
            PiecePictures[PieceColor.Golden][PieceType.Pyramid].Images.Add("90", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "Pyramid90.jpg")));
            PiecePictures[PieceColor.Golden][PieceType.Pyramid].Images.Add("180", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "Pyramid180.jpg")));
            PiecePictures[PieceColor.Golden][PieceType.Pyramid].Images.Add("270", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "Pyramid270.jpg")));
            PiecePictures[PieceColor.Golden][PieceType.Djed].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "Djed0.jpg")));
            PiecePictures[PieceColor.Golden][PieceType.Djed].Images.Add("90", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "Djed90.jpg")));
            // Both LaserGun angles reuse one picture, so the laser gun looks the same facing either
            // way.
            PiecePictures[PieceColor.Golden][PieceType.LaserGun].Images.Add("90", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "LaserGun.jpg")));
            PiecePictures[PieceColor.Golden][PieceType.LaserGun].Images.Add("270", System.Drawing.Image.FromFile(System.IO.Path.Combine(goldenPath, "LaserGun.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.Pharaoh].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "Pharaoh0.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.Obelisk].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "Obelisk0.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.Pyramid].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "Pyramid0.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.Pyramid].Images.Add("90", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "Pyramid90.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.Pyramid].Images.Add("180", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "Pyramid180.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.Pyramid].Images.Add("270", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "Pyramid270.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.Djed].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "Djed0.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.Djed].Images.Add("90", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "Djed90.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.LaserGun].Images.Add("90", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "LaserGun.jpg")));
            PiecePictures[PieceColor.Silver][PieceType.LaserGun].Images.Add("270", System.Drawing.Image.FromFile(System.IO.Path.Combine(silverPath, "LaserGun.jpg")));
            PiecePictures[PieceColor.Blank][PieceType.Wall].Images.Add("0", System.Drawing.Image.FromFile(System.IO.Path.Combine(blankPath, "Wall.jpg")));
        }

        /// <summary>
        /// Each list scales the pictures it holds to 48x48 at 32-bit depth, two pixels under
        /// SquareWidth. A picture drawn one pixel into its cell therefore leaves the cell's grid
        /// lines visible.
        /// </summary>
        private ImageList MakeImageList()
        {
            ImageList imgl = new ImageList();
            imgl.ImageSize = new System.Drawing.Size(48, 48);
            imgl.ColorDepth = ColorDepth.Depth32Bit;
            return imgl;
        }

        /// <summary>
        /// Returns a 50x50 image of the piece under a pixel point, outlined in red when it belongs
        /// to the side whose turn it is, or null when that cell is empty. The 8-pixel pen is
        /// centred on the bitmap edge, so only its inner half shows, as a band about 4 pixels wide.
        /// A point past the board maps to cell (0,0) through GetBoardPoint.
        /// </summary>
        public Bitmap GetBottom(Point point)
        {
            Bitmap bottomImg = new Bitmap(SquareWidth, SquareWidth);
            Graphics g = Graphics.FromImage(bottomImg);
            Piece piece = Environment.GetSelectSquare(GetBoardPoint(point.X, point.Y)).Piece;
            if (piece == null)
            {
                // On the empty-cell path both the Graphics and the bitmap are released before null
                // is returned.
                g.Dispose();
                bottomImg.Dispose();
                return null;
            }
            System.Drawing.Image pic = PiecePictures[piece.Color][piece.Type].Images[piece.Angle.ToString()];
            g.DrawImage(pic, 0, 0);
            if (piece.Color == Environment.WhosTurn)
            {
                Pen p = new Pen(Color.Red, 8);
                g.DrawRectangle(p, 0, 0, SquareWidth, SquareWidth);
                p.Dispose();
            }
            g.Dispose();
            return bottomImg;
        }
        /// <summary>
        /// Works like GetBottom, but without the turn outline and on a 44x44 canvas. The 48-pixel
        /// picture is drawn from its top-left corner, so its right and bottom edges are cut off.
        /// </summary>
        public Bitmap GetTop(Point p)
        {
            Bitmap topImg = new Bitmap(SquareWidth - 6, SquareWidth - 6);
            Graphics g = Graphics.FromImage(topImg);

            Piece piece = Environment.GetSelectSquare(GetBoardPoint(p.X, p.Y)).Piece;
            if (piece == null)
            {
                g.Dispose();
                topImg.Dispose();
                return null;
            }
            System.Drawing.Image pic = PiecePictures[piece.Color][piece.Type].Images[piece.Angle.ToString()];
            g.DrawImage(pic, 0, 0);
            g.Dispose();
            return topImg;
        }
        /// <summary>
        /// Same as GetCurrentView but skips the piece at boardPosition (a board cell, not pixels) so
        /// it can be drawn as it is dragged, and never plays the beam sound.
        /// </summary>
        public Bitmap GetMoveView(Point boardPosition)
        {
            // The canvas covers the whole board: BoardWidth by BoardHeight cells of 50 pixels
            // each.
            Bitmap backImage = new Bitmap(Environment.BoardWidth * SquareWidth, Environment.BoardHeight * SquareWidth);
            Graphics gBack = Graphics.FromImage(backImage);

            // The black fill uses a fixed 600x500 area instead of the canvas size. The bitmap
            // clips anything beyond its own bounds.
            gBack.FillRectangle(Brushes.Black, 0, 0, 600, 500);
            Pen gridPen = new Pen(Color.White, 1);
            Pen beamPen = new Pen(Color.Red, 5);
            Pen selectPen = new Pen(Color.Red, 4);
            Pen targetPen = new Pen(Color.Chartreuse, 4);
            Brush goldenBrush = Brushes.Gold;
            Brush silverBrush = Brushes.Silver;
            // Home-area shading. Gold fills column 1 from row 1 down eight rows, plus the single
            // cells (9,1) and (9,8). Silver fills column 10 over rows 1 to 8, plus cells (2,1) and
            // (2,8). The shading is painted before the grid and pieces, so both draw over it.
            gBack.FillRectangle(goldenBrush, SquareWidth, SquareWidth, SquareWidth, 8 * SquareWidth);
            gBack.FillRectangle(goldenBrush, 9 * SquareWidth, 1 * SquareWidth, SquareWidth, SquareWidth);
            gBack.FillRectangle(goldenBrush, 9 * SquareWidth, 8 * SquareWidth, SquareWidth, SquareWidth);
            gBack.FillRectangle(silverBrush, 10 * SquareWidth, 1 * SquareWidth, SquareWidth, 8 * SquareWidth);
            gBack.FillRectangle(silverBrush, 2 * SquareWidth, 1 * SquareWidth, SquareWidth, SquareWidth);
            gBack.FillRectangle(silverBrush, 2 * SquareWidth, 8 * SquareWidth, SquareWidth, SquareWidth);
            // Both loops start at 1, so only interior grid lines are drawn and the board's outer
            // edge gets none.
            for (int i = 1; i < Environment.BoardWidth; i++)
            {
                gBack.DrawLine(gridPen, i * SquareWidth, 0, i * SquareWidth, Environment.BoardHeight * SquareWidth);
            }
            for (int j = 1; j < Environment.BoardHeight; j++)
            {
                gBack.DrawLine(gridPen, 0, j * SquareWidth, Environment.BoardWidth * SquareWidth, j * SquareWidth);
            }

            for (int iw = 0; iw < Environment.BoardWidth; iw++)
            {
                for (int jh = 0; jh < Environment.BoardHeight; jh++)
                {
                    Square s = Environment.CheckBoard[iw, jh];
                    if (s.Piece != null)
                    {
                        // The dragged piece's own cell is left as plain background. boardPosition
                        // is in cells, so a caller holding a pixel point converts it first, for
                        // example through GetBoardPoint.
                        if (boardPosition.X == iw && boardPosition.Y == jh)
                        {
                            continue;
                        }
                        Piece piece = s.Piece;
                        System.Drawing.Image pic = PiecePictures[piece.Color][piece.Type].Images[piece.Angle.ToString()];
                        // Each piece is offset one pixel inside its cell. The piece in cell (2,3)
                        // lands at (101,151), and its 48-pixel picture ends at (148,198), clear of
                        // the grid lines at 100, 150 and 200.
                        gBack.DrawImage(pic, iw * SquareWidth + 1, jh * SquareWidth + 1);
                    }
                }
            }

            // While a shot is shown, the beam takes the place of the selection highlights; the two
            // are never drawn together.
            if (Environment.Firing)
            {
                if (Environment.Beam != null)
                {
                    Point[] points = new Point[Environment.Beam.Path.Count];
                    if (points != null)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            // Each beam cell becomes its centre pixel, so cell (3,4) maps to
                            // (175,225). The polyline thus runs through the middle of every
                            // square, in path order.
                            points[i] = new Point(Environment.Beam.Path[i].X * SquareWidth + SquareWidth / 2, Environment.Beam.Path[i].Y * SquareWidth + SquareWidth / 2);
                        }
                        gBack.DrawLines(beamPen, points);
                    }
                }
            }
            else
            {
                Piece piece = Environment.SelectedPiece;
                if (piece != null)
                {
                    // Rectangles are inset by GetPenHalfWidth so the centred stroke stays inside
                    // the cell. With width 4 the inset is 2.5, so cell (2,3) gets a 45x45
                    // rectangle at (102.5,152.5), whose stroke spans 0.5 to 4.5 pixels in from
                    // each edge.
                    gBack.DrawRectangle(selectPen, piece.Position.X * SquareWidth + GetPenHalfWidth(selectPen), piece.Position.Y * SquareWidth + GetPenHalfWidth(selectPen), SquareWidth - GetPenHalfWidth(selectPen) * 2, SquareWidth - GetPenHalfWidth(selectPen) * 2);
                    // Target squares are outlined only while a piece is selected.
                    foreach (Square s in Environment.TargetSquares)
                    {
                        gBack.DrawRectangle(targetPen, s.Position.X * SquareWidth + GetPenHalfWidth(targetPen), s.Position.Y * SquareWidth + GetPenHalfWidth(targetPen), SquareWidth - GetPenHalfWidth(targetPen) * 2, SquareWidth - GetPenHalfWidth(targetPen) * 2);
                    }
                }
            }

            // The Graphics and pens are disposed here; the stock Gold and Silver brushes are not.
            // The bitmap itself passes to the caller.
            gBack.Dispose();
            gridPen.Dispose();
            beamPen.Dispose();
            selectPen.Dispose();
            targetPen.Dispose();
            return backImage;
        }
        /// <summary>
        /// Paints the full board with no piece skipped. Otherwise it draws the same layers in the
        /// same order as GetMoveView, so a drawing change has to be made in both.
        /// </summary>
        public Bitmap GetCurrentView()
        {
            Bitmap backImage = new Bitmap(Environment.BoardWidth * SquareWidth, Environment.BoardHeight * SquareWidth);
            Graphics gBack = Graphics.FromImage(backImage) ;

            gBack.FillRectangle(Brushes.Black, 0, 0, 600, 500);
            Pen gridPen = new Pen(Color.White, 1);
            Pen beamPen = new Pen(Color.Red, 5);
            Pen selectPen = new Pen(Color.Red, 4);
            Pen targetPen = new Pen(Color.Chartreuse, 4);
            Brush goldenBrush = Brushes.Gold;
            Brush silverBrush = Brushes.Silver;
            gBack.FillRectangle(goldenBrush, SquareWidth, SquareWidth, SquareWidth, 8 * SquareWidth);
            gBack.FillRectangle(goldenBrush, 9 * SquareWidth, 1*SquareWidth, SquareWidth, SquareWidth);
            gBack.FillRectangle(goldenBrush, 9 * SquareWidth, 8 * SquareWidth, SquareWidth, SquareWidth);
            gBack.FillRectangle(silverBrush, 10 * SquareWidth, 1 * SquareWidth, SquareWidth , 8 * SquareWidth);
            gBack.FillRectangle(silverBrush, 2 * SquareWidth, 1 * SquareWidth, SquareWidth , SquareWidth);
            gBack.FillRectangle(silverBrush, 2 * SquareWidth, 8 * SquareWidth, SquareWidth , SquareWidth);
            for (int i = 1; i < Environment.BoardWidth; i++)
            {
                gBack.DrawLine(gridPen, i * SquareWidth, 0, i * SquareWidth, Environment.BoardHeight * SquareWidth);
            }
            for (int j = 1; j < Environment.BoardHeight; j++)
            {
                gBack.DrawLine(gridPen, 0, j * SquareWidth, Environment.BoardWidth * SquareWidth, j * SquareWidth);
            }

            for (int iw = 0; iw < Environment.BoardWidth; iw++)
            {
                for (int jh = 0; jh < Environment.BoardHeight; jh++)
                {
                    Square s = Environment.CheckBoard[iw, jh];
                    if (s.Piece != null)
                    {
                        Piece piece = s.Piece;
                        System.Drawing.Image pic = PiecePictures[piece.Color][piece.Type].Images[piece.Angle.ToString()];
                        gBack.DrawImage(pic, iw * SquareWidth + 1, jh * SquareWidth + 1);
                    }
                }
            }

            if (Environment.Firing)
            {
                if (Environment.Beam != null)
                {
                    Point[] points = new Point[Environment.Beam.Path.Count];
                    if (points != null)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            points[i] = new Point(Environment.Beam.Path[i].X * SquareWidth + SquareWidth/2, Environment.Beam.Path[i].Y * SquareWidth + SquareWidth/2);
                        }
                        gBack.DrawLines(beamPen, points);
                        // Play is called on every GetCurrentView call made while a beam is shown
                        // and the SoundBeam user setting is on, so each repaint during one shot
                        // calls it again.
                        if (_soundBeam != null && Settings.Default.SoundBeam)
                        {
                            _soundBeam.Play();
                        }
                    }
                }
            }
            else
            {
                Piece piece = Environment.SelectedPiece;
                if (piece != null)
                {
                    gBack.DrawRectangle(selectPen, piece.Position.X * SquareWidth + GetPenHalfWidth(selectPen), piece.Position.Y * SquareWidth + GetPenHalfWidth(selectPen), SquareWidth - GetPenHalfWidth(selectPen) * 2, SquareWidth - GetPenHalfWidth(selectPen) * 2);
                    foreach (Square s in Environment.TargetSquares)
                    {
                        gBack.DrawRectangle(targetPen, s.Position.X * SquareWidth + GetPenHalfWidth(targetPen), s.Position.Y * SquareWidth + GetPenHalfWidth(targetPen), SquareWidth - GetPenHalfWidth(targetPen) * 2, SquareWidth - GetPenHalfWidth(targetPen) * 2);
                    }
                }
            }

            gBack.Dispose();
            gridPen.Dispose();
            beamPen.Dispose();
            selectPen.Dispose();
            targetPen.Dispose();
            return backImage;
        }

        /// <summary>
        /// Returns the inset used for highlight rectangles: half the pen width plus half a pixel.
        /// Width 4 gives 2.5 and width 1 gives 1.
        /// </summary>
        private static float GetPenHalfWidth(Pen pen)
        {
            return (pen.Width + 1) / 2;
        }
        /// <summary>
        /// Turns a pixel position into a cell by integer division, so (175,230) becomes cell (3,4).
        /// It returns the Position stored on that square and remembers the square in PointedSquare.
        /// Points to the right of or below the board return (0,0) and leave PointedSquare as it
        /// was.
        /// </summary>
        public Point GetBoardPoint(int x, int y)
        {
            int boardX = x / SquareWidth;
            int boardY = y / SquareWidth;
            if (boardX < Environment.BoardWidth && boardY < Environment.BoardHeight)
            {
                PointedSquare = Environment.CheckBoard[boardX, boardY];
                return PointedSquare.Position;
            }
            else
            {
                return new Point(0, 0);
            }
        }
        /// <summary>
        /// A plain Form subclass with no members of its own. It is created only to be passed to the
        /// Sound constructor as its owner.
        /// </summary>
        private class SoundOwner : Form { public SoundOwner() : base() { } }
    }
}
