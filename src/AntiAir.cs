/*
 * A stationary enemy whose stats scale with difficulty through the base class's Modifier and
 * Inverse values. It never moves, has one gun, deals damage 2 and dies in one hit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Heavy_Payload
{
    public class AntiAir : Enemy
    {
        public AntiAir(int aDifficulty) : base(aDifficulty, "Sprites/Anti-Air", Color.White, true)
        {
            /* CALCULATE PARAMETERS AND BEHAVIOR */
            Points = (int)(100 * Modifier);
            Sprite.Scale = new Vector2(0.6f * Inverse, 0.6f * Inverse);
            Speed = 0.0f * Modifier;
            Radius = 0.0f * Modifier;
            Guns = 1;
            Damage = 2;
            Rate = 3;
            Heat = 0;
            // The cast truncates toward zero, so an Inverse of 0.5 gives a cooldown of 60.
            CoolDown = (int)(120.0f * Inverse);
            Health = 1;
            HealthMax = 1;
        }
    }
}
