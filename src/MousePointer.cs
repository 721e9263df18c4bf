/*
 * A sprite that follows the mouse and switches between three cursor animations. It spins while it
 * shows anything other than the normal one. Each constructor call reloads all three into static
 * fields, replacing the shared animations.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Flie {
    public class MousePointer : Sprite {
        protected static Animation2D _pointSetEnemy;
        protected static Animation2D _pointSetStamen;
        public static Animation2D _pointer1;
        public MousePointer(float x, float y, float ox,float oy):base(x,y,ox,oy){
            _scale=1;
            _currentAnimation= _pointer1= new Animation2D(this, "Sprites/Mouse/Mouse_Normal", 1, 0);
            _pointSetEnemy = new Animation2D(this, "Sprites/Mouse/Mouse_Attack", 1, 0);
            _pointSetStamen=new Animation2D(this, "Sprites/Mouse/Mouse_SetStamen", 1, 0);
        }
        public void Update() {
            // The screen position is copied from the mouse state on every update.
            _posScrn.X = Flyf.ms.X;
            _posScrn.Y = Flyf.ms.Y;
            if (_currentAnimation != _pointer1) {
                _rttn += 0.1f;
            }
        }
        public void ToSetEnemy() {
            _currentAnimation = _pointSetEnemy;
        }
        public void ReturnNormal() {
            _currentAnimation = _pointer1;
            // Resetting the rotation leaves the normal cursor upright after any spinning.
            _rttn = 0;
        }
        public void ToSetStamen() {
            _currentAnimation = _pointSetStamen;
        }
    }
}
