/*
 * Defines one enemy aircraft type. It loads its sprite through the base, then sets points, scale,
 * speed, Radius, guns, damage, fire rate and health, with values multiplied by the base's Modifier
 * or Inverse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Bf110 : Enemy
    {
        public Bf110(int aDifficulty)
            : base(aDifficulty, "Sprites/Bf-110", Color.White, false)
        {
            // The cast truncates, so 580 * Modifier is rounded toward zero.
            Points = (int)(580.0f * Modifier);

            this.Sprite.Scale = new Vector2(0.795f * Inverse, 0.795f * Inverse);

            Speed = 3.48f * Modifier;
            Radius = 0.011635529f * Modifier;

            Guns = 2;
            Damage = 4;
            Rate = 2;
            Heat = 0;
            CoolDown = (int)(120.0f * Inverse);

            Health = 2;
            HealthMax = 2;
        }
    }
}
