/*
 * Builds the human player's flyer. It sets mass, areas, radius and energy, loads eight wing
 * animations, and assembles a body from attachments. The order of the adds matters because later
 * parts are based on earlier ones: the neck on _attachments[0], the head on the neck, and the
 * mouth, ear and crown on the head. The crown is added only outside normal mode, so the list ends
 * with 8 or 9 attachments.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Flie {
    public class UserPlayer:Player {
        protected Animation2D _frontLeg;
        protected Animation2D _backLeg;
        protected Animation2D _body;
        protected Animation2D _tail;
        protected Animation2D _ear;
        protected Animation2D _aNeck;
        protected Animation2D _angelCrown;
        private Animation2D _bodyBack;
        public UserPlayer(float x,float y,float ox,float oy):base(x,y,ox,oy){
	        _renderColor=new Color(255,255,255);
            _normalMass = 1.0f;
            _mass = _normalMass;
            _glidingArea = 0.21f;
            _normalArea = 0.1f;
            _radius = 50;
            // The flyer starts with _normalArea; _glidingArea holds the larger 0.21 alternative.
            _area = _normalArea;
            _scale=0.6f;
            // Frames Wings0 to Wings7. Indexes 0 and 4 are loaded with 4 as the second argument,
            // and the rest with 1.
            _flyingOutA = new Animation2D[8];
            _maxEnergy = 60000;
            _energy =40000;
            // The starting energy is added to the population total, so _belong must already be set
            // by the base constructor.
            _belong._totalEnergy +=_energy;
            _flyingOutA[0]= new Animation2D(this, "Sprites/Player/Wings/Wings0", 4, 1.0f);
            int i = 1;
            for (; i < 4; i++) {
                _flyingOutA[i] = new Animation2D(this, "Sprites/Player/Wings/Wings" + i, 1, 1.0f);
            }
            _flyingOutA[4] = new Animation2D(this, "Sprites/Player/Wings/Wings4", 4, 1.0f);
            for ( i = 5; i < _flyingOutA.Length; i++) {
                _flyingOutA[i] = new Animation2D(this, "Sprites/Player/Wings/Wings" + i, 1, 1.0f);
            }
            _currentAnimation = _flyingOutA[0];
            _frontLeg = new Animation2D("Sprites/Player/LegFront", 4, 0);
            _backLeg = new Animation2D("Sprites/Player/LegBack", 4, 0);
            _body = new Animation2D("Sprites/Player/body", 4, 0);
            _tail = new Animation2D("Sprites/Player/tail", 4, 0);
            _ear = new Animation2D("Sprites/Player/ear", 4, 0);
            _aNeck = new Animation2D("Sprites/Player/neck", 4, 0);
            _angelCrown = new Animation2D("Sprites/Player/AngelCrown", 1, 0);
            _attachments.Add(new FlyerAttachment(_body, this, this, 16.7f, 1.8f, Nature._halfPi, 0, 1, 0.1f, 0.6f, 0.9f, 100, 100));
            _attachments.Add(new FlyerAttachment(_frontLeg, this, this, 41.7f, 1.1f, Nature._halfPi, 0.8f, 1, 0.1f, 0.6f, 1, 100, 100));
            _attachments.Add(new FlyerAttachment(_backLeg, this, this, 58.3f, 2.0f, Nature._halfPi, 0.8f, 1, 0.1f, 0.6f, 1, 100, 100));
            _attachments.Add(new FlyerAttachment(_tail, this, this, 66.7f, 3f, Nature._pi, 0.8f, 1, 0.1f, 0.6f, 1, 100, 100));
            // _attachments[0] is the body added first, so the body must stay first in the list for
            // the neck to attach to it.
            Neck neck = new Neck(_aNeck, _attachments[0], this, 11.6f, 1.2f, 0.55f, 0.4f, 0.6f);//建立一个颈部
            _attachments.Add(neck);//添加进_attachmets数组里

            _head = new PlayerHead(neck, this, 20, Nature._pi, 0.1f, 0.6f);//添加飞行者的头部
            _attachments.Add(_head);//将飞行者的头添加进_attachments数组里

            // The mouth reuses the ear animation at distance 75 from the head. It is kept in the
            // _mouth field and also added to the list.
            _mouth = new FlyerAttachment(_ear, _head, this, 75, 3.0415f, 0, 0, 0.01f, 0.01f, 0.6f, 0.49f, 50, 50);
            _attachments.Add(_mouth);
            _attachments.Add(new FlyerAttachment(_ear, _head, this, 20, 1.7f, 1.5f, 0.4f, 1, 0.1f, 0.6f, 0.49f, 50, 50));
            if (!Flyf._isNormalMode) {
                _attachments.Add(new FlyerAttachment(_angelCrown, _head, this, 70, 2.1f, 1.5f, 0, 1, 0.1f, 0.6f, 0.49f, 50, 50));
            }
        }
    }
}
