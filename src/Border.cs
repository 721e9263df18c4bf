/*
 * Loads closed wall outlines from a map text file, turns them into line segments, tiles sprites
 * along each segment and lays a ring of way points just off each outline. Build reads the file and
 * feeds AddPoint and BuildClosedBorder, which append to the shared static _list and passingBWList;
 * passingBWList is then exposed as _ways. InsideInit resets those lists, runs Build, then
 * precomputes the per-line tile positions in _info that Draw reads every frame. Init must run
 * before InsideInit and Draw, because both use the animations it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class Border
    {
        public static Vctr2 _posScrn = new Vctr2();
        public static List<Line> _list = new List<Line>();
        public static List<Vctr2> _pointList = new List<Vctr2>();
        public static int _borderSeparateNum = 0;
        public static float _minX=0, _maxX=8000, _minY=0, _maxY=8000;

        /// <summary>
        /// Per-line tiling: _num tiles spaced 90 apart, _pos holding their start points, and
        /// _lastScale the fraction of a tile that fits in the last one.
        /// </summary>
        public struct Info
        {
            public int _num;
            public float _lastScale;
            public Vctr2[] _pos;
        }
        protected static Info[] _info;


        public static Animation2D[] _animations = new Animation2D[4];
        public static Animation2D _animationStart;
        public static Animation2D _currentAnimation;
        public static WayPoint[][] _ways;
        private static Random rd = new Random();
        private static List<WayPoint[]> passingBWList = new List<WayPoint[]>();

        public static void InsideInit()
        {
            _list = new List<Line>();
            _pointList = new List<Vctr2>();
            passingBWList = new List<WayPoint[]>();
            _borderSeparateNum = 0;

            Build();

            //create the border definition array
            foreach (Line l in _list)
            {
                // _info is sized inside the loop, so when _list is empty it is not reallocated and
                // keeps its earlier value.
                _info = new Info[_list.Count];
            }

            for (int i = 0; i < _info.Length;i++)
            {
                // Example: a 200-long line gives num ≈ 2.22, so _num is 3, with tiles at offsets
                // 0, 90 and 180, and _lastScale ≈ 0.22 shrinks the last tile.
                float num = _list[i]._length / 90f;
                _info[i]._num = (int)num;
                _info[i]._lastScale = num - _info[i]._num;
                _info[i]._num++;
                _info[i]._pos = new Vctr2[_info[i]._num];
                for (int j = 0; j < _info[i]._num; j++)
                {
                    _info[i]._pos[j] = new Vctr2(_list[i]._pos + j * 90 * _list[i]._dv2d);
                }
                // Only lines within 45 degrees of horizontal get the three AddPlantyImage calls,
                // spaced 60, 50 and 40. The second and third calls start a third and two thirds of
                // a spacing in.
                if (_list[i]._angle>-(float)Math.PI/4&&_list[i]._angle<(float)Math.PI/4)
                {
                    float imageNum=_list[i]._length/60f;
                    Vctr2 dist = _list[i]._dv2d * 60;
                    Flyf.GM1.AddPlantyImage(_list[i]._pos.X, _list[i]._pos.Y - 25, (int)imageNum, dist.X - 5 + rd.Next(10) * .1f, dist.Y, 8);
                    imageNum = _list[i]._length / 50f;
                    dist = _list[i]._dv2d * 50;
                    Flyf.GM2.AddPlantyImage(_list[i]._pos.X+dist.X/3, _list[i]._pos.Y - 25, (int)imageNum, dist.X - 5 + rd.Next(10) * .1f, dist.Y, 8);
                    imageNum = _list[i]._length / 40f;
                    dist = _list[i]._dv2d * 40;
                    Flyf.GM3.AddPlantyImage(_list[i]._pos.X + dist.X / 3*2, _list[i]._pos.Y - 25, (int)imageNum, dist.X - 5 + rd.Next(10) * .1f, dist.Y, 8);
                }

            }

            _currentAnimation=_animations[0];
        }

        public static void Init()
        {
            _animationStart = new Animation2D(@"Sprites/Border/BorderS",1,.9f);
            for (int i = 0; i < _animations.Length;i++)
            {
                _animations[i] = new Animation2D(@"Sprites/Border/Border"+i, 1,.9f);
            }
        }

        public static void Build()
        {
            string str;

            using System.IO.StreamReader file=System.IO.File.OpenText("map/1.flyfborder");
            // An empty file throws here. The loop also needs an EndBuild line, since a null from
            // ReadLine would make StartsWith throw.
            if ((str = file.ReadLine())==null)
            {
                throw new Exception("No border info in Map file");
            }

            while(!str.StartsWith("EndBuild"))
            {
                if (str.StartsWith("BuildClosedBorder"))
                {
                    BuildClosedBorder();
                }
                else if (str.Length>=2&&str.StartsWith("Add"))
                {
                    // The numbers come from the last "(", "," and ")" on the line, so
                    // "Add(120,340)" adds the point (120, 340). int.Parse throws on anything that
                    // is not a number.
                    int left = str.LastIndexOf("(");
                    int mid = str.LastIndexOf(",");
                    int right = str.LastIndexOf(")");
                    int x = int.Parse(str.Substring(left + 1, mid - left - 1));
                    int y = int.Parse(str.Substring(mid + 1, right - mid-1));
                    AddPoint(x, y);
                }
                str=file.ReadLine();
            }

            file.Close();

            _ways = passingBWList.ToArray();
        }

        public static void AddPoint(float x,float y)
        {
            _pointList.Add(new Vctr2(x, y));
        }

        public static void BuildClosedBorder()
        {
            // Closes the points added since the previous ring: n points give n Lines, the last one
            // joining the final point back to the first. Each ring adds as many Lines as points,
            // so the two lists keep equal counts and _borderSeparateNum can index both.
            for (int i = _borderSeparateNum; i < _pointList.Count-1; i++)
            {
                _list.Add(new Line(_pointList[i], _pointList[i + 1]));
            }
            _list.Add(new Line(_pointList[_pointList.Count-1], _pointList[_borderSeparateNum]));
            BuildBorderWay();
            _borderSeparateNum = _list.Count;
        }

        public static void BuildBorderWay()
        {
            List<WayPoint> wps = new List<WayPoint>();
            Vctr2 dv;
            WayPoint wp;
            // Each way point sits 50 out from the vertex shared by lines i and i+1, along their
            // combined normals. The closing vertex instead uses the summed directions of the last
            // and first lines, rotated by -π/2.
            for (int i = _borderSeparateNum; i < _list.Count-1; i++)
            {
                dv = (_list[i]._normalDV + _list[i + 1]._normalDV).Direction();
                wp = new WayPoint(_list[i + 1]._pos + dv * 50f, dv*100);
                wps.Add(wp);
            }
            dv = (_list[_list.Count -1]._dv2d+_list[_borderSeparateNum]._dv2d).Direction().Rotate(-(float)Math.PI/2);
            wp = new WayPoint(_list[_borderSeparateNum]._pos  + dv*50f, dv*100);
            wps.Add(wp);
            passingBWList.Add(wps.ToArray());
        }

        public static void Update()
        {
        }

        public static void Draw(SpriteBatch sb)
        {
            
            for (int i = 0; i < _list.Count; i++)
            {
                // For the 3-tile example, Draw plays the start sprite, then _animations[0], then
                // _animations[2] at scale 0.22. When _num is 1, the start sprite and the last
                // sprite both draw at the same point.
                _animationStart.Play(sb,_info[i]._pos[0]+Flyf._map._posScrn, new Vctr2(2, 10), _list[i]._angle, 1, .95f);
                for (int j = 1;j<_info[i]._num-1;j++)
                {
                    _animations[(j-1)%_animations.Length].Play(sb, _info[i]._pos[j] + Flyf._map._posScrn, new Vctr2(2, 10), _list[i]._angle, 1, .95f);
                }
                _animations[(_info[i]._num-1) % _animations.Length].Play(sb, _info[i]._pos[_info[i]._num-1] + Flyf._map._posScrn, new Vctr2(2, 10), _list[i]._angle, _info[i]._lastScale, .95f);
            }
        }
    }
}
