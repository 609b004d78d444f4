/*
 * A text sprite that always uses the Font-20 font asset, passing that asset name and the given
 * text to the FontSprite base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;


namespace Heavy_Payload
{
    public class FontSprite20 : FontSprite
    {
        public FontSprite20(string aText)
            : base("Fonts/Font-20", aText)
        {
        }
    }
}
