/*
 * A seed particle that can sprout a flower once it lands on a line. Each constructor calls Init
 * for the shared physics values, then sets mass, area and one of four animations, which
 * InitAnimations must have loaded. Update gives each seed a single 3% roll, on the first update it
 * sits on a line that qualifies. If the roll succeeds and no flower is within 100 units, it
 * creates a Flower whose model depends on the line's angle.
 */
using System;

using Microsoft.Xna.Framework;

namespace Flie
{
    public class Seed : Particle
    {
        Random rd = new Random();
        /// <summary>
        /// Cleared after the first qualifying update whether or not the roll succeeds, so a seed
        /// never sprouts later.
        /// </summary>
        private bool _hasGrowChance = true;

        public Seed(float x, float y, float ox, float oy)
            : base(x, y, ox, oy) 
        {
            Init();
            _normalMass = 0.01f;
            _mass = _normalMass;
            _area = 0.03f;

            _currentAnimation = _animations[1];
        }//Seed(float x, float y, float ox, float oy) 

        public Seed(float x, float y, float ox, float oy, float mass, float area, int kind)
            : base(x, y, ox, oy) 
        {
            Init();
            _normalMass = mass;
            _mass = _normalMass;
            _area = area;

            // kind indexes the four-entry array, so 0 to 3 are valid.
            _currentAnimation = _animations[kind];
        }//Seed(float x, float y, float ox, float oy, float mass, float area, int kind) 

        private void Init()
        {
            _buoyancy = 0.25f;
            _energyLeftRate = 0.4f;
            _radius = 5;
        }//Init()

        public static Animation2D[] _animations = new Animation2D[4];

        #region Initialzation Method
        public static void InitAnimations()
        {
            for (int i = 0; i < _animations.Length; i++)
            {
                _animations[i] = new Animation2D("Sprites/Flower/Seed" + i, 4, 1f);
            }
        }//InitAnimations()
        #endregion

        public override void Update()
        {
            // The line angle must be above −π/4 (about −0.785 rad) before any roll happens.
            if (_isOnLine && _hasGrowChance && _currentLine._angle > -MathHelper.PiOver2 / 2)
            {
                if (rd.Next(100) < 3) //Grow possibility: 3%
                {
                    bool hasNear = false;

                    foreach (Flower fr in Flower._list)
                    {
                        if (_posMap.DisTo(fr._PosMap) < 100)
                        {
                            hasNear = true;
                            break;
                        }//if
                    }//foreach

                    if (!hasNear)
                    {
                        // The angle picks the model: 0.3 rad lies in (−π/4, π/4) and gives FRM_a,
                        // 1.0 gives FRM_a_1, and 2.5 is above 3π/4 and gives FRM_a_2. Exact
                        // boundaries such as π/4 fall through to FRM_a_3.
                        if (_currentLine._angle > -MathHelper.PiOver2 / 2 && _currentLine._angle < MathHelper.PiOver2 / 2)
                        {
                            new Flower(_posMap.X, _posMap.Y, Flyf.FRM_a, true);
                        }
                        else if (_currentLine._angle > MathHelper.PiOver2 / 2 && _currentLine._angle < 3 * MathHelper.PiOver2 / 2)
                        {
                            new Flower(_posMap.X, _posMap.Y, Flyf.FRM_a_1, true);
                        }
                        else if (_currentLine._angle > 3 * MathHelper.PiOver2 / 2 || _currentLine._angle < -3 * MathHelper.PiOver2 / 2)
                        {
                            new Flower(_posMap.X, _posMap.Y, Flyf.FRM_a_2, true);
                        }
                        else
                        {
                            new Flower(_posMap.X, _posMap.Y, Flyf.FRM_a_3, true);
                        }//if...else
                    }//if
                }//if
                _hasGrowChance = false;
            }//if

            base.Update();
        }//Update()
    }//class Seed
}
