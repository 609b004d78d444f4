/*
 * Models an enemy unit whose stats scale with difficulty, whose movement follows a pattern, and
 * which fires volleys of bullets that it owns. Each Update first decides visibility against a
 * circle of half the screen diagonal around the camera. While the unit is alive, Update then runs
 * SelectTactic to set velocity and turn rate, and Attack to advance the fire cycle, before
 * updating smoke, bullets and the sprite. Dead units keep updating, so ground wrecks stop, air
 * wrecks shrink, and their bullets finish flying. The constructor leaves combat stats at zero for
 * subclasses to fill in, and Hit applies the damage of incoming projectiles.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
	public class Enemy
	{
		/// <summary>
		/// Difficulty scale set by the constructor, from 0.75 to 1; subclasses multiply speed, turn
		/// rate and points by it.
		/// </summary>
		protected float fModifier;

		/// <summary>
		/// Reciprocal of fModifier, used where a lower difficulty should enlarge a value, such as
		/// sprite scale or cooldown.
		/// </summary>
		protected float fInverse;

		protected int fPoints;

		protected TextureSprite fArrow;

		protected TextureSprite fSprite;

		protected bool fGround;

		protected float fSpeed;

		/// <summary>
		/// Used as the turn per update in the circle and chasing patterns, not as a distance.
		/// </summary>
		protected float fRadius;

		protected int fHealth;

		protected int fHealthMax;

		/// <summary>
		/// Bullets per volley, placed side by side 15 units apart.
		/// </summary>
		protected int fGuns;

		protected int fDamage;

		/// <summary>
		/// Number of volleys, 20 updates apart, fired at the start of each fire cycle.
		/// </summary>
		protected int fRate;

		/// <summary>
		/// Counts updates within the current fire cycle and is reset to 0 when it reaches
		/// fCoolDown.
		/// </summary>
		protected int fHeat;

		protected int fCoolDown;

		protected List<Projectile> fBullets;

		/// <summary>
		/// Toggles between 0 and 1 so that smoke is emitted on every other update.
		/// </summary>
		protected int fTimer;

		protected Emitter fSmokeEmitter;

		protected SoundEffect fGunSE;

		protected SoundEffectInstance fGunSEI;

		protected Objective.Patterns fPattern;

		/// <summary>
		/// Step counter for the oval patterns, cycling from 0 to 359.
		/// </summary>
		protected int fPatternTimer;

		public float Modifier
		{
			get
			{
				return fModifier;
			}
			set
			{
				fModifier = value;
			}
		}

		public float Inverse
		{
			get
			{
				return fInverse;
			}
			set
			{
				fInverse = value;
			}
		}

		public int Points
		{
			get
			{
				return fPoints;
			}
			set
			{
				fPoints = value;
			}
		}

		public TextureSprite Arrow
		{
			get
			{
				return fArrow;
			}
			set
			{
				fArrow = value;
			}
		}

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

		public bool Ground
		{
			get
			{
				return fGround;
			}
			set
			{
				fGround = value;
			}
		}

		public float Speed
		{
			get
			{
				return fSpeed;
			}
			set
			{
				fSpeed = value;
			}
		}

		public float Radius
		{
			get
			{
				return fRadius;
			}
			set
			{
				fRadius = value;
			}
		}

		public int Health
		{
			get
			{
				return fHealth;
			}
			set
			{
				fHealth = value;
			}
		}

		public int HealthMax
		{
			get
			{
				return fHealthMax;
			}
			set
			{
				fHealthMax = value;
			}
		}

		public int Guns
		{
			get
			{
				return fGuns;
			}
			set
			{
				fGuns = value;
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

		public int Rate
		{
			get
			{
				return fRate;
			}
			set
			{
				fRate = value;
			}
		}

		public int Heat
		{
			get
			{
				return fHeat;
			}
			set
			{
				fHeat = value;
			}
		}

		public int CoolDown
		{
			get
			{
				return fCoolDown;
			}
			set
			{
				fCoolDown = value;
			}
		}

		public List<Projectile> Bullets
		{
			get
			{
				return fBullets;
			}
			set
			{
				fBullets = value;
			}
		}

		public Objective.Patterns Pattern
		{
			get
			{
				return fPattern;
			}
			set
			{
				fPattern = value;
			}
		}

		public int PatternTimer
		{
			get
			{
				return fPatternTimer;
			}
			set
			{
				fPatternTimer = value;
			}
		}

		public Enemy(int aDifficulty, string aName, Color aColor, bool aGround)
		{
			float modifier;
			// Difficulty below 0 gives 0.75, 0 gives 0.8, 1 gives 0.9, 2 gives 0.95 and anything
			// higher gives 1; difficulty 0 therefore yields an Inverse of 1.25.
			if (aDifficulty < 0)
			{
				modifier = 0.75f;
			}
			else
			{
				switch (aDifficulty)
				{
				case 0:
					modifier = 0.8f;
					break;
				case 1:
					modifier = 0.9f;
					break;
				case 2:
					modifier = 0.95f;
					break;
				default:
					modifier = 1f;
					break;
				}
			}
			Modifier = modifier;
			Inverse = 1f / Modifier;
			Points = 0;
			Arrow = new TextureSprite("Sprites/Enemy-Arrow");
			// Targets get a white arrow at a slightly lower depth than the red arrow of ordinary
			// enemies.
			Arrow.Color = ((this is Target) ? Color.White : Color.Red);
			Arrow.Scale = new Vector2(1.5f, 1.5f);
			Arrow.Depth = ((this is Target) ? 0.32f : 0.33f);
			Arrow.Collision = Heavy_Payload.Sprite.Collisions.Sphere;
			Arrow.CollisionScale = new Vector2(0.7071f, 0.7071f);
			Arrow.Center();
			Sprite = new TextureSprite(aName);
			Sprite.Color = aColor;
			Sprite.Scale = new Vector2(1f, 1f);
			Sprite.Depth = (aGround ? 0.9f : 0.45f);
			Sprite.Shadow = true;
			Sprite.Collision = Heavy_Payload.Sprite.Collisions.Sphere;
			Sprite.CollisionScale = new Vector2(0.7071f, 0.7071f);
			Sprite.Center();
			Ground = aGround;
			// Combat stats start at zero; with Guns and Rate at 0 the unit fires nothing until a
			// subclass sets them.
			Speed = 0f;
			Radius = 0f;
			Guns = 0;
			Damage = 0;
			Rate = 0;
			Heat = 0;
			CoolDown = 0;
			Health = 0;
			HealthMax = 0;
			fBullets = new List<Projectile>();
			fTimer = 0;
			fSmokeEmitter = new Emitter();
			fGunSE = Engine.ContentManager.Load<SoundEffect>("Sounds/50-Caliber");
			fGunSEI = null;
			Pattern = Objective.Patterns.Static;
			PatternTimer = 0;
		}

		public virtual void Update(GameTime aGameTime, Sprite aTarget)
		{
			// Visibility is set before Attack runs, and Attack only fires while visible, so
			// off-screen units hold fire.
			Vector2 cameraOffset = Sprite.Position - Engine.Camera.Position;
			float cameraCircleMaxLength = Engine.Resolution.Length();
			float cameraOffsetLength = cameraOffset.Length();
			Sprite.Visible = cameraOffsetLength <= 0.5f * cameraCircleMaxLength;
			Arrow.Visible = false;
			if (Health > 0)
			{
				SelectTactic(aGameTime, aTarget);
				Attack(aGameTime, aTarget);
				// The edge arrow shows for units between 0.5 and 0.6 of the diagonal from the
				// camera; Targets show it at any distance beyond 0.5.
				if ((this is Target || cameraOffsetLength <= 0.6f * cameraCircleMaxLength) && cameraOffsetLength >= 0.5f * cameraCircleMaxLength)
				{
					// Atan2(x, -y) measures the angle from straight up, and the arrow is placed
					// 0.45 of the screen height from the camera along that angle, on a ring
					// pointing at the unit.
					Arrow.Rotation = (float)Math.Atan2(cameraOffset.X, -cameraOffset.Y);
					Arrow.Position = Engine.Camera.Position - new Vector2(-0.45f * Engine.Resolution.Y * (float)Math.Sin(Arrow.Rotation), 0.45f * Engine.Resolution.Y * (float)Math.Cos(Arrow.Rotation));
					Arrow.Visible = true;
				}
			}
			else
			{
				// Dead units stop turning; ground wrecks halt, while air wrecks shrink by 0.005
				// per update, going from scale 1 to 0 in 200 updates.
				Sprite.RotationalVelocity = 0f;
				if (Ground)
				{
					Sprite.Velocity = new Vector2(0f, 0f);
				}
				else
				{
					Sprite.Scale = new Vector2(Sprite.Scale.X - 0.005f, Sprite.Scale.Y - 0.005f);
				}
			}
			fTimer++;
			if (fTimer == 2)
			{
				fTimer = 0;
			}
			// HealthMax / 2 is integer division, so a unit with 4 health smokes from 2 downward;
			// the scale check stops the smoke once a falling wreck has shrunk away.
			if (fTimer == 0 && Health <= HealthMax / 2 && Sprite.Visible && Sprite.Scale.X > 0f && Sprite.Scale.Y > 0f)
			{
				fSmokeEmitter.EmitParticle((Health > 0) ? Emitter.ParticleType.ENEMY_SMOKE : Emitter.ParticleType.ENEMY_WRECKED_SMOKE, Sprite.Position, -Sprite.Velocity, Sprite.Rotation);
			}
			// Iterates backwards so that RemoveAt does not skip a bullet; bullets leaving the
			// half-diagonal circle around the camera are dropped, and bullets keep flying after
			// the unit dies.
			for (int i = fBullets.Count - 1; i >= 0; i--)
			{
				fBullets[i].Update(aGameTime);
				if (!fBullets[i].Sprite.Intersect(Engine.Camera.Position, 0.5f * cameraCircleMaxLength))
				{
					fBullets.RemoveAt(i);
				}
			}
			Sprite.Update(aGameTime);
			fSmokeEmitter.Update(aGameTime);
		}

		public virtual void SelectTactic(GameTime aGameTime, Sprite aTarget)
		{
			// Circle patterns fly forward at Speed while turning by Radius each update; oval
			// patterns fly straight except for two 60-update turns in each 360-update cycle, at
			// steps 60 to 119 and 240 to 299.
			switch (Pattern)
			{
			case Objective.Patterns.Static:
				break;
			case Objective.Patterns.CircleCW:
				Sprite.Velocity = new Vector2(0f, -Speed);
				Sprite.RotationalVelocity = Radius;
				break;
			case Objective.Patterns.CircleCCW:
				Sprite.Velocity = new Vector2(0f, -Speed);
				Sprite.RotationalVelocity = -Radius;
				break;
			case Objective.Patterns.OvalCW:
				Sprite.Velocity = new Vector2(0f, -Speed);
				Sprite.RotationalVelocity = 0f;
				if (PatternTimer >= 60 && PatternTimer < 120)
				{
					Sprite.RotationalVelocity = 0.05235988f;
				}
				if (PatternTimer >= 240 && PatternTimer < 300)
				{
					Sprite.RotationalVelocity = 0.05235988f;
				}
				PatternTimer++;
				if (PatternTimer == 360)
				{
					PatternTimer = 0;
				}
				break;
			case Objective.Patterns.OvalCCW:
				Sprite.Velocity = new Vector2(0f, -Speed);
				Sprite.RotationalVelocity = 0f;
				if (PatternTimer >= 60 && PatternTimer < 120)
				{
					Sprite.RotationalVelocity = -0.05235988f;
				}
				if (PatternTimer >= 240 && PatternTimer < 300)
				{
					Sprite.RotationalVelocity = -0.05235988f;
				}
				PatternTimer++;
				if (PatternTimer == 360)
				{
					PatternTimer = 0;
				}
				break;
			case Objective.Patterns.Waiting:
			{
				// Waiting holds still until the camera comes within half the diagonal, then
				// switches to Chasing, which takes effect on the next call.
				Sprite.Velocity = new Vector2(0f, 0f);
				Vector2 distance = Engine.Camera.Position - Sprite.Position;
				float distanceLength = distance.Length();
				float distanceMax = Engine.Resolution.Length();
				if (distanceLength <= 0.5f * distanceMax)
				{
					Pattern = Objective.Patterns.Chasing;
				}
				break;
			}
			case Objective.Patterns.Chasing:
			{
				Sprite.Velocity = new Vector2(0f, -Speed);
				Vector2 distance = aTarget.Position - Sprite.Position;
				Vector2 direction = Vector2.Normalize(distance);
				// The heading error is wrapped once into -pi..pi so the unit turns the short way.
				// For example, a desired heading of 3.0 against a current heading of -3.0 gives
				// 6.0, which wraps to about -0.28. Beyond Radius the unit turns at the full rate;
				// within it, the unit snaps onto the target heading.
				float rotation = (float)Math.Atan2(direction.X, -direction.Y);
				float offset = rotation - Sprite.Rotation;
				if (offset < -Math.PI)
				{
					offset += (float)(Math.PI * 2.0);
				}
				else if (offset > Math.PI)
				{
					offset -= (float)(Math.PI * 2.0);
				}
				if (offset < -Radius || offset > Radius)
				{
					if (offset < 0f)
					{
						Sprite.RotationalVelocity = -Radius;
					}
					else
					{
						Sprite.RotationalVelocity = Radius;
					}
				}
				else
				{
					Sprite.Rotation = rotation;
					Sprite.RotationalVelocity = 0f;
				}
				break;
			}
			}
		}

		public virtual void Attack(GameTime aGameTime, Sprite aTarget)
		{
			// Heat runs from 0 to CoolDown - 1, and volleys fire at Heat 0, 20, 40 and so on while
			// Heat is below Rate * 20. Rate 4 with CoolDown 160 fires at 0, 20, 40 and 60, then
			// pauses for 100 updates. A CoolDown of 0 resets Heat on every call, so any Rate above
			// 0 fires every update.
			if (Heat >= CoolDown)
			{
				Heat = 0;
			}
			if (Heat % 20 == 0 && Heat < Rate * 20 && Sprite.Visible)
			{
				float rotation = Sprite.Rotation;
				float cos = (float)Math.Cos(rotation);
				float sin = (float)Math.Sin(rotation);
				// Offsets run along (cos, sin) of the heading, which is perpendicular to the
				// Atan2(x, -y) forward direction, 15 units apart and centred; four guns give
				// -22.5, -7.5, 7.5 and 22.5.
				float offset = -7.5f * (fGuns - 1);
				for (int i = 0; i < fGuns; i++)
				{
					EnemyBullet enemyBullet = new EnemyBullet();
					enemyBullet.Sprite.Position = new Vector2(Sprite.Position.X + cos * offset, Sprite.Position.Y + sin * offset);
					enemyBullet.Sprite.Velocity = new Vector2(0f, -7.5f * Modifier);
					enemyBullet.Sprite.Rotation = rotation;
					enemyBullet.Sprite.Scale = new Vector2(2f, 2f);
					// Colour follows damage: 1 is white, 2 is yellow, 4 is orange and any other
					// value is red.
					enemyBullet.Sprite.Color = ((Damage == 1) ? Color.White : ((Damage == 2) ? Color.Yellow : ((Damage == 4) ? Color.Orange : Color.Red)));
					enemyBullet.Damage = Damage;
					fBullets.Add(enemyBullet);
					offset += 15f;
				}
				// The previous sound instance is disposed before the new one is stored, so each
				// unit holds only the latest.
				if (fGunSEI != null)
				{
					fGunSEI.Dispose();
				}
				fGunSEI = fGunSE.Play(0.25f);
			}
			Heat++;
		}

		public virtual void Draw(GameTime aGameTime)
		{
			fSmokeEmitter.Draw(aGameTime);
			for (int i = 0; i < fBullets.Count; i++)
			{
				fBullets[i].Draw(aGameTime);
			}
			Arrow.Draw(aGameTime);
			Sprite.Draw(aGameTime);
		}

		public virtual bool Hit(Projectile aBullet)
		{
			bool hit = false;
			// Damage applies only while alive, so hits on a wreck return false; Health can drop
			// below zero, and the fire particle appears where the bullet struck.
			if (Health > 0 && Sprite.Intersect(aBullet.Sprite))
			{
				hit = true;
				Health -= aBullet.Damage;
				fSmokeEmitter.EmitParticle(Emitter.ParticleType.ENEMY_FIRE, aBullet.Sprite.Position, new Vector2(0f, 0f), Sprite.Rotation);
			}
			return hit;
		}
	}
}
