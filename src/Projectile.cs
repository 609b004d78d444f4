/*
 * Wraps a projectile's sprite and damage with an extra drift; Update advances the sprite, then
 * adds SecondaryVelocity to its position once per call.
 */
using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
	public class Projectile
	{
		protected TextureSprite fSprite;

		protected Vector2 fSecondaryVelocity;

		protected int fDamage;

		public TextureSprite Sprite
		{
			get
			{
				return fSprite;
			}
			set
			{
				fSprite = value;
			}
		}

		public Vector2 SecondaryVelocity
		{
			get
			{
				return fSecondaryVelocity;
			}
			set
			{
				fSecondaryVelocity = value;
			}
		}

		public int Damage
		{
			get
			{
				return fDamage;
			}
			set
			{
				fDamage = value;
			}
		}

		public Projectile(string aName)
		{
			Sprite = new TextureSprite(aName);
			Sprite.Depth = 0.5f;
			Sprite.Collision = Heavy_Payload.Sprite.Collisions.Sphere;
			Sprite.CollisionScale = new Vector2(0.7071f, 0.7071f);
			Sprite.Center();
			SecondaryVelocity = Vector2.Zero;
			// Defaults to 1; Enemy.Attack overwrites it with the firing unit's Damage.
			Damage = 1;
		}

		public virtual void Update(GameTime aGameTime)
		{
			Sprite.Update(aGameTime);
			Sprite.Position += SecondaryVelocity;
		}

		public virtual void Draw(GameTime aGameTime)
		{
			Sprite.Draw(aGameTime);
		}

		public virtual void Hit()
		{
		}
	}
}
