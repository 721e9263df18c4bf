/*
 * A menu screen that draws a keyboard image above one back button. Clicking that button returns to
 * the menu stored in _super.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class KeyMenu:Menu
    {
        public KeyMenu():base()
        {
            _mID = 6;
            // Offsets are measured from a 1024-wide area centered horizontally. On a 1280-wide
            // screen, x is (1280 - 1024) / 2 + 700 = 828.
            float x = (Flyf._screenSize.X - 1024) / 2 + 700,
                  y = 50;
            _buttons = new Button[1];
            _buttons[0] = new Button(itemBack, x, y + 520, 200, 200, Color.Black);
        }
        public override void Run()
        {
            int chosenItem = HandleDisplay();

            switch (Flyf.ms.LeftButton)
            {
                case ButtonState.Pressed:
                    _leftButtonPressed = true;
                    break;
                case ButtonState.Released:
                    // Acts only on the first released frame after a press. Holding the button does
                    // nothing until it is let go. Item 0 is the back button.
                    if (_leftButtonPressed)
                    {
                         switch (chosenItem)
                        {
                            case 0:
                                Flyf._currentMenu = _super;
                                break;
                        }
                    }
                    _leftButtonPressed = false;
                    break;
            }
        }
        public override void Display(SpriteBatch sb)
        {
            // Uses the same centered 1024-wide offset as the button, shifted 150 right. It is
            // drawn at depth 0.9.
            _keyboardMap.Play(sb, new Vctr2((Flyf._screenSize.X - 1024) / 2 + 150, 50), new Vctr2(0, 0), 0, 1, 0.9f, SpriteEffects.None, Color.White);
            base.Display(sb);
        }
    }
}
