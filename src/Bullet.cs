/*
 * Bullet is a short-lived particle fired by a flyer. It counts down a lifetime and then fades out.
 * Each update it checks every member of every population for a hit on the shooter's enemy
 * population. It then runs the shared particle physics and turns its sprite to face along its
 * velocity.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Flie {
    public class Bullet : Particle {
        private static Animation2D _bullet;
        /// <summary>
        /// Number of updates before fading starts. After that, alpha drops by 45 per update, so 255
        /// reaches 30 after five drops and is set to 0 on the sixth, at which point
        /// Particle.UpdateAll removes it.
        /// </summary>
        protected int _existTime=10;
        public void Init() {
            _scale = 1;
            _ov2d = new Vctr2(25, 25);
            _radius = 2;
            _buoyancy = 0;
            _energyLeftRate = 0.01f;
        }
        public Bullet(float x,float y,Flyer from):base(){
            Init();
            _from = from;
            _posMap = new Vctr2(x,y);
            _normalMass = 0.01f;
            _mass = _normalMass;
            _area = 0.0003f;
            _currentAnimation = _bullet;
        }
        public override void Update() {
            if (_existTime == 0) {
                if (_renderColor.A - 45 > 0) {
                    _renderColor.A -= 45;
                } else { 
                    _renderColor.A = 0;
                }
            }
            else { 
                _existTime--;
            }
            foreach (Population pl in Population._list) {
                foreach (Flyer f in pl._Members) {
                    // A hit needs the target to be in the shooter's enemy population and closer
                    // than 5 plus the target's radius.
                    if (f._belong != _from._belong && _from._belong._enemy!=null &&f._belong==_from._belong._enemy && _posMap.DisTo(f._PosMap) < 5 + f._Radius) {
                        if (_from._belong._beHostileTo==f._belong) {
                            _from._belong._interestDelayTime -= 2;
                        }
                        //for players
                        if (_from._isHumanControl) {
                            f.GetHurt(this);
                            // A human-fired bullet goes transparent after one hit and is removed.
                            // Other bullets stay and hurt again on every update while in range.
                            _renderColor.A = 0;
                        }
                        else { 
                            f.GetHurt(this);
                        }
                    }
                }
            }
            base.Update();
            _rttn = _spd.ToAngle();
        }

        public static void InitAnimations() {
            _bullet = new Animation2D("Sprites/Flyer/Bullet", 4, 0.1f);
        }
    }
}
