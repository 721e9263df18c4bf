/*
 * Keeps one global wind, stored as a vector together with its magnitude, unit direction and angle,
 * so readers never recompute them. Both SetWind overloads refresh all four values together. In
 * normal mode, Update replaces the wind after a random number of calls.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class Environment
    {
        #region 风力系统

        static int _windChangeCounter = 0;
        static int _windChangeItv = 500;
        static Random rd = new Random();
        protected static Vctr2 _windSpd = new Vctr2();
        public static Vctr2 _WindSpd
        {
            get
            {
                return _windSpd;
            }
        }

        protected static float _windSpdMgntd;
        public static float _WindSpdMgntd
        {
            get { return _windSpdMgntd; }
        }

        protected static Vctr2 _windSpdDirection = new Vctr2();
        public static Vctr2 _WindSpdDirection
        {
            get { return Environment._windSpdDirection; }
        }

        protected static float _windSpdAngle;
        public static float _WindSpdAngle
        {
            get
            {
                return _windSpdAngle;
            }
        }

        //设风力势
        public static void SetWind(float x, float y)
        {
            // Magnitude, direction and angle are all derived from the components just set.
            _windSpd.Set(x, y);
            _windSpdMgntd = _windSpd.Mgntd();
            _windSpdDirection = _windSpd.Direction();
            _windSpdAngle = _windSpdDirection.ToAngle();
        }
        //设风力  a:风的方向
        public static void SetWind(float a, float m, int mod)
        {
            // Builds the wind from an angle in radians and a magnitude m.
            _windSpdAngle = a;
            _windSpdDirection = Vctr2.From(a);
            _windSpd = _windSpdDirection*m;
            _windSpdMgntd = m;
        }
        #endregion

        
        public static void Update()
        {
            if (Flyf._isNormalMode)
            {
                _windChangeCounter++;
                if (_windChangeCounter >= _windChangeItv)
                {
                    _windChangeCounter = 0;
                    // The new interval is 0 to 998 calls; 0 makes the wind change again on the
                    // very next call.
                    _windChangeItv = rd.Next(999);
                    float a;
                    // The interval's parity picks the sign, so the horizontal component is 1 to 5
                    // or -5 to -1 and never lies between -1 and 1.
                    if (_windChangeItv % 2 == 0)
                    {
                        a = 1 + (float)rd.NextDouble() * 4;
                    }
                    else
                    {
                        a = -1 - (float)rd.NextDouble() * 4;
                    }
                    // Calls the component overload, so the vertical component lands between -0.5
                    // and 1.5.
                    SetWind(a, -0.5f + (float)rd.NextDouble() * 2f);
                }
            }
        }
    }
}
