/*
 * The mode-selection menu, with three buttons stacked near the golden-section point of the screen.
 * The first two set _isNormalMode and start the intro; the third returns to the main menu. Like
 * the other menus, it acts on a left-button release that follows a press.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class ModeMenu:Menu
    {
        public ModeMenu():base()
        {
            //自身
            _mID = 3;
            _buttons = new Button[3];
            // Multiplying by 0.618 puts the column at the golden section. On an 800x600 screen, x
            // = 494.4 - 100 = 394.4 and y = 229.2 - 80 = 149.2. The buttons below are 130 pixels
            // apart.
            float x = Flyf._screenSize.X * 0.618f - 100,
                  y = (Flyf._screenSize.Y * (1 - 0.618f)) - 80;

            _buttons[0] = new Button(itemModeNormal, x,y,
                                     200, 150, Color.Red);
            _buttons[1] = new Button(itemModeAngel, x,y + 130,
                                     200, 150, Color.Gold);
            _buttons[2] = new Button(itemBack, x + 20, y + 260, 
                                     200, 150, Color.Blue);
        }
        public override void Run()
        {
            int chosenItem = HandleDisplay();

            // Acts on the release after a press, using whichever button the cursor is over at
            // release.
            switch (Flyf.ms.LeftButton)
            {
                case ButtonState.Pressed:
                    _leftButtonPressed = true;
                    break;
                case ButtonState.Released:
                    if (_leftButtonPressed)
                    {
                        switch (chosenItem)
                        {
                            // Both mode choices set _isIntro; they differ only in _isNormalMode,
                            // which Player reads to switch between normal and angel rules.
                            case 0:
                                Flyf._isNormalMode = true;
                                Flyf._isIntro = true;
                                break;
                            case 1:
                                Flyf._isNormalMode = false;
                                Flyf._isIntro = true;
                                break;
                            case 2:
                                // Goes straight to Flyf._mainMenu rather than to a stored parent
                                // menu.
                                Flyf._currentMenu = Flyf._mainMenu;
                                break;
                        }
                    }
                    _leftButtonPressed = false;
                    break;
            }
        }
    }
}
