/*
 * Sets up one grass plant model with three 4-frame grass animations, a random mass and sway, and
 * two identical attachments.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class GrassModel1 : PlantModel
    {
        public static Random rd = new Random();

        #region Constructor
        public GrassModel1()
        {
            _level = 0.95f;

            _imageAnimations = new Animation2D[3];
            for (int i = 0; i < 3; i++)
            {
                _imageAnimations[i] = new Animation2D("Sprites/Grass/Grass1_" + i, 4, 0.95f);
            }

            // Mass falls between 1.4 and 2.4, rotate range between 0.01 and 0.11, and swing room
            // between 0 and 0.5. The generator is static, so all instances share one random
            // sequence.
            _normalMass = 1.4f + (float)(rd.NextDouble()) * 1.0f;
            _mass = _normalMass;
            _area = 0.05f;

            _rotateRange = 0.01f + (float)(rd.NextDouble() * 0.10f);
            _centreRotateAngle = -MathHelper.PiOver2;
            _swingMaxRoom = (float)(rd.NextDouble()) * 0.5f;

            // The two attachments differ only in the second argument to AddAttachment, first -1
            // and then 0.
            AddAttachment(new PlantAttachment(_animation, 100f, 0, 0, 0.2f, 1, 0.2f, 1f, 1f, 100, 100), -1);
            AddAttachment(new PlantAttachment(_animation, 100f, 0, 0, 0.2f, 1, 0.2f, 1f, 1f, 100, 100), 0);
        }//GrassModel1()
        #endregion

        #region Initialzation Method
        public static void InitAnimations()
        {
        }//InitAnimations()
        #endregion
    }//class GrassModel1
}
