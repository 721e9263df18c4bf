/*
 * Implements a plant part that bends with the wind. Each Update it computes a target angle from
 * its base and leans toward the wind within an arc around that target, widened by wind over mass.
 * It then adds a back-and-forth swing whose speed also scales with wind over mass, before
 * Attachment.Update places it. Collision handling runs only for parts with no base.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace Flie
{
    [XmlRoot]
    public class PlantAttachment:Attachment
    {
        #region 摆动
        protected float _swingSpd = 0.01f;
        protected float _swingRoom;
        protected bool _swingFlag = true;
        protected float _swingMaxRoom = 0.1f;
        #endregion

        #region 拓展的成员
        #region 掉落种子
        protected int _dropCounter;
        protected int _dropItv = 40;
        #endregion
        #endregion

        #region 构造器初始化
        /// <summary>
        /// Runs after the base constructor, so parts begin at zero scale while _maxScale keeps the
        /// value passed in.
        /// </summary>
        private void Init()
        {
            _scale = 0;
            _radius = 30;
        }
        public PlantAttachment()
            : base()
        {
            Init();
        }
        public PlantAttachment(string s, Fliebject b, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(s, b, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level, ox, oy)
        {
            Init();
        }
        public PlantAttachment(Animation2D a, Fliebject b, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level,
            float ox, float oy)
            : base(a, b, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level, ox, oy)
        {
            Init();
        }


        public PlantAttachment(Animation2D a, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level,
            float ox, float oy)
            : base(a, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level, ox, oy)
        {
            Init();
        }
        #endregion

        #region Treatment
        //处理角重力
        //给方向旋转添加滞缓性效果
        internal override void HandleRotation()
        {
            float fD;//旋转限位
            //如果有基体
            if (_base != null)
            {
                fD = _centreRotateAngle + _base._Rttn;
            }
            else//如果没基体
            {
                // A detached part uses its own velocity direction as the target.
                fD = _spd.ToAngle();
            }

            //如果是无限位旋转
            if (_rotateRange == 0)
            {
                _rttn = fD;
                return;
            }

            #region 拓展
            // Before clamping, the part points along the wind.
            _rttn = Environment._WindSpdAngle;
            #endregion
            fD = Angle.Revise(fD);//将目标角度转正，方便后面的角度差比较
            if (Math.Abs(Angle.Included(_rttn, fD)) > _rotateRange)
            {
                // Stronger wind or a lighter part widens the arc. Example: wind magnitude 2 and
                // mass 0.3 add about 0.067 radians on each side.
                float fDR = fD - _rotateRange
                    #region 拓展
                    - Environment._WindSpdMgntd / _mass * 0.01f
                    #endregion
 ;//差角必须大于这个角度
                float fDL = fD + _rotateRange
                    #region 拓展
                    + Environment._WindSpdMgntd / _mass * 0.01f
                    #endregion
 ;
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

            #region 摆动
            // With the same numbers the swing moves about 0.0067 per call, so going from 0 to the
            // 0.1 limit takes about 15 calls. With no wind the swing stays where it is.
            _swingSpd = Environment._WindSpdMgntd / _mass * 0.001f;
            if (_swingFlag)
            {
                if (_swingRoom < _swingMaxRoom)
                {
                    _swingRoom += _swingSpd;
                }
                else
                {
                    _swingFlag = false;
                }
            }
            else
            {
                if (_swingRoom > -_swingMaxRoom)
                {
                    _swingRoom -= _swingSpd;
                }
                else
                {
                    _swingFlag = true;
                }
            }
            // The swing is added after clamping, so the final angle can pass the arc by up to
            // _swingMaxRoom plus one step.
            _rttn += _swingRoom;
            #endregion
        }
        #endregion

        public override void Update()
        {
            //转向处理
            HandleRotation();
            if (_base == null)
            {
                HandleCollision();
            }

            base.Update();
        }
    }
}
