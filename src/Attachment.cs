/*
 * Implements a part that hangs off another object, its base, at a fixed distance and angle. Both
 * are measured in the base's rotated frame and scaled with the base. Each Init stores those
 * offsets plus mirrored copies (pi minus the angle) for when the owner faces left, and the first
 * Init also adds the part's area to its base's _attachmentArea. Every Update places the part from
 * its base's current position, rotation and scale, and copies the base's speed. A part with no
 * base falls back to NoneFlyer's own update instead.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Flie
{
    public class Attachment : NoneFlyer
    {
        #region 变
        /// <summary>
        /// 基体对象
        /// </summary>
        public Fliebject _base;

        /// <summary>
        /// 基体在部件数组中的index，-1为主体
        /// </summary>
        public int _bn;

        /// <summary>
        /// 父基体
        /// </summary>
        public Fliebject _mainBase;

        /// <summary>
        /// 固定旋转的角度
        /// </summary>
        protected bool _isRotationFix = false;
        /// <summary>
        /// Rotations used when _isRotationFix is set; the R and L values mirror each other for
        /// right and left facing.
        /// </summary>
        protected float _fixedRotation;
        protected float _fixedRotationR;
        protected float _fixedRotationL;

        /// <summary>
        /// 当方向是右方为没右方基体的角度, 然后左方时为右方角度的相反值
        /// </summary>
        protected float _angleToBaseR;
        /// <summary>
        /// Example: an angle of 0.2 gives a left angle of about 2.94, the same offset mirrored
        /// across the vertical axis.
        /// </summary>
        protected float _angleToBaseL;

        /// <summary>
        /// 当前是否为人类控制的状态
        /// </summary>
        protected bool _isBaseHumanControl;
        #endregion

        #region 创建 
        /// <summary>
        /// 到基体的距离
        /// </summary>
        protected float _disToBase;
        /// <summary>
        /// 到基体的距离
        /// </summary>
        public float _DisToBase { get { return _disToBase; } }

        /// <summary>
        /// 对当前基体的角度
        /// </summary>
        protected float _angleToBase;
        /// <summary>
        /// 对当前基体的角度
        /// </summary>
        public float _AngleToBase { get { return _angleToBase; } }

        /// <summary>
        /// 初始化创建 1
        /// </summary>
        /// <param name="b">基体</param>
        /// <param name="disToBase">到基体的距离</param>
        /// <param name="angleToBase">到基体的角度</param>
        /// <param name="centreRotateAngle">中心旋转角度</param>
        /// <param name="rotateRange">旋转的范围</param>
        /// <param name="mass">质量</param>
        /// <param name="area">表面积</param>
        /// <param name="scale">缩放</param>
        /// <param name="level">渲染层</param>
        public void Init(Fliebject b, float disToBase, float angleToBase, float centreRotateAngle
            , float rotateRange, float mass, float area, float scale, float level)
        {
            // Adds this part's area to the base.
            _isFixed = true;
            // The base must be non-null here, since its area and control flag are read at once.
            _base = b;
            // Area is added every time Init runs with this base, so calling it twice counts the
            // part twice.
            _base._attachmentArea += area;
            _disToBase = disToBase;
            _angleToBase = angleToBase;
            _angleToBaseR = angleToBase;
            _angleToBaseL = Nature._pi - _angleToBaseR;
            // Copied once at creation; later changes to the base's flag are not seen here.
            _isBaseHumanControl = _base._isHumanControl;
            _centreRotateAngleR = centreRotateAngle;
            _centreRotateAngleL = Nature._pi - centreRotateAngle;
            _centreRotateAngle = _centreRotateAngleR;
            _rotateRange = rotateRange;
            // _maxScale and _scale start equal; subclasses may reset _scale afterwards.
            _maxScale = scale;
            _scale = scale;
            _normalMass = mass;
            _mass = mass;
            _area = area;
            _level = level;
        }
        /// <summary>
        /// 初始化创建 2
        /// </summary>
        /// <param name="disToBase">到基体的距离</param>
        /// <param name="angleToBase">到基体的角度</param>
        /// <param name="centreRotateAngle">中心旋转角度</param>
        /// <param name="rotateRange">旋转的范围</param>
        /// <param name="mass">质量</param>
        /// <param name="area">表面积</param>
        /// <param name="scale">缩放</param>
        /// <param name="level">渲染层</param>
        public void Init(float disToBase, float angleToBase, float centreRotateAngle
            , float rotateRange, float mass, float area, float scale, float level)
        {
            // Same as the first Init, but it leaves _base unset and adds no area, for parts whose
            // base is wired in later, as Plant.AddAttachment does.
            _isFixed = true;
            _disToBase = disToBase;
            _angleToBase = angleToBase;
            _angleToBaseR = angleToBase;
            _angleToBaseL = Nature._pi - _angleToBaseR;
            _centreRotateAngleR = centreRotateAngle;
            _centreRotateAngleL = Nature._pi - centreRotateAngle;
            _centreRotateAngle = _centreRotateAngleR;
            _rotateRange = rotateRange;
            _maxScale = scale;
            _scale = scale;
            _normalMass = mass;
            _mass = mass;
            _area = area;
            _level = level;
        }

        public Attachment() { }
        public Attachment(string s, Fliebject b, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(ox, oy)
        {
            // A path-based animation is always sliced into four frames at level 0.
            _currentAnimation = new Animation2D(this, s, 4, 0);
            Init(b, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level);
        }
        public Attachment(Animation2D a, Fliebject b, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(ox, oy)
        {
            _currentAnimation = a;
            Init(b, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level);
        }
        public Attachment(Animation2D a, Animation2D ab, Fliebject b, float disToBase, float angleToBase
            , float centreRotateAngle, float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(ox, oy)
        {
            _currentAnimation = a;
            // Stores a second animation alongside the main one.
            _currentBackA = ab;
            Init(b, disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level);
        }


        public Attachment(Animation2D a, float disToBase, float angleToBase, float centreRotateAngle
            , float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(ox, oy)
        {
            _currentAnimation = a;
            Init(disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level);
        }
        public Attachment(Animation2D a, Animation2D ab, float disToBase, float angleToBase, float centreRotateAngle
            , float rotateRange, float mass, float area, float scale, float level, float ox, float oy)
            : base(ox, oy)
        {
            _currentAnimation = a;
            _currentBackA = ab;
            Init(disToBase, angleToBase, centreRotateAngle, rotateRange, mass, area, scale, level);
        }
        #endregion

        public override void Update()
        {
            if (_base != null)
            {
                // Polar offset in the base's frame. Example: distance 116, base scale 0.5, angle 0
                // and base rotation -pi/2 give an offset of (0, -58), so the part sits 58 units
                // above the base. The base's position is read now, so a base must be updated
                // before its parts in the same tick or the part trails by one tick.
                _posMap.X = _disToBase * _base._scale * (float)Math.Cos(_angleToBase + _base._Rttn) + _base._PosMap.X;
                _posMap.Y = _disToBase * _base._scale * (float)Math.Sin(_angleToBase + _base._Rttn) + _base._PosMap.Y;
                // Matching the base's speed keeps any physics that reads _Spd consistent with the
                // part being carried along.
                _Spd.Copy(_base._Spd);
                // Fire handling here covers attached parts only; detached parts go through
                // base.Update.
                if (_timeToFire > _maxTimeToFire)
                {
                    OnFire();
                }
            }
            else
            {
                base.Update();
            }


            // Screen position is recomputed in both branches from the map's current screen offset.
            _posScrn = _posMap + Flyf._map._PosScrn;
        }
    }
}
