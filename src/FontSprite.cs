/*
 * Draws a string in one SpriteFont loaded in the constructor, plus a black copy shifted by
 * ShadowOffset when Shadow is set. Every size comes from measuring the current text, multiplied by
 * Scale and then by CollisionScale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    /// <summary>
    /// Sprite drawn as text in one font; every extent is derived from the measured text.
    /// </summary>
    public class FontSprite : Sprite
    {
        protected SpriteFont fFont;
        protected string fText;

        public FontSprite(string aFontName, string aText)
            : base()
        {
            fFont = Engine.ContentManager.Load<SpriteFont>(aFontName);
            Text = aText;
        }

        protected override void Draw(Vector2 aPosition, float aRotation, Vector2 aScale)
        {
            Engine.SpriteBatch.DrawString(fFont, Text, aPosition, Color, aRotation, Origin, aScale, SpriteEffects.None, Depth);

            if (Shadow)
            {
                Engine.SpriteBatch.DrawString(fFont, Text, aPosition + fShadowOffset, Color.Black, aRotation, Origin, aScale, SpriteEffects.None, Depth + 0.0001f);
            }
        }

        public override Vector2 Extents()
        {
            return fFont.MeasureString(Text);
        }

        public override Vector2 ScaledExtents()
        {
            return Scale * Extents();
        }

        public override Vector2 CollisionExtents()
        {
            return CollisionScale * ScaledExtents();
        }

        /// <summary>
        /// Setting Text leaves Origin unchanged. Call Center again after a change, or the text
        /// stays anchored to its old size.
        /// </summary>
        public string Text { get { return fText; } set { fText = value; } }
    }
}
