using System;
using Microsoft.Xna.Framework;

namespace Flie
{
    /// <summary>
    /// Mutable 2D vector of the game. Operators return new objects; Set, Copy, RTZ and RZ change
    /// the vector in place. Equality is by reference, as way points are compared by identity.
    /// </summary>
    public class Vctr2
    {
        public float X, Y;

        public Vctr2()
        {
        }
        public Vctr2(float x, float y)
        {
            X = x;
            Y = y;
        }
        public Vctr2(Vctr2 v)
        {
            X = v.X;
            Y = v.Y;
        }

        public void Set(float x, float y)
        {
            X = x;
            Y = y;
        }
        public void Copy(Vctr2 v)
        {
            X = v.X;
            Y = v.Y;
        }
        public void RTZ()
        {
            X = 0;
            Y = 0;
        }
        public void RZ()
        {
            RTZ();
        }

        public float Mgntd()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }
        /// <summary>
        /// A new unit vector, or (0,0) for a zero vector.
        /// </summary>
        public Vctr2 Direction()
        {
            float m = Mgntd();
            if (m == 0)
                return new Vctr2();
            return new Vctr2(X / m, Y / m);
        }
        public float ToAngle()
        {
            return (float)Math.Atan2(Y, X);
        }
        public static Vctr2 From(float a)
        {
            return new Vctr2((float)Math.Cos(a), (float)Math.Sin(a));
        }
        public Vctr2 Rotate(float a)
        {
            float c = (float)Math.Cos(a);
            float s = (float)Math.Sin(a);
            return new Vctr2(X * c - Y * s, X * s + Y * c);
        }
        public Vector2 ToVector2()
        {
            return new Vector2(X, Y);
        }

        public float DisTo(Vctr2 v)
        {
            return (this - v).Mgntd();
        }
        /// <summary>
        /// Unsigned distance to the infinite line through l.
        /// </summary>
        public float DisTo(Line l)
        {
            return Math.Abs((this - l._pos) * l._normalDV);
        }
        /// <summary>
        /// For a point already on the line: whether it lies within the segment's bounding box,
        /// with half a pixel for float error on horizontal and vertical lines.
        /// </summary>
        public bool IsOnLine(Line l)
        {
            return IsOnLine(l, 0.5f);
        }
        public bool IsOnLine(Line l, float margin)
        {
            return X >= Math.Min(l._pos.X, l._posE.X) - margin && X <= Math.Max(l._pos.X, l._posE.X) + margin
                && Y >= Math.Min(l._pos.Y, l._posE.Y) - margin && Y <= Math.Max(l._pos.Y, l._posE.Y) + margin;
        }

        public static Vctr2 operator +(Vctr2 a, Vctr2 b)
        {
            return new Vctr2(a.X + b.X, a.Y + b.Y);
        }
        public static Vctr2 operator -(Vctr2 a, Vctr2 b)
        {
            return new Vctr2(a.X - b.X, a.Y - b.Y);
        }
        public static Vctr2 operator -(Vctr2 a)
        {
            return new Vctr2(-a.X, -a.Y);
        }
        public static float operator *(Vctr2 a, Vctr2 b)
        {
            return a.X * b.X + a.Y * b.Y;
        }
        public static Vctr2 operator *(Vctr2 a, float f)
        {
            return new Vctr2(a.X * f, a.Y * f);
        }
        public static Vctr2 operator *(float f, Vctr2 a)
        {
            return new Vctr2(a.X * f, a.Y * f);
        }
        public static Vctr2 operator /(Vctr2 a, float f)
        {
            return new Vctr2(a.X / f, a.Y / f);
        }
    }
}
