/*
 * Plant objects that sway with the wind. The parameterless constructor registers each plant in a
 * static list, and UpdateAll calls ThisUpdate on each, which rotates the plant and then its
 * attachments. Attachments and stamens are chained by index into _plantAttachments. Decorative
 * images are stored as offsets and drawn with animations cycled in list order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Flie {
    /// <summary>
    /// 植物模块
    /// </summary>
    public class PlantModel:NoneFlyer
    {
        protected float _swingMaxRoom       =      0.2f;
        /// <summary>
        /// Current sway offset, added to the rotation. It moves between -_swingMaxRoom and
        /// +_swingMaxRoom.
        /// </summary>
        protected float _swingRoom;
        protected float _swingSpd               =      0.01f;
        protected bool _swingFlag                 = true;

        protected List<Stamen> _stamens = new List<Stamen>();

        public List<Stamen> _Stamens {get { return _stamens; }}


        public List<Vctr2> _imagePosList = new List<Vctr2>();
        public int _petalNum;
        public Animation2D _animation;
        public Animation2D[] _imageAnimations;
        internal List<PlantAttachment> _plantAttachments = new List<PlantAttachment>();


        public float _SwingMaxRoom {get {return _swingMaxRoom;}}

        /// <summary>
        /// Only this constructor adds the plant to _list. Plants built with the four-argument
        /// constructor are skipped by UpdateAll and DrawAllImage.
        /// </summary>
        public PlantModel()
        {
            _list.Add(this);
        }

        public PlantModel(float x,float y,float ox,float oy):base(x,y,ox,oy)
        {

        }

        /// <summary>
        /// Declared without override, so it hides Fliebject.HandleRotation: a call through a
        /// Fliebject reference runs the base version instead. Example: centre 0, range 0.5, wind
        /// magnitude 2 and mass 1 widen the bounds to ±0.7 and give a swing step of 0.02, so the
        /// offset climbs to 0.2, then falls to -0.2.
        /// </summary>
        internal void HandleRotation() {
            if (_rotateRange == 0)
            {
                _rttn = _centreRotateAngle;
                return;
            }
            _rttn = Environment._WindSpdAngle;
            float a = Angle.Revise(_centreRotateAngle);

            if (Math.Abs(Angle.Included(_rttn ,a))> _rotateRange )
            {
                // The clamp bounds widen with wind strength over mass, and the rotation snaps to
                // whichever bound is nearer the wind angle.
                float angleR = a - _rotateRange - Environment._WindSpdMgntd / _mass *0.1f;
                float angleL = a + _rotateRange + Environment._WindSpdMgntd / _mass * 0.1f;

                float angle1 = Math.Abs(Angle.Included(_rttn, angleR));
                float angle2 = Math.Abs(Angle.Included(_rttn, angleL));
                if (angle1 < angle2 )
                {
                    _rttn = angleR;
                }
                else
                {
                    _rttn = angleL;
                }
            }

            // Stronger wind or lighter mass makes the swing faster. No wind stops it at its
            // current offset.
            _swingSpd = Environment._WindSpdMgntd / _mass * 0.01f;

            if (_swingFlag)
            {
                if (_swingRoom <_swingMaxRoom )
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
                if (_swingRoom > -_swingMaxRoom )
                {
                    _swingRoom -= _swingSpd;
                }
                else
                {
                    _swingFlag = true;
                }
            }
            _rttn +=_swingRoom;

        }

        /// <summary>
        /// The plant is rotated before its attachments, so they see this frame's rotation.
        /// </summary>
        public void ThisUpdate() {
            HandleRotation();


            foreach (PlantAttachment item in _plantAttachments) {
                item.HandleRotation();
            }
        }

        /// <summary>
        /// Uses _plantAttachments, separate from Fliebject's _attachments. A bn of zero or more
        /// must index an attachment added earlier; a negative bn bases it on the plant.
        /// </summary>
        public void AddAttachment(PlantAttachment pa, int bn)
        {
            pa._mainBase = this;

            if (bn >=0)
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
        /// sn must index an existing plant attachment. There is no negative case, so a stamen
        /// always sits on an attachment.
        /// </summary>
        public void AddStamen(Stamen s,int sn)
        {
            s._mainBase   = this;
            s._base        = _plantAttachments[sn];

            s._Sn          = sn;
            _stamens.Add(s);
        }


        protected static List<PlantModel> _list = new List<PlantModel>();

        public static void UpdateAll() {
            foreach (PlantModel item in _list) {
                item.ThisUpdate();
            }
        }

        /// <summary>
        /// Stores the point relative to the current _posMap. A plant at (100, 200) given (130, 180)
        /// stores (30, -20).
        /// </summary>
        public void AddImagePos(float x,float y)
        {
            _imagePosList.Add(new Vctr2(x, y)- _posMap);
        }

        /// <summary>
        /// Adds n points stepped by itvX and itvY, each jittered by up to disperse on both axes.
        /// With x 0, itvX 10, n 3 and disperse 0, the points are at x = 0, 10 and 20.
        /// </summary>
        public void AddPlantyImage(float x,float y ,int n,float itvX,float itvY,float disperse)
        {
            Random rd = new Random();
            for (int i = 0; i < n; i++) {
                AddImagePos(x +i*itvX + (float)rd.NextDouble() * disperse, y +i*itvY+ (float)rd.NextDouble() * disperse);
            }
        }

        /// <summary>
        /// Each stored offset is drawn at Flyf._map._posScrn plus the offset, cycling through
        /// _imageAnimations by index. When _imageAnimations is null, nothing is drawn.
        /// </summary>
        public void DrawImage(SpriteBatch sb)
        {
            int i = 0;
            foreach (Vctr2 imagePos in _imagePosList) {
                if (_imageAnimations!=null) {
                    _imageAnimations[(i++) % _imageAnimations.Length].Play(this,sb,Flyf._map._posScrn + imagePos, new Vctr2(100, 100), 1,
                              _level);
                }
            }
        }

        public static void DrawAllImage(SpriteBatch sb)
        {
            foreach (PlantModel item in _list) {
                item.DrawImage(sb);
            }
        }
    }
}
