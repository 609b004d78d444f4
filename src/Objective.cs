/*
 * Describes one enemy placed in a level by its difficulty tier, kind, movement pattern, position
 * and heading, with no behaviour of its own. XmlSerializer rebuilds it through the parameterless
 * constructor and the public read-write properties. A field whose element is absent from a saved
 * file keeps its default: Easy, Target, Static, a zero position and zero rotation.
 */
using System;
using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    /// <summary>
    /// One placed enemy of a Level, written and read by XmlSerializer. Position is in screens, 0.5
    /// being a screen's middle; Rotation is in degrees.
    /// </summary>
    [Serializable]
    public class Objective
    {
        /// <summary>
        /// Play compares these with the difficulty index, 0 (1942) to 3 (1945).
        /// </summary>
        public enum Difficulties
        {
            Easy,
            Normal,
            Hard,
            Extreme
        }

        /// <summary>
        /// XmlSerializer writes enum values by name, so saved levels survive a reordering of these
        /// members but not the renaming of one.
        /// </summary>
        public enum Types
        {
            Target,
            Bunker,
            Tank,
            AntiAir,
            Bf109,
            Bf110,
            Fw190,
            Ju88,
            Me163,
            Me262
        }

        public enum Patterns
        {
            Static,
            CircleCW,
            CircleCCW,
            OvalCW,
            OvalCCW,
            Waiting,
            Chasing
        }

        protected Difficulties fDifficulty;
        protected Types fType;
        protected Patterns fPattern;
        protected Vector2 fPosition;
        protected float fRotation;

        public Objective()
        {
        }

        public Objective(Difficulties aDifficulty, Types aType, Patterns aPattern, Vector2 aPosition, float aRotation)
        {
            fDifficulty = aDifficulty;
            fType = aType;
            fPattern = aPattern;
            fPosition = aPosition;
            fRotation = aRotation;
        }

        public Difficulties Difficulty { get { return fDifficulty; } set { fDifficulty = value; } }
        public Types Type { get { return fType; } set { fType = value; } }
        public Patterns Pattern { get { return fPattern; } set { fPattern = value; } }
        /// <summary>
        /// Vector2 is written through its public X and Y fields, as two child elements.
        /// </summary>
        public Vector2 Position { get { return fPosition; } set { fPosition = value; } }
        public float Rotation { get { return fRotation; } set { fRotation = value; } }
    }
}
