/*
 * Defines the Me163 enemy. It loads its sprite through the base, then sets points, scale, speed,
 * Radius, guns, damage, fire rate and health, scaling them by the base's Modifier or Inverse.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Me163 : Enemy
    {
        public Me163(int aDifficulty)
            : base(aDifficulty, "Sprites/Me-163", Color.White, false)
        {
            Points = (int)(900.0f * Modifier);

            this.Sprite.Scale = new Vector2(0.45f * Inverse, 0.45f * Inverse);

            Speed = 5.96f * Modifier;
            // 0.5 * pi / 180 is half a degree in radians, about 0.00873, before Modifier is
            // applied.
            Radius = 0.5f * (float)Math.PI / 180.0f * Modifier;

            Guns = 2;
            Damage = 8;
            Rate = 1;
            Heat = 0;
            CoolDown = (int)(160.0f * Inverse);

            Health = 1;
            HealthMax = 1;
        }
    }
}
