/*
 * A human-controlled flyer. Each Update reads the mouse and keyboard to steer toward the cursor,
 * shoot fire or water particles, pick a stamen or enemy population as its group's target, and,
 * while paused in angel mode, set the global wind. The player is placed at screen center and the
 * map sprite is shifted by the opposite offset, so view changes go through Flyf._map. Target state
 * lives on its Population (_belong). HandleSetStamen, HandleSetEnemy and CancelTarget keep the
 * stamen, the enemy, the stamen's _eater and _isPlayerTarget consistent. InitAnimations must run
 * before DrawUI, which plays the static animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class Player : Flyer
    {
        #region members
        protected int _fire;
        /// <summary>
        /// Each Shoot spends 25 of the chosen resource, and each angel-mode Update refills it by 5.
        /// A full 12000 fire gives 480 shots; a full 20000 water gives 800.
        /// </summary>
        protected int _maxFire = 12000;
        protected int _water;
        protected int _maxWater = 20000;

        protected static Animation2D _windSign;
        protected static Animation2D _windSignRear;
        /// <summary>
        /// The number of arrow segments along the wind direction, recomputed on every paused
        /// angel-mode DrawUI.
        /// </summary>
        protected int _windSignNum;
        protected Vctr2 _windSignPerVctr;

        static protected Animation2D _energyPointer;
        static protected Animation2D _firePointer;
        static protected Animation2D _waterPointer;
        static protected Animation2D _littleMap;
        static protected Animation2D _mapSign;
        static protected Animation2D _playerMapSign;
        static protected Animation2D _panelPointer;

        /// <summary>
        /// The last scroll-wheel total. Any change, up or down, advances the weapon by one step.
        /// </summary>
        int _lastScrollValue;
        /// <summary>
        /// m marks the current target. fs is a follow signal that is kept for fsExistTime updates.
        /// </summary>
        Marker m = null,
               fs = null;
        int fsExistTime;
        /// <summary>
        /// Replaced on every Input call by the keys held that frame.
        /// </summary>
        List<Keys> _previousKeysDown = new List<Keys>();
        #endregion
        public Player(float x, float y, float ox, float oy) : base(x, y, ox, oy)
        {
            // The new population adds itself to Population._list and makes this flyer its leader
            // and only member. It is reached afterwards through _belong and that list.
            new Population(this, Color.CornflowerBlue);
            _posScrn = new Vctr2(Flyf._screenSize.X / 2, Flyf._screenSize.Y / 2);
            // Moves the map so the player's map position falls under the screen center. With
            // _posMap (1000, 800) and center (400, 300), the map shifts by (-600, -500).
            Flyf._map._PosScrn -= _posMap - _posScrn;
            _isHumanControl = true;
            _water = _maxWater;
            _fire = _maxFire;
        }
        public void ResolutionChangeFix()
        {
            Vctr2 before = new Vctr2(_posScrn);
            // Re-centers the player for a new screen size and shifts the map by the same amount,
            // so the world stays aligned. Going from (400, 300) to (640, 360) moves the map by
            // (240, 60).
            _posScrn = new Vctr2(Flyf._screenSize.X / 2, Flyf._screenSize.Y / 2);
            Flyf._map._PosScrn -= (before - _posScrn);
        }
        #region input logic
        /// <summary>
        /// True while no click is in progress. It is set false on press and back to true when a
        /// release is handled, so each click is acted on once. The three right-button handlers
        /// share one flag.
        /// </summary>
        bool _isRMBEndClick = true;
        bool _isLMBEndClick = true;
        //Mouse input
        protected void HandleSetWind(MouseState ms)
        {
            switch (ms.LeftButton)
            {
                case ButtonState.Pressed:
                    _isLMBEndClick = false;
                    break;
                case ButtonState.Released:
                    if (!_isLMBEndClick)
                    {
                        // Asin only gives angles in [-pi/2, pi/2], so the sign of the horizontal
                        // offset is used below to mirror into the left half. If the mouse is
                        // exactly on the player, d is 0 and the wind is calm, at angle 0.
                        float a = ms.X - _posScrn.X,
                              b = ms.Y - _posScrn.Y,
                              d = (float)Math.Sqrt(b * b + a * a),
                              angle = d > 0 ? (float)Math.Asin(b / d) : 0;
                        //对角度的简易修正
                        if (a < 0)
                        {
                            // For example, a click straight left of the player gives Asin(0) = 0,
                            // which becomes pi.
                            angle = Nature._pi - angle;
                        }

                        // Speed grows with distance, reaching 20 at half the screen height, and is
                        // capped at 10. On a 600-high screen, a click 75 pixels away gives 75 /
                        // 300 · 20 = 5, and anything 150 pixels or more gives 10.
                        float spd = d / (Flyf._screenSize.Y / 2) * 20;
                        if (spd > 10)
                        {
                            spd = 10;
                        }
                        Environment.SetWind(angle, spd, 1);
                        _isLMBEndClick = true;
                    }
                    break;
            }
        }
        KeyboardState ks;
        protected void Input()
        {
            MouseState ms = Mouse.GetState();
            //change target position in Normal mode
            if (!Flyf._isPause)
            {
                // While not paused, the destination follows the cursor every frame.
                _des.X = ms.X;
                _des.Y = ms.Y;

                float a = ms.X - _posScrn.X,
                      b = ms.Y - _posScrn.Y;
                // The heading is only recomputed from the mouse when not on a line and not exactly
                // on the player, where it has no direction; the left-half mirror below is applied
                // either way.
                if (!_isOnLine && (a != 0 || b != 0))
                {
                    float d = (float)Math.Sqrt(b * b + a * a),
                          angle = (float)Math.Asin(b / d);
                    _rttn = angle;
                }
                //对角度的简易修正
                if (a < 0)
                {
                    _rttn = Nature._pi - _rttn;
                }
                // _isAct mirrors whether the left button is held this frame.
                switch (ms.LeftButton)
                {
                    case ButtonState.Pressed:
                        _isAct = true;
                        break;
                    case ButtonState.Released:
                        _isAct = false;
                        break;
                }
            }
            //Set the Environment's wind
            else if(!(Flyf._isNormalMode || Flyf._isShowManual))
            {
                // Reached only while paused, in angel mode, with the manual hidden — the same
                // condition under which DrawUI shows the wind sign.
                HandleSetWind(ms);
            }
            //Change your shootment in Angel mode
            if (!Flyf._isNormalMode && !Flyf._isShowManual)
            {
                if (ms.ScrollWheelValue != _lastScrollValue)
                {
                    // Steps through enum values 0, 1, 2 and wraps back to 0. Scrolling in either
                    // direction advances it once per frame in which the wheel total changed.
                    _shootMode = (Weapon)(((int)_shootMode + 1) % 3);
                }
                _lastScrollValue = ms.ScrollWheelValue;    //Update the ScrollValue
            }
            //Let's grub!
            if (!Flyf._isShowManual)
            {
                // Because && short-circuits, HandleSetEnemy is not called when the cursor is over
                // a stamen, so a stamen under the cursor wins over a flyer.
                if (!HandleSetStamen(ms) && !HandleSetEnemy(ms))
                {
                    //Nothing targeted,return to normal mouse pointer.
                    Flyf._mp.ReturnNormal();
                }
                //Cancel targeting!
                if (IsClickNoObj(ms))
                {
                    // IsClickNoObj runs after both handlers. A release they consumed has already
                    // reset _isRMBEndClick to true, so a click on a stamen or enemy is not also
                    // taken as a click on nothing.
                    CancelTarget();
                }
            }
            //Key input
            ks = Keyboard.GetState();
            Keys[] keys = ks.GetPressedKeys();

            if (keys.Length > 0)
            {
                foreach (Keys k in keys)
                {
                    HandleKey(k);
                }
            }
            //release
            else
            {
                // With no key held, shooting stops. HandleKey also clears _isShoot for any held
                // key other than S.
                _isShoot = false;
            }

            _previousKeysDown.Clear();
            foreach (Keys k in keys)
            {
                _previousKeysDown.Add(k);
            }
        }


        //solos
        protected bool IsClickNoObj(MouseState ms)
        {
            // Returns true only on the first released frame after a right press, and only when no
            // on-screen flyer lies within its radius of the cursor. Every other frame returns
            // false.
            switch (ms.RightButton)
            {
                case ButtonState.Pressed:
                    _isRMBEndClick = false;
                    break;
                case ButtonState.Released:
                    if (!_isRMBEndClick)
                    {
                        // Reset before scanning, so the click is consumed even when a flyer is
                        // hit.
                        _isRMBEndClick = true;
                        // Every population is scanned, including the player's own. Right-clicking
                        // a friendly flyer therefore does not cancel targeting.
                        foreach (Population p in Population._list)
                        {
                            foreach (Flyer f in p._Members)
                            {
                                // Compares the mouse position with each flyer's screen position.
                                if (f.IsInScreen() && new Vctr2(ms.X, ms.Y).DisTo(f._PosScrn) < f._Radius)
                                {
                                    return false;
                                }
                            }
                        }
                        return true;
                    }
                    break;
            }
            return false;
        }
        protected void HandleKey(Keys k)
        {
            switch (k)
            {
                // S shoots only when not paused.
                case Keys.S:
                    if (!Flyf._isPause)
                    {
                        Shoot();
                    }
                    break;
                case Keys.C:
                    // C first drops any stamen or enemy target, the same as a right-click on empty
                    // space.
                    if (_belong._targetStamen != null || _belong._enemy != null)
                    {
                        CancelTarget();
                    }
                    if (Flyf._isNormalMode)
                    {
                        fs = new FollowSignal(this);
                    }
                    // While C is held, a new signal is created and the count reset on every frame,
                    // so the signal lasts 22 updates after C is let go. In angel mode only the
                    // count is set.
                    fsExistTime = 22;
                    break;
                default:
                    _isShoot = false;
                    break;
            }
        }
        protected override void Shoot()
        {
            // Each shot costs 25. If less than 25 remains, the resource is set to 0 and no
            // particle is spawned, but _isShoot is still set and base.Shoot still runs. Bullet
            // mode spends neither resource.
            int cost = 25;
            _isShoot = true;
            switch (_shootMode)
            {
                case Weapon.fire:
                    if (_fire >= cost)
                    {
                        _fire -= cost;
                    }
                    else
                    {
                        _fire = 0;
                        break;
                    }
                    int fireNum = 1 + r.Next(4);
                    for (int i = 0; i < fireNum; i++)
                    {
                        new Fire(_mouth._PosMap.X, _mouth._PosMap.Y);
                        float newRttn = _rttn - 0.1f + (float)r.NextDouble() * 0.2f;
                        // Each particle moves at 15 along a heading jittered around _rttn, plus
                        // the player's own velocity, so the shots carry the player's motion.
                        Vctr2 newSpd = Vctr2.From(newRttn) * 15 + _spd;
                        // The new particle is fetched as Particle._list.Last, so nothing may add
                        // to that list between the constructor call and this line.
                        Particle._list.Last.Value._Spd.Set(newSpd.X, newSpd.Y);
                    }
                    break;
                case Weapon.water:
                    if (_water >= cost)
                    {
                        _water -= cost;
                    }
                    else
                    {
                        _water = 0;
                        break;
                    }
                    int waterNum = 1 + r.Next(4);
                    for (int i = 0; i < waterNum; i++)
                    {
                        new Water(_mouth._PosMap.X, _mouth._PosMap.Y);
                        float newRttn = _rttn - 0.1f + (float)r.NextDouble() * 0.2f;
                        Vctr2 newSpd = Vctr2.From(newRttn) * 15 + _spd;
                        Particle._list.Last.Value._Spd.Set(newSpd.X, newSpd.Y);
                        // Water pushes back: each particle removes 1/100 of its launch velocity
                        // from the player's speed. Later particles in the same loop therefore
                        // start from the reduced speed. Fire has no recoil.
                        _spd -= (newSpd) / 100;
                    }
                    break;
            }
            base.Shoot();
        }
        protected bool HandleSetEnemy(MouseState ms)
        {
            foreach (Population p in Population._list)
            {
                foreach (Flyer f in p._Members)
                {
                    // Matches only on-screen flyers of other populations within their radius of
                    // the cursor. The first match returns, so overlapping flyers resolve in list
                    // order.
                    if (f._belong != _belong && f.IsInScreen() && (new Vctr2(ms.X, ms.Y)).DisTo(f._posScrn) < f._Radius)
                    {
                        Flyf._mp.ToSetEnemy();
                        // Returns true whenever a foreign flyer is under the cursor, whatever the
                        // button state. Only a release after a press changes targets.
                        switch (ms.RightButton)
                        {
                            case ButtonState.Pressed:
                                _isRMBEndClick = false;
                                return true;
                            case ButtonState.Released:
                                if (!_isRMBEndClick)
                                {
                                    // Switching to an enemy drops the stamen target. The stamen is
                                    // freed only if this population is recorded as its eater.
                                    if (_belong._targetStamen != null)
                                    {
                                        if(_belong._targetStamen._eater == _belong)
                                        {
                                            _belong._targetStamen._eater = null;
                                        }
                                        _belong._targetStamen = null;
                                        m = null;
                                    }
                                    if (_belong._enemy != null)
                                    {
                                        _belong._enemy._isPlayerTarget = false;
                                    }
                                    _belong._enemy = f._belong;
                                    // If the chosen enemy is the eater of its own target stamen,
                                    // that stamen also becomes this group's target, marked for
                                    // attack, and the player starts eating it, contesting the
                                    // enemy.
                                    if (f._belong._targetStamen != null && f._belong._targetStamen._eater == f._belong)
                                    {
                                        _belong._targetStamen = f._belong._targetStamen;
                                        m = new MarkerAttack(_belong._targetStamen);
                                        _isEat = true;
                                    }
                                    _belong._enemy._isPlayerTarget = true;
                                    if (Flyf._isNormalMode)
                                    {
                                        foreach (Flyer flyer in _belong._Members)
                                        {
                                            // In normal mode every member, the player included,
                                            // switches to attack.
                                            flyer._flyMode = Behavior.attack;
                                        }
                                    }
                                    _belong._enemy = f._belong;
                                }
                                _isRMBEndClick = true;
                                return true;
                        }
                    }
                }
            }
            return false;
        }
        protected bool HandleSetStamen(MouseState ms)
        {
            // Stamens can be targeted only in normal mode. In angel mode this always returns
            // false, so HandleSetEnemy is then checked.
            if (Flyf._isNormalMode)
            {
                foreach (Flower flower in Flower._list)
                {
                    foreach (Stamen stamen in flower._stamens)
                    {
                        // A stamen qualifies only if it is on screen, still has energy, and the
                        // cursor lies within its radius.
                        if (stamen.IsInScreen() && stamen._energy > 0 && (new Vctr2(ms.X, ms.Y)).DisTo(stamen._posScrn) < stamen._Radius)
                        {
                            Flyf._mp.ToSetStamen();
                            switch (ms.RightButton)
                            {
                                case ButtonState.Pressed:
                                    _isRMBEndClick = false;
                                    break;
                                case ButtonState.Released:
                                    if (!_isRMBEndClick)
                                    {
                                        if (Flyf._isNormalMode || !_isHumanControl)
                                        {
                                            _isEat = true;
                                        }
                                        m = new MarkerAttack(stamen);
                                        // The old target's eater is cleared only if this
                                        // population is its eater.
                                        if (_belong._targetStamen != null && _belong._targetStamen._eater == _belong)
                                        {
                                            _belong._targetStamen._eater = null;
                                        }
                                        if (_belong._enemy != null)
                                        {
                                            _belong._enemy._isPlayerTarget = false;
                                            _belong._enemy = null;
                                        }
                                        _belong._targetStamen = stamen;
                                        //grab each other,seize!
                                        if (stamen._eater != null && stamen._eater != _belong)
                                        {
                                            _belong._enemy = stamen._eater;
                                            _belong._enemy._isPlayerTarget = true;
                                            foreach (Flyer f in _belong._Members)
                                            {
                                                f._flyMode = Behavior.seize;
                                                f._targetStamen = _belong._targetStamen;
                                            }
                                        }
                                        else if (stamen._eater == null)
                                        {
                                            stamen._eater = _belong;
                                        }
                                    }
                                    _isRMBEndClick = true;
                                    break;
                            }
                            // True whenever a qualifying stamen is hovered, pressed or not. This
                            // keeps Input from checking enemies and swaps the mouse pointer.
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        protected void CancelTarget()
        {
            // Clears the player's and the group's targets. Every other member drops its own
            // targets and goes back to following the player.
            _isEat = false;
            m = null;
            _target = null;
            if (_belong._targetStamen != null)
            {
                // The stamen's _eater is cleared only when it points to this group, so another
                // group's claim is kept.
                if (_belong._targetStamen._eater == _belong)
                {
                    _belong._targetStamen._eater = null;
                }
            }
            _belong._targetStamen = null;
            if (_belong._enemy != null)
            {
                _belong._enemy._isPlayerTarget = false;
                _belong._enemy = null;
            }
            foreach (Flyer f in _belong._Members)
            {
                if (f != this)
                {
                    f._targetStamen = null;
                    f._targetFlyer = null;
                    f._flyMode = Behavior.follow;
                    f._target = this;
                }
            }
        }
        #endregion

        #region develop logic
        public void Vertigo()//眩晕
        {
            // _renderColor is a static field of Animation2D, so this sets one value for the whole
            // class, not just for the player.
            Animation2D._renderColor = Color.Red;
        }
        #endregion

        public override void Update()
        {
            //If dead,change player
            if(_energy <= 0)
            {
                // With another member available, the player takes over that member's energy and
                // map position, and moves the map by the same jump so the view follows. The other
                // member is moved to the player's old spot, and its energy is changed by -energy +
                // 200, the amount that would leave it at 200.
                if (_belong._Members.Count >= 2)
                {
                    // Takes the member after First; the player was added first by its Population
                    // constructor.
                    Flyer newPlayer = _belong._Members.First.Next.Value;
                    //Energy
                    _energy = newPlayer._Energy;
                    //Change position
                    Vctr2 offset = newPlayer._PosMap - _posMap;
                    Vctr2 lastPosMap = new Vctr2(_posMap);
                    _posMap = new Vctr2(newPlayer._PosMap);
                    Flyf._map._posScrn -= offset;
                    newPlayer.EnergyChange(-newPlayer._Energy + 200);
                    newPlayer.SetPosMap(lastPosMap);

                }
                else
                {
                    // With no member left to take over, human control ends. Population.Update then
                    // removes this flyer, because its energy is 0 or below.
                    _isHumanControl = false;
                }
            }
            if (_belong._targetStamen != null)
            {
                // A drained stamen ends the targeting, exactly as a manual cancel would.
                if (_belong._targetStamen._energy <= 0)
                {
                    CancelTarget();
                }
            }
            //Reset angleToDes
            if (_isEat && _belong._targetStamen != null)
            {
                // While eating, the heading aims at the target stamen.
                _angleToDes = (_belong._targetStamen._PosMap - _posMap).ToAngle();
            }

            //if in angel mode,fire and water quantity changes
            if (!Flyf._isNormalMode)
            {
                // Refills 5 per update toward the maximum, so an empty water gauge needs 4000
                // updates and empty fire 2400.
                if (_fire < _maxFire)
                {
                    _fire += 5;
                }
                if (_water < _maxWater)
                {
                    _water += 5;
                }
            }
            //update marker
            if (m != null)
            {
                m.Update();
            }
            if (fs != null)
            {
                // Counts down from 22, and fs.Update still runs on the last frame. The signal is
                // dropped when the count reaches 0.
                fsExistTime -- ;
                fs.Update();
                if (fsExistTime == 0) { fs = null; }
            }
            // Input runs before the pause check, so clicks still register while paused, which is
            // when angel-mode wind is set.
            Input();
            if (Flyf._isPause)
            {
                return;
            }
            base.Update();
            _fixSpd.RTZ();
        }
        #region display
        public override void Draw(SpriteBatch sb)
        {
            if (m != null)
            {
                m.Draw(sb);
            }
            if (fs != null)
            {
                fs.Draw(sb);
            }
            base.Draw(sb);
        }
        //draw UI
        public override void DrawUI(SpriteBatch sb)
        {
            // The minimap sits 250 pixels above the bottom-left corner of the screen.
            Vctr2 vctr = new Vctr2(0, Flyf._screenSize.Y - 250);
            _littleMap.Play(sb,  vctr, new Vctr2(50, 50), 0, 1, 0.99f, SpriteEffects.None, Color.White);
            
            // Skips the first entry of _list. Map positions are scaled by 1/20, so a leader at
            // (2000, 1000) is drawn 100 right and 50 below the minimap corner.
            foreach (Population p in Population._list.Skip(1))
            {
                _mapSign.Play(sb, p._Leader._PosMap / 20 + vctr, new Vctr2(25, 25), 0, 1, 1, SpriteEffects.None, p._Color);
            }
            //player
            _playerMapSign.Play(sb, vctr + (_posMap / 20), new Vctr2(25, 25), 0, 1, 1, SpriteEffects.None);
            //pointers
            if (Flyf._isNormalMode)
            {
                Vctr2 vctrB = new Vctr2(330, Flyf._screenSize.Y);
                // The gauge angle runs from -pi when empty to 0 when full. At half energy it is
                // -pi/2.
                float rttn = -Nature._pi + (float)_energy / _maxEnergy * Nature._pi;
                _energyPointer.Play(sb, vctrB, new Vctr2(150, 150), rttn, 0.7f, 0.99f, SpriteEffects.None);
            }
            else
            {
                Vctr2 vctrB = new Vctr2(330, Flyf._screenSize.Y);
                float rttn = -Nature._pi + (float)_fire / _maxFire * Nature._pi;
                _firePointer.Play(sb, vctrB, new Vctr2(150, 150), rttn, 0.7f, 0.99f, SpriteEffects.None);
                vctrB += new Vctr2(160, 0);
                rttn = -Nature._pi + (float)_water / _maxWater * Nature._pi;
                _waterPointer.Play(sb, vctrB, new Vctr2(150, 150), rttn, 0.7f, 0.99f, SpriteEffects.None);
                //panel pointer
                if (_shootMode != Weapon.bullet)
                {
                    Vctr2 panelPointerVctr;
                    if (_shootMode == Weapon.fire)
                    {
                        panelPointerVctr = new Vctr2(330, Flyf._screenSize.Y - 90);
                    }
                    else
                    {
                        panelPointerVctr = new Vctr2(490, Flyf._screenSize.Y - 90);
                    }
                    _panelPointer.Play(sb, panelPointerVctr, new Vctr2(50, 50), 0, 1, 0.999f, SpriteEffects.None);
                }
            }
            if (Flyf._isPause && !Flyf._isNormalMode && !Flyf._isShowManual)
            {
                //风向标
                float arc = Nature._2Pi / 36;
                // Draws 36 rear signs on a circle of radius screen height / 3, one every 10
                // degrees, each rotated to its own angle.
                for (int i = 0; i < 36; i++)
                {
                    _windSignRear.Play(sb, _posScrn + (Flyf._screenSize.Y / 3 * (Vctr2.From(arc * i))), new Vctr2(25, 25), arc * i, 1, 1, SpriteEffects.None);
                }
                //风向标
                float length  = Environment._WindSpdMgntd / 20 * Flyf._screenSize.Y/2;  
                // Segments are spaced 20 pixels apart, with at least one. 150 pixels gives 7.
                _windSignNum = (int)(length / 20);
                if (_windSignNum == 0)
                {
                    _windSignNum = 1;
                }
                _windSignPerVctr = length * Vctr2.From(Environment._WindSpdAngle)/_windSignNum;
                // The trail starts n steps behind the player and draws 2n - 2 flipped segments,
                // covering steps -n to n - 3. The head goes at +n, so n = 7 gives 12 segments.
                for (int i = 0;i <_windSignNum*2-2;i++)
                {
                    SpriteEffects dir = SpriteEffects.FlipVertically;
                    _windSignRear.Play(sb, _posScrn - _windSignNum * _windSignPerVctr + i * _windSignPerVctr,
                    new Vctr2(25, 25), Environment._WindSpdAngle, 0.8f, 0.99f, dir);
                }
                if (_windSignNum != 0)
                {
                    _windSign.Play(sb, _posScrn + _windSignNum * _windSignPerVctr, 
                    new Vctr2(60, 75), Environment._WindSpdAngle, 1, 0.99f, SpriteEffects.None);
                }
            }
        }
        #endregion
        #region Load/Save
        /// <summary>
        /// Loads every static animation used by DrawUI. Calling DrawUI before this would play null
        /// animations.
        /// </summary>
        static public void InitAnimations()
        {
            _windSign = new Animation2D("Sprites/WindSign", 1, 0.99f);
            _windSignRear = new Animation2D("Sprites/WindSignRear", 1, 0.99f);
            _energyPointer = new Animation2D("Sprites/UI/Pointer_Energy", 1, 0.99f);
            _firePointer = new Animation2D("Sprites/UI/Pointer_Fire", 1, 0.99f);
            _waterPointer = new Animation2D("Sprites/UI/Pointer_Water", 1, 0.99f);
            _littleMap = new Animation2D("Sprites/UI/LittleMap", 1, 0.99f);
            _mapSign = new Animation2D("Sprites/UI/LittleMapSign", 1, 0.99f);
            _playerMapSign = new Animation2D("Sprites/UI/LittleMapSign_Player", 1, 0.99f);
            _panelPointer = new Animation2D("Sprites/UI/PanelPointer", 1, 0.99f);
        }
        #endregion
    }
}
