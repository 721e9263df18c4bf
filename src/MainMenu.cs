/*
 * The main menu screen. The constructor lays out five vertically stacked buttons relative to the
 * screen size. Each frame, Run turns a completed left click (press, then release) into either a
 * switch of Flyf._currentMenu or the exit flag. The submenus are static, so one instance of each
 * is shared. The options, record and key menus get _super set to this menu; the mode menu does
 * not.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Flie {
    public class MainMenu:Menu {
        /// <summary>
        /// These are created once, when MainMenu is first used, and reused on every visit, so their
        /// state carries over between visits.
        /// </summary>
        public static OptionsMenu _optionsMenu = new OptionsMenu();
        public static ModeMenu _modeMenu = new ModeMenu();
        public static KeyMenu _keyMenu = new KeyMenu();
        public static RecordMenu _recordMenu = new RecordMenu();
        private LinkedList<Seed> _seedList = new LinkedList<Seed>();
        public MainMenu() {
            _mID = 0;
            _buttons = new Button[5];
            // Anchor near the golden-ratio point of the screen. For example, 1280x720 gives x =
            // 791.04 - 100 = 691.04 and y = 275.04 - 250 = 25.04, and each later button sits 130
            // lower.
            float setx = Flyf._screenSize.X * 0.618f - 100;
            float sety = Flyf._screenSize.Y * 0.382f -250;
            _buttons[0] = new Button(itemStart, setx, sety, 200, 130, Color.Red);
            _buttons[1] = new Button(itemOptions, setx, sety + 130, 200, 130, Color.Chocolate);
            _buttons[2] = new Button(itemRecord, setx, sety + 260, 300, 130, Color.CadetBlue);
            _buttons[3] = new Button(itemKeyConfigure, setx, sety + 390, 300, 130, Color.Blue);
            _buttons[4] = new Button(itemExit, setx, sety + 520, 200, 230, Color.Orange);
            // Every button starts at alpha 0 for the fade-in.
            for (int k = 0; k < _buttons.Length; k++) {
                _buttons[k]._renderColor.A = 0;
            }
        }
        private void SpeacialEffect() {
        }
       public override void Run() {
            // The menu runs outside the game, so the in-game flag is cleared every frame.
            Flyf._isInsideGame = false;
            // sect is matched against 0 to 4 in the order the buttons were built. Any other value
            // falls through to default and does nothing.
            int sect = HandleDisplay();
            switch (Flyf.ms.LeftButton) {
                case ButtonState.Pressed:
                    // A press is only recorded; the action fires on release, so holding the button
                    // does not repeat it.
                    _leftButtonPressed = true;
                    break;
                case ButtonState.Released:
                    if (_leftButtonPressed) {
                    // The target is chosen by sect at the moment of release, not where the press
                    // began.
                    switch (sect) {
                        case 0:
                            Flyf._currentMenu = _modeMenu;
                            break;
                        case 1:
                                Flyf._currentMenu = _optionsMenu;
                                _optionsMenu._super = this;
                                break;
                        case 2:
                                Flyf._currentMenu = _recordMenu;
                                _recordMenu._super = this;
                                break;
                        case 3:
                                Flyf._currentMenu = _keyMenu;
                                _keyMenu._super = this;
                                break;
                        case 4:
                            Flyf._isExit = true;
                            break;
                        default:
                            break;
                    }
                }
                    // Cleared on every release, so a release with no earlier recorded press does
                    // nothing.
                    _leftButtonPressed = false;
                    break;
            }
        }
    }
}
