/*
 * A background sprite that scrolls opposite to a given flyer's combined speed, so the world slides
 * past that flyer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class Map : Sprite
    {
        Animation2D _view1;
        public Map(float x,float y,float ox,float oy):base(x,y,ox,oy)
        {

        }
        public void Update(Fliebject fb)
        {
            _posScrn -= fb._Spd + fb._fixSpd;
        }
    }
}
