/*
 * Fixed pieces that end any beam reaching them: ShineIn reports the piece to Environment.BeamStop
 * and returns null, so no reflection continues. LaserGun also starts beams, building a Beam from
 * its position and angle and flagging itself Firing until Stop is called.
 */
using System;

namespace DeflexionV4
{
    public abstract class NonMovable : Piece
    {
    }
    public class LaserGun : NonMovable
    {
        private bool mFiring;
        public bool Firing
        {
            get { return mFiring; }
        }
        public LaserGun(PieceColor color, int angle)
        {
            mColor = color;
            mType = PieceType.LaserGun;
            mCanRotate = false;
            SetAngle(angle);
        }
        public override int? ShineIn(int angle)
        {
            Environment.BeamStop(this);
            return null;
        }
        /// <summary>
        /// Firing stays true until Stop; the returned Beam starts on this gun's square and heads
        /// along its fixed angle.
        /// </summary>
        public Beam Fire()
        {
            mFiring = true;
            return new Beam(Position, Angle);
        }
        public void Stop()
        {
            mFiring = false;
        }
    }
    public class Wall : NonMovable
    {
        public Wall()
        {
            mColor = PieceColor.Blank;
            mType = PieceType.Wall;
            SetAngle(0);
            mCanRotate = false;
        }
        public override int? ShineIn(int angle)
        {
            Environment.BeamStop(this);
            return null;
        }
    }
}
