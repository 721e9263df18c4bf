/*
 * Mouse-driven menus built from arrays of Buttons. The base Menu fades all buttons in on first
 * display, reports which button the mouse is over, and pulses the alpha of the others. Subclasses
 * call HandleDisplay from Run and act on the hovered index when the left button is released after
 * a press. ResolutionMenu sets a new screen size, rebuilds the shared menu objects and applies the
 * back buffer size, while RecordMenu clears or lists stored times. InitAnimations loads the static
 * item animations shared by the menus' buttons.
 */
#region

using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace Flie {
    public class Menu {
        /// <summary>
        /// Array order defines the index that HandleDisplay returns and that each Run switches on.
        /// </summary>
        protected Button[] _buttons;
        /// <summary>
        /// A click is a press followed by a release. The action fires on the release frame and uses
        /// whichever button is hovered then.
        /// </summary>
        protected bool     _leftButtonPressed;
        /// <summary>
        /// Menu returned to by back buttons. ChangeResolution reads its _MID to rebuild the options
        /// menu's parent.
        /// </summary>
        public    Menu     _super;

        /// <summary>
        /// Static and shared by all menus. Subclass constructors hand these to Button, so
        /// InitAnimations has to run before any menu is built.
        /// </summary>
        protected static Animation2D itemStart;
        protected static Animation2D itemOptions;
        protected static Animation2D itemExit;
        protected static Animation2D itemFullScreen;
        protected static Animation2D itemWindow;
        protected static Animation2D itemResolution;
        protected static Animation2D itemSound;
        protected static Animation2D itemBack;
        protected static Animation2D itemRsltN1;
        protected static Animation2D itemRsltN2;
        protected static Animation2D itemRsltN3;
        protected static Animation2D itemRsltW1;
        protected static Animation2D itemRsltW2;
        protected static Animation2D itemRsltW3;
        protected static Animation2D itemModeAngel;
        protected static Animation2D itemModeNormal;
        protected static Animation2D itemBackToMainMenu;
        protected static Animation2D itemKeyConfigure;
        protected static Animation2D itemRecord;
        public    static Animation2D _keyboardMap;
        public    static Animation2D _recordDiagram;
        public    static Animation2D _cleanRecords;

        /// <summary>
        /// Menu identifier: 4 for ResolutionMenu and 7 for RecordMenu. ChangeResolution compares it
        /// against 0 and MenuID.Ins.
        /// </summary>
        protected int _mID;

        public int _MID {
            get { return _mID; }
        }


        /// <summary>
        /// One direction flag shared by every non-hovered button, so any button that hits a limit
        /// flips the pulse for the rest.
        /// </summary>
        protected bool _itemAlphaAdd = true;
        /// <summary>
        /// True during the opening fade-in, which HandleDisplay ends.
        /// </summary>
        protected bool _isJustRun    = true;
        protected Random rd = new Random();


        public Menu() { }


        /// <summary>
        /// Draws the buttons in array order, so later buttons go over earlier ones.
        /// </summary>
        public virtual void Display(SpriteBatch sb) {
            for (int i = 0; i < _buttons.Length; i++) {
                _buttons[i].Draw(sb);
            }
        }

        public static void InitAnimations() {
            itemStart        = new Animation2D("Sprites/Item/Item_Start",              1, 1f);
            itemOptions      = new Animation2D("Sprites/Item/Item_Options",            1, 1f);
            itemExit         = new Animation2D("Sprites/Item/Item_Exit",               1, 1f);
            itemFullScreen   = new Animation2D("Sprites/Item/Item_FullScreenMode",     1, 1f);
            itemWindow       = new Animation2D("Sprites/Item/Item_WindowMode",         1, 1f);
            itemResolution   = new Animation2D("Sprites/Item/Item_Resolution",         1, 1f);
            itemSound        = new Animation2D("Sprites/Item/Item_Sound",              1, 1f);
            itemBack         = new Animation2D("Sprites/Item/Item_Back",               1, 1f);
            itemRsltN1       = new Animation2D("Sprites/Item/Item_Rslt_N1",            1, 1f);
            itemRsltN2       = new Animation2D("Sprites/Item/Item_Rslt_N2",            1, 1f);
            itemRsltN3       = new Animation2D("Sprites/Item/Item_Rslt_N3",            1, 1f);
            itemRsltW1       = new Animation2D("Sprites/Item/Item_Rslt_W1",            1, 1f);
            itemRsltW2       = new Animation2D("Sprites/Item/Item_Rslt_W2",            1, 1f);
            itemRsltW3       = new Animation2D("Sprites/Item/Item_Rslt_W3",            1, 1f);
            itemModeAngel    = new Animation2D("Sprites/Item/Item_Mode_Angel",         1, 1f);
            itemModeNormal   = new Animation2D("Sprites/Item/Item_Mode_Normal",        1, 1f);
            itemBackToMainMenu =
                new Animation2D("Sprites/Item/Item_BackToMainMenu", 1, 1f);
            itemKeyConfigure = new Animation2D("Sprites/Item/Item_KeyConfigure",       1, 1f);
            _keyboardMap     = new Animation2D("Sprites/KeyMap",                       1, 1f);
            itemRecord       = new Animation2D("Sprites/Item/Item_Records",            1, 1f);
            _recordDiagram   = new Animation2D("Sprites/RecordsDiagram",               1, 1f);
            _cleanRecords    = new Animation2D("Sprites/Item/Item_CleanRecords",       1, 1f);
        }


        /// <summary>
        /// Returns the index of the hovered button, or -1 when none is hovered. It also updates the
        /// button alphas as a side effect, so it should run once per frame.
        /// </summary>
        protected int HandleDisplay() {
            int chosenItem = -1;

            if (_isJustRun) {
                // Only button 0 is checked, but all buttons get +15. Alpha is a byte, so any other
                // button starting above 240 would wrap past 255. From 0, button 0 reaches 255
                // after 17 frames, and the next frame ends the fade.
                if (_buttons[0]._renderColor.A + 15 <= 255) {
                    for (int i = 0; i < _buttons.Length; i++) {
                        _buttons[i]._renderColor.A += 15;
                    }
                } else {
                    _buttons[0]._renderColor.A = 255;
                    _isJustRun                       = false;
                }
            }

            // The bounds are strict, so a pointer exactly on an edge selects nothing. The first
            // matching button wins.
            for (int i = 0; i < _buttons.Length; ++i) {
                if (Flyf.ms.X > _buttons[i]._posScrn.X &&
                    Flyf.ms.X < _buttons[i]._posScrn.X + _buttons[i]._width &&
                    Flyf.ms.Y > _buttons[i]._posScrn.Y &&
                    Flyf.ms.Y < _buttons[i]._posScrn.Y + _buttons[i]._height) {
                    chosenItem = i;
                    break;
                }
            }

            // After the fade, the hovered button is held at full alpha while the others pulse
            // between about 100 and 255.
            if (!_isJustRun) {
                for (int i = 0; i < _buttons.Length; i++) {
                    if (i == chosenItem) {
                        _buttons[chosenItem]._renderColor.A = 255;
                    } else {
                        // rd.Next(5) gives 0 to 4, so each step is 8 to 12.
                        int interval = 8 + rd.Next(5);
                        // At alpha 250 with step 10, 260 is not below 255, so the button stays put
                        // and the flag flips. Buttons later in this same loop already move the
                        // other way.
                        if (_itemAlphaAdd == true) {
                            if (_buttons[i]._renderColor.A + interval < 255) {
                                _buttons[i]._renderColor.A += (byte)interval;
                            } else {
                                _itemAlphaAdd = false;
                            }
                        } else {
                            if (_buttons[i]._renderColor.A - interval > 100) {
                                _buttons[i]._renderColor.A -= (byte)interval;
                            } else {
                                _itemAlphaAdd = true;
                            }
                        }
                    }
                }
            }

            return chosenItem;
        }

        public virtual void Run() { }
    }

    /// <summary>
    /// Buttons 0 to 2 set 4:3 sizes, 3 to 5 set wide sizes, and 6 goes back. The layout is derived
    /// from the current screen size, so a new instance is needed after every change.
    /// </summary>
    public class ResolutionMenu : Menu {
        public ResolutionMenu() {
            _mID     = 4;
            _buttons = new Button[7];

            // At 1024x768, x is 1024 * 0.618 - 100 = 532.8 and y is 768 * 0.382 - 200 = 93.376.
            float x = Flyf._screenSize.X * 0.618f - 100;
            float y = Flyf._screenSize.Y * (1 - 0.618f) - 200;

            _buttons[0] = new Button(itemRsltN1, x + 20,  y,         200, 50, Color.Red);
            _buttons[1] = new Button(itemRsltN2, x + 20,  y + 80,    200, 50, Color.Blue);
            _buttons[2] = new Button(itemRsltN3, x + 20,  y + 80 * 2, 200, 50, Color.Black);
            _buttons[3] = new Button(itemRsltW1, x + 27,  y + 80 * 2 + 110, 200, 50, Color.Red);
            _buttons[4] = new Button(itemRsltW2, x + 27,  y + 80 * 3 + 110, 200, 50, Color.Blue);
            _buttons[5] = new Button(itemRsltW3, x + 27,  y + 80 * 4 + 110, 200, 50, Color.Black);
            _buttons[6] = new Button(itemBack,   x,       y + 80 * 5 + 110, 200, 200, Color.Black);
        }

        /// <summary>
        /// 分辨率改变后的处理,注意执行后直接退出
        /// </summary>
        public void ChangeResolution() {
            // Flyf._screenSize must already hold the new size, because every menu rebuilt below
            // lays itself out from it.
            Flyf._up.ResolutionChangeFix();
            Flyf._mainMenu   = new MainMenu();
            Flyf._insideMenu = new InsideMenu();
            Flyf.UpdateTipNewReso();
            MainMenu._modeMenu   = new ModeMenu();
            MainMenu._keyMenu    = new KeyMenu();
            MainMenu._recordMenu = new RecordMenu();

            // The parent id is read before the options menu is replaced, so the new one returns to
            // the same parent. Ids other than 0 and MenuID.Ins leave its _super null.
            int mid = MainMenu._optionsMenu._super._MID;
            MainMenu._optionsMenu = new OptionsMenu();
            switch (mid) {
                case 0:
                    MainMenu._optionsMenu._super = Flyf._mainMenu;
                    break;
                case MenuID.Ins:
                    MainMenu._optionsMenu._super = Flyf._insideMenu;
                    break;
            }
            
            // The rebuilt resolution menu becomes current. The instance running this call is no
            // longer referenced by Flyf._currentMenu.
            OptionsMenu._resolutionMenu = new ResolutionMenu();
            
            Flyf._currentMenu            = OptionsMenu._resolutionMenu;
            // The back buffer only changes size once ApplyChanges runs.
            Flyf.graphics.PreferredBackBufferWidth  = (int)Flyf._screenSize.X;
            Flyf.graphics.PreferredBackBufferHeight = (int)Flyf._screenSize.Y;
            Flyf.graphics.ApplyChanges();
        }

        /// <summary>
        /// A release with nothing hovered (index -1) matches no case and only clears the press
        /// flag.
        /// </summary>
        public override void Run() {
            int chosenItem = HandleDisplay();
            switch (Flyf.ms.LeftButton) {
                case ButtonState.Pressed:
                    _leftButtonPressed = true;
                    break;
                case ButtonState.Released:
                    if (_leftButtonPressed == true) {
                        switch (chosenItem) {
                            case 0:
                                Flyf._screenSize.Set(1024,  768);
                                ChangeResolution();
                                break;
                            case 1:
                                Flyf._screenSize.Set(1400, 1050);
                                ChangeResolution();
                                break;
                            case 2:
                                Flyf._screenSize.Set(1600, 1200);
                                ChangeResolution();
                                break;
                            case 3:
                                Flyf._screenSize.Set(1280, 800);
                                ChangeResolution();
                                break;
                            case 4:
                                Flyf._screenSize.Set(1440, 900);
                                ChangeResolution();
                                break;
                            case 5:
                                Flyf._screenSize.Set(1680, 1050);
                                ChangeResolution();
                                break;
                            case 6:
                                Flyf._currentMenu = MainMenu._optionsMenu;
                                break;
                        }
                    }
                    _leftButtonPressed = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the stored records. Button 0 erases them and button 1 returns to _super.
    /// </summary>
    public class RecordMenu:Menu {
        public RecordMenu() {
            _mID     = 7;
            // The back button sits 400 units left of the right screen edge. The clear button is
            // placed inside a 1024-wide area centred on the screen.
            float x = Flyf._screenSize.X -400;
            float y =Flyf._screenSize.Y * (1 - 0.618f) -100;
            _buttons = new Button[2];
            _buttons[0] =
                new Button(_cleanRecords, (Flyf._screenSize.X - 1024) / 2 + 200, y + 440,
                           250,          150, Color.Blue);
            _buttons[1] = new Button(itemBack, x, y + 440, 200, 200, Color.Black);
        }

        public override void Run() {
            int chosenItem = HandleDisplay();
            switch (Flyf.ms.LeftButton) {
                case ButtonState.Pressed:
                    _leftButtonPressed = true;
                    break;
                case ButtonState.Released:
                    if (_leftButtonPressed == true) {
                        switch (chosenItem) {
                            // Replaces both lists with empty ones and then writes them through
                            // Record.Write, which clears the stored records.
                            case 0:
                                Record._angelRecords = new List<int>();
                                Record._normalRecords = new List<int>();
                                Record.Write();
                                break;
                            case 1:
                                Flyf._currentMenu = _super;
                                break;
                        }
                    }
                    _leftButtonPressed = false;
                    break;
            }
        }

        /// <summary>
        /// Draws the records diagram, then the angel and normal columns of times, then the buttons
        /// on top.
        /// </summary>
        public override void Display(SpriteBatch sb) {
            _recordDiagram.Play(sb, new Vctr2(((Flyf._screenSize.X - 1024) / 2) + 100, 50), new Vctr2(0, 0),
                                0, 1, 0.9f,
                                SpriteEffects.None, Color.White);
            int  i, j;
            // (width - 1024) / 2 centres a 1024-wide layout. At width 1280 the offset is 128, so
            // the angel column starts at 418 and the normal column at 738.
            float x = ((Flyf._screenSize.X - 1024) / 2) + 290;
            float y = 200;

            // Angel times are shown newest-last from the end of the list, up to ten rows; with 12
            // records, j is 2 and indices 11 down to 2 are shown.
            if (Record._angelRecords.Count >10) {
                j = Record._angelRecords.Count - 10;
            }else {
                j = 0;
            }
            for (i = Record._angelRecords.Count - 1; i >=j; i--) {
                // Values are split into units of 60 and a remainder, so 135 shows as 2'15".
                int m = Record._angelRecords[i] / 60;
                int n = Record._angelRecords[i] - m * 60;
                Word.Write(sb,
                           m + "'" + n + "\"",
                           x, y, Color.Blue, 1);
                y += 50;
            }

            x+= 320;
            y = 200;

            // Normal records are shown from the start of the list, at most the first ten, in a
            // column 320 units to the right.
            if (Record._normalRecords.Count >10) {
                j = 10;
            }else {
                j = Record._normalRecords.Count;
            }
            for (i = 0 ; i <j; i++) {
                int m = Record._normalRecords[i] / 60;
                int n = Record._normalRecords[i] - m * 60;
                Word.Write(sb,
                           m + "'" + n + "\"",
                           x, y, Color.Red, 1);
                y += 50;
            }



            base.Display(sb);
        }

    }
}
