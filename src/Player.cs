/*
 * Runs the player's bomber. In manual mode, each Update turns keyboard, stick and mouse input into
 * a velocity of length 4, fires gun volleys toward the crosshairs, drops bombs on a separate
 * cooldown, and places the crosshairs and bomb sights. In that mode the plane is also shifted up
 * one unit in Y each update on top of its velocity. Bullets, and bombs whose Timer is 0, get the
 * same shift in both modes. On autopilot, input, firing and the sights are skipped, the plane
 * flies up at 4, and Hit ignores every bullet. Falling health adds smoke at up to four engine
 * points, and the smoke turns to fire at zero health.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Heavy_Payload
{
	public class Player
	{
		protected Sprite fPlane;

		protected Sprite fCrosshairs;

		protected Sprite fBombSights;

		protected int fHealth;

		protected int fHealthMax;

		protected int fGuns;

		/// <summary>
		/// Reload interval in updates for the guns; fCoolDown is reset to it after each volley.
		/// </summary>
		protected int fHeat;

		protected int fCoolDown;

		protected List<Projectile> fBullets;

		/// <summary>
		/// Reload interval in updates for bombs, copied into fBombCoolDown after each drop.
		/// </summary>
		protected int fBombHeat;

		protected int fBombCoolDown;

		protected List<Bomb> fBombs;

		/// <summary>
		/// Toggles between 0 and 1, so the smoke points alternate between even and odd updates.
		/// </summary>
		protected int fTimer;

		protected Emitter fEmitter;

		protected SoundEffect fMachineGunSE;

		protected SoundEffectInstance fMachineGunSEI;

		protected bool fAutoPilot;

		public Sprite Plane
		{
			get
			{
				return fPlane;
			}
			set
			{
				fPlane = value;
			}
		}

		public Sprite Crosshairs
		{
			get
			{
				return fCrosshairs;
			}
			set
			{
				fCrosshairs = value;
			}
		}

		public Sprite BombSights
		{
			get
			{
				return fBombSights;
			}
			set
			{
				fBombSights = value;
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

		public List<Bomb> Bombs
		{
			get
			{
				return fBombs;
			}
			set
			{
				fBombs = value;
			}
		}

		public bool AutoPilot
		{
			get
			{
				return fAutoPilot;
			}
			set
			{
				fAutoPilot = value;
			}
		}

		public Player()
		{
			Plane = new TextureSprite("Sprites/B17");
			Plane.Scale = new Vector2(1.28f, 1.28f);
			Plane.Depth = 0.4f;
			Plane.Shadow = true;
			Plane.Collision = Sprite.Collisions.Sphere;
			Plane.CollisionScale = new Vector2(0.7071f, 0.7071f);
			Plane.Center();
			Crosshairs = new TextureSprite("Sprites/Crosshairs");
			Crosshairs.Depth = 0.3f;
			Crosshairs.Shadow = true;
			Crosshairs.Scale = new Vector2(1.5f, 1.5f);
			Crosshairs.Center();
			Crosshairs.Visible = Engine.Settings.TargetMode == Settings.TargetModes.Advanced;
			BombSights = new TextureSprite("Sprites/BombSights");
			BombSights.Depth = 0.31f;
			BombSights.Shadow = true;
			BombSights.Scale = new Vector2(1.25f, 1.25f);
			BombSights.Center();
			fHealth = 48;
			fHealthMax = 48;
			fGuns = 1;
			fHeat = 20;
			fCoolDown = 0;
			fBullets = new List<Projectile>();
			fBombHeat = 30;
			fBombCoolDown = 0;
			fBombs = new List<Bomb>();
			fTimer = 0;
			fEmitter = new Emitter();
			fMachineGunSE = Engine.ContentManager.Load<SoundEffect>("Sounds/50-Caliber");
			fMachineGunSEI = null;
			AutoPilot = false;
		}

		public virtual void Update(GameTime aGameTime)
		{
			// Rectangle covering the central 90% of the screen around the camera, passed to the
			// plane's update.
			Rectangle cameraCollision = new Rectangle((int)Engine.Camera.Position.X - (int)(0.45f * Engine.Resolution.X), (int)Engine.Camera.Position.Y - (int)(0.45f * Engine.Resolution.Y), (int)(0.9f * Engine.Resolution.X), (int)(0.9f * Engine.Resolution.Y));
			Vector2 crosshairsVelocity = default(Vector2);
			Vector2 newPosition = default(Vector2);
			Vector2 planeVelocity = default(Vector2);
			Vector2 bombOffset = new Vector2(0f, -100f);
			Vector2 particleOffsetOuterLeft = new Vector2(-25f, -15f);
			Vector2 particleOffsetInnerLeft = new Vector2(-10f, -17f);
			Vector2 particleOffsetInnerRight = new Vector2(10f, -17f);
			Vector2 particleOffsetOuterRight = new Vector2(25f, -15f);
			float cameraCircleMaxRadiusHalf = 0.5f * Engine.Resolution.Length();
			if (AutoPilot)
			{
				Plane.Velocity = new Vector2(0f, -4f);
				Plane.Update(aGameTime);
			}
			else
			{
				planeVelocity.X += Engine.InputManager[InputManager.Inputs.Pad_LeftThumbstick_X].Value;
				planeVelocity.Y -= Engine.InputManager[InputManager.Inputs.Pad_LeftThumbstick_Y].Value;
				if (Engine.InputManager[InputManager.Inputs.Key_Left].Down || Engine.InputManager[InputManager.Inputs.Key_A].Down)
				{
					planeVelocity.X -= 1f;
				}
				if (Engine.InputManager[InputManager.Inputs.Key_Right].Down || Engine.InputManager[InputManager.Inputs.Key_D].Down)
				{
					planeVelocity.X += 1f;
				}
				if (Engine.InputManager[InputManager.Inputs.Key_Up].Down || Engine.InputManager[InputManager.Inputs.Key_W].Down)
				{
					planeVelocity.Y -= 1f;
				}
				if (Engine.InputManager[InputManager.Inputs.Key_Down].Down || Engine.InputManager[InputManager.Inputs.Key_S].Down)
				{
					planeVelocity.Y += 1f;
				}
				// Input is normalised to length 4, so diagonals are no faster than straight moves:
				// Left plus Up gives (-1, -1), scaled to about (-2.83, -2.83). Zero input stays
				// zero because it cannot be normalised.
				if (planeVelocity.Length() != 0f)
				{
					planeVelocity.Normalize();
					planeVelocity *= 4f;
				}
				// The countdown runs before the fire check, so after a volley sets fCoolDown to
				// 20, the next volley comes exactly 20 updates later.
				if (fCoolDown > 0)
				{
					fCoolDown--;
				}
				// Advanced fires from mouse or trigger at the crosshairs; Arcade fires while the
				// right stick is deflected.
				if ((Engine.Settings.TargetMode == Settings.TargetModes.Advanced && (Engine.InputManager[InputManager.Inputs.Mouse_Left].Down || Engine.InputManager[InputManager.Inputs.Pad_RightTrigger].Down)) || (Engine.Settings.TargetMode == Settings.TargetModes.Arcade && (Engine.InputManager[InputManager.Inputs.Pad_RightThumbstick_X].Down || Engine.InputManager[InputManager.Inputs.Pad_RightThumbstick_Y].Down)))
				{
					if (fCoolDown == 0)
					{
						// Aims at the crosshairs as placed in the previous update, since they are
						// only moved further down in this method.
						crosshairsVelocity = Crosshairs.Position - Plane.Position;
						crosshairsVelocity.Normalize();
						float rotation = (float)Math.Atan2(crosshairsVelocity.X, -crosshairsVelocity.Y);
						// Bullets fan out 0.2617994 radians apart, centred on the aim: one gun
						// fires straight along it, and three guns fire at -0.2618, 0 and +0.2618
						// around it.
						float offset = -0.1308997f * (fGuns - 1);
						for (int i = 0; i < fGuns; i++)
						{
							PlayerBullet playerBullet = new PlayerBullet();
							playerBullet.Sprite.Position = Plane.Position;
							playerBullet.Sprite.Velocity = new Vector2(0f, -7.5f);
							playerBullet.Sprite.Rotation = rotation + (offset + 0.2617994f * i);
							fBullets.Add(playerBullet);
						}
						if (fMachineGunSEI != null)
						{
							fMachineGunSEI.Dispose();
						}
						fMachineGunSEI = fMachineGunSE.Play(0.5f);
						fCoolDown = fHeat;
					}
				}
				if (fBombCoolDown > 0)
				{
					fBombCoolDown--;
				}
				if ((Engine.InputManager[InputManager.Inputs.Mouse_Right].Down || Engine.InputManager[InputManager.Inputs.Pad_LeftTrigger].Down) && fBombCoolDown == 0)
				{
					Bomb bomb = new Bomb();
					bomb.Sprite.Position = Plane.Position;
					bomb.Sprite.Velocity = new Vector2(0f, -2f);
					fBombs.Add(bomb);
					fBombCoolDown = fBombHeat;
				}
				// The bullet and bomb loops below apply the same one-unit shift in Y.
				Plane.Position = new Vector2(Plane.Position.X, Plane.Position.Y - 1f);
				Plane.Velocity = planeVelocity;
				Plane.Update(aGameTime, cameraCollision);
				if (Engine.Settings.TargetMode == Settings.TargetModes.Arcade)
				{
					// With the stick centred, both arguments are 0 and Atan2 returns 0, so the
					// crosshairs sit straight below the camera; firing in Arcade needs a deflected
					// stick anyway.
					float rotation = (float)Math.Atan2(Engine.InputManager[InputManager.Inputs.Pad_RightThumbstick_X].Value, 0f - Engine.InputManager[InputManager.Inputs.Pad_RightThumbstick_Y].Value);
					// Arcade mode puts the crosshairs 1080 units from the camera centre in the
					// stick's direction.
					newPosition = new Vector2(1080f * (float)Math.Sin(rotation), 1080f * (float)Math.Cos(rotation));
				}
				else
				{
					// Converts the mouse position to world space by multiplying by Engine.Scale,
					// removing Camera.Offset and dividing by the scale again. With scale 2, mouse
					// (300, 200) and offset (640, 360), this gives (-20, 20), which is added to
					// the camera position.
					newPosition = new Vector2(Engine.InputManager.MouseSprite.Position.X * Engine.Scale.X, Engine.InputManager.MouseSprite.Position.Y * Engine.Scale.Y);
					newPosition -= Engine.Camera.Offset;
					newPosition.X /= Engine.Scale.X;
					newPosition.Y /= Engine.Scale.Y;
				}
				Crosshairs.Position = newPosition + Engine.Camera.Position;
				Crosshairs.Rotation = Engine.Camera.Rotation;
				Crosshairs.Update(aGameTime);
				// The bomb sights sit 100 units up from the plane in Y and follow its rotation.
				BombSights.Position = Plane.Position + bombOffset;
				BombSights.Rotation = Plane.Rotation;
				BombSights.Update(aGameTime);
			}
			fTimer++;
			if (fTimer == 2)
			{
				fTimer = 0;
			}
			// Smoke points switch on at 80, 60, 40 and 20 percent of HealthMax. With a HealthMax
			// of 48, that means health of 38, 28, 19 and 9 or lower, and each turns to fire at 0.
			if (fTimer == 0 && fHealth <= 0.8f * fHealthMax)
			{
				fEmitter.EmitParticle((fHealth <= 0) ? Emitter.ParticleType.B17_FIRE : Emitter.ParticleType.B17_SMOKE, Plane.Position + particleOffsetInnerLeft, new Vector2(0f, 6f), Plane.Rotation);
			}
			if (fTimer == 1 && fHealth <= 0.6f * fHealthMax)
			{
				fEmitter.EmitParticle((fHealth <= 0) ? Emitter.ParticleType.B17_FIRE : Emitter.ParticleType.B17_SMOKE, Plane.Position + particleOffsetInnerRight, new Vector2(0f, 6f), Plane.Rotation);
			}
			if (fTimer == 0 && fHealth <= 0.4f * fHealthMax)
			{
				fEmitter.EmitParticle((fHealth <= 0) ? Emitter.ParticleType.B17_FIRE : Emitter.ParticleType.B17_SMOKE, Plane.Position + particleOffsetOuterLeft, new Vector2(0f, 6f), Plane.Rotation);
			}
			if (fTimer == 1 && fHealth <= 0.2f * fHealthMax)
			{
				fEmitter.EmitParticle((fHealth <= 0) ? Emitter.ParticleType.B17_FIRE : Emitter.ParticleType.B17_SMOKE, Plane.Position + particleOffsetOuterRight, new Vector2(0f, 6f), Plane.Rotation);
			}
			for (int i = fBullets.Count - 1; i >= 0; i--)
			{
				fBullets[i].Sprite.Position = new Vector2(fBullets[i].Sprite.Position.X, fBullets[i].Sprite.Position.Y - 1f);
				fBullets[i].Update(aGameTime);
				if (!fBullets[i].Sprite.Intersect(Engine.Camera.Position, cameraCircleMaxRadiusHalf))
				{
					fBullets.RemoveAt(i);
				}
			}
			// A bomb gets the upward shift only while its Timer is 0, and is removed once its
			// Timer reads 60 after its own update.
			for (int i = fBombs.Count - 1; i >= 0; i--)
			{
				if (fBombs[i].Timer == 0)
				{
					fBombs[i].Sprite.Position = new Vector2(fBombs[i].Sprite.Position.X, fBombs[i].Sprite.Position.Y - 1f);
				}
				fBombs[i].Update(aGameTime);
				if (fBombs[i].Timer == 60)
				{
					fBombs.RemoveAt(i);
				}
			}
			fEmitter.Update(aGameTime);
		}

		public virtual void Draw(GameTime aGameTime)
		{
			Plane.Draw(aGameTime);
			// Sights are not drawn on autopilot; outside Advanced mode the crosshairs are also
			// invisible from the constructor.
			if (!AutoPilot)
			{
				Crosshairs.Draw(aGameTime);
				BombSights.Draw(aGameTime);
			}
			for (int i = 0; i < fBombs.Count; i++)
			{
				fBombs[i].Draw(aGameTime);
			}
			for (int i = 0; i < fBullets.Count; i++)
			{
				fBullets[i].Draw(aGameTime);
			}
			fEmitter.Draw(aGameTime);
		}

		public virtual bool Hit(Projectile aBullet)
		{
			bool hit = false;
			// Bullets pass through and return false while the plane is dead or on autopilot. A hit
			// vibrates with 0.125 per damage point, so a 4-damage bullet passes 0.5.
			if (Health <= 0 || AutoPilot || !Plane.Intersect(aBullet.Sprite))
			{
				return hit;
			}
			hit = true;
			Health -= aBullet.Damage;
			fEmitter.EmitParticle(Emitter.ParticleType.B17_FIRE, Plane.Position, new Vector2(0f, 0f), Plane.Rotation);
			Engine.InputManager.Vibrate(30, 0.125f * aBullet.Damage);
			return hit;
		}
	}
}
