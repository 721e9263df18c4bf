/*
 * A marker with the player-target animation, centred on its base object, that spins by adding 0.2
 * radians to its rotation each update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class MarkerPlayerTarget : Marker
    {
        public MarkerPlayerTarget(Fliebject fb)
            : base(fb)
        {
            _scale = 1f;
            _currentAnimation = _playerTarget;
            _vToBase.Set(0, 0);
        }

        public override void Update()
        {
            _rttn += 0.2f;

            base.Update();
        }//Update()
    }//class MarkerPlayerTarget
}
