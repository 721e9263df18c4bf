/*
 * A water droplet particle. Each update it faces along its velocity, calls GrowMoist on every
 * flower within a 70-pixel box, and calls GetWet on members of the user player's enemy population
 * in the same box, then runs the particle physics. InitAnimations must fill the one-slot animation
 * array before any droplet is built.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Flie {
    public class Water : Particle {
        private Random rd = new Random();
        protected static Animation2D[] _animations=new Animation2D[1];
        public void Init() {
            _scale = 0.5f + (float)rd.NextDouble() * 0.3f;
            _ov2d = new Vctr2(25, 25);
            _radius = 5;
            _energyLeftRate = 0.01f;
        }
        public Water(float x,float y):base() {
            Random r = new Random();
            _posMap.Set( x,  y);
            _normalMass =1;
            _mass = _normalMass;
            _area = 0.1f+0.1f*(float)r.NextDouble();
            _radius=5;
            // With one animation slot, r.Next(1) always gives index 0.
            _currentAnimation = _animations[r.Next(_animations.Length)];
            // Init runs last here, so its radius and scale settings stand.
            Init();
        }
        public Water(float x,float y,float ox,float oy) : base(x,y,ox,oy){
            Init();
            _currentAnimation = _animations[0];
        }
        public Water(float x,float y,float ox,float oy,float mass,float area,int kind):base(x,y,ox,oy){
            Init();
            _normalMass = mass;
            _mass = _normalMass;
            _area = area;
            // kind must be a valid index into _animations; with a single slot, only 0 works.
            _currentAnimation = _animations[kind];
        }
        public static void InitAnimations() {
            for (int i = 0; i < _animations.Length; i++) {
                _animations[i] = new Animation2D("Sprites/Water"+i, 4, 1);
            }
        }
        public override void Update() {
            _rttn = _spd.Direction().ToAngle();
            foreach (Flower f in Flower._list) {
                // This is a box test, not a circle: both |dx| and |dy| must be under 70, so the
                // reach is about 99 at the corners.
                if (Math.Abs(_posMap.X - f._PosMap.X) < 70 && Math.Abs(_posMap.Y- f._PosMap.Y) < 70) {
                    f.GrowMoist();
                }
            }
            foreach (Population p in Population._list) {
                // Only the population that is the enemy of Flyf._up's population gets wetted.
                if (p == Flyf._up._belong._enemy) {
                    foreach (Flyer f in p._Members) {
                        if (Math.Abs(_posMap.X - f._PosMap.X) < 70 && Math.Abs(_posMap.Y - f._PosMap.Y) < 70) {
                            f.GetWet(this);
                        }
                    }
                }
            }
            base.Update();
        }
    }
}
