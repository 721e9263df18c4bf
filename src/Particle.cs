/*
 * Base class for loose physics objects. Every constructor adds the new particle to the static
 * _list. UpdateAll steps through that list, fading particles that rest on a line and removing any
 * that are fully transparent. Particle.Update applies buoyancy, then gravity (only when off a
 * line), then wind and air drag, then border collision (only once the game has started), and
 * finally the base update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
namespace Flie {
    public class Particle:Fliebject {
        #region attribute
        /// <summary>
        /// flyer whose power sent this particle flying.
        /// </summary>
        protected Flyer _from;
        public Flyer _From { get { return _from; } }
        #endregion
        #region constructors
        public Particle() {
            _scale = 1;
            _list.AddLast(this);
        }
        public Particle(float x,float y,float ox,float oy):base(x,y,ox,oy){
            _scale = 1;
            _list.AddLast(this);
        }
        public void SetSpd(float x,float y) {
            _spd.X = x;
            _spd.Y= y;
        }
        #endregion
        #region methed
        public void HandleAirResistance() {
            // The wind push scales with area over mass. For example, area 0.1 and mass 1 adds
            // 0.025 times the wind speed.
            _spd += 0.25f * Environment._WindSpd * _area / _mass;
            // Drag points against the velocity with magnitude 0.25 * area * speed, and is then
            // divided by mass.
            _airResistance = -_spd.Direction() * (float)(0.25f * _area * _spd.Mgntd());//空气阻力
            _spd += _airResistance / _mass;
        }
        internal override void HandleCollision() {
            if (_isOnLine) {
                HandleOnLine();
            }
            // Fixed particles skip the border tests. The first line that reports a collision
            // becomes the current line, and the break stops checking any further lines.
            if(!_isFixed){
            Vctr2 pfa;
            foreach (Line l in Border._list) {
                pfa = Collision.Handle(this, l);
                if (pfa != null) {
                    _currentLine = l;
                    _isOnLine = true;
                    break;
                }
            }
            }
            if (_isOnLine) {
                // While on a line, speed is scaled by _energyLeftRate every update; at 0.01, only
                // 1% remains each time.
                _spd *= _energyLeftRate;
            }
        }
        public override void Draw(SpriteBatch sb) {
            base.Draw(sb);
        }
        public override void Update() {
            _spd.Y-=_buoyancy;
            if (!_isOnLine) {
                _spd += Nature.Gacc;
            }
                HandleAirResistance();
            if (Flyf._isStart) {
                HandleCollision();
            }
            base.Update();
        }
        public static void UpdateAll() {
            if (_list.Count == 0) { return; }
            LinkedListNode<Particle> t = _list.First;
            while (t != null) {
                if (t.Value._isOnLine) {
					// A resting particle loses 15 alpha per update, so from 255 it reaches 0 on
					// the 17th update.
					if (t.Value._renderColor.A - 15 > 0) {
						t.Value._renderColor.A -= 15;
					}else{ 
						t.Value._renderColor.A = 0;
					}
                }
                if (t.Value._renderColor.A <= 0) {
                    // The node is saved before advancing because Remove detaches it and clears its
                    // Next link. A removed particle is not updated that frame.
                    LinkedListNode<Particle> tt = t;
                    t = t.Next;
                    _list.Remove(tt);
                    continue;
                }
                t.Value.Update();
                t = t.Next;
            }
        }
        public static void Drawall(SpriteBatch sb) {
            foreach (Particle p in _list) {
                p.Draw(sb);
            }
        }
        #endregion
        /// <summary>
        /// Holds every particle that is still live. Constructors append to it, and UpdateAll
        /// removes transparent entries.
        /// </summary>
        public static LinkedList<Particle> _list = new LinkedList<Particle>();

    }
}
