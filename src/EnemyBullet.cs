/*
 * A projectile fired by enemies, drawn with the enemy bullet sprite at double scale; all movement
 * and hit logic comes from Projectile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Heavy_Payload
{
    public class EnemyBullet : Projectile
    {
        public EnemyBullet() : base("Sprites/Enemy-Bullet")
        {
            Sprite.Scale = new Vector2(2.0f, 2.0f);
        }
    }
}
