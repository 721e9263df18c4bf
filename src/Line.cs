using Microsoft.Xna.Framework;

namespace Flie
{
    public class Line
    {
        public Vctr2 _pos;
        public Vctr2 _v2d;
        public Vctr2 _dv2d;
        public Vctr2 _posE;
        public float _angle;
        public float _length;
        public Vctr2 _normalDV;

        #region Constructor

        /// <summary>
        /// Only sets the start point; callers must set _v2d and _posE before InitAdv.
        /// </summary>
        public void Init(float x, float y)
        {
            _pos = new Vctr2(x, y);
        }//void Init(float x, float y)

        /// <summary>
        /// Derives direction, angle, length and the normal turned a quarter turn clockwise from
        /// _v2d, so _v2d must be set first.
        /// </summary>
        public void InitAdv()
        {
            _dv2d = _v2d.Direction();
            _angle = _dv2d.ToAngle();
            // Length is measured start to end, e.g. (0,0) to (3,4) gives 5.
            _length = (_posE - _pos).Mgntd();
            _normalDV = _dv2d.Rotate(-MathHelper.PiOver2);
        }//InitAdv()

        public Line(float x1, float y1, float x2, float y2)
        {
            Init(x1, y1);
            _posE = new Vctr2(x2, y2);
            _v2d = new Vctr2(_posE - _pos);
            InitAdv();
        }//Line(float x1, float y1, float x2, float y2)

        public Line(float x, float y, Vctr2 v2d)
        {
            Init(x, y);
            _v2d = new Vctr2(v2d);
            _posE = _pos + _v2d;
            InitAdv();
        }//Line(float x, float y, Vctr2 v2d)

        /// <summary>
        /// mod is not read; it only makes this overload different from the others.
        /// </summary>
        public Line(Vctr2 pos, Vctr2 v2d, int mod)
        {
            _pos = new Vctr2(pos);
            _v2d = new Vctr2(v2d);
            _posE = new Vctr2(_pos + _v2d);
            InitAdv();
        }//Line(Vctr2 pos, Vctr2 v2d, int mod)

        public Line(Vctr2 pos, Vctr2 posE)
        {
            _pos = new Vctr2(pos);
            _posE = new Vctr2(posE);
            _v2d = new Vctr2(posE - pos);
            InitAdv();
        }//Line(Vctr2 pos, Vctr2 posE)

        #endregion
    }
}
