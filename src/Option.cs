/*
 * A horizontal selector that shows one label from a list between left and right arrows, all laid
 * out around a shared position. Each update takes one of two paths. In mouse mode it handles
 * clicks on the arrows or on the label. Otherwise it handles keyboard and gamepad steps, which
 * apply only while Selected is true. Both paths return true only on the frame a choice is
 * confirmed. Colour encodes state: White is enabled, Gray disabled, Gold a highlighted enabled
 * label and Red a highlighted disabled one. Add must run at least once before Update or Draw,
 * since both index fOptions[fSelection].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Heavy_Payload
{
    public class Option
    {
        // Data members
        private Vector2             fPosition;
        private Sprite              fLeftSprite;
        private List<FontSprite>    fOptions;
        private Sprite              fRightSprite;
        /// <summary>
        /// The index into fOptions of the label that is shown. The stepping code keeps it within
        /// 0..Count-1.
        /// </summary>
        private int                 fSelection;
        private bool                fSelected;
        /// <summary>
        /// The largest scaled width and height among all labels added so far; used to space the
        /// arrows so they clear the widest label.
        /// </summary>
        private Vector2             fExtents;

        /// <summary>
        /// Each sound keeps its last instance, so replaying disposes the previous instance before
        /// starting the next one.
        /// </summary>
        protected SoundEffect fMoveSE;
        protected SoundEffectInstance fMoveSEI;
        protected SoundEffect fSelectSE;
        protected SoundEffectInstance fSelectSEI;

        public Option()
        {
            Initialize();
        }

        public Option(string aLabel)
        {
            Initialize();
            Add(aLabel);
        }

        /// <summary>
        /// Loads both arrow textures and both sounds through Engine.ContentManager. The arrows sit
        /// at the origin until Add or Position moves them.
        /// </summary>
        private void Initialize()
        {
            fPosition    = new Vector2(0.0f, 0.0f);

            fLeftSprite = new TextureSprite("Sprites/Arrow-Left");
            fLeftSprite.Type = Sprite.Types.HUD;
            fLeftSprite.Scale = new Vector2(1.5f, 1.5f);
            fLeftSprite.Depth = 0.1f;
            fLeftSprite.Shadow = true;
            fLeftSprite.ShadowOffset = new Vector2(1, 1);
            fLeftSprite.Center();

            fOptions    = new List<FontSprite>();

            fRightSprite = new TextureSprite("Sprites/Arrow-Right");
            fRightSprite.Type = Sprite.Types.HUD;
            fRightSprite.Scale = new Vector2(1.5f, 1.5f);
            fRightSprite.Depth = 0.1f;
            fRightSprite.Shadow = true;
            fRightSprite.ShadowOffset = new Vector2(1, 1);
            fRightSprite.Center();

            fSelection  = 0;
            fSelected   = false;
            fExtents    = new Vector2(0.0f, 0.0f);

            fMoveSE     = Engine.ContentManager.Load<SoundEffect>("Sounds/Bounce-3");
            fMoveSEI    = null;
            fSelectSE = Engine.ContentManager.Load<SoundEffect>("Sounds/Beep-0");
            fSelectSEI = null;
        }

        public void Add(string aLabel)
        {
            Add(aLabel, true);
        }

        /// <summary>
        /// Disabled labels are coloured Gray, which both update paths refuse to confirm. Every
        /// label is placed at the same point; Draw shows only the current one.
        /// </summary>
        public void Add(string aLabel, bool aEnabled)
        {
            FontSprite NewSprite = new FontSprite16(aLabel);
            NewSprite.Color    = aEnabled ? Color.White : Color.Gray;
            NewSprite.Type     = Sprite.Types.HUD;
            NewSprite.Position = fPosition;
            NewSprite.Depth    = 0.1f;
            NewSprite.Center(); 

            // Extents only grow, so arrow spacing always fits the widest label. For example,
            // widths 80 then 120 put each arrow 80 units from the centre (0.5 × 120 + 20).
            Vector2 ScaledExtents = NewSprite.ScaledExtents();
            if (ScaledExtents.X > fExtents.X) { fExtents.X = ScaledExtents.X; }
            if (ScaledExtents.Y > fExtents.Y) { fExtents.Y = ScaledExtents.Y; }

            fLeftSprite.Position  = new Vector2(fPosition.X - 0.5f * fExtents.X - 20, fPosition.Y);
            fRightSprite.Position = new Vector2(fPosition.X + 0.5f * fExtents.X + 20, fPosition.Y);

            fOptions.Add(NewSprite);
        }

        /// <summary>
        /// Mouse mode ignores Selected; keyboard and pad mode acts only while Selected is true.
        /// </summary>
        public bool Update(GameTime aGameTime)
        {
            if (Engine.InputManager.UseMouse)
            {
                return MouseUpdate();
            }
            else
            {
                return OtherUpdate();
            }
        }
        
        public bool MouseUpdate()
        {
            bool Selection = false;

            // Clears last frame's highlight so a label stays Gold or Red only while the pointer or
            // focus is still on it.
            if (fOptions[fSelection].Color == Color.Gold)
            {
                fOptions[fSelection].Color = Color.White;
            }
            else if (fOptions[fSelection].Color == Color.Red)
            {
                fOptions[fSelection].Color = Color.Gray;
            }

            // With several labels, the mouse can only step through them with the arrows and never
            // confirms a choice. With a single label, clicking the label confirms it.
            if (fOptions.Count > 1)
            {
                fLeftSprite.Color = Color.White;
                fRightSprite.Color = Color.White;

                if (fLeftSprite.Intersect(Engine.InputManager.MouseSprite.Position))
                {
                    fLeftSprite.Color = Color.Gold;

                    // Uses Repeating rather than Clicked, so a press steps on its first frame and
                    // holding the button keeps stepping at Input's ramped rate.
                    if (Engine.InputManager[InputManager.Inputs.Mouse_Left].Repeating)
                    {
                        // At either end the step is skipped and no sound plays. The arrow is still
                        // hit-tested and turns Gold even though Draw hides it.
                        if (fSelection > 0) {
                            fSelection--;

                            if (fMoveSEI != null)
                            {
                                fMoveSEI.Dispose();
                                fMoveSEI = null;
                            }
                            fMoveSEI = fMoveSE.Play(0.5f);
                        }
                    }
                }

                if (fRightSprite.Intersect(Engine.InputManager.MouseSprite.Position))
                {
                    fRightSprite.Color = Color.Gold;

                    if (Engine.InputManager[InputManager.Inputs.Mouse_Left].Repeating)
                    {
                        if (fSelection < fOptions.Count - 1) {
                            fSelection++;

                            if (fMoveSEI != null)
                            {
                                fMoveSEI.Dispose();
                                fMoveSEI = null;
                            }
                            fMoveSEI = fMoveSE.Play(0.5f);
                        }
                    }
                }
            }
            else
            {
                // Hovering an enabled single label turns it Gold, and pressing confirms it;
                // hovering a disabled one only turns it Red.
                if (fOptions[fSelection].Intersect(Engine.InputManager.MouseSprite.Position))
                {
                    if (fOptions[fSelection].Color == Color.White)
                    {
                        fOptions[fSelection].Color = Color.Gold;
                        if (Engine.InputManager[InputManager.Inputs.Mouse_Left].Repeating)
                        {
                            Selection = true;
                            if (fMoveSEI != null)
                            {
                                fMoveSEI.Dispose();
                                fMoveSEI = null;
                            }
                            fMoveSEI = fMoveSE.Play(0.5f);
                        }
                    }
                    else if (fOptions[fSelection].Color == Color.Gray)
                    {
                        fOptions[fSelection].Color = Color.Red;
                    }
                }
            }

            return Selection;
        }

        public bool OtherUpdate()
        {
            bool Selection = false;

            if (fOptions[fSelection].Color == Color.Gold)
            {
                fOptions[fSelection].Color = Color.White;
            }
            else if (fOptions[fSelection].Color == Color.Red)
            {
                fOptions[fSelection].Color = Color.Gray;
            }

            if (fSelected == true)
            {
                // The left thumbstick counts only when pushed left past Input's 0.5 threshold: the
                // sign of the value picks the direction, and its Repeating flag sets the pace.
                if (Engine.InputManager[InputManager.Inputs.Key_Left].Repeating      == true ||
                    Engine.InputManager[InputManager.Inputs.Pad_D_Left].Repeating    == true ||
                    (0.0f >         Engine.InputManager[InputManager.Inputs.Pad_LeftThumbstick_X].Value &&
                    Engine.InputManager[InputManager.Inputs.Pad_LeftThumbstick_X].Repeating) == true)
                {
                    if (fSelection > 0)
                    {
                        fSelection--;

                        if (fMoveSEI != null)
                        {
                            fMoveSEI.Dispose();
                            fMoveSEI = null;
                        }
                        fMoveSEI = fMoveSE.Play(0.5f);
                    }
                }

                if (Engine.InputManager[InputManager.Inputs.Key_Right].Repeating     == true ||
                    Engine.InputManager[InputManager.Inputs.Pad_D_Right].Repeating   == true ||
                    (0.0f <         Engine.InputManager[InputManager.Inputs.Pad_LeftThumbstick_X].Value &&
                    Engine.InputManager[InputManager.Inputs.Pad_LeftThumbstick_X].Repeating) == true)
                {
                    if (fSelection < fOptions.Count - 1)
                    {
                        fSelection++;

                        if (fMoveSEI != null)
                        {
                            fMoveSEI.Dispose();
                            fMoveSEI = null;
                        }
                        fMoveSEI = fMoveSE.Play(0.5f);
                    }
                }

                // Only a label still White after the reset can be confirmed. Enter and pad A use
                // Clicked, so confirmation happens when the button is released, not when it is
                // pressed.
                if (fOptions[fSelection].Color == Color.White)
                {
                    fOptions[fSelection].Color = Color.Gold;

                    if (Engine.InputManager[InputManager.Inputs.Key_Enter].Clicked      == true ||
                        Engine.InputManager[InputManager.Inputs.Pad_A].Clicked          == true)
                    {
                        Selection = true;

                        if (fSelectSEI != null)
                        {
                            fSelectSEI.Dispose();
                            fSelectSEI = null;
                        }
                        fSelectSEI = fSelectSE.Play(0.5f);
                    }
                }
                else if (fOptions[fSelection].Color == Color.Gray)
                {
                    fOptions[fSelection].Color = Color.Red;
                }
            }

            return Selection;
        }

        /// <summary>
        /// An arrow is drawn only when a step in its direction is possible; with three labels and
        /// Selection at 0, only the right arrow shows.
        /// </summary>
        public void Draw(GameTime aGameTime)
        {
            if (fSelection > 0)
            {
                fLeftSprite.Draw(aGameTime);
            }

            fOptions[fSelection].Draw(aGameTime);

            if (fSelection < fOptions.Count - 1)
            {
                fRightSprite.Draw(aGameTime);
            }
        }

        /*************************/
        /* BEGIN: Data Accessors */
        /*************************/

        public Vector2 Position
        {
            get
            {
                return fPosition;
            }

            // Moves both arrows, using the current extents, and puts every label at the new point.
            set
            {
                fPosition = value;
                fLeftSprite.Position  = new Vector2(fPosition.X - 0.5f * fExtents.X - 20, fPosition.Y);
                fRightSprite.Position = new Vector2(fPosition.X + 0.5f * fExtents.X + 20, fPosition.Y);
                for (int I = 0; I < fOptions.Count; I++)
                {
                    fOptions[I].Position = fPosition;
                }
            }
        }

        /// <summary>
        /// Replacing the list does not recompute Extents or the arrow positions.
        /// </summary>
        public List<FontSprite> Options
        {
            get
            {
                return fOptions;
            }

            set
            {
                fOptions = value;
            }
        }

        public int Selection
        {
            get
            {
                return fSelection;
            }

            // Stores the value unchecked; callers must keep it within 0..Count-1, since Update and
            // Draw index the list with it.
            set
            {
                fSelection = value;
            }
        }

        public bool Selected
        {
            get
            {
                return fSelected;
            }

            set
            {
                fSelected = value;
            }
        }

        public Vector2 Extents
        {
            get
            {
                return fExtents;
            }

            set
            {
                fExtents = value;
            }
        }

        /***********************/
        /* END: Data Accessors */
        /***********************/
    }
}
