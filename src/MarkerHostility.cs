/*
 * A marker drawn at full scale with the hostility animation, offset (0, -20) from its base object.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class MarkerHostility : Marker
    {
        public MarkerHostility(Fliebject fb)
            : base(fb)
        {
            _scale = 1f;
            _currentAnimation = _hostility;
            _vToBase.Set(0, -20);
        }
    }//class MarkerHostility
}
