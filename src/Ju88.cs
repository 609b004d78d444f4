/*
 * Sets up a Ju-88 air enemy whose points, speed, turn rate and fire cycle scale with difficulty;
 * each cycle it fires four volleys of four one-damage bullets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
	public class Ju88 : Enemy
	{
		public Ju88(int aDifficulty)
			: base(aDifficulty, "Sprites/Ju-88", Color.White, false)
		{
			Points = (int)(850f * Modifier);
			Sprite.Scale = new Vector2(0.975f * Inverse, 0.975f * Inverse);
			Speed = 3.17f * Modifier;
			Radius = 0.011635529f * Modifier;
			Guns = 4;
			Damage = 1;
			Rate = 4;
			Heat = 0;
			CoolDown = (int)(160f * Inverse);
			Health = 4;
			HealthMax = 4;
		}
	}
}
