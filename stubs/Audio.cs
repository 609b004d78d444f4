// Stands in for XNA 3.1's Microsoft.Xna.Framework.Audio: sounds load and "play", and nothing is
// heard.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffectInstance : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class SoundEffect
    {
        /// <summary>
        /// This is only stored here, while XNA scales every sound's volume by it.
        /// </summary>
        private static float fMasterVolume = 1.0f;

        internal SoundEffect()
        {
        }

        public SoundEffectInstance Play(float aVolume)
        {
            return Play(aVolume, 0.0f, 0.0f, false);
        }

        public SoundEffectInstance Play(float aVolume, float aPitch, float aPan, bool aLoop)
        {
            return new SoundEffectInstance();
        }

        public static float MasterVolume { get { return fMasterVolume; } set { fMasterVolume = value; } }
    }
}
