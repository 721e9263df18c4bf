/*
 * Plays sprite-sheet animations whose frames sit side by side in one texture row, drawing the
 * current frame through a SpriteBatch. Frame timing is global: the static Update advances one
 * shared counter, and every instance takes its frame from that counter plus its own random
 * starting offset. As a result all animations step together but start on different frames. The
 * static tint _renderColor is shared as well, and one Play overload fades it back to white over
 * time. Call Update once per game tick and the Play overloads while drawing, after a constructor
 * has set the texture and frame count.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Flie
{
    public class Animation2D
    {
        //全局渲染色
        public static Color _renderColor = Color.White;
        //渲染颜色变化参数
        protected static int _changeRenderColorItv = 72;
        /// <summary>
        /// Counts calls to Play(Sprite, SpriteBatch) while the shared tint _renderColor is not
        /// white. After _changeRenderColorItv (72) calls, the tint starts fading back to white.
        /// </summary>
        protected static int _changeRenderColorCounter = 0;

        /// <summary>
        /// Scale used by the overloads that take no explicit scale and read no sprite scale.
        /// </summary>
        public float _scale=1;
        //Texture
        protected int _currentFrameIndex;
        protected int _beginningFrameIndex;
        protected int _frameNum;
        protected int _frameWid;
        protected int _frameHei;
        protected Texture2D _t2d;
        protected float _level;
        public int _FrameNum { get { return _frameNum; } }
        public int _FrameWid { get { return _frameWid; } }
        public int _FrameHei { get { return _frameHei; } }
        public Texture2D _T2d { get { return _t2d; } }

        #region 构造器
        /// <summary>
        /// Splits the loaded texture into num equal-width frames: a 400-pixel-wide sheet with num 4
        /// gives 100-pixel frames, each as tall as the whole texture. Because this is integer
        /// division, num 0 throws and leftover width pixels are never drawn. rd is an instance
        /// field initialised before any constructor body runs, so it is ready here.
        /// </summary>
        public void Init(string path, int num, float level)
        {
            _t2d = Flyf.content.Load<Texture2D>(path);
            _frameNum = num;
            _frameWid = _t2d.Width / _frameNum;
            _frameHei = _t2d.Height;
            _level = level;
            // Random offset, so that instances created together do not show the same frame at the
            // same moment.
            _beginningFrameIndex = rd.Next();
        }
        public Animation2D(Sprite s, string path, int num, float level)
        {
            Init(path, num, level);
        }
        public Animation2D(string path, int num, float level)
        {
            Init(path, num, level);
        }
        public Animation2D(string path, int num)
            : this(path, num, 1f)
        {
        }
        /// <summary>
        /// Reuses another animation's texture without loading it again, but slices it with its own
        /// frame count and level.
        /// </summary>
        public Animation2D(Animation2D a, int num, float level)
        {
            _t2d = a._t2d;
            _frameNum = num;
            _frameWid = _t2d.Width / _frameNum;
            _frameHei = _t2d.Height;
            _level = level;
            _beginningFrameIndex = rd.Next();
        }
        #endregion


        public bool _isCycleplay = true;
        protected Random rd = new Random();
        //Time
        protected static int _frameTime = 3;
        /// <summary>
        /// Counts Update calls toward the next frame step; _frameTime (3) sets the step length for
        /// every animation at once.
        /// </summary>
        protected static int _time = 0;
        //frameIndex
        protected static bool _isChangeCurrentFrame = false;
        protected static int _frameCounter = 0;
        /// <summary>
        /// static方法
        /// </summary>
        public static void Update()
        {
            // Trace: _time climbs to 1, 2 and 3 over three calls. On the next call it equals
            // _frameTime, so _frameCounter grows and _time restarts at 0 and then becomes 1. That
            // gives one frame step every three calls after the first.
            if (_time == _frameTime)
            {
                _frameCounter++;
                _time = 0;
            }
            _time++;
        }
        /// <summary>
        /// 渲染动画
        /// </summary>
        public void Play(Sprite sprite, SpriteBatch sb)
        {
            // While paused the frame index is left as it was, so the same frame keeps being drawn.
            if (!Flyf._isPause)
            {
                if (_renderColor != Color.White)
                {
                    // The counter is static and grows on every call to this overload, so the hold
                    // and fade run faster when more animations are drawn per tick.
                    _changeRenderColorCounter++;
                    // After the hold the counter stays at or above the interval until the reset
                    // below, so G and B then rise by one on every call until G reaches 255.
                    if (_changeRenderColorCounter >= _changeRenderColorItv)
                    {
                        if (_renderColor.G < 255)
                        {
                            _renderColor.G += 1;
                            _renderColor.B += 1;
                        }
                        else
                        {
                            // Reaching full green ends the fade and rearms the hold for the next
                            // tint.
                            _renderColor = Color.White;
                            _changeRenderColorCounter = 0;
                        }
                    }
                }

                // Example: counter 10, offset 7 and four frames give 17 % 4 = 1, so the source
                // rectangle starts one frame width into the texture.
                _currentFrameIndex = (_frameCounter + _beginningFrameIndex) % _frameNum;
            }

            Rectangle r = new Rectangle
                (_currentFrameIndex * _frameWid, 0,
                _frameWid, _frameHei);
            // Colour, rotation, origin, scale, effects and depth all come from the sprite here,
            // not from this animation's own _scale and _level.
            sb.Draw(_t2d, sprite._PosScrn.ToVector2(), r, sprite._renderColor, sprite._Rttn,
                sprite._Ov2d.ToVector2(), sprite._scale, sprite._SprtEfcts, sprite._Level);
        }
        /// <summary>
        /// Like the overload above, but depth and colour are supplied by the caller and the shared
        /// tint is neither read nor faded.
        /// </summary>
        public void Play(Sprite sprite, SpriteBatch sb, float level, Color color)
        {
            if (!Flyf._isPause)
            {
                _currentFrameIndex = (_frameCounter + _beginningFrameIndex) % _frameNum;
            }

            Rectangle r = new Rectangle
                (_currentFrameIndex * _frameWid, 0,
                _frameWid, _frameHei);
            sb.Draw(_t2d, sprite._PosScrn.ToVector2(), r, color, sprite._Rttn,
                sprite._Ov2d.ToVector2(), sprite._scale, sprite._SprtEfcts, level);
        }
        /// <summary>
        /// Draws the same frame at many sprites. Colour, scale and depth come from this animation,
        /// and the frame index is recomputed whether or not the game is paused.
        /// </summary>
        public void Play(Sprite[] sprites, SpriteBatch sb)
        {
            _currentFrameIndex = (_frameCounter + _beginningFrameIndex) % _frameNum;
            foreach (Sprite s in sprites)
            {
                Rectangle r = new Rectangle
                (_currentFrameIndex * _frameWid, 0,
                _frameWid, _frameHei);
                sb.Draw(_t2d, s._PosScrn.ToVector2(), r, _renderColor, s._Rttn,
                    s._Ov2d.ToVector2(), _scale, s._SprtEfcts, _level);
            }
        }
        /// <summary>
        /// 自定义位置
        /// </summary>
        public void Play(Sprite s, SpriteBatch sb, float x, float y)
        {
            // Position comes from the caller; rotation, origin and effects still come from the
            // sprite.
            _currentFrameIndex = (_frameCounter + _beginningFrameIndex) % _frameNum;
            Rectangle r = new Rectangle
                (_currentFrameIndex * _frameWid, 0,
                _frameWid, _frameHei);
            sb.Draw(_t2d, new Vector2(x, y), r, _renderColor, s._Rttn,
                s._Ov2d.ToVector2(), _scale, s._SprtEfcts, _level);
        }
        public void Play(Sprite s, SpriteBatch sb, float x, float y, float scale, float level)
        {
            _currentFrameIndex = (_frameCounter + _beginningFrameIndex) % _frameNum;
            Rectangle r = new Rectangle
                (_currentFrameIndex * _frameWid, 0,
                _frameWid, _frameHei);
            sb.Draw(_t2d, new Vector2(x, y), r, _renderColor, s._Rttn,
                s._Ov2d.ToVector2(), scale, s._SprtEfcts, level);
        }
        public void Play(Sprite s, SpriteBatch sb, Vctr2 pos, Vctr2 ov2d, float scale, float level)
        {
            _currentFrameIndex = (_frameCounter + _beginningFrameIndex) % _frameNum;
            Rectangle r = new Rectangle
                (_currentFrameIndex * _frameWid, 0,
                _frameWid, _frameHei);
            sb.Draw(_t2d, pos.ToVector2(), r, _renderColor, s._Rttn,
                ov2d.ToVector2(), scale, s._SprtEfcts, level);
        }
        /// <summary>
        /// Uses the shared tint and no sprite effects.
        /// </summary>
        public void Play(SpriteBatch sb, Vctr2 pos, Vctr2 ov2d, float rttn, float scale, float level)
        {
            Play(sb, pos, ov2d, rttn, scale, level, SpriteEffects.None, _renderColor);
        }
        public void Play(SpriteBatch sb, Vctr2 pos, Vctr2 ov2d, float rttn, float scale, float level,
            SpriteEffects se)
        {
            Play(sb, pos, ov2d, rttn, scale, level, se, _renderColor);
        }
        /// <summary>
        /// Both overloads above end here. Nothing is read from a sprite, so the caller supplies the
        /// whole draw state.
        /// </summary>
        public void Play(SpriteBatch sb, Vctr2 pos, Vctr2 ov2d, float rttn, float scale, float level,
            SpriteEffects se, Color color)
        {
            _currentFrameIndex = (_frameCounter + _beginningFrameIndex) % _frameNum;
            Rectangle r = new Rectangle
                (_currentFrameIndex * _frameWid, 0,
                _frameWid, _frameHei);
            sb.Draw(_t2d, pos.ToVector2(), r, color, rttn,
                ov2d.ToVector2(), scale, se, level);
        }
    }
}
