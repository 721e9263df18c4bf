/*
 * Builds a computer-controlled flyer with one fixed look. The constructor sets mass, area, radius,
 * scale and energy, then assembles the body, legs, tail, head, mouth and ear attachments and tints
 * everything with the owning population's color. All sprites live in static fields shared by every
 * instance, so InitAnimation must run before the first constructor call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class NPCType1 : NPC
    {
        protected static Animation2D _headAB, _frontLegB, _backLegB, _bodyB, _tailB, _earB;
        protected static Animation2D[] _flyingInB, _flyingOutB;
        protected static Animation2D _neckB;
        protected static Animation2D _headA, _frontLeg, _backLeg, _body, _tail, _ear;
        protected static Animation2D[] _flyingIn, _flyingOut;
        protected static Animation2D _neck;
        public NPCType1(float x, float y, float ox, float oy,Population belong)
            :base( x,y,ox,oy,belong )
        {
            _belong = belong;
            _normalMass = 1f;
            _mass = _normalMass;
            _glidingArea = 0.2f;
            _normalArea = 0.1f;
            _radius = 50;
            // _area starts at _normalArea (0.1); _glidingArea (0.2) is the larger alternative.
            _area = _normalArea;
            _scale = 0.6f;
            _level = 1;
            _maxEnergy = 60000;
            _energy = 40000;
            // The starting energy of 40000 is added to the population's running total when the NPC
            // is created.
            _belong._totalEnergy += _energy;
            // The arrays are assigned by reference, so every instance points at the same wing
            // animations.
            _flyingOutA = _flyingOut;
            _flyingOutAB = _flyingOutB;
            // Indexing _flyingOut[0] throws a NullReferenceException if InitAnimation has not run
            // yet.
            _currentAnimation = _flyingOut[0];
            _currentBackA = _flyingOutB[0];
            _attachments.Add(new FlyerAttachment(_body, _bodyB, this,this, 10, 1.8f, (float)Math.PI / 2, 0, 1f, .1f, .6f, 0.45f, 100, 100));
            _attachments.Add(new FlyerAttachment(_frontLeg, _frontLegB, this,this, 25, 1.1f, (float)Math.PI / 2, 0.8f, 1f, .1f, .6f, 0.46f, 100, 100));
            _attachments.Add(new FlyerAttachment(_backLeg, _backLegB, this,this, 35, 2f, (float)Math.PI / 2, .8f, 1f, .1f, .6f, 0.46f, 100, 100));
            _attachments.Add(new FlyerAttachment(_tail, _tailB, this,this, 40, 3f, Nature._pi, .8f, 1f, .1f, .6f, .46f, 100, 100));
            // The head is kept in _head as well as in the list. It must exist before the mouth and
            // ear below, which receive it as an argument.
            _head = new Head(_headA, _headAB, this,this, 28, -0.3f,.1f, 0.5f);
            _attachments.Add(_head);
            _mouth = new FlyerAttachment(_ear, _head, this, 50, (float)Math.PI, 0, 0,.01f,.01f, 0.6f, 0,50, 50);
            _attachments.Add(_mouth);
            _attachments.Add(new FlyerAttachment(_ear, _head, this, 40, 1.7f, 1.5f, 0.4f, 1, .1f, .6f, 0,50, 50));
            _color = _belong._Color;
            _renderColor = _color;
            // Tinting runs after all attachments are added, so anything attached later is not
            // tinted by this loop.
            foreach (Attachment atmt in _attachments)
            {
                atmt._color = _belong._Color;
                atmt._renderColor = atmt._color;
            }
        }


        public static void InitAnimation()
        {
            // Eight wing-out frames, each with a matching back version. Entries 0 and 4 load with
            // a second argument of 4, and the rest with 1.
            _flyingOut = new Animation2D[8];
            _flyingOutB = new Animation2D[8];
            _flyingOut[0] = new Animation2D(@"Sprites/Flyer/Wings0/WingOut_0", 4);
            _flyingOutB[0] = new Animation2D(@"Sprites/Flyer/Wings0/WingOut_0b", 4, .95f);
            for (int i = 1; i < 4; i++)
            {
                _flyingOut[i] = new Animation2D(@"Sprites/Flyer/Wings0/WingOut_" + i, 1);
                _flyingOutB[i] = new Animation2D(@"Sprites/Flyer/Wings0/WingOut_" + i+"b", 1, .95f);
            }
            _flyingOut[4] = new Animation2D(@"Sprites/Flyer/Wings0/WingOut_4", 4);
            _flyingOutB[4] = new Animation2D(@"Sprites/Flyer/Wings0/WingOut_4b", 4, .95f);
            for (int i = 5; i < _flyingOut.Length; i++)
            {
                _flyingOut[i] = new Animation2D(@"Sprites/Flyer/Wings0/WingOut_" + i, 1);
                _flyingOutB[i] = new Animation2D(@"Sprites/Flyer/Wings0/WingOut_" + i + "b", 1,.95f);
            }
            _headA = new Animation2D(@"Sprites/Flyer/Head1", 4, .9f);
            _headAB = new Animation2D(@"Sprites/Flyer/Head1b", 4, .85f);
            _frontLeg = new Animation2D(@"Sprites/Flyer/LegFront1", 4, .9f);
            _frontLegB = new Animation2D(@"Sprites/Flyer/LegFront1_b", 4, .85f);
            _backLeg = new Animation2D(@"Sprites/Flyer/LegBack1", 4, .9f);
            _backLegB = new Animation2D(@"Sprites/Flyer/LegBack1_b", 4, .85f);
            _body = new Animation2D(@"Sprites/Flyer/FlyerBody", 4, .9f);
            _bodyB = new Animation2D(@"Sprites/Flyer/FlyerBodyMainColor", 4, .85f);
            _tail = new Animation2D(@"Sprites/Flyer/Tail1", 4, .9f);
            _tailB = new Animation2D(@"Sprites/Flyer/Tail1_b", 4, .85f);
            _ear = new Animation2D(@"Sprites/Player/ear", 4, .0f);
        }
    }
}
