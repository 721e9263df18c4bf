/*
 * A horizontal slider made of a red line sprite and a draggable block button. Update drags the
 * block while the left button is held, clamps its x to the track, and recomputes _rate as the
 * block's offset divided by the track length. SetRate places the block from a given rate.
 * InitAnimations must run before construction because the constructor reads _line and _block.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie {
    public class Slipper:Sprite {
        public static Animation2D _line;
        public static Animation2D _block;
        public Button _slipBlock;
        private bool _isDrag=false;
        private Vctr2 _beDragPos;
        private float _length;
        private float _rate;
        /// <summary>
        /// With _length 250, the track runs from _posScrn.X - 10 to _posScrn.X + 240, and the block
        /// sits 40 pixels above the line.
        /// </summary>
        private float _fixLen=-10;
        private float _fixY=-40;
        public Slipper(int x,int y){
            _renderColor = Color.Red;
            _posScrn = new Vctr2(x,y);
            _currentAnimation = _line;
            _level=0.99f;
            _ov2d = new Vctr2(0,25);
            _rttn = 0.02f;
            _length=250;
            _slipBlock = new Button(_block, new Vctr2(x, y + _fixY), new Vctr2(33, 21), 40, 50, Color.YellowGreen);
            _slipBlock._scale = 0.6f;
        }
        public void Update() {
            if (Flyf.ms.LeftButton == ButtonState.Pressed) {
                if (_slipBlock.IsMouseOn(Flyf.ms.X, Flyf.ms.Y)) {
                    // Dragging starts only when the press lands on the block. It then continues
                    // while the button is held, even if the mouse leaves the block.
                    _isDrag = true;
                    _beDragPos = new Vctr2(Flyf.ms.X - _slipBlock._PosScrn.X, Flyf.ms.Y - _slipBlock._PosScrn.Y);
                }
            }
            else {
                _isDrag = false;
            }
            if (_isDrag) {
                // Clamp example with the line at x=100: a mouse at x=400 puts the block at 340,
                // giving rate (340-90)/250 = 1; a mouse at x=50 puts it at 90, giving rate 0.
                if (Flyf.ms.X > _posScrn.X+_fixLen && Flyf.ms.X < _posScrn.X + _length + _fixLen) {
                    _slipBlock.MoveTo(new Vctr2(Flyf.ms.X,  _posScrn.Y + _fixY));
                }
                    else if(Flyf.ms.X >=_posScrn.X +_length + _fixLen) {
                    _slipBlock.MoveTo(new Vctr2( _posScrn.X + _length+_fixLen,  _posScrn.Y + _fixY));

                }
                else {
					_slipBlock.MoveTo(new Vctr2( _posScrn.X+_fixLen,  _posScrn.Y + _fixY));
				}
            }
            // Recomputed on every update. After SetRate this gives back the same rate, since the
            // block was placed at posX - 10 + 250 * rate.
            _rate = (_slipBlock._posScrn.X - (_posScrn.X +_fixLen)) / _length;
        }
        public void SetRate(float rate) {
            _rate = rate;
            // The rate is not clamped here, so values outside 0 to 1 put the block off the track.
            _slipBlock.MoveTo(new Vctr2(_posScrn.X + _fixLen + _length * _rate, _posScrn.Y+_fixY));
        }
        public float GetRate() {
            return _rate;
        }
        public override void Draw(SpriteBatch sb) {
            // The block is drawn before the line.
            _slipBlock.Draw(sb);
            base.Draw(sb);
        }
        public static void InitAnimations() {
            _line = new Animation2D("Sprites/Item/SlipLine", 1, 1);
            _block = new Animation2D("Sprites/Item/SlipBlock", 1, 1);
        }
    }
}
