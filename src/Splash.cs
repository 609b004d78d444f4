/*
 * A background-only screen. Given a texture name, it loads that texture as a HUD sprite at double
 * scale, centred on Engine.Resolution, and Update and Draw forward to it. Given null, both do
 * nothing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Splash
    {
        // Data members

        protected Sprite fBackground;

        public Splash(string aBackgroundTextureName)
        {
            if (aBackgroundTextureName != null)
            {
                fBackground = new TextureSprite(aBackgroundTextureName);
                fBackground.Type = Sprite.Types.HUD;
                fBackground.Scale = new Vector2(2.0f, 2.0f);
                Vector2 Extents = fBackground.ScaledExtents();
                // Origin is set to zero below, so Position is the top-left corner; a 400-wide
                // scaled image on a 1280 screen is placed at x 440.
                fBackground.Position = new Vector2(0.5f * (Engine.Resolution.X - Extents.X), 0.5f * (Engine.Resolution.Y - Extents.Y));
                fBackground.Origin = Vector2.Zero;
                fBackground.Depth = 0.25f;
            }
        }

        public virtual void Update(GameTime aGameTime)
        {
            if (fBackground != null)
            {
                fBackground.Update(aGameTime);
            }
        }

        public virtual void Draw(GameTime aGameTime)
        {
            if (fBackground != null)
            {
                fBackground.Draw(aGameTime);
            }
        }
    }
}
