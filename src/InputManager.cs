/*
 * Polls the keyboard, mouse and selected gamepad on each update and feeds each of 28 controls into
 * its own Input. Buttons and keys map to 1 or 0, while sticks and triggers pass their raw values.
 * It also moves the on-screen pointer sprite, either from the mouse or from the right thumbstick.
 * A countdown holds gamepad vibration at the strength last given to Vibrate. Other code reads
 * controls through the enum indexer, so it sees the states from the latest Update call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Heavy_Payload
{
    public class InputManager
    {
        // Data members
        protected bool fUseMouse;
        protected Sprite fMouseSprite;
        /// <summary>
        /// Holds one Input per member of Inputs, indexed by the enum's integer value.
        /// </summary>
        protected Input[] fInputs;
        protected PlayerIndex fPlayerIndex;
        /// <summary>
        /// Update only ever sets this to false; it stays false until other code sets it back to
        /// true.
        /// </summary>
        protected bool fGamePadConnected;
        /// <summary>
        /// Update decrements this by one per call; once it reaches zero or below, the strength is
        /// cleared.
        /// </summary>
        protected int fVibrationDuration;
        protected float fVibrationStrength;

        public enum Inputs
        {
            Mouse_Left,
            Mouse_Right,

            Key_W,
            Key_A,
            Key_S,
            Key_D,

            Key_Left,
            Key_Right,
            Key_Up,
            Key_Down,

            Key_Enter,
            Key_Esc,

            Pad_D_Up,
            Pad_D_Down,
            Pad_D_Left,
            Pad_D_Right,

            Pad_LeftThumbstick_X,
            Pad_LeftThumbstick_Y,
            Pad_RightThumbstick_X,
            Pad_RightThumbstick_Y,

            Pad_LeftTrigger,
            Pad_RightTrigger,

            Pad_Back,
            Pad_Start,

            Pad_A,
            Pad_B,
            Pad_X,
            Pad_Y
        }

        public InputManager()
        {
            UseMouse = false;

            MouseSprite = new TextureSprite("Sprites/Mouse");
            MouseSprite.Type = Sprite.Types.HUD;
            MouseSprite.Position = Vector2.Zero;
            MouseSprite.Origin = Vector2.Zero;
            MouseSprite.Depth = 0.0f;

            // The length of 28 equals the member count of Inputs, so adding an enum member means
            // growing this array, or the indexer will throw.
            fInputs = new Input[28];
            for (int Input = 0; Input < fInputs.Length; Input++)
            {
                fInputs[Input] = new Input();
            }

            PlayerIndex = PlayerIndex.One;

            GamePadConnected = false;

            fVibrationDuration = 0;
            fVibrationStrength = 0.0f;
        }

        public void Update(GameTime aGameTime)
        {
            KeyboardState  KeyboardInput = Keyboard.GetState();
            MouseState     MouseInput    = Mouse.GetState();
            // Reads the pad chosen by PlayerIndex, so changing that property switches which
            // controller is polled.
            GamePadState   GamePadInput  = GamePad.GetState(PlayerIndex);
            // Only the transition to disconnected is detected here. A pad that reconnects leaves
            // the flag false until something else sets it.
            if (!GamePadInput.IsConnected)
            {
                GamePadConnected = false;
            }

            this[Inputs.Mouse_Left  ].Update(aGameTime, MouseInput.LeftButton  == ButtonState.Pressed ? 1.0f : 0.0f);
            this[Inputs.Mouse_Right ].Update(aGameTime, MouseInput.RightButton == ButtonState.Pressed ? 1.0f : 0.0f);

            this[Inputs.Key_W       ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.W          )        ? 1.0f : 0.0f);
            this[Inputs.Key_A       ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.A          )        ? 1.0f : 0.0f);
            this[Inputs.Key_S       ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.S          )        ? 1.0f : 0.0f);
            this[Inputs.Key_D       ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.D          )        ? 1.0f : 0.0f);

            this[Inputs.Key_Left    ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.Left       )        ? 1.0f : 0.0f);
            this[Inputs.Key_Right   ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.Right      )        ? 1.0f : 0.0f);
            this[Inputs.Key_Up      ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.Up         )        ? 1.0f : 0.0f);
            this[Inputs.Key_Down    ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.Down       )        ? 1.0f : 0.0f);

            this[Inputs.Key_Enter   ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.Enter      )        ? 1.0f : 0.0f);
            this[Inputs.Key_Esc     ].Update(aGameTime, KeyboardInput.IsKeyDown(   Keys.Escape     )        ? 1.0f : 0.0f);

            this[Inputs.Pad_D_Up    ].Update(aGameTime, GamePadInput.DPad.Up       == ButtonState.Pressed ? 1.0f : 0.0f);
            this[Inputs.Pad_D_Down  ].Update(aGameTime, GamePadInput.DPad.Down     == ButtonState.Pressed ? 1.0f : 0.0f);
            this[Inputs.Pad_D_Left  ].Update(aGameTime, GamePadInput.DPad.Left     == ButtonState.Pressed ? 1.0f : 0.0f);
            this[Inputs.Pad_D_Right ].Update(aGameTime, GamePadInput.DPad.Right    == ButtonState.Pressed ? 1.0f : 0.0f);

            // Stick axes (-1 to 1) and triggers (0 to 1) arrive unscaled, so Input's 0.5 repeat
            // threshold applies to them directly.
            this[Inputs.Pad_LeftThumbstick_X ].Update(aGameTime, GamePadInput.ThumbSticks.Left.X);
            this[Inputs.Pad_LeftThumbstick_Y ].Update(aGameTime, GamePadInput.ThumbSticks.Left.Y);
            this[Inputs.Pad_RightThumbstick_X].Update(aGameTime, GamePadInput.ThumbSticks.Right.X);
            this[Inputs.Pad_RightThumbstick_Y].Update(aGameTime, GamePadInput.ThumbSticks.Right.Y);

            this[Inputs.Pad_LeftTrigger ].Update(aGameTime, GamePadInput.Triggers.Left);
            this[Inputs.Pad_RightTrigger].Update(aGameTime, GamePadInput.Triggers.Right);

            this[Inputs.Pad_Back    ].Update(aGameTime, GamePadInput.Buttons.Back  == ButtonState.Pressed ? 1.0f : 0.0f);
            this[Inputs.Pad_Start   ].Update(aGameTime, GamePadInput.Buttons.Start == ButtonState.Pressed ? 1.0f : 0.0f);

            this[Inputs.Pad_A       ].Update(aGameTime, GamePadInput.Buttons.A     == ButtonState.Pressed ? 1.0f : 0.0f);
            this[Inputs.Pad_B       ].Update(aGameTime, GamePadInput.Buttons.B     == ButtonState.Pressed ? 1.0f : 0.0f);
            this[Inputs.Pad_X       ].Update(aGameTime, GamePadInput.Buttons.X     == ButtonState.Pressed ? 1.0f : 0.0f);
            this[Inputs.Pad_Y       ].Update(aGameTime, GamePadInput.Buttons.Y     == ButtonState.Pressed ? 1.0f : 0.0f);

            if (UseMouse)
            {
                // Divides the window coordinates by Engine.Scale on each axis; with a scale of 2,
                // a mouse X of 640 puts the pointer at 320.
                MouseSprite.Position = new Vector2(MouseInput.X / Engine.Scale.X, MouseInput.Y / Engine.Scale.Y);
            }
            else
            {
                // In gamepad mode the right stick moves the pointer up to 20 units per update on
                // each axis. The pointer is clamped to the central band of Engine.Resolution; for
                // a width of 1280, X stays between 128 and 1151. Y is subtracted because stick up
                // is positive while screen Y grows downward.
                Vector2 P = MouseSprite.Position;
                P.X += 20 * this[Inputs.Pad_RightThumbstick_X].Value;
                if (P.X < 0.1f * Engine.Resolution.X) { P.X = 0.1f * Engine.Resolution.X; }
                if (P.X >= 0.9f * Engine.Resolution.X - 1) { P.X = 0.9f * Engine.Resolution.X - 1; }
                P.Y -= 20 * this[Inputs.Pad_RightThumbstick_Y].Value;
                if (P.Y < 0.1f * Engine.Resolution.Y) { P.Y = 0.1f * Engine.Resolution.Y; }
                if (P.Y >= 0.9f * Engine.Resolution.Y - 1) { P.Y = 0.9f * Engine.Resolution.Y - 1; }
                MouseSprite.Position = new Vector2(P.X, P.Y);
            }

            // Vibration is reapplied on every update with both motors at the same strength.
            // Vibrate(3, 0.5f) therefore vibrates for three updates, and the fourth sends zero.
            GamePad.SetVibration(PlayerIndex, fVibrationStrength, fVibrationStrength);
            fVibrationDuration--;
            if (fVibrationDuration <= 0) {
                fVibrationStrength = 0.0f;
            }
        }

        /*************************/
        /* BEGIN: Data Accessors */
        /*************************/

        public bool UseMouse
        {
            get
            {
                return fUseMouse;
            }

            set
            {
                fUseMouse = value;
            }
        }

        public Sprite MouseSprite
        {
            get
            {
                return fMouseSprite;
            }

            set
            {
                fMouseSprite = value;
            }
        }

        /// <summary>
        /// Casts the enum to an array index; the setter replaces the Input object at that slot.
        /// </summary>
        public Input this[Inputs aInput]
        {
            get
            {
                return fInputs[(int)aInput];
            }

            set
            {
                fInputs[(int)aInput] = value;
            }
        }

        public PlayerIndex PlayerIndex
        {
            get
            {
                return fPlayerIndex;
            }

            set
            {
                fPlayerIndex = value;
            }
        }

        public bool GamePadConnected
        {
            get
            {
                return fGamePadConnected;
            }

            set
            {
                fGamePadConnected = value;
            }
        }

        /***********************/
        /* END: Data Accessors */
        /***********************/

        public void Vibrate(int aDuration, float aStrength)
        {
            // Overwrites any vibration in progress instead of adding to it; the motors change on
            // the next Update, not here.
            fVibrationDuration = aDuration;
            fVibrationStrength = aStrength;
        }
    }
}
