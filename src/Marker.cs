/*
 * Markers are sprites pinned to a Fliebject at the offset _vToBase. Each update they recompute
 * their map position from the base and go invisible once the base has zero alpha. FollowSignal
 * takes its animation from the shared statics, so InitAnimations must run before one is
 * constructed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class Marker:Sprite
    {
        protected Fliebject _base;
        protected Vctr2 _vToBase;
        static protected Animation2D _attack, _hostility, _playerTarget, _followSignal;

        public static LinkedList<Marker> _list = new LinkedList<Marker>();
        public Marker(Fliebject fb)
        {
            _ov2d = new Vctr2(50, 50);
            _scale = 1.5f;
            // _vToBase starts at zero, so the marker sits right on its base until the offset is
            // changed.
            _vToBase = new Vctr2();
            _posScrn = fb._posScrn;
            _base = fb;
        }

        public override void Update()
        {
            // This only hides the marker: once alpha is set to 0, nothing here raises it again.
            if (_base._renderColor.A == 0)
            {
                _renderColor.A = 0;
            }
            _posMap = _base._PosMap + _vToBase;
            base.Update();
        }

        public static void InitAnimations()
        {
            _attack = new Animation2D(@"Sprites/Marker/Marker_Seize", 12);
            _hostility = new Animation2D(@"Sprites/Marker/Marker_Enemy", 8);
            _playerTarget = new Animation2D(@"Sprites/Marker/Marker_PlayerTarget",1);
            _followSignal = new Animation2D(@"Sprites/Marker/FollowSignal",8);
        }
    }

    public class FollowSignal : Marker
    {
        public FollowSignal(Fliebject fb)
            : base(fb)
        {
            _scale = 1.6f;
            _currentAnimation = _followSignal;
        }
    }
}
