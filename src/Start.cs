/*
 * Title screen that waits for START on any of the four game pads. It records the pad that pressed
 * START as the active player in the shared input manager.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Heavy_Payload
{
    public class Start : Menu
    {
        public enum Selections
        {
            None = -1,
            Start = 0
        };

        public Start() : 
            base(new Vector2(0.50f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y), "Backgrounds/Half-Main", null, null, new Vector2(0.0f, 100.0f))
        {
            AddLabel("Press START to Play", new Vector2(0.0f, 180.0f));
        }

        /// <summary>
        /// Polls pads One to Four directly; the first pad found with Start pressed becomes
        /// Engine.InputManager's PlayerIndex, and the method returns 0. If several pads press at
        /// once, the lowest-numbered pad wins. The method returns -1 when no pad is pressed.
        /// </summary>
        public override int Update(GameTime aGameTime)
        {
            int lSelection = -1;

            for (PlayerIndex lPlayerIndex = PlayerIndex.One; lPlayerIndex <= PlayerIndex.Four; lPlayerIndex++)
            {
                if (GamePad.GetState(lPlayerIndex).Buttons.Start == ButtonState.Pressed)
                {
                    Engine.InputManager.GamePadConnected = true;
                    Engine.InputManager.PlayerIndex = lPlayerIndex;
                    lSelection = 0;
                    break;
                }
            }
            
            return lSelection;
        }
    }
}
