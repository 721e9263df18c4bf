/*
 * Holds a mutable float 2D coordinate and converts it to an XNA Vector2 or an integer Point.
 */
using Microsoft.Xna.Framework;
using System;

namespace Flie
{
    public class Point2
    {
        public float X, Y;

        public Point2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public Vector2 ToVector2()
        {
            return new Vector2(X, Y);
        }

        public static Point2 FromVector2(Vector2 v2)
        {
            return new Point2(v2.X, v2.Y);
        }

        public Point ToPoint()
        {
            // Casting truncates toward zero, so (-1.7, 2.9) becomes (-1, 2).
            return new Point((int)X, (int)Y);
        }

        public float DisTo(Point p)
        {
            float dy = p.Y - Y;
            float dx = p.X - X;
            // Euclidean distance; from (0,0) to Point (3,4) gives 5.
            float dis = (float)Math.Sqrt(dy * dy + dx * dx);
            return dis;
        }
    }
}
