using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Bf109 : Enemy
    {
        public Bf109(int aDifficulty)
            : base(aDifficulty, "Sprites/Bf-109", Color.White, false)
        {
            // a lighter fighter than the Fw190: fewer points, lighter guns and a single hit point
            Points = (int)(400 * Modifier);
            Sprite.Scale = new Vector2(0.48f * Inverse, 0.48f * Inverse);
            Speed = 3.9f * Modifier;
            Radius = 1 * MathHelper.ToRadians(  1 * Modifier);
            Guns = 2;
            Damage = 2;
            Rate = 2;
            Heat = 0;
            CoolDown = (int)(160 * Inverse);
            Health = 1;
            HealthMax = 1;
        }
    }
}
