/*
 * A bomb that shrinks while Timer is zero and detonates through the base Hit once its scale
 * reaches 0.5 or less; after that the base update runs every frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Heavy_Payload
{
    public class Bomb : ExplodingProjectile
    {
        public Bomb() : base("Sprites/B17-Bomb")
        {
            Size = 2.0f;
        }

        public override void Update(GameTime aGameTime)
        {
            if (Timer == 0)
            {
                // Each call takes 0.01 off both axes, so a bomb starting at scale 1.0 takes about
                // 50 updates to reach 0.5.
                Sprite.Scale = new Vector2(Sprite.Scale.X - 0.01f, Sprite.Scale.Y - 0.01f);
                if (Sprite.Scale.X <= 0.5f)
                {
                    base.Hit();
                }
            }

            base.Update(aGameTime);
        }
    }
}
