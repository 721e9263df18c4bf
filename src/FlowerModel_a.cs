/*
 * Defines one flower template: a root stem drawn from _stem0, nine stem and leaf parts and two
 * stamens, each attached by index to a part added before it. Plant's model constructor later
 * copies these parts in list order and resolves each stored index against the list it is building.
 * The order of the AddAttachment calls must therefore be kept whenever parts are added or removed,
 * because any later index that refers to a moved part changes meaning.
 */
namespace Flie
{
    public class FlowerModel_a:FlowerModel
    {
        protected void Init(float cRA)
        {
            _animation = _stem0;
            _ov2d = new Vctr2(60, 100);
            _normalMass = 3.5f+(float)d.NextDouble()*1f;
            _mass = _normalMass;
            _area = 0.05f;
            _maxScale = 1f;
            // The template starts at zero scale with a maximum of 1.
            _scale = 0f;
            _rotateRange = 0.01f;
            _centreRotateAngle = cRA;
            _swingMaxRoom = (float)d.NextDouble() * 0.05f;
            _petalNum = 12;

            #region 花茎，花部件
            //第一部分花茎
            AddAttachment(new PlantAttachment
                (_stem1, 116, 0, 0, 0.01f, 0.3f, 0.2f, 1, 0.99f,60,100), -1);

            //第一部分花茎左边较小的叶子
            AddAttachment(new PlantAttachment
                (_leaf1, 54, 0.2f, 0.8f, 0.01f, 0.3f, 0.2f, 1, 0.99f, 0, 50), 0);

            //第一部分花茎右边较大的叶子
            AddAttachment(new PlantAttachment
                (_leaf1, 34, 0, -1.3f, 0.01f, 0.3f, 0.2f, 1, 0.99f,0,50), 0);

            //第一部分花茎右边较大的叶子
            AddAttachment(new PlantAttachment
                (_leaf2, 30, 0.1f, 1.2f, 0.01f, 0.3f, 0.2f, 1, 0.99f, 0, 50), 0);

            //第二部分花茎
            AddAttachment(new PlantAttachment
                (_stem2, 114, 0, 0.5f, 0.01f, 0.3f, 0.2f, 1, 0.99f,58,100), 0);

            //第二部分花茎左上角较小的叶子
            AddAttachment(new PlantAttachment
                (_leaf2, 34, 0f, -1.3f, 0.01f, 0.3f, 0.2f, 1, 0.99f, 5, 50), 4);

            //第三部分花茎一
            AddAttachment(new PlantAttachment
                (_stem1, 64, -0.05f, -0.5f, 0.01f, 0.3f, 0.2f, 1, 0.99f,60,100), 0);

            //第三部分花茎的叶子
            AddAttachment(new PlantAttachment
                (_leaf2, 64, 0f, -1.3f, 0.01f, 0.3f, 0.2f, 1, 0.99f, 0, 50), 6);

            //第四部分花茎
            AddAttachment(new PlantAttachment
                (_stem2, 114, 0, -0.2f, 0.01f, 0.3f, 0.2f, 1, 0.99f, 58, 100), 6);
            #endregion

            //花丝
            AddStamen(new Stamen
                (112, 0, 0, 0.01f, 1.3f, 0.2f, 1, 1f, 50, 50), 8);
            // The stamen above hangs from part 8, the last stem segment, and this one from part 4,
            // the second stem. Both indices must already exist when a stamen is added.
            AddStamen(new Stamen
                (112, 0, 0, 0.01f, 1.3f, 0.2f, 1, 1f, 50, 50), 4);
        }

        public FlowerModel_a()
        {
            // The default centre angle -pi/2 points the flower straight up in screen coordinates,
            // where y grows downward.
            Init(-Nature._halfPi);
        }
        /// <summary>
        /// Takes the plant's centre rotation angle in radians instead of the upright default.
        /// </summary>
        public FlowerModel_a(float cRA)
        {
            Init(cRA);
        }


    }
}
