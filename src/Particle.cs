using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    /// <summary>
    /// sprite with variable shrinking/growing scale and color over a life time for particles
    /// </summary>
    public class Particle
    {
        /// <summary>
        /// constructor of Particle
        /// </summary>
        /// <param name="aName">texture asset name</param>
        public Particle(string aName)
        {
            Sprite = new TextureSprite(aName);
            Sprite.Shadow = true;
            Life = 0;
            LifeSpan = 0;
            StartingScale = Vector2.One;
            EndingScale = Vector2.One;
            Fire = false;
        }
        /// <summary>
        /// updates the movement/animations
        /// </summary>
        /// <param name="aGameTime">time</param>
        public void Update(GameTime aGameTime)
        {
            Vector2 lScale = Vector2.Zero;
            Life += 1;
            // fraction of life used, from 0 to 1; with LifeSpan left at 0 this divides by zero and
            // gives infinity
            float lTime = (float)Life / (float)LifeSpan;
            // linear blend from starting to ending scale; e.g. at half life a scale of 1 to 3
            // gives 2
            lScale.X = ((1 - lTime) * StartingScale.X + lTime * EndingScale.X);
            lScale.Y = ((1 - lTime) * StartingScale.Y + lTime * EndingScale.Y);
            Sprite.Scale = lScale;
            if (Fire == true)
            {
                //red to yellow, then black to gray over first half
                if (Life < (int)(LifeSpan / 4))
                {
                    lTime = (LifeSpan / 4f);
                    Sprite.Color = new Color(1, (float)Life / lTime, 0);
                }
                else if (Life < (int)(LifeSpan / 2))
                {
                    lTime = (LifeSpan / 4f);
                    // second quarter ramps from black toward white, starting again at 0 so the
                    // colour jumps from yellow to black
                    Sprite.Color = new Color((Life - lTime) / lTime,
                        (Life - lTime) / lTime, (Life - lTime) / lTime);
                }
                else
                {
                    // after half life the sprite colour is left untinted
                    Sprite.Color = Color.White;
                }
            }
            else
            {
                //fade in over first half
                if (Life < (int)(LifeSpan / 2))
                {
                    lTime = LifeSpan / 2f;
                    Sprite.Color = new Color((float)Life / lTime, (float)Life / lTime, (float)Life / lTime);
                }
                else
                {
                    Sprite.Color = Color.White;
                }
            }
            Sprite.Update(aGameTime);
        }
        /// <summary>
        /// draws the sprite when not dead
        /// </summary>
        /// <param name="aGameTime">time</param>
        public void Draw(GameTime aGameTime)
        {
            // a particle is drawn through the tick where Life equals LifeSpan and hidden
            // afterwards; Update keeps running regardless
            if (Life <= LifeSpan)
            {
                Sprite.Draw(aGameTime);
            }
        }
        /// <summary>
        /// manages the const for sprite
        /// </summary>
        public Sprite Sprite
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
        /// <summary>
        /// manages the const for current life
        /// </summary>
        public int Life
        {
            get
            {
                return fLife;
            }
            set 
            {
                fLife = value;
            }
        }
        /// <summary>
        /// manages the const for life span
        /// </summary>
        public int LifeSpan
        {
            get 
            {
                return fLifeSpan;
            }
            set 
            { 
                fLifeSpan = value; 
            }
        }
        /// <summary>
        /// manages the const for starting scale
        /// </summary>
        public Vector2 StartingScale
        {
            get
            {
                return fStartingScale;
            }
            set
            {
                fStartingScale = value;
            }
        }
        /// <summary>
        /// manages the const for ending scale
        /// </summary>
        public Vector2 EndingScale
        {
            get
            {
                return fEndingScale;
            }
            set
            {
                fEndingScale = value;
            }
        }
        /// <summary>
        /// manages the const for the fire animations
        /// </summary>
        public bool Fire
        {
            get
            {
                return fFire;
            }
            set
            {
                fFire = value;
            }
        }
        
        private Sprite fSprite;
        private int fLife;
        private int fLifeSpan;
        private Vector2 fStartingScale;
        private Vector2 fEndingScale;
        private bool fFire;
    }
}
