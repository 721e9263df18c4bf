/*
 * Builds one fixed flower layout. It sets a randomized mass, the area, a scale that grows from 0
 * and the swing values, then adds stems, leaves and two stamens. The trailing number on each add
 * lines up with the order attachments were added: -1 for the first stem, 0 for that stem, 4 and 8
 * for the two stem2 pieces, and 6 for the second stem1.
 */
namespace Flie {
    public class FlowerWMod0:FlowerModel {
        protected void Init(float cRA) {
            _animation = NoneFlyer._stem0;
            _ov2d = new Vctr2(60, 100);
            // Mass is 3.5 plus d.NextDouble(), so with a [0,1) draw it ranges from 3.5 up to 4.5.
            _normalMass = 3.5f + (float)d.NextDouble() * 1;
            _mass = _normalMass;
            _area = 0.05f;
            _maxScale = 1;
            // Scale starts at 0, and _maxScale caps it at 1.
            _scale = 0;
            _rotateRange = 0.01f;
            _centreRotateAngle = cRA;
            _swingMaxRoom = (float)d.NextDouble() * 0.05f;
            _petalNum = 12;
            AddAttachment(new PlantAttachment(NoneFlyer._stem1, 116, 0, 0, 0.01f, 0.3f, 0.2f, 1, 0.9f, 60, 100), -1);
            AddAttachment(new PlantAttachment(NoneFlyer._leaf1, 54, 0.2f,0.8f, 0.01f, 0.3f, 0.2f, 1, 0.9f, 0, 50), 0);
            AddAttachment(new PlantAttachment(NoneFlyer._leaf1, 34, 0, -1.3f, 0.01f, 0.3f, 0.2f, 1, 0.9f, 0, 50), 0);
            AddAttachment(new PlantAttachment(NoneFlyer._leaf2, 30, 0.1f, 1.2f, 0.01f, 0.3f, 0.2f, 1, 0.9f, 0, 50), 0);
            AddAttachment(new PlantAttachment(NoneFlyer._stem2, 114, 0, 0.5f, 0.01f, 0.3f, 0.2f, 1, 0.9f, 58, 100), 0);//stem part
            AddAttachment(new PlantAttachment(NoneFlyer._leaf2, 34, 0, -1.3f, 0.01f, 0.3f, 0.2f, 1, 0.9f, 5, 50), 4);
            AddAttachment(new PlantAttachment(NoneFlyer._stem1, 64, -0.05f, -0.5f, 0.01f, 0.3f, 0.2f, 1, 0.9f, 60, 100), 0);
            AddAttachment(new PlantAttachment(NoneFlyer._leaf2, 64, 0, -1.3f, 0.01f, 0.3f, 0.2f, 1, 0.9f, 0, 50), 6);
            AddAttachment(new PlantAttachment(NoneFlyer._stem2, 114, 0, -0.2f, 0.01f, 0.3f, 0.2f, 1, 0.9f, 58, 100), 6);
            AddStamen(new Stamen(112, 0, 0, 0.01f, 1.3f, 0.2f, 1, 1, 50, 50), 8);
            AddStamen(new Stamen(112, 0, 0, 0.01f, 1.3f, 0.2f, 1, 1, 50, 50), 4); 
        }
        /// <summary>
        /// With no argument, the centre rotate angle defaults to -Nature._halfPi.
        /// </summary>
        public FlowerWMod0():base() {
            Init(-Nature._halfPi);
        }
        public FlowerWMod0(float cRA):base() {
            Init(cRA);
        }
    }
}
