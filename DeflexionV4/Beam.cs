using System;
using System.Collections.Generic;
using System.Drawing;

namespace DeflexionV4
{
    /// <summary>
    /// Traces a laser path square by square from a starting square and angle, keeping only the
    /// squares where it turns or stops.
    /// </summary>
    public class Beam
    {
        private List<Point> mPath;

        public List<Point> Path
        {
            get { return mPath; }
        }
        
        public Beam(Point start, int angle)
        {
            mPath = new List<Point>();

            mPath.Add(start);    //beam is going to emit from 'start'

            Square[,] board = Environment.CheckBoard;

            Size direction;
            Square arrived;

            int? nextAngle = angle;

            //The loop breaks when the next square stops the beam,
            //e.g. a square that contains a wall
            while (nextAngle != null)
            {
                // Walks the board one square per pass; the loop relies on a wall or other stopping
                // piece being hit before the index leaves the array.
                angle = nextAngle.Value;
                direction = Environment.AngleToDirection(angle);
                arrived = board[start.X + direction.Width, start.Y + direction.Height];
                nextAngle = arrived.ShineIn(angle);

                // Straight-through squares are skipped, so the path holds only corner points and
                // the final square.
                if ((nextAngle != angle)||(nextAngle == null))
                {
                    mPath.Add(arrived.Position);
                }

                start = arrived.Position;
            }
        }
    }
}
