/*
 * Normalizes angles in radians. Included gives the unsigned gap between two angles, taken the
 * short way round. Revise shifts an angle by whole turns toward the range from -π to π.
 */
using System;

namespace Flie
{
    public class Angle
    {
        public static float Included(float a1, float a2)
        {
            // Example: a1=3 and a2=-3 give dif=6, which is above π, so 2π-6 ≈ 0.283 is returned
            // instead of 6.
            float dif=a1-a2;
            if (dif > (float)Math.PI)
            {
                dif = 2 * (float)Math.PI - dif;
            }else if (dif < -(float)Math.PI)
            {
                dif = 2 * (float)Math.PI + dif;
            }
            return Math.Abs(dif);
        }

        public static float Revise(float a)
        {
            // temp counts whole turns, truncated toward zero. For a=7, temp is 1, so the result is
            // 7-2π ≈ 0.717. For a=5, temp is 0 and one turn is subtracted, giving ≈ -1.283.
            int temp = (int)(a / (2 * (float)Math.PI));
            if (temp==0)
            {
                if (a > (float)Math.PI)
                {
                    a = a - 2 * (float)Math.PI;
                }
                else if (a < (float)-Math.PI)
                {
                    a =  a+2 * (float)Math.PI;
                }
            }
            else if (a > (float)Math.PI)
            {
                a = a - 2 * (float)Math.PI *temp;
            }
            else if (a < (float)-Math.PI)
            {
                a = a - 2 * (float)Math.PI * temp;
            }
            return a;
        }
    }
}
