/*
 * Defines the Tank enemy: its sprite, points, scale, speed, Radius, gun and health values. Unlike
 * the aircraft types, it passes true as the last base argument.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Tank : Enemy
    {
        public Tank(int aDifficulty)
            : base(aDifficulty, "Sprites/Tank", Color.White, true)
        {
            // 35 * Modifier is truncated toward zero by the cast.
            Points = (int)(35.0f * Modifier);

            this.Sprite.Scale = new Vector2(0.525f * Inverse, 0.525f * Inverse);

            Speed = 1.0f * Modifier;
            // 0.25 * pi / 180 is a quarter degree in radians, about 0.00436, before Modifier.
            Radius = 0.25f * (float)Math.PI / 180.0f * Modifier;

            Guns = 1;
            Damage = 2;
            Rate = 1;
            Heat = 0;
            CoolDown = (int)(120.0f * Inverse);

            Health = 1;
            HealthMax = 1;
        }
    }
}
