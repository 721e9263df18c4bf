/*
 * A flower stamen that holds an energy store, a ring of six petals and eater counters. The first
 * constructor tints its petals with a colour taken round-robin from Flyf._colorlist. Each update
 * there is a 1 in 500 chance of spawning a seed. Once the main base has grown and energy is empty,
 * Dying sheds petals one at a time into Plane._dyingList. BeAte drains energy and shrinks the
 * scale.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie {
    public class Stamen : PlantAttachment {
        public int _MaxEnergy
        {
            get { return _maxEnergy; }
        }
        private Random rd=new Random();
        private static int _nextColorIndex;
        public int _Sn;
        public List<PlantAttachment> _petals = new List<PlantAttachment>();  
        public Population _eater;
        public int _eaterNum = 0;
        public int _eatTime = 0;
        public int _energy = 0;
        protected int _maxEnergy;
        public Stamen(float disToBase, float angleToBase, float centreRotateAngle, float rotateRange,
               float mass, float area, float scale, float level, float ox, float oy//propertys
               ) {
                   // Maximum energy ranges from 80000 to 84999. Energy starts at 0.
                   _maxEnergy = 80000 + rd.Next(5000);
                   _energy = 0;
            _currentAnimation = NoneFlyer._stamen1;
            _disToBase = disToBase;
            _angleToBase = angleToBase;
            _centreRotateAngle = centreRotateAngle;
            _rotateRange = rotateRange;
            _normalMass = mass;
            _mass = _normalMass;
            _area = area;
            _maxScale = scale;
            _level = level;
            _ov2d = new Vctr2(ox, oy);
            // The static counter is shared by all stamens. Taking it mod (Count-1) and adding 1
            // gives indexes 1 to Count-1, so index 0 is skipped. For example, with Count 5,
            // counter values 0, 3 and 4 give 1, 4 and 1.
            Color c = Flyf._colorlist[_nextColorIndex++ % (Flyf._colorlist.Count - 1) + 1];
            for (int i = 0; i < 6; i++) {
                // The angle argument steps by 1.0472 (about pi/3), so the six petals cover a full
                // turn. The two random arguments each fall between 0.15 and 0.25.
                _petals.Add(new PlantAttachment(NoneFlyer._petal0_w, this, 0, 0, 1.0472f * i, 0.02f, 0.15f + (float)rd.NextDouble() * 0.1f, 0.15f + (float)rd.NextDouble() * 0.1f, 1, 0.999f, 1, 50));
                // Both colours are set so the petal starts drawn in the chosen tint.
                _petals[_petals.Count - 1]._color = _petals[_petals.Count - 1]._renderColor = c;
            }
        }
        public Stamen(Animation2D petalAnimate, float disToBase, float angleToBase, float centreRotateAngle, float rotateRange,
               float mass, float area, float scale, float level, float ox, float oy//propertys
               ) {
                   // This variant's maximum energy ranges from 50000 to 54999, and its petals are
                   // left untinted.
                   _maxEnergy = 50000 + rd.Next(5000);
                   _energy = 0;
            _currentAnimation = NoneFlyer._stamen1;
            _disToBase = disToBase;
            _angleToBase = angleToBase;
            _centreRotateAngle = centreRotateAngle;
            _rotateRange = rotateRange;
            _normalMass = mass;
            _mass = _normalMass;
            _area = area;
            _maxScale = scale;
            _level = level;
            _ov2d = new Vctr2(ox, oy);
            for (int i = 0; i < 6; i++) {
                _petals.Add(new PlantAttachment(NoneFlyer._petal1, this, 0, 0, 1.0472f * i, 0.02f, 0.15f + (float)rd.NextDouble() * 0.1f, 0.15f + (float)rd.NextDouble() * 0.1f, 1, 1, 1, 50));
            }
        }
        public override void Draw(SpriteBatch sb) {
            base.Draw(sb);
            foreach (PlantAttachment p in _petals) {
                p.Draw(sb);
            }
        }
        public void Dying() {
            // Acts only once every _dropItv calls. Each time, the last petal is unfixed, detached
            // and moved to Plane._dyingList, so petals fall in reverse order of adding. With no
            // petals left, it only counts.
            _dropCounter++;
            if (_dropCounter < _dropItv) {
                return;
            }
            _dropCounter = 0;
            if (_petals.Count != 0) {
                _petals[_petals.Count - 1]._base=null;
                _petals[_petals.Count-1]._isFixed=false;
                Plane._dyingList.AddLast(_petals[_petals.Count - 1]);
                _petals.RemoveAt(_petals.Count - 1);
            }
        }
        public override void OnFire() {
			// Burning empties the stamen's energy.
			_energy = 0;
			base.OnFire();		
		}
        public void BeAte(int e) {
            // Energy stops at 0, but scale still shrinks by the full e / _maxEnergy. For example,
            // e=800 with a maximum of 80000 shrinks it by 0.01.
            if (_energy - e > 0) {
                _energy -= e;
            } else {
                _energy = 0;
            }
            _scale-=e/ (float)_maxEnergy;
        }
        public override void Update() {
            // One chance in 500 per update. The new seed is not kept here.
            if (rd.Next(500) < 1) { 
            new Seed(_PosMap.X,_PosMap.Y, 25, 25, 0.03f + (float)rd.NextDouble() * 0.03f, 0.03f + (float)rd.NextDouble() * 0.03f, rd.Next(Seed._animations.Length));
            }
            // Petals start dropping only after the main base has grown and energy is at or below
            // 0.
            if (_mainBase._IsGrown && _energy <= 0) {
                Dying();
            }
            base.Update();
            foreach (PlantAttachment p in _petals) {
                p.Update();
            }
         
        }
    }
}
