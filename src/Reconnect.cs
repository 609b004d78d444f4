/*
 * A menu with a "Press START to Continue" label whose Update replaces the base handling entirely.
 * While pad Start reads Down, it sets InputManager.GamePadConnected to true and returns Start;
 * otherwise it returns None.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Heavy_Payload
{
    public class Reconnect : Menu
    {
        public enum Selections
            {
                None = -1,
                Start = 0
            }

        public Reconnect()
            : base(
                new Vector2(0.5f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y),
                "Backgrounds/Half-Main",
                null,
                "Controller Disconnected",
                new Vector2(0, 150))
        {
            AddLabel("Press START to Continue", new Vector2(0, 80));

            return;
        }

        public override int Update(GameTime aGameTime)
        {
            int Result = (int)Selections.None;

            // Uses Down rather than Clicked, so the result is reported on the frame Start is
            // pressed, not when it is released.
            if (Engine.InputManager[InputManager.Inputs.Pad_Start].Down == true)
            {
                Engine.InputManager.GamePadConnected = true;
                Result = (int)Selections.Start;
            }

            return Result;
        }
    }
}
