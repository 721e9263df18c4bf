/*
 * Base drawable object with a map position, a screen position, an origin, rotation, scale, a layer
 * level and colours. Update derives the screen position by adding the map's screen offset. Draw
 * plays an optional back animation just under the sprite's level, then the current animation.
 */
#region

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace Flie {
    public class Sprite {
        #region 变量声明

        public Animation2D   _currentAnimation;
        public Animation2D   _currentBackA;
        protected float      _maxScale;
        protected SpriteEffects _sprtEfcts;

        public float _MaxScale {
            get { return _maxScale; }
        }

        public float _Level {
            get { return _level; }
        }

        public SpriteEffects _SprtEfcts {
            get { return _sprtEfcts; }
        }

        protected Vctr2 _v2d       = new Vctr2(0, 0);
        protected float _rttn;

        public float _Rttn {
            get { return _rttn; }
            set { _rttn = value; }
        }

        public float  _scale  = 1;
        /// <summary>
        /// Layer value. Draw puts the back animation at this value minus 0.01.
        /// </summary>
        protected float _level = 1;
        public Color  _renderColor = Color.White;
        public Color  _backColor   = Color.White;

        /// <summary>
        /// Origin set by the constructors that take ox and oy.
        /// </summary>
        protected Vctr2 _ov2d;

        public Vctr2 _Ov2d {
            get { return _ov2d; }
        }

        public Vctr2 _posScrn = new Vctr2(0, 0);

        public Vctr2 _PosScrn {
            get { return _posScrn; }
            set { _posScrn = value; }
        }

        /// <summary>
        /// Map coordinates; Update turns them into _posScrn.
        /// </summary>
        protected Vctr2 _posMap = new Vctr2();

        public Vctr2 _PosMap {
            get { return _posMap; }
        }

        protected Texture2D _t2d;

        public Texture2D _T2d {
            get { return _t2d; }
        }

        #endregion

        #region 构造函数

        public Sprite() { }

        public Sprite(float ox, float oy) {
            _ov2d = new Vctr2(ox, oy);
        }

        public Sprite(float px, float py, float ox, float oy) {
            _posMap = new Vctr2(px, py);
            _ov2d   = new Vctr2(ox, oy);
        }

        /// <summary>
        /// Builds its own current animation from the asset name s, with n and level passed to
        /// Animation2D.
        /// </summary>
        public Sprite(string s, Vctr2 pos, Vctr2 ov2d, int n, float level) {
            _posMap        = pos;
            _ov2d          = ov2d;
            _currentAnimation = new Animation2D(s, n, level);
        }

        #endregion

        #region 函数

        /// <summary>
        /// _currentAnimation must be set before Draw is called, while the back animation is
        /// optional.
        /// </summary>
        public virtual void Draw(SpriteBatch sb) {

            if (_currentBackA != null) {
                _currentBackA.Play(this, sb, _level - 0.01f, _backColor);
            }

            _currentAnimation.Play(this, sb);
        }

        /// <summary>
        /// Screen position is the map position plus the map's screen offset. A sprite at (500, 300)
        /// on a map at (-200, 0) lands at (300, 300).
        /// </summary>
        public virtual void Update() {
            _posScrn = _posMap + Flyf._map._posScrn;
        }

        #endregion
    }
}
