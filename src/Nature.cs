/*
 * Shared constants: rounded values of pi, a gravity vector, a vertical unit vector, and a solver
 * for where two lines cross.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class Nature
    {
        public const float _pi = 3.1415f;
        public const float _qtrPi = 0.7854f;
        public const float _halfPi = 1.5708f;
        public const float _2Pi = 6.2832f;
        #region Members
        /// <summary>
        /// In XNA's y-down screen coordinates, (0, 0.5) points downward.
        /// </summary>
        private static Vctr2 gacc = new Vctr2(0, 0.5f);
        public static Vctr2 Gacc
        {
            get { return gacc; }
        }
        public static Vctr2 _verticalVctr = new Vctr2(0, 1);
        #endregion
        public static Vctr2 Cramer(Line l1, Line l2)
        {
            float d = l1._v2d.X * (-l2._v2d.Y) - (-l1._v2d.Y) * l2._v2d.X;
            if (d != 0)
            {
                float t1 = (-l1._v2d.Y) * l1._pos.X;
                float t2 = l1._v2d.X * l1._pos.Y;
                float t3 = (-l2._v2d.Y) * l2._pos.X;
                float t4 = l2._v2d.X * l2._pos.Y;
                float t5 = t1 + t2;
                float t6 = t3 + t4;
                float t7 = -l2._v2d.Y * t5 + l1._v2d.Y * t6;
                float t8 = l1._v2d.X * t6 - t5 * l2._v2d.X;
                return (new Vctr2(t8 / d, t7 / d));
            }
            return null;
        }

        public Nature()
        {
        }
    }
}
