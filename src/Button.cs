/*
 * A clickable rectangle drawn as a sprite. The constructors set the animation, screen position,
 * width and height, and the color in the overloads that take one. IsMouseOn tests a point against
 * that rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class Button:Sprite
    {
        public float _width, _height;
        protected void Init(Animation2D a, float x, float y, float w, float h)
        {
            // Alpha starts at 0. The constructors that take a Color then replace the whole render
            // color, so only the two-argument-free overload keeps alpha at 0.
            _renderColor.A = 0;
            _currentAnimation = a;
            _posScrn.Set(x, y);
            _width = w;
            _height = h;
            _scale = 1;
        }
        public Button(Animation2D a, Vctr2 posScrn, Vctr2 ov, float w, float h, Color c) :
            base()
        {
            Init(a, posScrn.X, posScrn.Y, w, h);
            _ov2d = new Vctr2(ov);
            _renderColor = c;
        }
        public Button(Animation2D a, float x, float y, float w, float h) : base()
        {
            Init(a, x, y, w, h);
            _ov2d = new Vctr2(0, 0);
        }
        public Button(Animation2D a, float x, float y, float w, float h, Color c) :
            base()
        {
            Init(a, x, y, w, h);
            _ov2d = new Vctr2(0, 0);
            _renderColor = c;
        }

        public bool IsMouseOn(int x, int y)
        {
            // Edges are exclusive. With position (100, 50), width 200 and height 150, x must lie
            // strictly between 100 and 300 and y strictly between 50 and 200.
            if (x > _posScrn.X && x < _posScrn.X + _width
            && y > _posScrn.Y && y < _posScrn.Y + _height)
            {
                return true;
            }
            return false;
        }

        public void MoveTo(Vctr2 v)
        {
            // The first constructor copies its vector with new Vctr2. This keeps the passed object
            // itself.
            _posScrn = v;
        }
    }
}
