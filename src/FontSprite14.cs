/*
 * A text sprite bound to the Fonts/Font-14 asset. Callers pass only the text, and everything else
 * is left to FontSprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Heavy_Payload
{
    public class FontSprite14 : FontSprite
    {
        public FontSprite14(string aText) : base("Fonts/Font-14", aText)
        {
            return;
        }
    }
}
