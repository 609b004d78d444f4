/*
 * Defines the Me262 enemy. It loads its sprite through the base and sets its points, scale, speed,
 * Radius, single gun, damage, fire rate and health from Modifier and Inverse. Its tactic and
 * attack overrides only hand off to the base.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Me262 : Enemy
    {
        public Me262(int aDifficulty)
            : base(aDifficulty, "Sprites/Me-262", Color.White, false)
        {
            Points = (int)(300.0f * Modifier);

            this.Sprite.Scale = new Vector2(0.615f * Inverse, 0.615f * Inverse);

            Speed = 5.59f * Modifier;
            // Uses the same half-degree Radius as the Me163, about 0.00873 radians before
            // Modifier.
            Radius = 0.5f * (float)Math.PI / 180.0f * Modifier;

            Guns = 1;
            Damage = 8;
            Rate = 2;
            Heat = 0;
            CoolDown = (int)(160.0f * Inverse);

            Health = 1;
            HealthMax = 1;
        }

        /// <summary>
        /// Both overrides only call the base, so this type chooses tactics and attacks exactly as
        /// the base Enemy does.
        /// </summary>
        public override void SelectTactic(GameTime aGameTime, Sprite aTarget)
        {
            base.SelectTactic(aGameTime, aTarget);
        }

        public override void Attack(GameTime aGameTime, Sprite aTarget)
        {
            base.Attack(aGameTime, aTarget);
        }
    }
}
