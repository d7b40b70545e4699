/*
 * A single board cell: its color, its grid position and the piece on it, if any. Setting Piece
 * links the piece back to this cell. ShineIn either passes a beam through an empty cell at the
 * same angle or lets the piece decide, and a null answer stops the beam in Beam's loop.
 */
using System.Drawing;

namespace DeflexionV4
{
    public class Square
    {
        protected bool mShineStatus;
        protected PieceColor mColor;
        protected Piece mPiece;
        protected Point mPosition;

        public Square(PieceColor color, Point position)
        {
            mColor = color;
            mPosition = position;
        }


        public bool ShineStatus
        {
            get { return mShineStatus; }
            set { mShineStatus = value; }
        }

        public PieceColor Color
        {
            get { return mColor; }
            set { mColor = value; }
        }
        public Piece Piece
        {
            get { return mPiece; }
            // Assigning null empties the cell, but the old piece keeps its link to this square.
            set
            {
                mPiece = value;
                if (mPiece != null) {
                    mPiece.Square = this;
                }
            }
        }
        public Point Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        /// <summary>
        /// For example, a beam entering an empty cell at 90 leaves at 90, so Beam adds no path
        /// point here.
        /// </summary>
        public int? ShineIn(int angle)
        {
            if (mPiece == null)
                return angle;
            else
                return mPiece.ShineIn(angle);
        }
    }
}
