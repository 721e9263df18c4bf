/*
 * The in-game menu, with four stacked buttons: go back, options, return to the main menu and exit.
 * Run is called again and again. It acts on the button index from HandleDisplay only when the left
 * mouse button is released after a press was seen. Leaving the round writes a record first when
 * the round counts.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flie
{
    public class InsideMenu : Menu
    {
        #region Constructors
        public InsideMenu()
        {
            _mID = MenuID.Ins;

            _buttons = new Button[4];

            // With a 1280×720 screen, centreX = 1280·0.618 − 100 ≈ 691 and centreY = 720·0.382 −
            // 200 ≈ 75, so the last button's top sits near 465.
            float centreX = Flyf._screenSize.X * 0.618f - 100f;
            // Buttons are spaced 130 apart and are 130 tall.
            float centreY = Flyf._screenSize.Y * (1 - 0.618f) - 200f;

            _buttons[0] = new Button(itemBack, centreX, centreY, 200, 130, Color.Red);
            _buttons[1] = new Button(itemOptions, centreX, centreY + 130, 200, 130, Color.Chocolate);
            _buttons[2] = new Button(itemBackToMainMenu, centreX, centreY + 260, 300, 130, Color.Green);
            _buttons[3] = new Button(itemExit, centreX, centreY + 390, 200, 130, Color.DeepPink);
        }
        #endregion

        public override void Run()
        {
            int i = HandleDisplay();
            switch (Flyf.ms.LeftButton)
            {
                case ButtonState.Pressed:
                    _leftButtonPressed = true;
                    break;
                case ButtonState.Released:
                    // A release counts as a click only if a press was recorded earlier. The flag
                    // is cleared after every release, so one press and release fires once.
                    if (_leftButtonPressed)
                    {
                        switch (i)
                        {
                            case 0:         //Back
                                Flyf._isStart = true;
                                break;
                            case 1:         //MainMenuOptions
                                Flyf._currentMenu = MainMenu._optionsMenu;
                                // Setting _super lets the options menu's Back return here rather
                                // than to the main menu.
                                MainMenu._optionsMenu._super = this;
                                break;

                            case 2:         //Back to Main Menu
                                Flyf._currentMenu = Flyf._mainMenu;
                                // Normal mode saves a time only on a win, and the other mode only
                                // on game over. (int)_roundTime / 24 casts first and then divides
                                // as integers, so 2399.9 becomes 2399 and then 99.
                                if (Flyf._isNormalMode)
                                { 
                                    if (Flyf._isGameWin)
                                    {
                                        Record.UpdateNormal((int)Flyf._roundTime / 24);
                                        Record.Write();
                                    }//if
                                }//if
                                else 
                                {
                                    if (Flyf._isGameOver)
                                    {
                                        Record.UpdateAngel((int)Flyf._roundTime / 24);
                                        Record.Write();
                                    }//if
                                }//if...else

                                // _isNewStart is set on every return to the main menu, whether or
                                // not a record was written.
                                Flyf._isNewStart = true;
                                break;

                            case 3:         //Exit
                                // Exit repeats the same save rule, so a finished round is still
                                // recorded when quitting.
                                Flyf._isExit = true;
                                if (Flyf._isNormalMode)
                                {
                                    if (Flyf._isGameWin)
                                    {
                                        Record.UpdateNormal((int)Flyf._roundTime / 24);
                                        Record.Write();
                                    }//if
                                }//if
                                else
                                {
                                    if (Flyf._isGameOver)
                                    {
                                        Record.UpdateAngel((int)Flyf._roundTime / 24);
                                        Record.Write();
                                    }//if
                                }//if...else
                                break;
                        }//switch
                    }//if

                    _leftButtonPressed = false;
                    break;
            }//switch
        }//Run()
    }//InsideMenu
}
