/*
 * Defines the board pieces, their saved placement records and two sound wrappers. Each piece keeps
 * a type, color, owning Square and angle; SetAngle normalises the angle through Environment and
 * turns every attached Mirror by the same amount from its initial angle. A beam entering a piece
 * goes through ShineIn, which asks each mirror in turn for a reflection and, if none answers,
 * reports the piece to Environment.PieceDead. Movable pieces pick legal moves among the in-board
 * neighbours from GetSurroundSquares and move by exchanging square contents. Factory builds a
 * piece from the type, color and angle a PieceDefinition holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Windows.Forms;

namespace DeflexionV4
{
    public enum PieceType
    {
        Pharaoh, Obelisk, Pyramid, Djed, LaserGun, Wall
    }
    /// <summary>
    /// Blank is -1 so the two player colors take 0 and 1; it marks walls and squares that either
    /// player may enter.
    /// </summary>
    public enum PieceColor
    {
        Blank = -1, Golden, Silver
    }
    /// <summary>
    /// Plain record of one piece's placement and orientation, marked serializable so lists of them
    /// can be persisted.
    /// </summary>
    [global::System.Serializable]
    public class PieceDefinition
    {
        public int X;
        public int Y;
        public PieceType Type;
        public PieceColor Color;
        public int Angle;

        public void SetValue(int x, int y, PieceType type, PieceColor color, int angle)
        {
            X = x;
            Y = y;
            Type = type;
            Color = color;
            Angle = angle;
        }
        /// <summary>
        /// Two definitions are equal only when type, color, angle and both coordinates all match; a
        /// null or non-PieceDefinition argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj is PieceDefinition)
            {
                PieceDefinition other = obj as PieceDefinition;
                return other.Type == Type && other.Color == Color
                && other.Angle == Angle && other.X == X && other.Y == Y;
            }
            else
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            // Built from the same fields that Equals compares, so equal definitions hash alike.
            return X ^ (Y << 4) ^ ((int)Type << 8) ^ ((int)Color << 12) ^ (Angle << 16);
        }
    }
    [global::System.Serializable]
    public class PieceDefinitions : List<PieceDefinition>
    {
        /// <summary>
        /// Builds and appends a PieceDefinition in one call; this.Add resolves to the List overload
        /// that takes a PieceDefinition.
        /// </summary>
        public void Add(int x, int y, PieceType type, PieceColor color, int angle)
        {
            PieceDefinition def = new PieceDefinition();
            def.SetValue(x, y, type, color, angle);
            this.Add(def);
        }
    }
    /// <summary>
    /// Base of every board piece. Position is read from the owning Square, so Square must be set
    /// before Position or GetSurroundSquares is used.
    /// </summary>
    public abstract class Piece
    {
        protected PieceType mType;
        protected PieceColor mColor = PieceColor.Blank;

        protected Square mSquare;

        /// <summary>
        /// Private so it changes only through SetAngle, which normalises it and keeps the mirrors
        /// in step.
        /// </summary>
        int mAngle;
        private List<Mirror> mMirrors = new List<Mirror>();

        protected bool mCanRotate;

        public PieceType Type
        {
            get { return mType; }
        }
        public PieceColor Color
        {
            get { return mColor; }
            set { mColor = value; }
        }
        public Point Position
        {
            get { return mSquare.Position; }
        }
        public Square Square
        {
            get { return mSquare; }
            set { mSquare = value; }
        }
        public virtual int Angle
        {
            get { return mAngle; }
        }
        /// <summary>
        /// Mirrors are set from their fixed initAngle plus the new angle, not from their current
        /// angle, so repeated calls do not accumulate: a Pyramid set to 90 gets its mirror at 45 +
        /// 90 = 135 every time.
        /// </summary>
        protected virtual void SetAngle(int angle)
        {
            mAngle = Environment.FormatAngle(angle);
            foreach (Mirror m in Mirrors)
            {
                m.Angle = m.initAngle + angle;
            }
        }
        public List<Mirror> Mirrors
        {
            get { return mMirrors; }
        }
        public bool CanRotate
        {
            get { return mCanRotate; }
        }
        // returns the reflected angle if any mirror reflects, otherwise null
        public virtual int? ShineIn(int angle)
        {
            // A piece without mirrors, such as a Pharaoh or Obelisk, is reported dead by any beam
            // that reaches it.
            if (Mirrors == null || Mirrors.Count == 0)
            {
                Environment.PieceDead(this);
                return null;
            }
            int? reflectedAngle;
            // Mirrors are tried in list order and the first non-null reflection is returned.
            foreach(Mirror m in Mirrors)
            {
                reflectedAngle = m.Reflect(angle);
                if(reflectedAngle != null)
                {
                    return reflectedAngle;
                }
            }
            // No mirror faced the beam, so it struck a non-reflecting side.
            Environment.PieceDead(this);
            return null;
        }
        /// <summary>
        /// Collects up to eight neighbours, skipping the piece's own square and any neighbour whose
        /// x is outside 1..BoardWidth-1 or y outside 1..BoardHeight-1; for a piece at (1,1) the
        /// neighbours in column 0 and row 0 are dropped, leaving three.
        /// </summary>
        protected List<Square> GetSurroundSquares()
        {
            List<Square> squares = new List<Square>(8);
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if (i != 0 || j != 0)
                    {
                        int x, y;
                        x = Position.X + i;
                        y = Position.Y + j;
                        if (x > 0 && x <= Environment.BoardWidth - 1 && y > 0 && y <= Environment.BoardHeight - 1)
                        {
                            squares.Add(Environment.CheckBoard[x, y]);
                        }
                    }
                }
            }
            return squares;

        }
        /// <summary>
        /// Returns null for an unknown type. Obelisk, Pharaoh and Wall ignore the angle and start
        /// at 0; Wall also ignores color and is always Blank.
        /// </summary>
        public static Piece Factory(PieceType type, PieceColor color, int angle)
        {
            switch (type)
            {
                case PieceType.Djed: return new Djed(color, angle);
                case PieceType.LaserGun: return new LaserGun(color, angle);
                case PieceType.Obelisk: return new Obelisk(color);
                case PieceType.Pharaoh: return new Pharaoh(color);
                case PieceType.Pyramid: return new Pyramid(color, angle);
                case PieceType.Wall: return new Wall();
                default: return null;
            }
        }
    }

    public abstract class MovablePiece : Piece
    {
        /// <summary>
        /// Recomputes the full move list on every read.
        /// </summary>
        public bool CanMove
        {
            get
            {
                return GetMovableSquares().Count > 0;
            }
        }
        /// <summary>
        /// A target must be an empty neighbour that is either unowned or of this piece's own color.
        /// </summary>
        public virtual List<Square> GetMovableSquares()
        {
            List<Square> squares = new List<Square>();
            List<Square> surrounds = GetSurroundSquares();
            foreach (Square sq in surrounds)
            {
                if (sq.Piece == null)
                {
                    if (sq.Color == this.Color || sq.Color == PieceColor.Blank)
                    {
                        squares.Add(sq);
                    }
                }
            }
            return squares;
        }
        /// <summary>
        /// Does nothing when dest is not in GetMovableSquares. Whatever stood on dest, null for an
        /// empty square, is put on the original square, which turns a Djed move onto an occupied
        /// square into a swap.
        /// </summary>
        public virtual void Move(Point dest)
        {
            Square destSquare = Environment.CheckBoard[dest.X, dest.Y];
            Square origSquare = this.Square;

            if (GetMovableSquares().Contains(destSquare))
            {
                // move
                Piece comrade = destSquare.Piece;
                destSquare.Piece = this;
                origSquare.Piece = comrade;
            }
        }
        /// <summary>
        /// The default does nothing, so Pharaoh and Obelisk ignore rotation requests; Pyramid and
        /// Djed override it.
        /// </summary>
        public virtual void Rotate(int angle)
        {
            
        }
    }

    public class Pharaoh : MovablePiece
    {
        public Pharaoh(PieceColor color)
        {
            mColor = color;
            mType = PieceType.Pharaoh;
            mCanRotate = false;
            SetAngle(0);
        }
    }
    public class Obelisk : MovablePiece
    {
        public Obelisk(PieceColor color)
        {
            mColor = color;
            mType = PieceType.Obelisk;
            mCanRotate = false;
            SetAngle(0);
        }
    }
    /// <summary>
    /// Its single mirror at 45 degrees relative to the piece means only one side reflects; a beam
    /// meeting the mirror's back kills it.
    /// </summary>
    public class Pyramid : MovablePiece
    {
        public Pyramid(PieceColor color, int angle)
        {
            Mirrors.Add(new Mirror(45));
            mColor = color;
            mType = PieceType.Pyramid;
            mCanRotate = true;

            SetAngle(angle);
        }
        public override void Rotate(int angle)
        {
            SetAngle(Angle + angle);
        }
    }

    public abstract class SwappablePiece : MovablePiece
    {
    }
    /// <summary>
    /// Two mirrors half a turn apart form a double-sided reflector, so its angle only matters
    /// modulo 180.
    /// </summary>
    public class Djed : SwappablePiece
    {
        public Djed(PieceColor color, int angle)
        {
            Mirrors.Add(new Mirror(45));
            Mirrors.Add(new Mirror(225));
            mColor = color;
            mType = PieceType.Djed;
            mCanRotate = true;
            SetAngle(angle);
        }
        /// <summary>
        /// Folds the normalised angle modulo 180 before the base stores it: 270 becomes 90, and the
        /// mirrors end at 45 + 90 = 135 and 225 + 90 = 315.
        /// </summary>
        protected override void SetAngle(int angle)
        {
            int deg = Environment.FormatAngle(angle);
            base.SetAngle(deg % 180);
        }
        public override void Rotate(int angle)
        {
            SetAngle(Angle + angle);
        }
        public override int Angle
        {
            get
            {
                return base.Angle % 180;
            }
        }
        /// <summary>
        /// Same rule as the base, plus any neighbour holding an Obelisk or Pyramid of either color;
        /// Move then swaps the two pieces.
        /// </summary>
        public override List<Square> GetMovableSquares()
        {
            List<Square> squares = new List<Square>();
            List<Square> surrounds = GetSurroundSquares();
            foreach (Square sq in surrounds)
            {
                if (sq.Piece == null)
                {
                    if (sq.Color == this.Color || sq.Color == PieceColor.Blank)
                    {
                        squares.Add(sq);
                    }
                }
                else if (sq.Piece is Obelisk || sq.Piece is Pyramid)
                {
                    squares.Add(sq);
                }
            }
            return squares;
        }
    }

    /// <summary>
    /// initAngle is the mirror's angle relative to its piece and never changes; Angle is the
    /// absolute angle that Piece.SetAngle derives from it.
    /// </summary>
    public class Mirror
    {
        public readonly int initAngle;
        private int mAngle;

        public Mirror(int initAngle)
        {
            this.initAngle = initAngle;
            mAngle = initAngle;
        }
        public int Angle
        {
            get { return mAngle; }
            set { mAngle = Environment.FormatAngle(value); }
        }
        // return null when no reflecting
        public int? Reflect(int incidence)
        {
            // diff is the normalised turn from the incoming direction to the mirror; above 180 the
            // beam meets the mirror's back and is not reflected. Otherwise the beam turns by twice
            // diff: a mirror at 45 hit at incidence 0 gives diff 45 and FormatAngle(90).
            int diff = Environment.FormatAngle(mAngle - incidence);
            if(diff > 180) return null;
            return Environment.FormatAngle(incidence + diff * 2);
        }
    }

    /// <summary>
    /// Wraps an AudioVideoPlayback Audio clip loaded from a file; the playback flag is passed
    /// straight to the Audio constructor.
    /// </summary>
    public class Music : IDisposable
    {
        private Audio m_Audio;
        private bool m_Disposed = false;
        public Music(string fileName, bool playback)
        {
            m_Audio = new Audio(fileName, playback);
        }
        /// <summary>
        /// Stops and releases the clip and sets Disposed; m_Audio is null afterwards, so the other
        /// members must not be called.
        /// </summary>
        public virtual void Dispose()
        {
            m_Audio.Stop();
            m_Audio.Dispose();
            m_Audio = null;
            m_Disposed = true;
        }
        public bool Disposed
        {
            get
            {
                return m_Disposed;
            }
        }
        public void Play()
        {
            m_Audio.Play();
        }
        /// <summary>
        /// Stop followed by Pause leaves the clip halted.
        /// </summary>
        public void Stop()
        {
            m_Audio.Stop();
            m_Audio.Pause();
        }
        /// <summary>
        /// Stops the clip once its position has reached the duration, so a clip that has run to its
        /// end reads as not playing.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                if (m_Audio.CurrentPosition >= m_Audio.Duration) { m_Audio.Stop(); }
                return m_Audio.Playing;
            }
        }
    }

    /// <summary>
    /// Loads a sound file into a static DirectSound secondary buffer on a device of its own.
    /// </summary>
    public class Sound : IDisposable
    {
        private Device dsDevice;
        private Microsoft.DirectX.DirectSound.BufferDescription desc;
        private SecondaryBuffer m_SecondaryBuffer;
        private bool m_Disposed = false;

        public Sound(Control owner, string fileName)
        {
            dsDevice = new Device();
            // Priority cooperative level ties the device to the owner control's window, which
            // DirectSound needs before buffers are created.
            dsDevice.SetCooperativeLevel(owner, CooperativeLevel.Priority);
            desc = new BufferDescription();
            desc.StaticBuffer = true;
            // A load failure is shown in a message box instead of thrown, leaving
            // m_SecondaryBuffer null; Play and Stop then do nothing and IsPlaying reports false.
            try
            {
                m_SecondaryBuffer = new SecondaryBuffer(fileName, desc, dsDevice);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
        /// <summary>
        /// The null checks let Dispose run after a failed load or an earlier Dispose without
        /// dereferencing null.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_SecondaryBuffer != null) { m_SecondaryBuffer.Dispose(); }
            m_SecondaryBuffer = null;
            if (dsDevice != null) { dsDevice.Dispose(); }
            dsDevice = null;
            m_Disposed = true;
        }
        public bool Disposed
        {
            get
            {
                return m_Disposed;
            }
        }
        public void Play()
        {
            // Priority 0 with Default flags plays the buffer once rather than looping.
            if (m_SecondaryBuffer != null) { m_SecondaryBuffer.Play(0, BufferPlayFlags.Default); }
        }
        public void Stop()
        {
            if (m_SecondaryBuffer != null) { m_SecondaryBuffer.Stop(); }
        }
        public bool IsPlaying
        {
            get
            {
                return m_SecondaryBuffer != null && m_SecondaryBuffer.Status.Playing;
            }
        }
    }
}
