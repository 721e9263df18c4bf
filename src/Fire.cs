/*
 * A short-lived fire particle that sets nearby plants and enemy flyers alight and then fades out.
 * Each constructor sets mass, area and animation and calls Init for a random lifetime, scale and
 * buoyancy. InitAnimations must have filled the shared static animation array first, because every
 * constructor indexes it. Each Update scans Flower._list (flowers, their attachments, stamens and
 * petals) and the population equal to Flyf._up._belong._enemy. It raises _timeToFire on anything
 * in range, grows the sprite and turns it along its velocity. It then counts down _existTime,
 * fades alpha and finally calls Particle.Update.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class Fire : Particle
    {
        /// <summary>
        /// Fire is the fire but not the bonus.
        /// </summary>
        
        protected int _existTime;

        #region Constructors
        /// <summary>
        /// The local rd hides the field only inside this body. Init still draws from the instance
        /// field, whose initializer has already run before the body starts. Area falls between 0.2
        /// and 0.4, and the animation is either of the two.
        /// </summary>
        public Fire(float x, float y)
        {
            Random rd = new Random();
            _posMap.Set(x, y);
            _mass = 1f;
            _normalMass = _mass;

            _area = 0.2f + 0.2f * (float)(rd.NextDouble());

            _radius = 5f;

            _currentAnimation = _animations[rd.Next(_animations.Length)];

            Init();
        }//Fire(float x, float y)

        public void Init()
        {
            // Gives a lifetime of 5 to 19 updates before fading starts, a scale of 0.5 to 0.8 and
            // a buoyancy of 1.0 to 1.2.
            _existTime = 5 + rd.Next(15);
            _scale = 0.5f + (float)(rd.NextDouble()) * 0.3f;
            _ov2d = new Vctr2(25, 25);
            _radius = 5;
            _buoyancy = 1f + (float)(rd.NextDouble()) * 0.2f;
            _energyLeftRate = 0.01f;
        }

        public Fire(float x, float y, float ox, float oy)
            : base(x, y, ox, oy) 
        {
            Init();
            //Generate the animation of the fire
            _currentAnimation = _animations[0];
        }//Fire(float x, float y, float ox, float oy) 

        public Fire(float x, float y, float ox, float oy, float mass, float area, int kind)
            : base(x, y, ox, oy) 
        {
            Init();

            _mass = mass;
            _normalMass = mass;
            _area = area;

            // kind indexes the two-entry array, so only 0 or 1 is valid.
            _currentAnimation = _animations[kind];
        }//Fire(float x, float y, float ox, float oy, float mass, float area, int kind) 
        #endregion
        private Random rd = new Random();

        protected static Animation2D[] _animations = new Animation2D[2];

        #region Initialization Method
        public static void InitAnimations()
        {
            for (int i = 0; i < _animations.Length; i++)
            {
                _animations[i] = new Animation2D("Sprites/Fire" + i, 6, 1f);
            }
        }//InitAnimations()
        #endregion

        internal override void HandleCollision()
        {
            base.HandleCollision();
        }//HandleCollision()

        public override void Update()
        {
            /*Check if it can burn the Flowers or Attachments around*/
            foreach (Flower fr in Flower._list)
            {
                // The range is 30 plus the target's radius. On each update in range, _timeToFire
                // grows by 3 and _maxFireTime is redrawn between 50 and 69, so a fire that lingers
                // keeps adding up.
                if (_posMap.DisTo(fr._PosMap) < 30f + fr._Radius)
                {
                    fr._timeToFire += 3;
                    fr._maxFireTime = 50 + rd.Next(20);
                }//if

                foreach (PlantAttachment pa in fr._plantAttachments)
                {
                    if (_posMap.DisTo(pa._PosMap) < 30f + pa._Radius)
                    {
                        pa._timeToFire += 3;
                        pa._maxFireTime = 50 + rd.Next(20);
                    }//if
                }//foreach

                foreach (Stamen sm in fr._stamens)
                {
                    if (_posMap.DisTo(sm._PosMap) < 30f + sm._Radius)
                    {
                        sm._timeToFire += 3;
                        sm._maxFireTime = 50 + rd.Next(20);
                    }//if

                    foreach (PlantAttachment pa in sm._petals)
                    {
                        if (_posMap.DisTo(pa._PosMap) < 30f + pa._Radius)
                        {
                            pa._timeToFire += 3;
                            pa._maxFireTime = 50 + rd.Next(20);
                        }//if
                    }//foreach
                }//foreach
            }//foreach

            foreach (Population ppl in Population._list)
            {
                // Only members of the population equal to Flyf._up._belong._enemy are set alight;
                // every other population is skipped.
                if (ppl == Flyf._up._belong._enemy)
                {
                    foreach (Flyer flyr in ppl._Members)
                    {
                        if (_posMap.DisTo(flyr._PosMap) < 30f + flyr._Radius)
                        {
                            flyr._timeToFire += 3;
                            flyr._maxFireTime = 50 + rd.Next(20);
                        }//if
                    }//foreach
                }//if
            }//foreach

            _scale += 0.05f;

            _rttn = _spd.Direction().ToAngle();

            if (_existTime > 0)
                _existTime--;
            else
            {
                // Alpha drops by 30 per update and stops at 0: from 255 it reaches 15 after eight
                // updates and 0 on the ninth.
                if (_renderColor.A - 30 > 0)
                    _renderColor.A -= 30;
                else
                    _renderColor.A = 0;
            }//if...else  

            base.Update();
        }//Update()
    }//class Fire
}
