/*
 * The sound options screen, with a volume slider and a back button. Each Run reads the slider rate
 * into Flyf's maximum and music volume and applies it to the music category. Display draws the
 * slider before the menu buttons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flie
{
    public class SoundMenu:Menu
    {
        Slipper _soundSlip;
        public SoundMenu() : base()
        {
            //自身
            _mID = 8;

            // 0.382 is 1 - 0.618, so this uses the same golden-section placement as the mode menu.
            float x = Flyf._screenSize.X * 0.618f - 100,
                  y = (Flyf._screenSize.Y * 0.382f) - 150;
            _buttons = new Button[1];
            _buttons[0] = new Button(itemBack, x, y + 440,
                                     200, 200, Color.Black);

            // The slider sits 240 below y and the back button 440 below y.
            _soundSlip = new Slipper((int)x, (int)y + 240);
            // The slider starts at full rate 1.
            _soundSlip.SetRate(1f);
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
                    if (_leftButtonPressed)
                    {
                        switch (chosenItem)
                        {
                            case 0:
                                // Goes to MainMenu._optionsMenu directly rather than to _super.
                                Flyf._currentMenu = MainMenu._optionsMenu;
                                break;
                        }
                    }
                    _leftButtonPressed = false;
                    break;
            }
            _soundSlip.Update();
            // Written every frame, not only on change, so the music volume always equals the
            // slider's current rate, and any other value set for it is overwritten.
            Flyf._maxVolume = _soundSlip.GetRate();

            Flyf._musicVolume = Flyf._maxVolume;

            Flyf._musicCategory.SetVolume(Flyf._musicVolume);
        }
        public override void Display(SpriteBatch sb)
        {
            _soundSlip.Draw(sb);
            base.Display(sb);
        }
    }
}
