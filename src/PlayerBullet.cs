/*
 * A projectile fired by the player, drawn with the B17 bullet sprite at double scale; its
 * behaviour comes from Projectile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class PlayerBullet : Projectile
    {
        public PlayerBullet() : base("Sprites/B17-Bullet")
        {
            Sprite.Scale = new Vector2(2.0f, 2.0f);
        }
    }
}
