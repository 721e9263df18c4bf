/*
 * Implements a plant made of a body plus a tree of PlantAttachment parts and Stamen parts, kept in
 * two lists in which each part names its parent by index. Plants created without isBack join the
 * static _list, which DrawAllFore walks. A plant made from a PlantModel copies the model's
 * settings and rebuilds every part as a new object. Each Update then copies the model's rotations
 * onto those parts and places them from their parents. The static HandleRemove and UpdateAll fade
 * objects out by lowering alpha in steps of 15.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    [XmlRoot]
    public class Plant : NoneFlyer
    {
        #region 各种属性
        #region 花部件
        /// <summary>
        /// 花部件 单独保存
        /// </summary>
        public List<PlantAttachment> _plantAttachments = new List<PlantAttachment>();
        /// <summary>
        /// 花丝
        /// </summary>
        public List<Stamen> _stamens = new List<Stamen>();
        #endregion

        #region 摆动，生长
        public static List<Plant> _list = new List<Plant>();
        protected float _swingMaxRoom;

        protected PlantModel _model;

        /// <summary>
        /// Number of updates left in which growth uses the fast rate; GrowMoist sets it to 12.
        /// </summary>
        protected int _growMoistTime;
        protected float _normalGrowSpd = 0.006f;
        protected float _fastGrowSpd = 0.04f;
        protected float _growSpd;
        protected int _growIndex = -1;
        #endregion

        #region 拓展的成员

        #region 掉落花瓣
        protected int _dropCounter;
        protected int _dropItv = 40;
        #endregion

        #endregion
        #endregion

        protected float g;//测试

        #region 构造函数
        /// <summary>
        /// 标准
        /// </summary>
        public void Init(bool isBack)
        {
            // Background plants stay out of _list and so are not drawn by DrawAllFore.
            if (!isBack)
            {
                _list.Add(this);
            }
            _spd.RTZ();
            _isOnLine = true;
            _growSpd = _normalGrowSpd;
        }
        /// <summary>
        /// The parameterless constructor treats the plant as background, so it is not added to
        /// _list.
        /// </summary>
        public Plant() { Init(true); }
        public Plant(float x, float y, float ox, float oy, bool isBack)
            : base(x, y, ox, oy)
        {
            Init(isBack);
        }

        /// <summary>
        /// Model parts are copied rather than shared, so each plant holds its own positions and
        /// rotations, while animation objects are passed by reference.
        /// </summary>
        public Plant(float x, float y, PlantModel model, bool isBack)
        {
            Init(isBack);
            _posMap.Set(x, y);
            _model = model;
            _area = _model._Area;
            _normalMass = _model._NormalMass;
            _mass = _model._Mass;
            // Scale starts at 0, while _maxScale comes from the model.
            _scale = 0;
            _maxScale = _model._MaxScale;
            _rotateRange = _model._RotateRange;
            _centreRotateAngle = _model._CentreRotateAngle;
            _ov2d = new Vctr2(_model._Ov2d);//此处不能使用 = 否则会变成引用型克隆，对其中Plantattachment产生不可预测结果
            _swingMaxRoom = _model._SwingMaxRoom;
            _currentAnimation = _model._animation;

            #region 花部件
            // Copying in list order means each copied part's _bn already points at a copied entry
            // when AddAttachment looks it up.
            for (int i = 0; i < _model._plantAttachments.Count; i++)
            {
                AddAttachment(new PlantAttachment
                    (_model._plantAttachments[i]._currentAnimation, _model._plantAttachments[i]._DisToBase,
                    _model._plantAttachments[i]._AngleToBase, _model._plantAttachments[i]._CentreRotateAngle,
                    _model._plantAttachments[i]._RotateRange, _model._plantAttachments[i]._Mass,
                    _model._plantAttachments[i]._Area, _model._plantAttachments[i]._MaxScale,
                    _model._plantAttachments[i]._Level, _model._plantAttachments[i]._Ov2d.X,
                    _model._plantAttachments[i]._Ov2d.Y), _model._plantAttachments[i]._bn);
            }
            #endregion
            #region 花丝
            for (int i = 0; i < _model._Stamens.Count; i++)
            {
                AddStamen(new Stamen
                    (_model._Stamens[i]._DisToBase,
                    _model._Stamens[i]._AngleToBase, _model._Stamens[i]._CentreRotateAngle,
                    _model._Stamens[i]._RotateRange, _model._Stamens[i]._Mass,
                    _model._Stamens[i]._Area, _model._Stamens[i]._MaxScale,
                    _model._Stamens[i]._Level, _model._Stamens[i]._Ov2d.X,
                    _model._Stamens[i]._Ov2d.Y), _model._Stamens[i]._Sn);
            }
            #endregion
        }
        #endregion

        #region 使用plantModel生长
        public void UsingModel()
        {
            // The body takes the model's rotation plus g instead of computing its own.
            _rttn = _model._Rttn + g;
            int i = 0;
            // i pairs each part with the model part at the same position, which holds because the
            // constructor copied them in order.
            foreach (PlantAttachment p in _plantAttachments)
            {
                p._Rttn = _model._plantAttachments[i++]._Rttn;
            }

            //配件定位
            foreach (PlantAttachment p in _plantAttachments)
            {
                // Uses the same polar placement as Attachment.Update. Going in list order places
                // each parent before its children, so children read their parent's position from
                // this tick.
                p._PosMap.X = p._DisToBase * p._base._scale * (float)Math.Cos(p._AngleToBase + p._base._Rttn)
                    + p._base._PosMap.X;
                p._PosMap.Y = p._DisToBase * p._base._scale * (float)Math.Sin(p._AngleToBase + p._base._Rttn)
                    + p._base._PosMap.Y;
                //posScrn and activate fire behavior
                p._posScrn = p._PosMap + Flyf._map._posScrn;
                if (p._timeToFire > p._MaxTimeToFire)
                {
                    p.OnFire();
                }
            }
        }
        #endregion

        #region 循环
        public override void Update()
        {
            // After GrowMoist, 12 updates run at 0.04 and then the rate drops back to 0.006.
            if (_growMoistTime > 0)
            {
                _growSpd = _fastGrowSpd;
                _growMoistTime--;
            }
            else
            {
                _growSpd = _normalGrowSpd;
            }


            _posScrn = _posMap + Flyf._map._posScrn;
            // Without a model, attachments are neither rotated nor placed here; stamens are still
            // updated.
            if (_model != null)
            {
                UsingModel();
            }

            foreach (Stamen s in _stamens)
            {
                s.Update();
            }

            if (_timeToFire > _maxTimeToFire)
            {
                OnFire();
            }
        }

        /// <summary>
        /// 添加部件
        /// </summary>
        /// <param name="bn">-1父体，主body。其他的则为数组中的index</param>
        public void AddAttachment(PlantAttachment pa, int bn)
        {
            pa._mainBase = this;
            // Parents must be added before their children: bn must be below the current attachment
            // count or the lookup throws. Any negative value attaches the part to the body.
            if (bn >= 0)
            {
                pa._base = _plantAttachments[bn];
            }
            else
            {
                pa._base = this;
            }
            pa._bn = bn;
            _plantAttachments.Add(pa);
        }

        /// <summary>
        /// 添加花丝
        /// </summary>
        /// <param name="sn">花部件的index</param>
        public void AddStamen(Stamen s, int sn)
        {
            s._mainBase = this;
            // sn must index an existing attachment; stamens have no option to attach to the body.
            s._base = _plantAttachments[sn];
            s._Sn = sn;
            _stamens.Add(s);
        }

        /// <summary>
        /// 清除动画
        /// </summary>
        /// <param name="pa"></param>
        public static void HandleRemove(PlantAttachment pa)
        {
            // Only parts on a line fade.
            if (pa._isOnLine)
            {
                // Alpha is a byte, so the check is done in int to avoid wrapping below zero.
                // Example: 40 becomes 25, then 10, then 0.
                if (pa._renderColor.A - 15 > 0)
                {
                    pa._renderColor.A -= 15;
                }
                else
                {
                    pa._renderColor.A = 0;
                }
            }
        }

        /// <summary>
        /// 浇水成长
        /// </summary>
        public void GrowMoist() { _growMoistTime = 12; }

        public static void UpdateAll()
        {
            if (Plane._dyingList.Count == 0) { return; }

            LinkedListNode<Plane> l = Plane._dyingList.First;
            while (l != null)
            {
                // Only planes near a line or marked deleted fade; the rest are updated with their
                // alpha unchanged.
                if (l.Value._currentNearLine != null || l.Value._isDel)
                {
                    if (l.Value._renderColor.A - 15 > 0)
                    {
                        l.Value._renderColor.A -= 15;
                    }
                    else
                    {
                        // Example: alpha 20 becomes 5 on one call. On the next call 5 - 15 is not
                        // positive, so alpha is set to 0 and the node is removed without a final
                        // Update.
                        l.Value._renderColor.A = 0;
                        // The next node is read before removal so the walk can continue after the
                        // list changes.
                        LinkedListNode<Plane> t = l;
                        l = l.Next;
                        Plane._dyingList.Remove(t);
                        continue;
                    }
                }
                l.Value.Update();
                l = l.Next;
            }
        }
        #endregion


        #region 绘制
        /// <summary>
        /// 绘制自身主体
        /// </summary>
        public override void Draw(SpriteBatch sb)
        {
            // The body is drawn first, then its parts, then its stamens.
            _currentAnimation.Play(this, sb);
            foreach (PlantAttachment p in _plantAttachments)
            {
                p.Draw(sb);
            }
            foreach (Stamen s in _stamens)
            {
                s.Draw(sb);
            }
        }

        public static void DrawAllBack(SpriteBatch sb)
        {
        }
        public static void DrawAllFore(SpriteBatch sb)
        {
            foreach (Plant p in _list)
            {
                p.Draw(sb);
            }

            // Dying planes are drawn here too, after all registered plants.
            foreach (Plane p in Plane._dyingList)
            {
                p.Draw(sb);
            }
        }
        #endregion
    }
}
