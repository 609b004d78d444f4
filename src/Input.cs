/*
 * Tracks one control across frames from a value fed in on each update. Up and Down describe the
 * current value. Clicked fires on the frame the value returns to zero after being nonzero.
 * Repeating pulses with key-repeat timing while the magnitude is 0.5 or more. The edge flags are
 * only correct if Update is called exactly once per frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Heavy_Payload
{
    public class Input
    {
        // Data members
        protected bool fUp;
        protected bool fDown;
        protected bool fRepeating;
        protected bool fClicked;
        protected float fValue;
        protected int fTimer;
        /// <summary>
        /// The fTimer count at which the next Repeating pulse fires: 0 before the first pulse, 30
        /// after it, and 5 for every pulse after that.
        /// </summary>
        protected int fRamping;

        public Input()
        {
            Up        = true;
            Down      = false;
            Repeating = false;
            Clicked   = false;
            Value     = 0;
            fTimer    = 0;
            fRamping  = 0;
        }

        /// <summary>
        /// Order matters here: Clicked reads Down before Down is overwritten below, so it compares
        /// the previous frame's state with this one. A value between 0 and 0.5 sets Down but never
        /// Repeating.
        /// </summary>
        public void Update(GameTime aGameTime, float aValue)
        {
            Value = aValue;

            if ((Down == true) && (Value == 0.0f))
            {
                Clicked = true;
            }
            else
            {
                Clicked = false;
            }

            if (Value == 0.0f)
            {
                Up = true;
            }
            else
            {
                Up = false;
            }

            if (Value != 0.0f)
            {
                Down = true;
            }
            else
            {
                Down = false;
            }

            // Held at 0.5 or more, the control pulses on the first update, again 31 updates later,
            // then every 6 updates. Trace: the first pulse resets fTimer to 0 with ramping 30, and
            // the next match comes when the pre-increment timer reaches 30. Dropping below 0.5
            // clears both counters, so the next press pulses at once.
            if ((Value <= -0.5f) || (0.5f <= Value))
            {
                if (fTimer == fRamping)
                {
                    Repeating = true;
                }
                else
                {
                    Repeating = false;
                }

                fTimer++;

                if (Repeating == true)
                {
                    fTimer = 0;
                    if (fRamping == 0)
                    {
                        fRamping = 30;
                    }
                    else
                    {
                        fRamping = 5;
                    }
                }
            }
            else
            {
                Repeating = false;
                fTimer    = 0;
                fRamping  = 0;
            }
        }

        /*************************/
        /* BEGIN: Data Accessors */
        /*************************/

        public bool Up
        {
            get
            {
                return fUp;
            }

            set
            {
                fUp = value;
            }
        }

        public bool Down
        {
            get
            {
                return fDown;
            }

            set
            {
                fDown = value;
            }
        }

        public bool Repeating
        {
            get
            {
                return fRepeating;
            }

            set
            {
                fRepeating = value;
            }
        }

        public bool Clicked
        {
            get
            {
                return fClicked;
            }

            set
            {
                fClicked = value;
            }
        }

        public float Value
        {
            get
            {
                return fValue;
            }

            set
            {
                fValue = value;
            }
        }

        /***********************/
        /* END: Data Accessors */
        /***********************/
    }
}
