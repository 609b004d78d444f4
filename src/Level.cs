/*
 * Supplies the objective layout for one mode and mission and persists it as XML through
 * XmlSerializer. Load reads the file named from the mode and mission when it exists. Otherwise it
 * builds a random layout of 431 objectives and saves it to that same path, so later loads read the
 * same layout back. Save writes to the path built from Mode and Mission, matching the naming Load
 * uses. The serializer works through the public properties Mode, Mission and Objectives; the
 * protected fields behind them are not written directly.
 */
using System;

using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace Heavy_Payload
{
    /// <summary>
    /// XmlSerializer needs the public parameterless constructor this class gets by default, plus
    /// public read-write properties; Load and Save depend on both.
    /// </summary>
    [Serializable]
    public class Level
    {
        protected string fMode;
        protected int fMission;
        protected Objective[] fObjectives;

        /// <summary>
        /// Returns the deserialized level when its file exists. Otherwise it builds, saves and
        /// returns a random one.
        /// </summary>
        public static Level Load(string aMode, int aMission)
        {
            // Mode and mission form the file name under the title's install folder, such as
            // Content/Levels/Advanced-3.xml.
            string lFilePath = Path.Combine(StorageContainer.TitleLocation, "Content", "Levels", aMode + "-" + aMission + ".xml");
            
            Level lLevel;

            if (File.Exists(lFilePath))
            {
                // File.Exists was checked just before, so OpenOrCreate here opens the existing
                // file for reading.
                FileStream lFileStream = File.Open(lFilePath, FileMode.OpenOrCreate, FileAccess.Read);
                XmlSerializer lSerializer = new XmlSerializer(typeof(Level));

                XmlReader lReader = XmlReader.Create(lFileStream, new XmlReaderSettings());
                // An XML file whose shape doesn't match Level makes Deserialize throw an
                // InvalidOperationException.
                lLevel = (Level)lSerializer.Deserialize(lReader);

                lFileStream.Close();
            }
            else // Randomly assign if the file is not found
            {
                lLevel = new Level();
                lLevel.Mode = aMode;
                lLevel.Mission = aMission;
                // The size is 1 target + 160 easy + 135 normal + 135 hard or extreme = 431, which
                // is exactly what i reaches after the three loops. Changing any loop bound means
                // changing this size too.
                lLevel.Objectives = new Objective[431];

                // Slot 0 always holds a static easy target at (4.5, 1.0), which is why i starts at
                // 1.
                lLevel.Objectives[0] = new Objective(Objective.Difficulties.Easy, Objective.Types.Target, Objective.Patterns.Static, new Vector2(4.5f, 1.0f), 0.0f);

                int i = 1;

                // The easy layer places 10 by 16 aircraft on whole-number points, from (0,0) to
                // (9,15).
                for (int ii = 0; ii < 10; ii++)
                {
                    for (int jj = 0; jj < 16; jj++)
                    {
                        Objective.Difficulties lDifficulty = Objective.Difficulties.Easy;
                        // Next(4) returns 0 to 3. Values 0 to 2 give a Bf109 (3 in 4) and 3 gives
                        // a Fw190 (1 in 4); both use the Waiting pattern.
                        int lSelection = Engine.Random.Next(4);

                        Objective.Types lType;
                        Objective.Patterns lPatterns;
                        if (lSelection < 3)
                        {
                            lType = Objective.Types.Bf109;
                            lPatterns = Objective.Patterns.Waiting;
                        }
                        else
                        {
                            lType = Objective.Types.Fw190;
                            lPatterns = Objective.Patterns.Waiting;
                        }
                        Vector2 lPosition = new Vector2(
                            1.0f * ii,
                            1.0f * jj);

                        // Picks one of eight values, from 0 to 315 in steps of 45.
                        float lRotation = 45 * Engine.Random.Next(8);
                        lLevel.Objectives[i] = new Objective(
                            lDifficulty,
                            lType,
                            lPatterns,
                            lPosition,
                            lRotation);

                        i++;
                    }
                }


                // The normal layer places 9 by 15 ground objectives at half-offset points, from
                // (0.5,0.5) to (8.5,14.5), between the easy grid points.
                for (int ii = 0; ii < 9; ii++)
                {
                    for (int jj = 0; jj < 15; jj++)
                    {
                        Objective.Difficulties lDifficulty = Objective.Difficulties.Normal;
                        // Next(6) returns 0 to 5. Values 0 to 2 give a static bunker (half the
                        // time); 3 gives a clockwise tank, 4 a counter-clockwise tank and 5 a
                        // static anti-air, each 1 in 6.
                        int lSelection = Engine.Random.Next(6);

                        Objective.Types lType;
                        Objective.Patterns lPatterns;
                        if (lSelection < 3)
                        {
                            lType = Objective.Types.Bunker;
                            lPatterns = Objective.Patterns.Static;
                        }
                        else if (lSelection < 4)
                        {
                            lType = Objective.Types.Tank;
                            lPatterns = Objective.Patterns.CircleCW;
                        }
                        else if (lSelection < 5)
                        {
                            lType = Objective.Types.Tank;
                            lPatterns = Objective.Patterns.CircleCCW;
                        }
                        else
                        {
                            lType = Objective.Types.AntiAir;
                            lPatterns = Objective.Patterns.Static;
                        }

                        Vector2 lPosition = new Vector2(
                            0.5f + 1.0f * ii,
                            0.5f + 1.0f * jj);

                        float lRotation = 45 * Engine.Random.Next(8);

                        lLevel.Objectives[i] = new Objective(
                            lDifficulty,
                            lType,
                            lPatterns,
                            lPosition,
                            lRotation);

                        i++;
                    }
                }

                // The third layer reuses the same 135 half-offset points, so each of those points
                // gets both a ground objective and an air objective.
                for (int ii = 0; ii < 9; ii++)
                {
                    for (int jj = 0; jj < 15; jj++)
                    {
                        Objective.Difficulties lDifficulty;
                        Objective.Types lType;
                        Objective.Patterns lPatterns;

                        int lSelection = Engine.Random.Next(6);
                        // There is a 5 in 6 chance of a hard aircraft and a 1 in 6 chance of an
                        // extreme one.
                        if (lSelection < 5)
                        {
                            lDifficulty = Objective.Difficulties.Hard;

                            // A fresh Next(4) gives a Ju88 for 0 to 2 (3 in 4) and a Bf110 for 3.
                            lSelection = Engine.Random.Next(4);
                            if (lSelection < 3)
                            {
                                lType = Objective.Types.Ju88;
                            }
                            else 
                            {
                                lType = Objective.Types.Bf110;
                            }

                            // Each of the four circle and oval patterns takes one value of
                            // Next(4), so each has a 1 in 4 chance.
                            lSelection = Engine.Random.Next(4);
                            if (lSelection < 1)
                            {
                                lPatterns = Objective.Patterns.CircleCW;
                            }
                            else if (lSelection < 2)
                            {
                                lPatterns = Objective.Patterns.CircleCCW;
                            }
                            else if (lSelection < 3)
                            {
                                lPatterns = Objective.Patterns.OvalCW;
                            }
                            else
                            {
                                lPatterns = Objective.Patterns.OvalCCW;
                            }
                        }
                        else
                        {
                            lDifficulty = Objective.Difficulties.Extreme;
                            lSelection = Engine.Random.Next(4);
                            // Only 0 gives a Me163 (1 in 4); the rest are Me262. Both use the
                            // Waiting pattern.
                            if (lSelection < 1)
                            {
                                lType = Objective.Types.Me163;
                            }
                            else
                            {
                                lType = Objective.Types.Me262;
                            }
                            lPatterns = Objective.Patterns.Waiting;
                        }
                        
                        Vector2 lPosition = new Vector2(
                            0.5f + 1.0f * ii,
                            0.5f + 1.0f * jj);

                        float lRotation = 45 * Engine.Random.Next(8);

                        lLevel.Objectives[i] = new Objective(
                            lDifficulty,
                            lType,
                            lPatterns,
                            lPosition,
                            lRotation);

                        i++;
                    }
                }
                // Once the generated layout is saved, the next Load for this mode and mission
                // takes the file branch and returns these same objectives.
                lLevel.Save();
            }
            return lLevel;
        }

        public void Save()
        {
            // Uses the same naming as Load, so Load with an equal mode and mission finds this
            // file.
            string lFilePath = Path.Combine(StorageContainer.TitleLocation, "Content", "Levels", fMode + "-" + fMission + ".xml");
            FileStream lFileStream = File.Open(lFilePath, FileMode.OpenOrCreate);
            
            
                XmlSerializer lSerializer = new XmlSerializer(this.GetType());

                lSerializer.Serialize(lFileStream, this);

                lFileStream.Close();
            
        }


        public string Mode { get { return fMode; } set { fMode = value; } }
        public int Mission { get { return fMission; } set { fMission = value; } }

        public Objective[] Objectives { get { return fObjectives; } set { fObjectives = value; } }
    }
}
