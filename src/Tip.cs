/*
 * A sprite whose alpha pulses. It starts fully transparent, and each Draw moves alpha by 15
 * between 100 and 255, so the tip fades in and then keeps breathing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class Tip : Sprite
    {
        private bool _isAddAlpha = true;
        public Tip(Animation2D a, Vctr2 posScrn) : base()
        {
            _ov2d = new Vctr2();
            _posScrn = posScrn;
            _renderColor.A = 0;
            _level = 1;
            _currentAnimation = a;
        }
        public override void Draw(SpriteBatch sb)
        {
            if (_isAddAlpha)
            {
                // The test uses 25 while the step is 15. From 0, alpha goes 15, 30, … 240, then
                // snaps to 255 because 240 + 25 is not below 255. On the way down it goes 240 …
                // 120, then snaps to 100.
                if (_renderColor.A + 25 < 255)
                {
                    _renderColor.A += 15;
                }
                else
                {
                    _renderColor.A = 255;
                    _isAddAlpha = false;
                }
            }
            else
            {
                if (_renderColor.A - 25 > 100)
                {
                    _renderColor.A -= 15;
                }
                else
                {
                    _renderColor.A = 100;
                    _isAddAlpha = true;
                }
            }
            base.Draw(sb);
        }
    }
}
