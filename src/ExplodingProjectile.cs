/*
 * Turns a projectile into a timed explosion. Hit swaps the sprite to an explosion texture, stops
 * it, plays a sound and starts Timer at 1. Each Update after that grows the sprite, holds it, then
 * shrinks it toward zero, all scaled by Size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class ExplodingProjectile : Projectile
    {
        protected Vector2 fExplosionPosition;
        protected Texture2D fExplosionTexture;
        protected SoundEffect fExplosionSE;
        protected SoundEffectInstance fExplosionSEI;

        protected float fSize;
        /// <summary>
        /// Zero means not exploding. Hit sets it to 1, and from then on Update adds one per call.
        /// </summary>
        protected int fTimer;

        public ExplodingProjectile(string aName) : base(aName)
        {
            fExplosionPosition = Vector2.Zero;
            fExplosionTexture = Engine.ContentManager.Load<Texture2D>("Sprites/Explosion");
            fExplosionSE = Engine.ContentManager.Load<SoundEffect>("Sounds/Explosion");
            fExplosionSEI = null;
            
            Size = 1.0f;
            Timer = 0;
        }

        public override void Update(GameTime aGameTime)
        {
            if (Timer != 0)
            {
                if (Timer < 15)
                {
                    // Growth phase for Timer 1 to 14 uses the factor 0.1 + 0.9·t/15, so t = 1
                    // gives 0.16·Size and t = 14 gives 0.94·Size. From 15 to 45 the last scale is
                    // held.
                    this.Sprite.Scale = new Vector2((0.1f + (0.9f * ((float)Timer / 15.0f))) * Size, (0.1f + (0.9f * ((float)Timer / 15.0f))) * Size);
                }
                else if (Timer > 45)
                {
                    // Shrink phase from 46 uses (60 − t)/15, so t = 46 gives about 0.93·Size and t
                    // = 60 gives 0.
                    this.Sprite.Scale = new Vector2(((60 - Timer) / 15.0f) * Size, ((60 - Timer) / 15.0f) * Size);
                }

                Timer++;
            }

            base.Update(aGameTime);
        }

        public override void Hit()
        {
            fExplosionPosition = this.Sprite.Position;
            this.Sprite.Texture = fExplosionTexture;
            this.Sprite.Shadow = true;
            this.Sprite.Scale = new Vector2(0.1f * Size, 0.1f * Size);            
            this.Sprite.Velocity = new Vector2(0.0f, 0.0f);
            this.Sprite.Center();

            Timer = 1;

            // Releases the previous playback instance before the reference is replaced, so each
            // projectile holds at most one instance.
            if (fExplosionSEI != null)
            {
                fExplosionSEI.Dispose();
            }
            fExplosionSEI = fExplosionSE.Play(0.5f);

            Engine.InputManager.Vibrate(30, 1.0f);

            base.Hit();
        }

        public float Size
        {
            get { return fSize; }
            set { fSize = value; }
        }

        public int Timer
        {
            get { return fTimer; }
            set { fTimer = value; }
        }
    }
}
