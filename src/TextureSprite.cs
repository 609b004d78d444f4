/*
 * A sprite drawn from a single Texture2D, which also supplies its size. Extents, ScaledExtents and
 * CollisionExtents all derive from the texture's width and height.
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
    public class TextureSprite : Sprite
    {
        protected Texture2D fTexture;

        /// <summary>
        /// Loads the texture by asset name through Engine.ContentManager, which must be assigned
        /// before this runs.
        /// </summary>
        public TextureSprite(string aName)
            : base()
        {
            Texture = Engine.ContentManager.Load<Texture2D>(aName);
        }

        /// <summary>
        /// Takes the given texture as it is, so several sprites can share one texture, as the kill
        /// icons on the result screens do.
        /// </summary>
        public TextureSprite(Texture2D aTexture)
            : base()
        {
            Texture = aTexture;
        }

        protected override void Draw(Vector2 aPosition, float aRotation, Vector2 aScale)
        {
            Engine.SpriteBatch.Draw(Texture, aPosition, null, Color, aRotation, Origin, aScale, SpriteEffects.None, Depth);
            
            if (Shadow)
            {
                // Drawn at a depth 0.0001 greater than the sprite and tinted black; under a
                // BackToFront batch, that places the shadow behind the sprite, offset by
                // fShadowOffset.
                Engine.SpriteBatch.Draw(Texture, aPosition + fShadowOffset, null, Color.Black, aRotation, Origin, aScale, SpriteEffects.None, Depth + 0.0001f);
            }
        }

        public override Vector2 Extents()
        {
            return new Vector2(Texture.Width, Texture.Height);
        }

        public override Vector2 ScaledExtents()
        {
            // For example, a 64 by 32 texture at Scale (0.5, 0.5) gives (32, 16).
            return new Vector2(Scale.X * Texture.Width, Scale.Y * Texture.Height);
        }

        public override Vector2 CollisionExtents()
        {
            // CollisionScale multiplies the scaled size; for example, 0.8 on a 32-pixel scaled
            // width gives 25.6.
            return new Vector2(CollisionScale.X * Scale.X * Texture.Width, CollisionScale.Y * Scale.Y * Texture.Height);
        }

        public Texture2D Texture { get { return fTexture; } set { fTexture = value; } }
    }
}
