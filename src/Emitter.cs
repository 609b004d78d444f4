/*
 * Keeps a list of short-lived smoke and fire particles. EmitParticle builds a particle with a life
 * span that depends on its type and a jittered position. Update advances each live particle and
 * drops those whose Life has reached LifeSpan, and Draw renders the survivors in the order they
 * were added.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Emitter
    {
        /// <summary>
        /// Chooses the life span and the Fire flag in EmitParticle; the two enemy smoke kinds get
        /// identical settings.
        /// </summary>
        public enum ParticleType
        {
            ENEMY_SMOKE,
            ENEMY_FIRE,
            ENEMY_WRECKED_SMOKE,
            B17_SMOKE,
            B17_FIRE
        }

        private List<Particle> fParticles;

        //Constructor
        public Emitter()
        {
            fParticles = new List<Particle>();
        }

        //Update method
        public void Update(GameTime aGameTime)
        {
            // Walks backwards so RemoveAt(i) only shifts elements already visited; a forward walk
            // would skip the particle that follows each removal.
            for (int i = fParticles.Count - 1; i >= 0; i--)
            {
                if (fParticles[i].Life < fParticles[i].LifeSpan)
                {
                    fParticles[i].Update(aGameTime);
                }
                else
                {
                    fParticles.RemoveAt(i);
                }
            }
        }

        //Draw method
        public void Draw(GameTime aGameTime)
        {
            for (int i = 0; i < fParticles.Count; i++)
            {
                fParticles[i].Sprite.Draw(aGameTime);
            }
        }

        //Emit particles
        public void EmitParticle(ParticleType aParticleType, Vector2 aPosition, Vector2 aVelocity, float aRotation)
        {
            // Every type uses the same smoke sprite; fire particles differ only by the Fire flag
            // set below.
            Particle lParticle = new Particle("Sprites/Smoke");
            // All five enum members are listed and there is no default case, so any other value
            // would leave LifeSpan as the Particle was constructed.
            switch (aParticleType)
            {
                case ParticleType.ENEMY_SMOKE:
                case ParticleType.ENEMY_WRECKED_SMOKE:
                    lParticle.LifeSpan = 60;
                    break;
                case ParticleType.ENEMY_FIRE:
                    lParticle.LifeSpan = 60;
                    lParticle.Fire = true;
                    break;
                case ParticleType.B17_SMOKE:
                    lParticle.LifeSpan = 30;
                    break;
                case ParticleType.B17_FIRE:
                    lParticle.LifeSpan = 30;
                    lParticle.Fire = true;
                    break;
            }
            // Every particle gets the same scale range, from 0.5 to 2.0 on both axes.
            lParticle.StartingScale = new Vector2(0.5f, 0.5f);
            lParticle.EndingScale = new Vector2(2.0f, 2.0f);

            // Next(21) yields 0 to 20, so each offset is 0.5 × (10 − n), from −5 to +5 in
            // half-unit steps. Vector2 is passed by value, so the caller's position is not
            // changed.
            aPosition.X += 0.5f * (10 - Engine.Random.Next(21));
            aPosition.Y += 0.5f * (10 - Engine.Random.Next(21));
                        
            lParticle.Sprite.Position = aPosition;
            lParticle.Sprite.Velocity = aVelocity;
            lParticle.Sprite.Rotation = aRotation;
            lParticle.Sprite.Depth = 0.5f;
            lParticle.Sprite.Center();

            fParticles.Add(lParticle);
        }
    }
}
