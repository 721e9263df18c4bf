/*
 * The options menu: a display-mode toggle plus entries for resolution, sound and back. The toggle
 * keeps two ready-made buttons at the same spot and puts in slot 0 the one naming the mode that is
 * not active. It swaps them whenever the mode changes. Run uses the same press-then-release click
 * rule as InsideMenu. Back returns to whichever menu stored itself in _super.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flie
{
    public class OptionsMenu : Menu
    {
        /// <summary>
        /// Only one of these two sits in _buttons[0] at a time; the other waits to be swapped in.
        /// </summary>
        private Button _buttonFullScrn;
        private Button _buttonWindow;

        #region Constructors
        public OptionsMenu()
        {
            _mID = MenuID.Opt;

            _buttons = new Button[4];
            float centreX = Flyf._screenSize.X * 0.618f - 100f;
            float centreY = Flyf._screenSize.Y * 0.382f - 150f;
            
            _buttonFullScrn = new Button(itemFullScreen, centreX - 20, centreY - 20, 250, 130, Color.Tomato);
            _buttonWindow = new Button(itemWindow, centreX - 20, centreY - 20, 250, 130, Color.Green);
            _buttons[1] = new Button(itemResolution, centreX - 10, centreY + 120, 200, 130, Color.Red);
            _buttons[2] = new Button(itemSound, centreX, centreY + 260, 200, 130, Color.Blue);
            _buttons[3] = new Button(itemBack, centreX, centreY + 390, 200, 130, Color.Black);
            if (Flyf.graphics.IsFullScreen)
                _buttons[0] = _buttonWindow;
            else
                _buttons[0] = _buttonFullScrn;
        }
        #endregion

        /// <summary>
        /// These are static, so every OptionsMenu shares one resolution menu and one sound menu.
        /// </summary>
        public static Menu _resolutionMenu = new ResolutionMenu(); 
        public static SoundMenu _soundMenu = new SoundMenu();

        public override void Run()
        {
            int i = HandleDisplay();
            switch (Flyf.ms.LeftButton)
            {
                case ButtonState.Pressed:
                    _leftButtonPressed = true;
                    break;
                case ButtonState.Released:
                    if (_leftButtonPressed)
                    {
                        switch (i)
                        {
                            case 0:
                                // ApplyChanges follows the IsFullScreen assignment so the new mode
                                // takes effect. The slot-0 button is then swapped to offer the
                                // opposite mode.
                                if (Flyf.graphics.IsFullScreen)
                                {
                                    Flyf.graphics.IsFullScreen = false;
                                    Flyf.graphics.ApplyChanges();
                                    _buttons[0] = _buttonFullScrn;
                                }
                                else
                                {
                                    Flyf.graphics.IsFullScreen = true;
                                    Flyf.graphics.ApplyChanges();
                                    _buttons[0] = _buttonWindow;
                                }
                                break;
                            case 1:         //Resolution
                                Flyf._currentMenu = _resolutionMenu;
                                _resolutionMenu._super = this;
                                break;
                            case 2:         //Sound
                                Flyf._currentMenu = _soundMenu;
                                break;
                            case 3:         //Back
                                // Returns to the menu stored in _super by the menu that opened
                                // this one, as InsideMenu does.
                                Flyf._currentMenu = _super;
                                break;
                        }
                    }

                    // Cleared on every release, including releases with no button chosen.
                    _leftButtonPressed = false;
                    break;
            }
        }//Run()
    }
}
