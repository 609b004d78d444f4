using System;
using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    /// <summary>
    /// constructs the screen for you to choose a mission with menu
    /// </summary>
    public class SelectMission : Menu
    {
        /// <summary>
        /// constructor of SelectMission - locked missions are shown but can't be chosen
        /// </summary>
        /// <param name="aMode">display arcade or advanced</param>
        public SelectMission(Game.Modes aMode) :
            base(new Vector2(0.5f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y),
            "Backgrounds/Half-Main", null, "Select Mission", new Vector2(0, 0))
        {
            Settings.Levels[] lLevels = aMode == Game.Modes.Arcade ? Engine.Settings.ArcadeLevels : Engine.Settings.AdvancedLevels;
            int[] lHighScores = aMode == Game.Modes.Arcade ? Engine.Settings.ArcadeHighScores : Engine.Settings.AdvancedHighScores;

            // Game reads the mission number between "Mission " and the newline. High scores are
            // not padded when an older file is loaded, so a mission may have none.
            int lOptions = AddItem("Mission 1\n" + lHighScores[0], new Vector2(0, 80));
            for (int i = 1; i < lLevels.Length; i++)
            {
                fOptions[lOptions].Add("Mission " + (i + 1) + "\n" + (i < lHighScores.Length ? lHighScores[i].ToString() : ""), lLevels[i] != Settings.Levels.Locked);
            }
            fOptions[lOptions].Selection = aMode == Game.Modes.Arcade ? Engine.Settings.ArcadeMission : Engine.Settings.AdvancedMission;

            // accept and back are SelectDifficulty's, which Game reads the same way
            fAccept = (int)SelectDifficulty.Selections.Next;
            fBack = (int)SelectDifficulty.Selections.Back;
        }
    }
}
