/*
 * Drives a flying creature each frame, covering its energy economy, thrust, line collisions,
 * eating, breeding, shooting and damage. Update sets the thrust constants from current energy and
 * charges upkeep. It then turns the flyer toward _des, resolves collisions with border lines and
 * eats the population's target stamen. It breeds when full, flaps or glides through HandleAction,
 * adds thrust and damps speed. Every energy change goes through EnergyChange, so the population's
 * total moves with the flyer's own. Human-controlled flyers skip most costs and damage unless
 * Flyf._isNormalMode is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Flie
{
    public class Flyer:Plane
    {
        protected Animation2D[] _flyingInA;
        protected Animation2D[] _flyingOutA;
        protected int _currentAnimationIndex;
        protected Animation2D[] _flyingInAB;
        protected Animation2D[] _flyingOutAB;
        protected Vctr2 _des;
        /// <summary>
        /// Thrust that Update adds to _spd as _activeForce / _mass. Act rebuilds it from
        /// _forceDirectVector times _activeForceMgntd.
        /// </summary>
        protected Vctr2 _activeForce = new Vctr2(0, 0);
        /// <summary>
        /// Update switches _activeForceMaxMgntd between the Super and Normal values depending on
        /// energy.
        /// </summary>
        protected float _activeForceMaxMgntd = 2;
        protected float _activeForceSuperMgntd = 4;
        protected float _activeForceNormalMgntd = 2;
        protected float _activeForceMgntd;
        
        public Vctr2 _Des { get { return _des; }}
        protected bool _isAct;
        protected bool _isGliding;
        protected bool _isEat;

        public bool _IsEat { get { return _isEat; } } 
        protected int _maxEnergy;
        /// <summary>
        /// In this file, _energy changes only through EnergyChange.
        /// </summary>
        protected int _energy;
        public int _Energy { get { return _energy; } }
        protected float _angleToDes;
        public float _AngleToDes { get { return _angleToDes; } }
        /// <summary>
        /// Unit thrust direction. Update sets it from _rttn minus a quarter turn, after
        /// HandleAction has run, so Act uses the previous frame's heading.
        /// </summary>
        protected Vctr2 _forceDirectVector = new Vctr2();
        public Vctr2 _passiveForce;
        /// <summary>
        /// _area is set to one of these two values. Act and StopAct switch between them and compare
        /// against them to pick the flap or glide branch.
        /// </summary>
        protected float _glidingArea;
        protected float _normalArea;

        protected float _spdMgntd;
        public float _SpdMgntd { get { return _spdMgntd; } }
        public System.Collections.Generic.LinkedList<Flyer> _Followers {get{ return _followers; }}
        protected System.Collections.Generic.LinkedList<Flyer> _followers = new System.Collections.Generic.LinkedList<Flyer>();

        protected bool _isShoot;
        /// <summary>
        /// While firing bullets, Shoot spawns one bullet on every fifth call.
        /// </summary>
        protected int _bulletItv = 5;
        protected int _bulletCounter;
        protected Weapon _shootMode = Weapon.bullet;
        protected Random r = new Random();

        protected MarkerHostility _ma;
        protected MarkerPlayerTarget _mbe;
        public bool _isPlayerTarget;
        public Flyer.Behavior _flyMode;
        public Population _belong;
        protected int _hP;
        public int _HP { get { return _hP; } }
        public bool _IsShoot {get{ return _isShoot; }}
        protected Head _head; public Head _Head { get { return _head; } }
        protected FlyerAttachment _neck; public FlyerAttachment _Neck { get { return _neck; } }
        protected FlyerAttachment _mouth; public FlyerAttachment _Mouth { get { return _mouth; } }
        public Stamen _targetStamen;
        public Flyer _targetFlyer;
        public Fliebject _target;

        /// <summary>
        /// Per-frame increments for _activeForceMgntd. Update copies the super value into _perAddAF
        /// whenever energy is below 5000.
        /// </summary>
        protected float _normalPerAddAF = 0.25f;
        protected float _superPerAddAF = 0.5f;
        protected float _perAddAF = 0.25f;

        public enum Behavior
        {
            follow,
            hunt,
            seize,
            forage,
            defend,
            attack,
            escape,
        }
        public enum Weapon
        {
            fire,
            water,
            bullet,
        }

        public Flyer(float x, float y, float ox, float oy) : base(x, y, ox, oy)
        {
            _isFlyer = true;
            // The destination starts at the flyer's own position.
            _des = new Vctr2(_posMap.X, _posMap.Y);
            _isAct = false;
        }
        protected override void ChangeOrientation()
        {
            float x;
            // Human-controlled flyers compare the destination against their screen position, so
            // for them _des is in screen coordinates. Other flyers use map coordinates.
            if (_isHumanControl)
            {
                x = _posScrn.X;
            }
            else
            {
                x = _posMap.X;
            }
            // Facing left turns _rttn by half a turn and leaves the sprite unflipped, while facing
            // right flips it. Both settle before base.ChangeOrientation runs.
            if (_des.X < x)
            {
                _isFaceRight = false;
                _rttn = Angle.Revise(_rttn - Nature._pi);
                _sprtEfcts = SpriteEffects.None;
            }
            else if (_des.X >= x)
            {
                _isFaceRight = true;
                _sprtEfcts = SpriteEffects.FlipHorizontally;
            }
            base.ChangeOrientation();
        }
        /// <summary>
        /// Applies the same change to the flyer and to its population's _totalEnergy.
        /// </summary>
        public void EnergyChange(int n)
        {
            _belong._totalEnergy += n;
            _energy += n;
        }
        /// <summary>
        /// One frame of active flight. In the normal area it ramps thrust up and advances the flap
        /// animation until the last frame switches to gliding. In the gliding area it only eases
        /// the animation back down.
        /// </summary>
        protected void Act()
        {
            // The flyer leaves its line whenever it is not gliding, so a flap lifts a sliding
            // flyer off the line.
            if (_area != _glidingArea && _isOnLine)
            {
                LeaveLine();
            }
            // This is built before the magnitude step below, so an increase takes effect on the
            // next frame.
            _activeForce = _forceDirectVector * _activeForceMgntd;
            if (_area == _normalArea)
            {
                if (!_isHumanControl||Flyf._isNormalMode)
                {
                    EnergyChange(-5);
                }
                // Example: an AI flyer with _perAddAF 0.25 starts at 2 from StopAct and climbs to
                // 2.5, 3, 3.5 and 4, then stops. A human-controlled flyer climbs in steps of 0.25.
                if (_activeForceMgntd < 4)
                {
                    if (!_isHumanControl)
                    {
                        _activeForceMgntd += 2 * _perAddAF;
                    }
                    else
                    {
                        _activeForceMgntd += _perAddAF;
                    }
                }
                if (_currentAnimationIndex < _flyingOutA.Length - 1)
                {
                    _currentAnimationIndex++;
                    _currentAnimation = _flyingOutA[_currentAnimationIndex];
                    if (_currentBackA != null)
                    {
                        _currentBackA = _flyingOutAB[_currentAnimationIndex];
                    }
                }
                // Reaching the last frame of _flyingOutA switches _area to gliding and drops
                // thrust to zero.
                if (_currentAnimationIndex == _flyingOutA.Length - 1)
                {
                    _area = _glidingArea;
                    _activeForceMgntd = 0;
                    return;
                } 
            }
            else
            {
                // While gliding, the cost is 2 per frame instead of 5. The animation steps back
                // down but never below index 4.
                if (!_isHumanControl || Flyf._isNormalMode)
                {
                    EnergyChange(-2);
                }
                if (_currentAnimationIndex > 4)
                {
                    _currentAnimationIndex--;
                    _currentAnimation = _flyingOutA[_currentAnimationIndex];
                    if (_currentBackA != null)
                    {
                        _currentBackA = _flyingOutAB[_currentAnimationIndex];
                    }
                }
            }
        }
        /// <summary>
        /// Returns to the normal area and steps the animation back one frame per call toward 0. It
        /// also resets the thrust magnitude to the value Act ramps up from.
        /// </summary>
        protected void StopAct()
        {
            _area = _normalArea;
            if (_currentAnimationIndex > 0)
            {
                _currentAnimationIndex--;
                _currentAnimation = _flyingOutA[_currentAnimationIndex];
                if (_currentBackA != null)
                {
                    _currentBackA = _flyingOutAB[_currentAnimationIndex];
                }
            }
            if (_isHumanControl)
            {
                _activeForceMgntd = 1.5f;
            }
            else
            {
                _activeForceMgntd = 2;
            }
            _activeForce.RTZ();
        }
        protected void HandleAction()
        {
            if (_isAct)
            {
                Act();
            }
            else
            {
                StopAct();
            }
        }

        internal void HandleCollision()
        {
            if (_isOnLine)
            {
                HandleOnLine();
            }
            foreach (Line l in Border._list)
            {
                if (!l.Equals(_currentLine))
                {
                    // Tests against next frame's position. The distance gate of radius plus 70
                    // plus current speed keeps Collision.HandleCross from running on distant
                    // lines.
                    Vctr2 futurePos = _posMap + _spd;
                    float dis = futurePos.DisTo(l);
                    Vctr2 v2;
                    if (dis < _radius + 70 + _spdMgntd)
                    {
                        v2 = Collision.HandleCross(this, l, futurePos, dis);
                    }
                    else
                    {
                        v2 = null;
                    }
                    if (v2!=null)
                    {
                        float spdAngle = _spd.ToAngle();
                        // Lines within a quarter turn of horizontal catch the flyer, which then
                        // slides along the line.
                        if (l._angle > -Nature._qtrPi && l._angle < Nature._qtrPi)
                        {
                            float includeAngle1 = Angle.Included(spdAngle, l._angle);
                            float includeAngle2 = Angle.Included(spdAngle, Angle.Revise(Nature._pi + l._angle));
                            float includeAngle = Math.Min(includeAngle1, includeAngle2);
                            float bouncingAngle = l._v2d.ToAngle() + Nature._halfPi;
                            float angle = Math.Abs(spdAngle - bouncingAngle);
                            // bouncingAngle is the line's normal, so the sine keeps only the speed
                            // along the line. At speed 10, moving along the normal gives 0, and
                            // moving at right angles to it keeps 10.
                            float newAngleMgntd = _spdMgntd * (float)Math.Sin(angle);
                            // Picks whichever line direction is closer to the incoming velocity,
                            // so the slide continues the way the flyer was heading.
                            if (includeAngle == includeAngle1)
                            {
                                _spd = l._v2d.Direction() * newAngleMgntd;
                            }
                            else
                            {
                                _spd = -newAngleMgntd * l._v2d.Direction();
                            }
                            // On later frames the flyer goes through HandleOnLine, and this line
                            // is skipped in the loop.
                            _isOnLine = true;
                            _currentLine = l;
                            _rttn = l._angle;
                            break;
                        }
                        else
                        {
                            // Steeper lines deflect the flyer instead. The speed is turned to the
                            // line angle minus the included angle and cut to 70%.
                            float includedAngle= Angle.Included(spdAngle, l._angle);
                            _spd = Vctr2.From(l._angle -includedAngle)*_spd.Mgntd()*0.7f;
                            // Only the first line hit in a frame is handled.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scans every flower's stamens for the population's target stamen. The stamen must be
        /// within 50 of the mouth and still have energy.
        /// </summary>
        public void Eat()
        {
            r = new Random();
            foreach (Flower f in Flower._list)
            {
                foreach(Stamen t in f._stamens)
                {
                    if (_belong._targetStamen == t && t._PosMap.DisTo(_mouth._PosMap) < 50 && t._energy > 0)
                    {
                        // If another population has already fed on this stamen, that population
                        // starts treating this one as its enemy.
                        if (t._eater != null && t._eater != _belong)
                        {
                            t._eater._enemy = _belong;
                        }
                        // Next(4) returns 0 to 3, so 0 and 1 give a 50% chance per frame to take
                        // 250 energy from the stamen.
                        if (r.Next(4) <= 1)
                        {
                            if (_isHumanControl)
                            {
                                t.BeAte(250);
                                EnergyChange(250);
                            }
                            else
                            {
                                t.BeAte(250);
                                EnergyChange(250);
                            }
                            // One in ten successful bites also drops a Seed at the mouth. The seed
                            // gets two random values between 0.03 and 0.06 and a random animation
                            // index.
                            if (r.Next(10) < 1)
                            {
                                new Seed(_mouth._PosMap.X, _mouth._PosMap.Y, 25, 25, 0.03f + 0.03f * (float)r.NextDouble(), 0.03f + 0.03f * (float)r.NextDouble(), r.Next(Seed._animations.Length));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Update calls this once energy reaches _maxEnergy. For 15000 energy, it spawns an
        /// NPCType1 in the same population at the flyer's position.
        /// </summary>
        public void Breed()
        {
            EnergyChange(-15000);
            new NPCType1(_posMap.X, _posMap.Y, 100, 100,_belong);
        }
        protected virtual void Shoot()
        {
            // _isShoot is set in every weapon mode, but only bullet has a branch here.
            _isShoot = true;
            switch (_shootMode)
            {
                case Weapon.bullet:
                    {
                        if (Flyf._isNormalMode || !_isHumanControl)
                        {
                            EnergyChange(-1);
                        }
                        // The energy cost is paid on every call, but the counter emits a bullet
                        // only once _bulletItv calls have passed.
                        _bulletCounter++;
                        if (_bulletCounter >= _bulletItv)
                        {
                            _bulletCounter = 0;
                            new Bullet(_mouth._PosMap.X, _mouth._PosMap.Y, this);
                            Vctr2 bounceSpd = Vctr2.From(_rttn) * 20 + _spd;
                            // The newest entry in Particle._list is taken to be the bullet just
                            // made. Its speed becomes the heading times 20 plus the flyer's own
                            // speed.
                            Particle._list.Last.Value._Spd.Set(bounceSpd.X, bounceSpd.Y);
                        }
                    }
                    break;
            }
        }
        public void SetPosMap(Vctr2 posMap)
        {
            _posMap = new Vctr2(posMap);
        }
        public virtual void GetHurt(Bullet b)
        {
            GetHurt();
            // Blood is skipped at 60 or more simple particles, or when the flyer is off screen.
            // Otherwise Next(4) gives 0 to 3 drops, each with the flyer's speed plus up to ±1 on
            // each axis.
            if (SimpleParticle._list.Count<60 && IsInScreen())
            {
                int num = r.Next(4);
                for (int i = 0; i < num; i++)
                {
                    new Blood(b._PosMap, new Vctr2(_spd.X - 1 + 2 * (float)r.NextDouble(), _spd.Y - 1 + 2 * (float)r.NextDouble()), 0);
                }
            }
        }
        /// <summary>
        /// Costs 100 energy, except for a human-controlled flyer outside normal mode. Either way
        /// the population is marked as attacked with _beAttackedTime 48.
        /// </summary>
        public virtual void GetHurt()
        {
            if (Flyf._isNormalMode || !_isHumanControl)
            {
                EnergyChange(-100);
            }
            else
            {
                EnergyChange(0);
            }
            _belong._isAttacked = true;
            _belong._beAttackedTime = 48;
        }
        /// <summary>
        /// A human-controlled flyer outside normal mode ignores fire. Otherwise the base effect
        /// applies, plus a loss of 150 energy.
        /// </summary>
        public override void OnFire()
        {
            if (!Flyf._isNormalMode&&_isHumanControl)
            {
                return;
            }
            base.OnFire();
            EnergyChange(-150);
        }
        /// <summary>
        /// Only AI flyers are pushed. The push is water speed × area / mass / 10, so a water speed
        /// of (10,0) with area 20 and mass 5 adds (4,0).
        /// </summary>
        public override void GetWet(Water w)
        {
            if (!_isHumanControl)
            {
                base.GetWet(w);
                _spd += w._Spd * _area / _mass / 10;
            }
        }
        public override void Update()
        {
            // Below 5000 energy the flyer switches to the super constants, which give it a faster
            // thrust ramp.
            if (_energy < 5000)
            {
                _activeForceMaxMgntd = _activeForceSuperMgntd;
                _perAddAF = _superPerAddAF;
            }
            else
            {
                _activeForceMaxMgntd = _activeForceNormalMgntd;
                _perAddAF = _normalPerAddAF;
            }
            if (Flyf._isNormalMode || !_isHumanControl)
            {
                // Upkeep of 20 energy per frame, waived for human control outside normal mode.
                EnergyChange(-20);
            }
            // Cleared each frame before orientation and collision run.
            _currentNearLine = null;
            ChangeOrientation();
            HandleCollision();
            // Eating follows the population's target. Eat runs while _isEat is set, eating stops
            // once the target is cleared, and the next block sets _isEat again whenever a target
            // exists.
            if (Flyf._isNormalMode || !_isHumanControl)
            {
                if (_mouth != null && _isEat)
                {
                    Eat();
                    if (_belong._targetStamen == null)
                    {
                        _isEat = false;
                    }
                }
            }
            if (Flyf._isNormalMode || !_isHumanControl)
            {
                if (_belong._targetStamen != null)
                {
                    _isEat = true;
                }
            }
            if (_energy>=_maxEnergy)
            {
                Breed();
            }
            HandleAction();
            _forceDirectVector = Vctr2.From(_rttn - Nature._halfPi);
            // Thrust is not added while the flyer is sliding on a line.
            if (!_isOnLine)
            {
                _spd += _activeForce / _mass;
            }
            base.Update();
            // Slight damping after base.Update. The cached _spdMgntd feeds next frame's collision
            // distance gate.
            _spd *= 0.9999f;
            _spdMgntd = _spd.Mgntd();
        }
        public virtual void UpdateUI()
        {
            // The hostility marker updates only when this population's enemy is the player's
            // population, Flyf._up._belong. DrawUI uses the same tests, so a marker is drawn only
            // when it is updated.
            if (_belong._enemy != null && _belong._enemy == Flyf._up._belong)
            {
                _ma.Update();
            }
            if (_belong._isPlayerTarget)
            {
                _mbe.Update();
            }
        }
        public virtual void DrawUI(SpriteBatch sb)
        {
            if (_belong._enemy != null && _belong._enemy == Flyf._up._belong)
            {
                _ma.Draw(sb);
            }
            if (_belong._isPlayerTarget)
            {
                _mbe.Draw(sb);
            }
        }
    }
}
