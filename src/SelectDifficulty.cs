using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    /// <summary>
    /// constructs the screen for you to choose difficulty with menu
    /// </summary>
    public class SelectDifficulty : Menu
    {
        /// <summary>
        /// constructor of SelectDifficulty - you have your selection from Game saved
        /// </summary>
        /// <param name="aMode">display arcade or advanced</param>
        public SelectDifficulty(Game.Modes aMode) :
            base(new Vector2(0.5f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y),
            "Backgrounds/Half-Main", null, "Select Difficulty", new Vector2(0, 0))
        {
            // the four difficulty entries share one option group, so their order fixes the
            // difficulty index 0 to 3 stored in settings
            int lOptions = AddItem("1942\nEASY", new Vector2(0, 80));
            AddItem(lOptions, "    1943\nNORMAL");
            AddItem(lOptions, " 1944\nHARD");
            AddItem(lOptions, "    1945\nEXTREME");
            if (aMode == Game.Modes.Arcade)
            {
                // preselects the difficulty last saved for the chosen mode
                fOptions[lOptions].Selection = Engine.Settings.ArcadeDifficulty;
            }
            else
            {
                fOptions[lOptions].Selection = Engine.Settings.AdvancedDifficulty;
            }
            // accept and back map to enum values, so Selections must keep Next at 1 and Back at 2
            fAccept = (int)Selections.Next;
            fBack = (int)Selections.Back;
        }

        public enum Selections 
        { 
            None = -1, 
            Campaign, 
            Next, 
            Back, 
        };
    }
}
