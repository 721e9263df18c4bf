/*
 * Draws text from four bitmap strips: lowercase letters, uppercase letters, digits and a few
 * symbols. Each character is a 50×50 cell. Init loads the strips, and Write must not run before
 * it. For each character, Write asks LocateChar for a cell index, which also selects the strip to
 * draw from. Spaces and unsupported characters return -1 and leave a gap. The pen advances by the
 * same amount for every character.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    public class Word
    {
        public static Color _color = Color.Black;
        public static float _scale = 1;
        /// <summary>
        /// Horizontal advance per character in unscaled pixels, which is half the 50-pixel cell
        /// width.
        /// </summary>
        private static float _intervel = 25;
        public string _str;
        protected static Texture2D _uppercase;
        protected static Texture2D _lowercase;
        protected static Texture2D _number;
        protected static Texture2D _symbol;
        /// <summary>
        /// LocateChar sets this as a side effect and the next Draw call reads it, so the two calls
        /// must stay back to back.
        /// </summary>
        static Texture2D _currentAlphabet;

        /// <summary>
        /// Must run before any Write, because Write draws from these textures.
        /// </summary>
        public static void Init()
        {
            _uppercase = Flyf.content.Load<Texture2D>("Sprites/Word/Uppercase");
            _lowercase = Flyf.content.Load<Texture2D>("Sprites/Word/Lowercase");
            _number = Flyf.content.Load<Texture2D>("Sprites/Word/Number");
            _symbol = Flyf.content.Load<Texture2D>("Sprites/Word/Symbol");
        }
        public Word(string s)
        {
            _str = s;
        }
        /// <summary>
        /// Returns the cell index within a strip and selects that strip. 'c' (99) gives 2, drawn
        /// from x 100, and '7' gives 7, drawn from x 350. Spaces and unmapped characters return -1
        /// and leave _currentAlphabet unchanged.
        /// </summary>
        static int LocateChar(char c)
        {
            int i = c;
            if (i >= 97 && i <= 122)
            {
                _currentAlphabet = _lowercase;
                return i - 97;
            }
            if (i >= 65 && i <= 90)
            {
                _currentAlphabet = _uppercase;
                return i - 65;
            }
            if (i >= 48 && i <= 57)
            {
                _currentAlphabet = _number;
                return i - 48;
            }
            if (i == 32)
            {
                return -1;
            }
            // The symbol strip order follows these returns: comma 0, period 1, '!' 2, '?' 3,
            // apostrophe 4, double quote 5, '(' 6 and ')' 7.
            if (i == 33)
            {
                _currentAlphabet = _symbol;
                return 2;
            }
            if (i == 34)
            {
                _currentAlphabet = _symbol;
                return 5;
            }
            if (i == 39)
            {
                _currentAlphabet = _symbol;
                return 4;
            }
            if (i == 40)
            {
                _currentAlphabet = _symbol;
                return 6;
            }
            if (i == 41)
            {
                _currentAlphabet = _symbol;
                return 7;
            }
            if (i == 46)
            {
                _currentAlphabet = _symbol;
                return 1;
            }
            if (i == 44)
            {
                _currentAlphabet = _symbol;
                return 0;
            }
            if (i == 63)
            {
                _currentAlphabet = _symbol;
                return 3;
            }
            else
            {
                return -1;
            }
            
        }

        /// <summary>
        /// Spacing follows the scale argument, as the glyphs do.
        /// </summary>
        public static void Write(SpriteBatch sb, string str, float x, float y, Color color, float scale)
        {
            float w = x;
            for (int i = 0; i < str.Length; i++)
            {
                int l = LocateChar(str[i]);
                // Skipped characters still advance the pen, so they show as gaps one letter wide.
                if (l < 0)
                {
                    w += _intervel * scale;
                }
                else
                {
                    // Each glyph is the 50×50 cell at column l of the strip, drawn at layer depth
                    // 1.
                    Rectangle source = new Rectangle(l * 50, 0, 50, 50);
                    sb.Draw(_currentAlphabet, new Vector2(w, y), source, color, 0, new Vector2(0, 0), scale, SpriteEffects.None, 1);
                    w += _intervel * scale;
                }
            }
        }
        /// <summary>
        /// Same layout, but it uses the shared static _color and _scale instead of arguments.
        /// </summary>
        public static void Write(SpriteBatch sb, string str, float x, float y)
        {
            float w = x;
            for (int i = 0; i < str.Length; i++)
            {
                int l = LocateChar(str[i]);
                if (l < 0)
                {
                    w += _intervel * _scale;
                }
                else
                {
                    Rectangle source = new Rectangle(l * 50, 0, 50, 50);
                    sb.Draw(_currentAlphabet, new Vector2(w, y), source, _color, 0, new Vector2(0, 0), _scale, SpriteEffects.None, 1);
                    w += _intervel * _scale;
                }
            }
        }
    }
}
