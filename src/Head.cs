/*
 * A flyer's head part that turns toward the flyer's destination while the flyer shoots or eats.
 * Both constructors store the right-facing rotation and base angle, and derive the left-facing
 * versions as π minus each. Only the second constructor sets animations and the origin offset.
 * Update runs the attachment's usual update first, then may overwrite _rttn from the main flyer's
 * state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class Head:FlyerAttachment
    {
        protected Animation2D _eating, _normal, _attacking;
        public Head(Fliebject b, Flyer mainBase,
            float disToBase, float angleToBase, float fixedRotation, float scale)
            :base()
        {
            _base = b;
            
            _isRotationFix = true;
            this._fixedRotation = fixedRotation;
            _fixedRotationR = _fixedRotation;
            // Mirror for facing left: a fixedRotation of 0.1 gives a left value of π-0.1 ≈ 3.04.
            _fixedRotationL = (float)Math.PI - _fixedRotationR;
            this._disToBase = disToBase;
            this._angleToBase = angleToBase;
            _angleToBaseR = angleToBase;
            _angleToBaseL = (float)Math.PI - _angleToBaseR;
            this._scale = scale;
            _normalMass = 0.1f;
            _mass = _normalMass;
            _area = 0.02f;
            _mainBase = mainBase;
            _level = 0.5f;
        }

        public Head(Animation2D a, Animation2D ab, Fliebject b,Flyer mainBase,
            float disToBase, float angleToBase, float fixedRotation, float scale)
            : base()
        {
            _normal = a;
            _currentAnimation = _normal;
            // With a null back animation, _currentBackA keeps whatever value it already had.
            if (ab != null)
            {
                _currentBackA = ab;
            }
            _ov2d = new Vctr2(100, 100);
            _base = b;

            _isRotationFix = true;
            this._fixedRotation = fixedRotation;
            _fixedRotationR = _fixedRotation;
            _fixedRotationL = (float)Math.PI - _fixedRotationR;
            this._disToBase = disToBase;
            this._angleToBase = angleToBase;
            _angleToBaseR = angleToBase;
            _angleToBaseL = (float)Math.PI - _angleToBaseR;
            this._scale = scale;
            _normalMass = 0.1f;
            _mass = _normalMass;
            _area = 0.02f;
            _mainBase = mainBase;
            _level = 0.5f;
        }

        public override void Update()
        {
            base.Update();

            // Shooting takes priority: the head points opposite the flyer's rotation, and the
            // eating branch below is skipped.
            if (_mainBase._IsShoot)
            {
                _rttn = (float)Math.PI + _mainBase._Rttn;
            }
            if (_mainBase._IsEat&&!_mainBase._IsShoot)
            {
                if (!_isFaceRight)
                {
                    // When facing left, the head follows the destination only when the angle lies
                    // beyond ±1.8708. When facing right, it follows only inside (0.3-_halfPi,
                    // _halfPi-0.3), turned by π. In every other case _rttn keeps the value set by
                    // base.Update.
                    if (_mainBase._AngleToDes < -1.8708f || _mainBase._AngleToDes > 1.8708f)
                    {
                        _rttn = _mainBase._AngleToDes;
                        return;
                    }
                }
                if (_isFaceRight && _mainBase._AngleToDes > 0.3f - Nature._halfPi && _mainBase._AngleToDes < Nature._halfPi - 0.3f)
                {
                    _rttn = _mainBase._AngleToDes + (float)Math.PI;
                }
            }
        }
    }
}
