/*
 * The player's head attachment. It passes its placement to Head, then sets draw level 0.5 and
 * origin (100,100), and uses Sprites/Player/head as both its normal and current animation.
 */
namespace Flie {
    public class PlayerHead:Head {
        public PlayerHead(Fliebject b, Flyer f, float disToBase, float angleToBase, float fixedRotation,float scale)
            : base(b, f, disToBase, angleToBase, fixedRotation, scale)
        {
            _level = 0.5f;
            _ov2d = new Vctr2(100, 100);
            _normal = new Animation2D("Sprites/Player/head", 10, 0.52f);
            _currentAnimation = _normal;
	    }
    }
}
