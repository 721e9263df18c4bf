/*
 * Implements a mouth part held at a fixed rotation, mirrored to pi minus that rotation when facing
 * left. After normal placement it turns along the shooting direction or toward an eating target.
 */
using Microsoft.Xna.Framework;

namespace Flie
{
    public class Mouth:FlyerAttachment
    {
        public int _mode;
        #region 构造器和初始化
        public Mouth(Animation2D a, Fliebject b, Flyer mainBase, float disToBase, float angleToBase, float fixedRotation, float scale)
        {
            _base = b;
            _isRotationFix = true;
            _fixedRotation = fixedRotation;
            _fixedRotationR = _fixedRotation;
            _fixedRotationL = Nature._pi - _fixedRotationR;
            _disToBase = disToBase;
            _angleToBase = angleToBase;
            _angleToBaseR = angleToBase;
            _angleToBaseL = Nature._pi - _angleToBaseR;
            _scale = scale;
            _normalMass = 0.1f;
            _mass = _normalMass;
            _area = 0.02f;
            _mainBase = mainBase;
            _ov2d = new Vctr2(100, 100);
            _currentAnimation = a;
        }
        #endregion

        public override void Update()
        {
            base.Update();

            if (_mainBase._IsShoot)
            {
                _rttn = Nature._pi + _mainBase._Rttn;
            }

            // Checked after shooting, so eating wins when both flags are set. When facing right,
            // pi is added to match the horizontal flip applied in ChangeOrientation.
            if (_mainBase._IsEat)
            {
                if (!_isFaceRight)
                {
                    _rttn = _mainBase._AngleToDes;
                }
                else
                {
                    _rttn = _mainBase._AngleToDes + Nature._pi;
                }
            }
        }
    }
}
