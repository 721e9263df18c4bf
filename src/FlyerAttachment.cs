/*
 * Implements a part of a flying creature that mirrors itself to match its base's facing. It turns
 * in one of three ways: to a fixed angle, rigidly with its base, or against the base's motion
 * within a limited arc around a centre angle. Update runs HandleRotation, then ChangeOrientation,
 * then Attachment.Update to position the part, so the rotation chosen first is what the facing
 * step adjusts.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class FlyerAttachment:Attachment
    {
        /// <summary>
        /// This field hides Attachment._mainBase. Code holding the object as an Attachment reads
        /// the other field, which these constructors leave unset.
        /// </summary>
        protected Flyer _mainBase;

        public FlyerAttachment() { }
        public FlyerAttachment(string s, Fliebject b, Flyer mb, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(s, b, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level, ox, oy)
        {
           
            _mainBase = mb;
        }
        public FlyerAttachment(Animation2D a, Fliebject b, Flyer mb, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(a, b, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level, ox, oy)
        {
            
            _mainBase = mb;
        }
        public FlyerAttachment(Animation2D a, Animation2D ab, Fliebject b, Flyer mb, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(a, ab, b, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level, ox, oy)
        {
            
            _mainBase = mb;
        }

        protected override void ChangeOrientation()
        {
            //更改朝向
            if (_base._IsFaceRight)
            {
                // Facing is copied from the base on every call, so the part always matches it.
                _angleToBase = _angleToBaseR;
                _centreRotateAngle = _centreRotateAngleR;
                _fixedRotation = _fixedRotationR;
                _sprtEfcts = SpriteEffects.FlipHorizontally;

                // Subtracting pi each call does not build up, because every path of HandleRotation
                // assigns _rttn afresh before this runs.
                _rttn = Angle.Revise(_rttn - Nature._pi);
                _isFaceRight = true;
            }
            else
            {
                _angleToBase = _angleToBaseL;
                _centreRotateAngle = _centreRotateAngleL;
                _fixedRotation = _fixedRotationL;
                _sprtEfcts = SpriteEffects.None;
                _isFaceRight = false;
            }
            base.ChangeOrientation();
        }

        internal override void HandleRotation()
        {
            //旋转限制位数
            //如果是FixedRotation
            if (_isRotationFix)
            {
                _rttn = _fixedRotation;
                return;
            }

            //如果是CentreRotation
            if (_rotateRange == 0)
            {
                // With no arc the part turns rigidly with its base.
                _rttn = _centreRotateAngle + _base._Rttn;
                return;
            }
            //如果是飞行器的附属部件，且主体正在运动，就朝着速度方向
            if (_base._IsFlyer)
            {
                if (!_base._isOnLine)
                {
                    // Points opposite the base's velocity, so the part trails behind the motion.
                    _rttn = (-_base._Spd).ToAngle();
                }
                else
                {
                    // While a flying base is on a line, the part hangs along gravity instead.
                    _rttn = Nature.Gacc.ToAngle();
                }
            }
            //其他物体都是朝着速度方向旋转
            else
            {
                _rttn = (-_base._Spd).ToAngle();
            }
            float fD = Angle.Revise(_centreRotateAngle + _base._Rttn);//将目标角度转正，方便后面的角度差比较
            // Outside the arc, the rotation snaps to whichever edge is nearer. Example: target
            // 1.0, range 0.2 and a computed 2.0 give edges 0.8 and 1.2 at distances 1.2 and 0.8,
            // so _rttn becomes 1.2.
            if (Math.Abs(Angle.Included(_rttn, fD)) > _rotateRange)
            {
                float fDR = fD - _rotateRange;//差角必须大于这个角度
                float fDL = fD + _rotateRange;
                float fAbsR = Math.Abs(Angle.Included(_rttn, fDR));
                float fAbsL = Math.Abs(Angle.Included(_rttn, fDL));
                if (fAbsR < fAbsL)
                {
                    _rttn = fDR;
                }
                else
                {
                    _rttn = fDL;
                }
            }

        }


        public override void Update()
        {
            //转向处理
            HandleRotation();
            //更改Scale
            ChangeOrientation();
            base.Update();
        }
    }
}
