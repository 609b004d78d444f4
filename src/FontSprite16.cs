using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    /// <summary>
    /// A FontSprite bound to the Fonts/Font-16 asset; only the text varies.
    /// </summary>
    public class FontSprite16 : FontSprite
    {
        public FontSprite16(string aText)
            : base("Fonts/Font-16", aText)
        {
        }
    }
}
