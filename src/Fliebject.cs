/*
 * Models a movable game object on top of Sprite, with map position, speed, mass, contact with
 * border lines, burning and wetness timers, and a list of chained attachments. Update drives it
 * each frame. It picks the mass from the wetness timer, moves the position by _fixSpd and then
 * _spd, and counts the fire timer down, calling OnFire while the timer is above its threshold. It
 * then refreshes the screen position, or hands the object to Flyf._map when human-controlled, and
 * finally clears _fixSpd. HandleCollision attaches the object to the first border line it hits and
 * turns its speed along that line. HandleOnLine then keeps it on that line until its foot point
 * falls off it.
 */
#region

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace Flie {
    public class Fliebject : Sprite {
        #region 变量声明

        /// <summary>
        /// Random source for the chance of spawning fire particles in OnFire and for their offsets.
        /// </summary>
        private Random rd = new Random();
        protected uint _id;

        /// <summary>
        /// One-frame position correction. Update adds it to _posMap and then clears it, so a push
        /// set by HandleOnLine moves the object only once.
        /// </summary>
        public Vctr2 _fixSpd = new Vctr2();
        protected Vctr2 _posToModel;
        public Color   _color          = Color.White;

        /// <summary>
        /// Update calls OnFire every frame while _timeToFire is greater than this value.
        /// </summary>
        protected              int   _maxTimeToFire = 312;

        public int _MaxTimeToFire {
            get { return _maxTimeToFire; }
        }

        /// <summary>
        /// Once _fireTime reaches this count, OnFire ends the burn: it clears both counters and
        /// restores the colours.
        /// </summary>
        public int _maxFireTime = 12;

        /// <summary>
        /// Border line the object rests on. HandleCollision skips it when testing lines, and
        /// LeaveLine sets it back to null.
        /// </summary>
        protected Line _currentLine;

        public bool _isHumanControl;
        public bool _isFixed;
        public bool _isOnLine;
        public bool _isStop;

        protected Vctr2 _acc          = new Vctr2();
        protected Vctr2 _airResistance;
        protected float _energyLeftRate = 0.8f;

        /// <summary>
        /// Indices into this list are the bn values of AddAttachment, so an attachment can only be
        /// based on one added before it.
        /// </summary>
        protected List<Attachment> _attachments = new List<Attachment>();

        public List<Attachment> _Attachments {
            get { return _attachments; }
        }

        public  Line _currentNearLine;
        public  bool _isDel;
        public  int  _timeToFire;
        public  int  _fireTime;
        /// <summary>
        /// Remaining wet frames. GetWet sets it to 120, and Update adds mass on each frame while it
        /// is positive.
        /// </summary>
        protected int  _getWetTime;
        protected bool _isGrown;

        public bool _IsGrown {
            get { return _isGrown; }
        }


        /// <summary>
        /// With the default area of 0.01, each wet frame in Update adds 0.01 * 0.1 = 0.001 to the
        /// mass.
        /// </summary>
        protected float _area = 0.01f;
        public  float _attachmentArea;

        public float _Area {
            get { return _area; }
        }

        /// <summary>
        /// Mass that Update restores as soon as the wet timer reaches zero.
        /// </summary>
        protected float _normalMass;

        public float _NormalMass {
            get { return _normalMass; }
        }

        /// <summary>
        /// Grows cumulatively while wet. With area 0.01 over a full 120-frame soak it ends 0.12
        /// above _normalMass, and then drops straight back.
        /// </summary>
        protected float _mass;

        public float _Mass {
            get { return _mass; }
        }

        protected Vctr2 _forces = new Vctr2();

        public Vctr2 _Forces {
            get { return _forces; }
        }

        protected float _radius;

        public float _Radius {
            get { return _radius; }
        }

        protected float _buoyancy;

        public float _Buoyancy {
            get { return _buoyancy; }
        }

        protected bool _isFaceRight = true;

        public bool _IsFaceRight {
            get { return _isFaceRight; }
        }

        /// <summary>
        /// Per-frame displacement. Update adds it to _posMap after _fixSpd.
        /// </summary>
        protected Vctr2 _spd = new Vctr2();

        public Vctr2 _Spd {
            get { return _spd; }
        }

        protected bool _isFlyer;

        public bool _IsFlyer {
            get { return _isFlyer; }
        }

        #endregion

        #region 构造函数

        public Fliebject() { }

        public Fliebject(float ox, float oy)
            : base(ox, oy) {
        }

        /// <summary>
        /// px, py give the map position; ox, oy are passed to Sprite as the origin.
        /// </summary>
        public Fliebject(float px, float py, float ox, float oy)
            : base(px, py, ox, oy) {
            _posMap = new Vctr2(px, py);
        }

        #endregion

        #region 函数

        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        protected virtual void ChangeOrientation() { }

        internal virtual void HandleRotation() {
            return;
        }

        /// <summary>
        /// Fixed objects skip the line tests, but the on-line damping at the end still applies to
        /// them.
        /// </summary>
        internal virtual void HandleCollision() {
            if (!_isFixed) {
                foreach (Line line in Border._list) {
                    if (!line.Equals(_currentLine)) {
                        // A non-null result from Collision.Handle counts as contact. Only the
                        // first touching line is handled, because of the break below.
                        Vctr2 a = Collision.Handle(this, line);
                        if (a != null) {
                            // angle1 is the included angle between the velocity and the line's
                            // direction, and angle2 the included angle to the opposite direction.
                            float angle = _spd.ToAngle();
                            float angle1 = Angle.Included(angle, line._angle);
                            float angle2 = Angle.Included(angle, Angle.Revise(Nature._pi + line._angle));
                            float min = Math.Min(angle1, angle2);
                            // Only the magnitude of this halved, reversed speed survives: the next
                            // step redirects it. For example, an incoming speed of 4 leaves the
                            // object sliding at 2 along the line direction nearer its heading.
                            _spd = -_spd * 0.5f;

                            if (min == angle1) {
                                _spd = line._v2d.Direction() * _spd.Mgntd();
                            } else {
                                _spd = -_spd.Mgntd() * line._v2d.Direction();
                            }

                            _isOnLine   = true;
                            _currentLine = line;


                            break;
                        }
                    }
                }
            }

            // Runs on every call while the object is on a line, including the frame it lands,
            // taking 10% off the speed each time.
            if (_isOnLine) {
                _spd *= 0.9f;
            }
        }

        /// <summary>
        /// Needs a non-null _currentLine. v2d is the line direction rotated by a quarter turn, used
        /// as the line's normal. If the centre is closer than _radius, _fixSpd pushes it out along
        /// that normal by the overlap; with radius 10 and distance 7 the push is 3.
        /// </summary>
        protected virtual void HandleOnLine() {
            Vctr2 v2d = _currentLine._v2d.Rotate(-Nature._halfPi);
            _rttn = _currentLine._angle;
            float radius = _posMap.DisTo(_currentLine);
            if (radius < _radius) {
                _fixSpd = v2d.Direction() * (_radius - radius);
            }

            _spd *= 0.9f;
            // Speeds below 0.001 are treated as at rest and zeroed through Stop.
            if (_spd.Mgntd() < 0.001) {
                Stop();
            }

            // Nature.Cramer is given the normal through the position and the current line. When
            // its result is not on _currentLine, the object has slid past the line's end and
            // leaves it.
            Vctr2 v = Nature.Cramer(new Line(_posMap, v2d, 1), _currentLine);
            if (v.IsOnLine(_currentLine) == false) {
                LeaveLine();
            }
        }


        protected virtual void LeaveLine() {
            _isOnLine = false;
            _currentLine = null;
        }

        protected virtual void Stop() {
            _isStop = true;
            _spd.RZ();
        }

        /// <summary>
        /// The visible area has a 50-unit margin plus the radius on every side. At width 1024 and
        /// radius 10, X from -60 to 1084 counts as on screen.
        /// </summary>
        public bool IsInScreen() {
            if (_posScrn.X > Flyf._screenSize.X + 50 + _radius ||
                _posScrn.X < -50 - _radius ||
                _posScrn.Y > Flyf._screenSize.Y + 50 + _radius ||
                _posScrn.Y < -50 - _radius) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The comparisons are strict, so a position exactly on a border limit still counts as
        /// inside.
        /// </summary>
        public bool IsOutOfBorder() {
            if (_posMap.X < Border._minX || _posMap.X > Border._maxX || _posMap.Y < Border._minY ||
                _posMap.Y > Border._maxY) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called once per frame by Update during a burn, and each call counts one fire frame.
        /// </summary>
        public virtual void OnFire() {
            

            // End of a burn: counters reset and the object and every attachment go back to _color.
            if (_fireTime >=_maxFireTime) {
                _timeToFire = 0;
                _fireTime     = 0;
                _renderColor  = _color ;

                foreach (Attachment item in _attachments) {
                    item._renderColor = _color ;
                }

                return;
            }

            // Darkening begins after 36 fire frames, so it only shows when _maxFireTime is above
            // 37.
            if (_fireTime > 36) {
                _renderColor = Color.DarkRed;

                foreach (Attachment item in _attachments) {
                    item._renderColor = Color.DarkRed;
                }
            }

            _fireTime++;


            // rd.Next(15) returns 0 to 14, so a particle appears on about 2 frames in 15, and only
            // while the object is on screen. Each axis offset lies in [0, _radius).
            if (rd.Next(15) < 2 && IsInScreen()) {
                new Fire(_posMap.X + (float)rd.NextDouble() * _radius, _posMap.Y + (float)rd.NextDouble() * _radius);
                // The last entry of Particle._list gets the object's reversed speed plus
                // Nature._verticalVctr.
                Particle._list.Last.Value._spd = -_spd + Nature._verticalVctr;
            }
        }

        /// <summary>
        /// Getting wet puts out any burn by clearing both fire counters, and starts a 120-frame wet
        /// period.
        /// </summary>
        public virtual void GetWet(Water w) {
            _timeToFire = 0;
            _fireTime   = 0;

            _getWetTime = 120;
        }

        /// <summary>
        /// bn of zero or more bases the attachment on _attachments[bn], which must already exist or
        /// the indexer throws. A negative bn bases it on this object. _mainBase is always this
        /// object.
        /// </summary>
        public virtual void AddAttachment(Attachment a, int bn) {
            a._mainBase = this;

            if (bn >= 0) {
                a._base = _attachments[bn];
            } else {
                a._base = this;
            }

            a._bn = bn;
            _attachments.Add(a);
        }

        public override void Update() {
            // Adds to the current _mass rather than to _normalMass, so the extra weight
            // accumulates over the wet period.
            if (_getWetTime > 0) {
                _mass = _mass + _area * 0.1f;
                _getWetTime--;
            } else {
                _mass = _normalMass;
            }

            // The correction is applied before the regular speed, and both happen before the
            // screen position is recomputed below.
            _posMap += _fixSpd;
            _posMap += _spd;
            if (_timeToFire > 0) {
                _timeToFire--;
            }
            // OnFire runs only while _timeToFire exceeds _maxTimeToFire (312 here); the counter is
            // decremented every frame down to 0, before the test.
            if (_timeToFire > _maxTimeToFire ) {
                OnFire();
            }

            // A human-controlled object skips Sprite.Update, so its _posScrn is not recomputed
            // here; Flyf._map.Update receives it instead.
            if (!_isHumanControl) {
                base.Update();
            } else {
                Flyf._map.Update(this);
            }

            // Clearing here keeps a HandleOnLine push from repeating on later frames.
            _fixSpd.RTZ();
        }

        #endregion
    }
}
