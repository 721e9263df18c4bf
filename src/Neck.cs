/*
 * Implements a neck part that follows its base within a rotation arc like any FlyerAttachment, but
 * points along the main body's reversed heading while it shoots.
 */
using Microsoft.Xna.Framework;

namespace Flie
{
    public class Neck:FlyerAttachment
    {
        #region 构造器和初始化
        public Neck(Animation2D a, Fliebject b, Flyer mainBase, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float scale)
        {
            _ov2d = new Vctr2(50, 50);
            _currentAnimation = a;
            _base = b;
            _disToBase = disToBase;
            _angleToBase = angleToBase;
            _angleToBaseR = angleToBase;
            _angleToBaseL = Nature._pi - _angleToBaseR;
            _centreRotateAngle = centreRotateAngle;
            _centreRotateAngleR = _centreRotateAngle;
            _centreRotateAngleL = Nature._pi - centreRotateAngle;
            _rotateRange = rotateRange;
            _scale = scale;
            _mass = 0.1f;
            _area = 0.02f;
            _level = 0.2f;
            _mainBase = mainBase;
        }
        #endregion

        public override void Update()
        {
            base.Update();
            
            // Runs after base.Update, so it overrides the clamped rotation for this tick only; the
            // next Update recomputes it.
            if (_mainBase._IsShoot)
            {
                _rttn = Nature._pi + _mainBase._Rttn;
            }
        }
    }
}
