// Stands in for XNA 3.1's Microsoft.Xna.Framework.Input. The devices are the terminal: each frame
// takes at most one key (Terminal.NextKey), held for that frame only. W A S D, the arrows, Enter
// and Esc are keyboard keys; Space is pad Start, Backspace pad Back, I J K L the pad's right stick
// up, left, down and right, F and B its right and left triggers, and U pulls pad One's cable out
// or plugs it back in. The mouse never moves and nothing on it is pressed.
using System;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Values are the virtual key codes, which ConsoleKey shares.
    /// </summary>
    public enum Keys
    {
        Enter = 13,
        Escape = 27,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        A = 65,
        D = 68,
        S = 83,
        W = 87
    }

    public enum ButtonState
    {
        Released,
        Pressed
    }

    /// <summary>
    /// The key of this frame: read from the terminal, or from redirected standard input, where
    /// ESC [ A/B/C/D are the arrows, a lone ESC is Escape and a newline is Enter.
    /// </summary>
    internal static class Terminal
    {
        private static ConsoleKey fKey;
        private static bool fPadOut;

        internal static void Reset()
        {
            fKey = 0;
            fPadOut = false;
        }

        /// <summary>
        /// At a terminal (standard input and output both the console) frames are paced and
        /// never end on input.
        /// </summary>
        internal static bool AtTerminal { get { return !Console.IsInputRedirected && !Console.IsOutputRedirected; } }

        /// <summary>
        /// Takes this frame's key. False when input other than the terminal has ended.
        /// </summary>
        internal static bool NextKey()
        {
            fKey = 0;
            if (!AtTerminal)
            {
                int lChar = Console.In.Read();
                if (lChar == -1)
                {
                    return false;
                }
                fKey = ToKey(lChar);
            }
            else if (Console.KeyAvailable)
            {
                fKey = Console.ReadKey(true).Key;
            }

            if (fKey == ConsoleKey.U)
            {
                fPadOut = !fPadOut;
            }
            return true;
        }

        private static ConsoleKey ToKey(int aChar)
        {
            if (char.IsAsciiLetter((char)aChar))
            {
                return (ConsoleKey)char.ToUpperInvariant((char)aChar);
            }
            switch (aChar)
            {
                case ' ':
                    return ConsoleKey.Spacebar;
                case '\n':
                case '\r':
                    return ConsoleKey.Enter;
                case '\b':
                case 127:
                    return ConsoleKey.Backspace;
                case 27:
                    if (Console.In.Peek() != '[')
                    {
                        return ConsoleKey.Escape;
                    }
                    Console.In.Read();
                    switch (Console.In.Read())
                    {
                        case 'A':
                            return ConsoleKey.UpArrow;
                        case 'B':
                            return ConsoleKey.DownArrow;
                        case 'C':
                            return ConsoleKey.RightArrow;
                        case 'D':
                            return ConsoleKey.LeftArrow;
                    }
                    return 0;
            }
            return 0;
        }

        internal static bool Held(ConsoleKey aKey)
        {
            return fKey == aKey;
        }

        internal static bool PadConnected { get { return !fPadOut; } }
    }

    public struct KeyboardState
    {
        public bool IsKeyDown(Keys aKey)
        {
            return Terminal.Held((ConsoleKey)aKey);
        }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState()
        {
            return new KeyboardState();
        }
    }

    public struct MouseState
    {
        public ButtonState LeftButton { get { return ButtonState.Released; } }
        public ButtonState RightButton { get { return ButtonState.Released; } }
        public int X { get { return 0; } }
        public int Y { get { return 0; } }
    }

    public static class Mouse
    {
        public static MouseState GetState()
        {
            return new MouseState();
        }
    }

    public struct GamePadButtons
    {
        private bool fOn;

        internal GamePadButtons(bool aOn)
        {
            fOn = aOn;
        }

        private ButtonState State(ConsoleKey aKey)
        {
            return fOn && Terminal.Held(aKey) ? ButtonState.Pressed : ButtonState.Released;
        }

        public ButtonState Start { get { return State(ConsoleKey.Spacebar); } }
        public ButtonState Back { get { return State(ConsoleKey.Backspace); } }
        public ButtonState A { get { return ButtonState.Released; } }
        public ButtonState B { get { return ButtonState.Released; } }
        public ButtonState X { get { return ButtonState.Released; } }
        public ButtonState Y { get { return ButtonState.Released; } }
    }

    public struct GamePadDPad
    {
        public ButtonState Up { get { return ButtonState.Released; } }
        public ButtonState Down { get { return ButtonState.Released; } }
        public ButtonState Left { get { return ButtonState.Released; } }
        public ButtonState Right { get { return ButtonState.Released; } }
    }

    public struct GamePadThumbSticks
    {
        private bool fOn;

        internal GamePadThumbSticks(bool aOn)
        {
            fOn = aOn;
        }

        public Vector2 Left { get { return Vector2.Zero; } }

        public Vector2 Right
        {
            get
            {
                Vector2 lStick = Vector2.Zero;
                if (fOn)
                {
                    lStick.X = Terminal.Held(ConsoleKey.L) ? 1.0f : Terminal.Held(ConsoleKey.J) ? -1.0f : 0.0f;
                    lStick.Y = Terminal.Held(ConsoleKey.I) ? 1.0f : Terminal.Held(ConsoleKey.K) ? -1.0f : 0.0f;
                }
                return lStick;
            }
        }
    }

    public struct GamePadTriggers
    {
        private bool fOn;

        internal GamePadTriggers(bool aOn)
        {
            fOn = aOn;
        }

        public float Left { get { return fOn && Terminal.Held(ConsoleKey.B) ? 1.0f : 0.0f; } }
        public float Right { get { return fOn && Terminal.Held(ConsoleKey.F) ? 1.0f : 0.0f; } }
    }

    /// <summary>
    /// Only pad One exists; while its cable is out it is not connected and nothing is pressed.
    /// </summary>
    public struct GamePadState
    {
        private bool fConnected;

        internal GamePadState(bool aConnected)
        {
            fConnected = aConnected;
        }

        public bool IsConnected { get { return fConnected; } }
        public GamePadButtons Buttons { get { return new GamePadButtons(fConnected); } }
        public GamePadDPad DPad { get { return new GamePadDPad(); } }
        public GamePadThumbSticks ThumbSticks { get { return new GamePadThumbSticks(fConnected); } }
        public GamePadTriggers Triggers { get { return new GamePadTriggers(fConnected); } }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex aPlayerIndex)
        {
            return new GamePadState(aPlayerIndex == PlayerIndex.One && Terminal.PadConnected);
        }

        public static bool SetVibration(PlayerIndex aPlayerIndex, float aLeftMotor, float aRightMotor)
        {
            return GetState(aPlayerIndex).IsConnected;
        }
    }
}
