/*
 * Adds flight physics to Fliebject. When not resting on a line, Update adds gravity and, unless
 * the object is fixed, an air force from its speed relative to the wind. It then runs the
 * Fliebject update and updates each attachment after the host. Draw draws the host and then its
 * attachments.
 */
#region

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace Flie {
    public class Plane : Fliebject {
        public static LinkedList<Plane> _dyingList = new LinkedList<Plane>(); //死亡列表

        private void Init() {
            _airResistance = new Vctr2();
        }

        #region 构造函数

        public Plane() { }

        public Plane(float ox, float oy)
            : base(ox, oy) {
            Init();
        }

        public Plane(float x, float y, float ox, float oy)
            : base(x, y, ox, oy) {
            Init();
        }

        #endregion

        #region 函数

        /// <summary>
        /// v is the speed relative to the wind. Its component along the body normal is scaled by
        /// cos of the angle to the nearer normal, written as sin(π/2 − min). The force points along
        /// the normal farther from v, opposing the flow. At area 0.01 and |v| of 10, the force is
        /// 0.025 when the flow is head-on to the body and 0.0125 at 60°. Attachments add plain drag
        /// along -v.
        /// </summary>
        public void HandleAirResistance() {
            Vctr2 v   = _spd - Environment._WindSpd;
            float mgntd = v.Mgntd();
            float r     = (float)(0.25 * _area) * mgntd;
            float angle = v.ToAngle();
            float angle1 = _rttn - Nature._halfPi;
            float angle2 = _rttn + Nature._halfPi;
            float angle3 = Angle.Included(angle1, angle);
            float angle4 = Angle.Included(angle2, angle);
            r *= ((float)System.Math.Sin(Nature._halfPi - System.Math.Min(angle3, angle4)));

            if (angle3 > angle4) {
                _airResistance = Vctr2.From(angle1) * r ;
            } else {
                _airResistance = Vctr2.From(angle2) * r ;
            }

            _airResistance += -v.Direction() * (float)(0.25 * _attachmentArea) * mgntd;
        }

        /// <summary>
        /// 飞机物理方面的更新
        /// </summary>
        public override void Update() {
            // _mass here is last frame's value, because Fliebject.Update recomputes it afterwards.
            // It must be non-zero for the division.
            if (!_isOnLine) {
                _spd += Nature.Gacc;
                if (!_isFixed) {
                    HandleAirResistance();
                    _spd += _airResistance / _mass;
                }
            }

            // Moves the host first so attachments update against its new position.
            base.Update();
            foreach (Attachment a in _attachments) {
                a.Update();
            }
        }

        /// <summary>
        /// 飞机的图像显示
        /// </summary>
        public override void Draw(SpriteBatch sb) {
            // Attachments are drawn after the host, in the order they were added.
            base.Draw(sb);

            for (int i = 0; i < _attachments.Count; i++) {
                _attachments[i].Draw(sb);
            }
        }

        #endregion
    }
}
