/*
 * One background tile of a grid. Its texture is named by its column and row, scaled 2x and
 * positioned by its scaled size. Columns 0 to 8 are drawn as they are. Columns 9 and up reuse the
 * same textures: they fold back onto columns 0 to 8 and are turned 180 degrees, with their row
 * mirrored. Each tile also carries a hidden coordinate label.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Tile
    {
        // Data members
        private Sprite      fBackground;
        private FontSprite  fLabel;
        private int         fX;
        private int         fY;

        public Tile(int aX, int aY)
        {
            fX = aX;
            fY = aY;

            // The parameters are reused once saved to the fields. For tile (10, 3): aX = 1 and aY
            // = 15 - 3 = 12. The texture is Tiles/Half-1-3, placed at column 1, row 12, and
            // rotated by pi.
            aX = fX % 9;
            aY = fX < 9 ? fY : 15 - fY;

            Background = new TextureSprite("Tiles/Half-" + aX + "-" + fY);
            Background.Scale = new Vector2(2.0f, 2.0f);
            Vector2 Extents = Background.ScaledExtents();
            Background.Position = new Vector2(aX * Extents.X, aY * Extents.Y);
            Background.Rotation = fX < 9 ? 0.0f : (float)Math.PI;
            Background.Depth = 0.95f;
            Background.Center();

            // The label shows the folded coordinates, not the constructor arguments, and starts
            // hidden at depth 0.
            fLabel = new FontSprite14("[" + aX + ", " + aY + "]");
            fLabel.Type = Sprite.Types.GAME;
            fLabel.Position = Background.Position;
            fLabel.Depth = .00f;
            fLabel.Visible = false;
            fLabel.Center();
        }

        public void Update(GameTime aGameTime)
        {
            Background.Update(aGameTime);

            fLabel.Update(aGameTime);
        }

        public void Draw(GameTime aGameTime)
        {
            Background.Draw(aGameTime);

            fLabel.Draw(aGameTime);
        }

        /*************************/
        /* BEGIN: Data Accessors */
        /*************************/

        public Sprite Background
        {
            get
            {
                return fBackground;
            }

            set
            {
                fBackground = value;
            }
        }

        /***********************/
        /* END: Data Accessors */
        /***********************/
    }
}
