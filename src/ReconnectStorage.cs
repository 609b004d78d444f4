/*
 * Menu shown while storage is disconnected. It has only a title and a label that asks for START,
 * and no selectable items.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Heavy_Payload
{
    public class ReconnectStorage : Menu
    {
        public enum Selections
        {
            None = -1,
            Skip = 0
        };

        public ReconnectStorage() :
            base(new Vector2(0.5f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y), "Backgrounds/Half-Main", null, "Storage Disconnected", new Vector2(0.0f, 150.0f))
        {
            AddLabel("Press START to Select", new Vector2(0.0f, 80.0f));
        }

        /// <summary>
        /// Returns Skip (0) on any frame where Pad_Start reports Down, and -1 (None) otherwise.
        /// base.Update is not called, so that input is the only thing that yields a selection here.
        /// </summary>
        public override int Update(GameTime aGameTime)
        {
            int lSelection = -1;
            if (Engine.InputManager[InputManager.Inputs.Pad_Start].Down)
            {
                lSelection = (int)Selections.Skip;
            }

            return lSelection;
        }
    }
}
