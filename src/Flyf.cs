/*
 * Runs an XNA Game that keeps round state in public static fields: screen size, sprite batches,
 * menus, map, player, flags and the tick counter. Initialize loads sprites, colours and models,
 * fixes the update rate and calls InsideInit, which rebuilds the round from the population and
 * flower files. Each Update ticks the counter, crossfades music, starts a fresh round once when
 * the start flags are set, then either steps the simulation and checks the round's end or runs the
 * menu, and finally dispatches edge-triggered key presses. Draw layers three sprite batches, or
 * shows menu and intro screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using System.IO;

namespace Flie
{
    public class Flyf : Game
    {
        // resources
        public static Vctr2 _screenSize = new Vctr2(1440, 900);
        public static GraphicsDeviceManager graphics;
        /// <summary>
        /// In a round Draw ends these batches in the order background, midground, foreground, so
        /// everything in a later batch is drawn over the earlier ones whatever its layer depth.
        /// </summary>
        public static SpriteBatch _sbForeground;
        public static SpriteBatch _sbMidground;
        public static SpriteBatch _sbBackground;
        public static ContentManager content;

        public static bool _isPause = false;
        /// <summary>
        /// _isStart selects between the running round and the menu in both Update and Draw; setting
        /// it while _isNewStart is true makes the next Update rebuild the round.
        /// </summary>
        public static bool _isStart = false;

        AudioEngine _audioEngine;
        WaveBank _waveBankSound;
        SoundBank _soundBankSound;
        
        public static MainMenu _mainMenu;
        public static InsideMenu _insideMenu;
        public static Menu _currentMenu;
        public static Map _map;
        public static MouseState ms;
        KeyboardState ks;
        /// <summary>
        /// Keys down at the end of the previous Update, used to detect fresh presses.
        /// </summary>
        List<Keys> _previousKeysDown;

        /// <summary>
        /// Population colours; InitObject starts at index 1, so White at index 0 is never given to
        /// a population and the 16 entries hold colours for at most 15 populations.
        /// </summary>
        public static List<Color> _colorlist = new List<Color>();

        public static bool _isExit = false;
        public static UserPlayer _up;
        public static MousePointer _mp;
        /// <summary>
        /// Counts every Update call, paused or not, in a round or in the menus.
        /// </summary>
        internal static uint _TIME; // Tick
        /// <summary>
        /// Counts ticks of an unfinished round, paused ticks included, so dividing by 24 gives
        /// seconds.
        /// </summary>
        public static uint _roundTime = 0;

        /// <summary>
        /// Makes Update call InsideInit once when a round starts; Update clears it right after.
        /// </summary>
        public static bool _isNewStart = true;
        public static bool _isGameOver = false;
        public static bool _isGameWin = false;
        /// <summary>
        /// _musicMode is the wanted track (0 menu, 1 round, 2 player's group under attack) and
        /// _currentMusicMode the one playing; its start value -1 matches no mode, which forces the
        /// first fade and switch.
        /// </summary>
        public static int _musicMode = 0;
        private static int _currentMusicMode = -1;
        /// <summary>
        /// Moves by 0.05 per tick in HandleMusic, up towards _maxVolume or down to 0.1.
        /// </summary>
        public static float _musicVolume = 1;
        public static float _maxVolume = 1.0f;
        public static bool _isShowManual = false;

        public static bool _isInsideGame = false;

        System.Random rd = new System.Random();
                
        Animation2D _logo = null;
        Animation2D _sign = null;
        Animation2D _flightManual = null;
        public static bool _isIntro = false;
        Animation2D _introNormalBack = null;
        Animation2D _introAngelBack = null;
        Animation2D _introNormalWords = null;
        Animation2D _introAngelWords = null;
        public static Animation2D _tipPressKeyR = null;
        public static Animation2D _tipPressKeyF = null;
        public static Animation2D _tipPressKeyEsc = null;
        public static Animation2D _groupDieOut = null;
        public static Animation2D _noLongerLively = null;
        public static Animation2D _takenOver = null;
        public static Tip _pressKeyR = null;
        public static Tip _pressKeyF = null;
        public static Tip _pressKeyEsc = null;
        Color _introRenderColor = Color.White;

        public static Cue _currentCue = null;
        public static bool _isNormalMode = false;
        private int _playerNoEnemyTime = 0;
        /// <summary>
        /// Population count right after InitObject, the reference for the survival rule in
        /// HandleGameEnding.
        /// </summary>
        private int _populationNumBeginning;

        public static FlowerModel_a FRM_a, FRM_a_1, FRM_a_2, FRM_a_3;
        public static FlowerWMod0 FWM_0;
        public static GrassModel1 GM1, GM2, GM3;

        public static AudioCategory _musicCategory;

        /// <summary>
        /// Sets the back buffer size from _screenSize, opens a second content manager shared
        /// through the static content field, and loads the XACT engine, wave bank and sound bank
        /// from fixed paths.
        /// </summary>
        public Flyf()
        {
            graphics = new GraphicsDeviceManager(this);

            graphics.PreferredBackBufferHeight = (int)_screenSize.Y;
            graphics.PreferredBackBufferWidth = (int)_screenSize.X;

            Content.RootDirectory = "Content";

            content = new ContentManager(base.Services, @"Content");

            _previousKeysDown = new List<Keys>();

            _audioEngine = new AudioEngine (@"sound/win/FlyfSound.xgs");

            _waveBankSound = new WaveBank(_audioEngine, @"sound/win/Music.xwb");
            _soundBankSound = new SoundBank(_audioEngine, @"sound/win/Music.xsb");
        }
        /// <summary>
        /// Order matters: the sprite batches need GraphicsDevice, the flower model FRM_a must exist
        /// before InsideInit builds flowers on it, and base.Initialize comes last.
        /// </summary>
        protected override void Initialize()
        {
            _logo = new Animation2D(@"Sprites/Logo", 1);
            _sign = new Animation2D(@"Sprites/Sign", 1);
            _flightManual = new Animation2D(@"Sprites/FlightManual", 1);

            _introAngelBack = new Animation2D(@"Sprites/IntroAngelBG", 1);
            _introAngelWords = new Animation2D(@"Sprites/IntroAngelWords", 1);
            _introNormalBack = new Animation2D(@"Sprites/IntroAngelBG", 1);
            _introNormalWords = new Animation2D(@"Sprites/IntroNormalWords", 1);

            _tipPressKeyR = new Animation2D(@"Sprites/Tip/Tip_PressKeyR", 1);
            _tipPressKeyF = new Animation2D(@"Sprites/Tip/Tip_PressKeyF", 1);
            _tipPressKeyEsc = new Animation2D(@"Sprites/Tip/Tip_PressKeyEsc", 1);

            _groupDieOut = new Animation2D(@"Sprites/GroupDiedOut", 1);
            _noLongerLively = new Animation2D(@"Sprites/NoLongerLively", 1);
            _takenOver = new Animation2D(@"Sprites/TakenOver", 1);

            // Intro artwork starts fully transparent; Draw raises the alpha while the intro shows
            // and zeroes it once a round runs unpaused.
            _introRenderColor.A = 0;                        

            _musicCategory = _audioEngine.GetCategory("Music");
            // Fetched but not played; the first ChangeToPlay stops it and plays the cue for the
            // wanted music mode.
            _currentCue = _soundBankSound.GetCue("LiveItAgain");

            // Index 0 is reserved; populations take colours from index 1 onward.
            _colorlist.Add(Color.White); // 0
            _colorlist.Add(Color.Red);
            _colorlist.Add(Color.IndianRed);
            _colorlist.Add(Color.MediumVioletRed);
            _colorlist.Add(Color.Tomato);
            _colorlist.Add(Color.Orange);
            _colorlist.Add(Color.Yellow);
            _colorlist.Add(Color.YellowGreen);
            _colorlist.Add(Color.Green);
            _colorlist.Add(Color.SeaGreen);
            _colorlist.Add(Color.SkyBlue);
            _colorlist.Add(Color.SlateBlue);
            _colorlist.Add(Color.Blue);
            _colorlist.Add(Color.BlueViolet);
            _colorlist.Add(Color.Purple);
            _colorlist.Add(Color.Pink);

            Slipper.InitAnimations();
            Menu.InitAnimations();
            // Fixed step of 24 updates per second drives every per-tick fade and counter below.
            base.TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 24.0);

            _sbForeground = new SpriteBatch (GraphicsDevice);
            _sbMidground = new SpriteBatch(GraphicsDevice);
            _sbBackground = new SpriteBatch(GraphicsDevice);

            _mainMenu = new MainMenu();
            _insideMenu = new InsideMenu();
            _currentMenu = _mainMenu;

            Word.Init();
            
            Blood.InitAnimations();
            Marker.InitAnimations();
            Seed.InitAnimations();
            Fire.InitAnimations();
            Water.InitAnimations();
            Bullet.InitAnimations();
            NoneFlyer.InitAnimations();
            Player.InitAnimations();
            NPCType1.InitAnimation();

            _mp = new MousePointer(0, 0, 50, 50);

            Environment.SetWind(-0.5f, 2f, 1);

            FRM_a = new FlowerModel_a(); // flower
            FRM_a_1 = new FlowerModel_a(0);
            FRM_a_2 = new FlowerModel_a(Nature._halfPi);
            FRM_a_3 = new FlowerModel_a(Nature._pi);
            GM1 = new GrassModel1();
            GM2 = new GrassModel1();
            GM3 = new GrassModel1();
            Border.Init();
            InsideInit();

            Record.Load();

            base.Initialize();
        }
        /// <summary>
        /// Places the three key tips at the bottom middle from the current _screenSize, computed
        /// once per call; at 1440 by 900 each sits at (1440 - 840, 900 - 150) = (600, 750).
        /// </summary>
        public static void UpdateTipNewReso()
        {
            _pressKeyR = new Tip(_tipPressKeyR, _screenSize - new Vctr2(_screenSize.X / 2 + 120, 150));
            _pressKeyF = new Tip(_tipPressKeyF, _screenSize - new Vctr2(_screenSize.X / 2 + 120, 150));
            _pressKeyEsc = new Tip(_tipPressKeyEsc, _screenSize - new Vctr2(_screenSize.X / 2 + 120, 150));
        }

        /// <summary>
        /// Resets end flags, round time and pause, and replaces the map, particle, plant, flower
        /// and population collections and the user player, so the round is rebuilt from the object
        /// files alone.
        /// </summary>
        private void InsideInit()
        {
            _isInsideGame = true;
            _isGameOver = false;
            _isGameWin = false;
            _roundTime = 0;
            UpdateTipNewReso();
            _map = new Map(0, 0, 0, 0);
            Border.InsideInit();
            Environment.SetWind(2, 2);
            _isPause = false;
            Particle._list = new LinkedList<Particle>();
            Plant._list = new List<Plant>();
            Flower._list = new List<Flower>();
            Population._list = new LinkedList<Population>();
            _up = new UserPlayer(2600, 2300, 100, 100);
            InitObject();
            // Taken after loading so the survival rule compares against the file's population
            // count.
            _populationNumBeginning = Population._list.Count;
            // Warm-up: 18725 passes each update a random contiguous run of flowers, so flowers
            // start the round having received differing numbers of updates.
            for (int i = 0; i < 18725; ++i)
            {
                int n1 = rd.Next(Flower._list.Count);
                // n2 lies between n1 and Flower._list.Count - 2; with 10 flowers and n1 = 4,
                // rd.Next(5) gives 0 to 4, so flowers 4 up to at most 7 are updated. An empty
                // flower list makes the second rd.Next argument -1, which throws.
                int n2 = n1 + rd.Next(Flower._list.Count - n1 - 1);
                for (int j = n1; j < n2; j++)
                    Flower._list[j].Update();
            }
        }
        /// <summary>
        /// Reads two text files line by line: each line starting with Add places one population or
        /// one flower at the integer coordinates in its last parentheses, other lines are skipped,
        /// and a line starting with EndAdd ends each file. Reaching the end of a file without
        /// EndAdd fails on the null that ReadLine returns.
        /// </summary>
        public static void InitObject()
        {
            StreamReader reader = File.OpenText("obj/1.flyfnpc");

            string text = reader.ReadLine();
            if (text == null)
                throw new Exception("No npc info in npc file");
            // Indexes _colorlist from 1, so populations are coloured in file order: the first Red,
            // the second IndianRed.
            int censusTaker = 1;
            while (!text.StartsWith("EndAdd"))
            {
                if (text.Length < 2 || !text.StartsWith("Add"))
                {
                    text = reader.ReadLine();
                    continue;
                }
                // The last '(', ',' and ')' delimit the coordinates; for "Add(120,340)" left = 3,
                // mid = 7 and right = 11, giving Substring(4, 3) = "120" and Substring(8, 3) =
                // "340".
                int left = text.LastIndexOf("(");
                int mid = text.LastIndexOf(",");
                int right = text.LastIndexOf(")");
                int x = int.Parse(text.Substring(left + 1, mid - left - 1));
                int y = int.Parse(text.Substring(mid + 1, right - mid - 1));
                new Population(x, y, _colorlist[censusTaker]);
                ++censusTaker;
                text = reader.ReadLine();
            }
            reader.Close();

            reader = File.OpenText("obj/1.flyfflw");
            text = reader.ReadLine();
            // Same line format as the population file; every flower is built on model FRM_a.
            while (!text.StartsWith("EndAdd"))
            {
                if (text.Length < 2 || !text.StartsWith("Add"))
                {
                    text = reader.ReadLine();
                    continue;
                }
                int left = text.LastIndexOf("(");
                int mid = text.LastIndexOf(",");
                int right = text.LastIndexOf(")");
                int x = int.Parse(text.Substring(left + 1, mid - left - 1));
                int y = int.Parse(text.Substring(mid + 1, right - mid - 1));
                new Flower(x, y, FRM_a, true);
                 ++censusTaker;
                text = reader.ReadLine();
            }
            reader.Close();
        }

        protected override void LoadContent()
        {
        }

        protected override void UnloadContent()
        {
        }
        /// <summary>
        /// Runs every in-round Update, paused or not. Normal mode loses when the player's group has
        /// no members and wins when one population remains and its leader is human-controlled; the
        /// other mode loses when fewer than a third of the starting populations survive.
        /// </summary>
        private void HandleGameEnding()
        {
            if (_isNormalMode)
            {
                if (_up._belong._Members.Count <= 0)
                    _isGameOver = true;
                else if ((Population._list.First.Value._Leader._isHumanControl) && (Population._list.Count == 1))
                    _isGameWin = true;
            }
            else
            {
                // Strict comparison: starting with 9, three survivors give 9 < 9, false, and play
                // continues; two give 6 < 9 and end the round.
                if (Population._list.Count * 3 < _populationNumBeginning)
                    _isGameOver = true;
            }
            if (!_isGameOver && !_isGameWin)
                ++_roundTime;
        }

        /// <summary>
        /// Audio runs before any branch, so music keeps fading and _audioEngine.Update is called on
        /// every tick, during the intro and menus too.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            _TIME++;

            HandleMusic();
            _audioEngine.Update();

            // Rebuilds the round on the first Update after the menu sets _isStart; with
            // _isNewStart false afterwards, returning from the inside menu resumes the existing
            // round.
            if (_isStart && _isNewStart)
            {
                InsideInit();
                _isNewStart = false;
            }

            ms = Mouse.GetState();
            _mp.Update();
            // Exit requests shutdown; the rest of this Update still runs.
            if (_isExit)
            {
                this.Exit();
            }
            // During the intro neither the simulation nor the menu runs; only audio, the pointer
            // and keys update.
            if (!_isIntro)
            {
                if (_isStart == true)
                {
                    HandleGameEnding();
                    if (_isNormalMode && _up._belong._isAttacked)
                        _musicMode = 2; // another music (harder)
                    else
                        _musicMode = 1;

                    if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) this.Exit();

                    // Pause freezes particles, animations, environment, plants and flowers, while
                    // populations and their interface keep updating.
                    if (!_isPause)
                    {
                        SimpleParticle.UpdateAll();
                        Particle.UpdateAll();
                        Animation2D.Update();
                        Environment.Update();
                        PlantModel.UpdateAll();
                        Plant.UpdateAll();
                        Flower.UpdateAll();
                    }
                    Population.UpdateAll();
                    Population.UpdateAllUI();
                }
                else
                {                    
                    _musicMode = 0;
                    MenuSE();
                    _currentMenu.Run();
                }
            }

            ks = Keyboard.GetState();
            Keys[] pressedKeys = ks.GetPressedKeys();
            foreach (Keys k in pressedKeys)
            {
                // Edge detection over the whole keyboard: keys are handled only on a tick when
                // nothing was held the tick before, so holding R toggles pause once and pressing F
                // while R is still down does nothing. Keys first pressed on the same tick are all
                // handled.
                if (_previousKeysDown.Count == 0)
                {
                    HandleKey(k);
                }
            }
            // Rebuilt every tick from the current snapshot; a tick with nothing pressed empties
            // it, which re-arms the next press.
            _previousKeysDown.Clear();
            foreach (Keys k in pressedKeys)
            {
                _previousKeysDown.Add(k);
            }

            base.Update(gameTime);
        }
        /// <summary>
        /// Acts only while _isInsideGame is false: pins the screen origin, sets the wind, spawns
        /// seeds off the left edge and culls particles for the main-menu backdrop.
        /// </summary>
        private void MenuSE() // for main menu
        {
            if (!_isInsideGame)
            {
                _map._PosScrn.Set(0, 0);
                // rd.Next(100) < 10 spawns a seed on about one tick in ten, about 2.4 per second
                // at 24 ticks per second; its two random float arguments each lie in [0.03, 0.06).
                if (rd.Next(100) < 10)
                    new Seed(-50, 150, 25, 25, 0.03f + (float)rd.NextDouble() * 0.03f, 0.03f + (float)rd.NextDouble() * 0.03f, rd.Next(Seed._animations.Length));
                Environment._WindSpd.Set(3, 0.01f);
                // A particle is removed once fully transparent or more than 10 pixels past the
                // right or bottom edge; the next node is read before Remove because a removed node
                // no longer links into the list.
                if (Particle._list.Count != 0)
                {
                    LinkedListNode<Particle> node = Particle._list.First;
                    while (node != null)
                    {
                        if (node.Value._renderColor.A <= 0)
                        {
                            LinkedListNode<Particle> dieNode = node;
                            node = node.Next;
                            Particle._list.Remove(dieNode);
                        }
                        else if ((node.Value._posScrn.X > _screenSize.X + 10) ||
                            (node.Value._posScrn.Y > _screenSize.Y + 10))
                        {
                            LinkedListNode<Particle> dieNode = node;
                            node = node.Next;
                            Particle._list.Remove(dieNode);
                        }
                        else
                        {
                            node.Value.Update();
                            node = node.Next;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// R during the intro starts the round instead of pausing; otherwise R toggles pause and
        /// closes the manual. Every key here also returns the pointer to normal.
        /// </summary>
        protected void HandleKey(Keys k)
        {
            switch (k)
            {
                case Keys.R:
                    if (_isIntro)
                    {
                        _isStart = true;
                        _isIntro = false;
                        break;
                    }
                    _isPause = !_isPause;
                    if (_isShowManual)
                        _isShowManual = false;
                    _mp.ReturnNormal();
                    break;
                // Traced: while running, F pauses and opens the manual; pressed again it unpauses
                // and closes it; if R paused without the manual, F opens the manual and the game
                // stays paused.
                case Keys.F:
                    if (_isPause == false)
                        _isPause = true;
                    else if (_isShowManual)
                        _isPause = false;
                    _isShowManual = !_isShowManual;
                    _mp.ReturnNormal();
                    break;
                // Leaves the round for the inside menu without rebuilding it; Update then runs
                // that menu and switches music to mode 0.
                case Keys.Escape:
                    _isStart = false;
                    _currentMenu = _insideMenu;
                    _mp.ReturnNormal();
                    break;
            }
        }
        /// <summary>
        /// Crossfade: while the wanted mode differs, volume drops 0.05 per tick until it is 0.1 or
        /// below, then the cue switches; once modes match it climbs 0.05 per tick to _maxVolume.
        /// From 1.0 each leg takes about 18 ticks, roughly 0.75 second.
        /// </summary>
        protected void HandleMusic()
        {
            if (_musicMode == _currentMusicMode)
            {
                if (_musicVolume < _maxVolume)
                {
                    _musicVolume += 0.05f;
                    _musicCategory.SetVolume(_musicVolume);
                }
                return;
            }
            if (_musicVolume > 0.1f)
            {
                _musicVolume -= 0.05f;
                _musicCategory.SetVolume(_musicVolume);
                return;
            }
            // Each case sets _currentMusicMode, so from the next tick the fade-in branch above
            // runs.
            switch (_musicMode)
            {
                case 0:
                    ChangeToPlay("LiveItAgain");
                    _currentMusicMode = 0;
                    break;
                case 1:
                    ChangeToPlay("MaidWithTheFlaxenHair");
                    _currentMusicMode = 1;
                    break;
                case 2:
                    ChangeToPlay("EnduringMovement");
                    _currentMusicMode = 2;
                    break;
            }
        }
        /// <summary>
        /// A fresh Cue is fetched from the sound bank for each change; the old one is stopped with
        /// AsAuthored, so it ends as set in the sound project rather than being cut off at once.
        /// </summary>
        protected void ChangeToPlay(string s)
        {            
            _currentCue.Stop(AudioStopOptions.AsAuthored);
            _currentCue = _soundBankSound.GetCue(s);
            _currentCue.Play();
        }
                
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.White);
            if (_isIntro)
            {
                _sbForeground.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);
                // Alpha climbs 25 per frame, 0, 25 and so on up to 250, then clamps to 255 on the
                // eleventh step.
                if (_introRenderColor.A + 25 < 255)
                    _introRenderColor.A += 25;
                else _introRenderColor.A = 255;
                _sbForeground.End();
            }
            if (_isStart)
            {
                // Running unpaused resets the intro alpha, so the intro artwork fades in from
                // transparent the next time it shows.
                if (_isPause == false)
                {
                    _introRenderColor.A = 0;
                }

                _sbBackground.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);
                Plant.DrawAllBack(_sbBackground);
                Flower.DrawAll(_sbBackground);
                _sbBackground.End();
                _sbMidground.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);
                Population.DrawAll(_sbMidground);
                Particle.Drawall(_sbMidground);
                SimpleParticle.Drawall(_sbMidground);
                _sbMidground.End();
            }
            // One foreground batch serves both branches and is ended only after the pointer is
            // drawn.
            _sbForeground.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);
            if (_isStart)
            {
                PrintInfo(_sbForeground);
                PlantModel.DrawAllImage(_sbForeground);
                Plant.DrawAllFore(_sbForeground);
                Border.Draw(_sbForeground);
                Population.DrawAllUI(_sbForeground);
                _up.DrawUI(_sbForeground);
                if (_isShowManual)
                {
                    // (_screenSize - 1024 by 768) / 2 centres the manual; at 1440 by 900 its
                    // corner is (208, 66).
                    _flightManual.Play(_sbForeground,
                        (_screenSize - new Vctr2(1024, 768)) / 2, new Vctr2(0, 0), 0f, 1, 1,
                        SpriteEffects.None, Color.White);
                }
                if (_isShowManual)
                {
                    _pressKeyF.Draw(_sbForeground);
                }
                // Either end flag shows the Escape tip and a banner; a win and the non-normal loss
                // also print whole seconds from _roundTime, while the normal-mode loss prints no
                // time.
                if (_isGameOver || _isGameWin)
                {
                    _pressKeyEsc.Draw(_sbForeground);
                    if (_isGameWin)
                    {
                        _takenOver.Play(_sbForeground, _screenSize / 2 - new Vctr2(180, -50), new Vctr2(), 0f, 1.0f, 1f,
                            SpriteEffects.None, Color.White);
                        // Ticks are divided by 24, the fixed steps per second.
                        Word.Write(_sbForeground, "In " + (_roundTime / 24u).ToString() + " SECONDS", _screenSize.X / 2 - 120, _screenSize.Y / 2 + 50);
                    }
                    else
                    {
                        if (_isNormalMode)
                            _groupDieOut.Play(_sbForeground, _screenSize / 2 - new Vctr2(180, -50), new Vctr2(), 0f, 1.0f, 1f,
                                    SpriteEffects.None, Color.White);
                        else
                        {
                            _noLongerLively.Play(_sbForeground, _screenSize / 2 - new Vctr2(180, -50), new Vctr2(), 0f, 1.0f, 1f,
                                    SpriteEffects.None, Color.White);
                            Word.Write(_sbForeground, "After " + (_roundTime / 24u).ToString() + " SECONDS", _screenSize.X / 2 - 120, _screenSize.Y / 2 + 50);
                        }
                    }
                }
            }
            else
            {
                _sbMidground.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);
                Particle.Drawall(_sbMidground);
                _logo.Play(_sbMidground,
                    new Vctr2(_screenSize.X * 0.2f, _screenSize.Y * 0.01f), new Vctr2(600 / 2, 300 / 2), 0f, 1.5f, 0f,
                    SpriteEffects.None, Color.White);
                _currentMenu.Display(_sbMidground);
                _sbMidground.End();
                _sign.Play(_sbForeground, new Vctr2(_screenSize.X * 0.85f, _screenSize.Y * 0.8f), new Vctr2(1, 1), 0f, 0.6f, 0.9f,
                    SpriteEffects.None, Color.White);
                // The intro background is scaled 1.0 at widths up to 1024 and 1.5 above, drawn
                // every menu frame with _introRenderColor, so it stays invisible until the intro
                // raises its alpha.
                if (_screenSize.X < 1025)
                {
                    _introNormalBack.Play(_sbForeground, new Vctr2(0, 0), new Vctr2(0, 0), 0.0f,
                                    1.0f, 0.95f, SpriteEffects.None, _introRenderColor);
                }
                else
                {
                    _introNormalBack.Play(_sbForeground, new Vctr2(0, 0), new Vctr2(0, 0), 0.0f,
                                    1.5f, 0.95f, SpriteEffects.None, _introRenderColor);
                }
                // Intro text and the R tip show only while _isIntro is set; the words sprite
                // follows _isNormalMode.
                if (_isIntro)
                {
                    _pressKeyR.Draw(_sbForeground);

                    if (_isNormalMode)
                    {
                        _introNormalWords.Play(_sbForeground, _screenSize / 2 - new Vctr2(250, 100), new Vctr2(0, 0), 0.0f,
                        1.0f, 0.99f, SpriteEffects.None, _introRenderColor);
                    }
                    else
                    {
                        _introAngelWords.Play(_sbForeground, _screenSize / 2 - new Vctr2(200, 100), new Vctr2(0, 0), 0.0f,
                            1.0f, 0.99f, SpriteEffects.None, _introRenderColor);
                    }
                }
            }
            _mp.Draw(_sbForeground);
            _sbForeground.End();

            base.Draw(gameTime);
        }

        protected void PrintInfo(SpriteBatch sb)
        {
        }
    }
}
