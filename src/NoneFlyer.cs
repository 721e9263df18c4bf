/*
 * A Plane whose parameterised constructors mark it as a non-flyer. It holds the static stem, leaf,
 * stamen and petal animations that InitAnimations loads. It also holds the rotation settings
 * PlantModel swings around: a centre angle and a range, where a range of 0 pins the rotation to
 * the centre.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie {
    public class NoneFlyer:Plane
    {
        //花朵的线图
        public static Animation2D _stem0;
        public static Animation2D _stem1;
        public static Animation2D _stem2;
        public static Animation2D _leaf1;
        public static Animation2D _leaf2;
        public static Animation2D _stamen1;
        public static Animation2D _petal1;
        public static Animation2D _petal0_w;

        /// <summary>
        /// _stem2 is not loaded from a file; it is built from the already loaded _stem1, so _stem1
        /// must be assigned first.
        /// </summary>
        public static void InitAnimations() {
            _stem0 = new Animation2D("Sprites/Flower/Stem0_1", 4, 0.5f);
            _stem1 = new Animation2D("Sprites/Flower/Stem1_1", 4, 0.5f);
            _stem2 = new Animation2D(_stem1, 4, 0f);
            _leaf1 = new Animation2D("Sprites/Leaf/Leaf0_0", 4,    0.5f);
            _leaf2 = new Animation2D("Sprites/Leaf/Leaf1_0", 4, 0.5f);
            _stamen1 = new Animation2D("Sprites/Flower/Stamen0_0", 4, 0.95f);
            _petal1 = new Animation2D("Sprites/Flower/petal0_0", 4,    0.9f);
            _petal0_w = new Animation2D("Sprites/Flower/petal1_w", 4,  0.9f);
            
        }


        /// <summary>
        /// Rest angle for PlantModel.HandleRotation. With _rotateRange at 0, the rotation is set to
        /// exactly this value.
        /// </summary>
        protected float _centreRotateAngle;

        public float _CentreRotateAngle {
            get { return _centreRotateAngle; }
        }

        protected float _centreRotateAngleR;
        protected float _centreRotateAngleL;

        /// <summary>
        /// Half-width, in the same angle units, of the band around the centre angle that wind may
        /// turn the plant within.
        /// </summary>
        protected  float _rotateRange        =      0.5f;
        protected  System.Random d           =  new System.Random();
        public float _RotateRange {get { return _rotateRange; }}


        public NoneFlyer(){}
        public NoneFlyer(float ox,float oy):base(ox,oy)
        {
            _isFlyer  = false;
        }
        public NoneFlyer(float x,float y,float ox,float oy):base(x,y,ox,oy)
        {
            _isFlyer = false;
        }
    } 
}
