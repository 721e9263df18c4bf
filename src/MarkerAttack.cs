/*
 * An attack marker that uses the _attack animation and adds 0.1 to its rotation on every update
 * before the base update.
 */
namespace Flie {
    public class MarkerAttack:Marker {
        public MarkerAttack(Fliebject fb):base(fb) {
            _currentAnimation = _attack;
        }
        public override void Update() {
            _rttn += 0.1f;
            base.Update();
        }
    }
}
