/*
 * A stationary enemy whose sprite is chosen by mission number. It has no guns and no damage, dies
 * in one hit, and is worth 1000 times Modifier in points.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Heavy_Payload
{
    public class Target : Enemy
    {
        public Target(int aDifficulty, int aMission) : base(aDifficulty, "Sprites/Target-" + aMission, Color.White, true)
        {
            // The cast truncates; a Modifier of 1.5 gives 1500 points.
            Points       = (int)(1000 * Modifier);
            Sprite.Scale = new Vector2((float)0.75f * Inverse, (float)0.75f * Inverse);
            Speed        = (float)0.0f * Modifier;
            Radius       = (float)0.0f * Modifier;
            Guns         = (int)      0;
            Damage       = (int)      0;
            Rate         = (int)      0;
            Heat         = (int)      0;
            CoolDown     = (int)(  0.0f * Inverse);
            Health       = (int)      1;
            HealthMax    = (int)      1;
        }
    }
}
