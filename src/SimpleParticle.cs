/*
 * Particles add themselves to the static _list when constructed. UpdateAll steps each one,
 * applying buoyancy and gravity to its speed before the base update, and drops any whose alpha has
 * reached zero. Blood is a particle that stays at full color for 12 updates, then fades.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class SimpleParticle :Fliebject
    {
        public static LinkedList<SimpleParticle> _list = new LinkedList<SimpleParticle>();

        public void Init()
        {
            _scale = 1f;
            // Each call appends, so calling Init a second time would list the particle twice.
            _list.AddLast(this);
        }

        public SimpleParticle(Vctr2 pos, Vctr2 spd, float byc)
        {
            Init();
            _posMap = pos;
            _buoyancy = byc;
            _spd = new Vctr2(spd);
        }

        public override void Update()
        {
            _spd.Y -= _buoyancy;
            _spd += Nature.Gacc;
            base.Update();
        }

        public static void UpdateAll()
        {
            if (_list.Count==0)
            {
                return;
            }
            // The next node is taken before Remove, so removing the current node does not break
            // the walk.
            LinkedListNode<SimpleParticle> spn = _list.First,tempNode;
            while (spn!=null)
            {
                if (spn.Value._renderColor.A <= 0)
                {
                    tempNode = spn;
                    spn = spn.Next;
                    _list.Remove(tempNode);
                }
                else
                {
                    spn.Value.Update();
                    spn = spn.Next;
                }
            }
        }

        public static void Drawall(SpriteBatch sb)
        {
            foreach(SimpleParticle bp in _list)
            {
                bp.Draw(sb);
            }
        }
    }

    public class Blood : SimpleParticle
    {
        public static Animation2D _blood;

        private int _existTime = 12;

        public Blood(Vctr2 pos, Vctr2 spd, float byc)
            : base(pos, spd, byc)
        {
            _ov2d = new Vctr2(25f, 25f);
            _currentAnimation = _blood;
            _scale = 0.5f;
            _mass = 0.05f;
            _area = 0.1f;
        }

        public static void InitAnimations()
        {
            _blood = new Animation2D("Sprites/Flower/Seed2", 4,.95f);
        }

        public override void Update()
        {
            _existTime--;
            if (_existTime <= 0)
            {
                // A is a byte, so the test is done in int to avoid wrapping below zero. Starting
                // from 255, alpha drops to 225, 195 and so on down to 15, then to 0 on the 20th
                // update. UpdateAll removes the particle on its next pass.
                if (_renderColor.A - 30 > 0)
                {
                    _renderColor.A -= 30;
                }
                else
                {
                    _renderColor.A = 0;
                }
            }
            base.Update();
        }
    }

}
