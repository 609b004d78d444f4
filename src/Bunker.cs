using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Bunker : Enemy
    {
        /// <summary>
        /// Stationary ground enemy with one gun, like AntiAir but slower to fire and worth less.
        /// </summary>
        public Bunker(int aDifficulty) : base(aDifficulty, "Sprites/Bunker", Color.White, true)
        {
            Points = (int)(50 * Modifier);
            Sprite.Scale = new Vector2(0.6f * Inverse, 0.6f * Inverse);
            Speed = 0.0f * Modifier;
            Radius = 0.0f * Modifier;
            Guns = 1;
            Damage = 2;
            Rate = 2;
            Heat = 0;
            CoolDown = (int)(160.0f * Inverse);
            Health = 1;
            HealthMax = 1;
        }
    }
}
