/*
 * Defines an enemy type through constructor settings. Points, scale, speed, turn value and
 * cooldown scale with the base class's Modifier or Inverse, while guns, damage, rate and health
 * stay fixed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Fw190 : Enemy
    {
        public Fw190(int aDifficulty)
            : base(aDifficulty, "Sprites/Fw-190", Color.White, false)
        {
            Points = (int)(450 * Modifier);
            Sprite.Scale = new Vector2(0.51f * Inverse, 0.51f * Inverse);
            Speed = 3.83f * Modifier;
            Radius = 1 * MathHelper.ToRadians(  1 * Modifier);
            Guns = 2;
            Damage = 4;
            Rate = 2;
            Heat = 0;
            CoolDown = (int)(160 * Inverse);
            Health = 2;
            HealthMax = 2;
        }
    }
}
