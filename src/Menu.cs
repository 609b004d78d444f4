using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    /// <summary>
    /// A Splash with a title, labels and Options stacked down the screen, centred on the X of the
    /// position given. Each element added goes its offset below the bottom of the one before.
    /// </summary>
    public class Menu : Splash
    {
        protected List<Option> fOptions;
        protected FontSprite fTitle;
        protected List<Sprite> fLabels;
        /// <summary>
        /// Returned in place of an option's index when it is chosen, and on Esc; -1 when unset.
        /// </summary>
        protected int fAccept;
        protected int fBack;
        protected float fCenter;
        protected float fBottom;
        protected int fItem;

        public Menu(Vector2 aPosition, string aBackgroundTextureName, string aTitleTextureName, string aTitle, Vector2 aTitleOffset)
            : base(aBackgroundTextureName)
        {
            fOptions = new List<Option>();
            fLabels = new List<Sprite>();
            fAccept = -1;
            fBack = -1;
            fCenter = aPosition.X;
            fBottom = aPosition.Y + aTitleOffset.Y;
            fItem = 0;

            if (aTitleTextureName != null)
            {
                fLabels.Add(Place(new TextureSprite(aTitleTextureName), aPosition + aTitleOffset));
            }
            if (aTitle != null)
            {
                fTitle = new FontSprite20(aTitle);
                Place(fTitle, aPosition + aTitleOffset);
            }
        }

        /// <summary>
        /// Centres a HUD sprite on aCenter and makes its bottom the one the next element goes
        /// below.
        /// </summary>
        private Sprite Place(Sprite aSprite, Vector2 aCenter)
        {
            aSprite.Type = Sprite.Types.HUD;
            aSprite.Position = aCenter;
            aSprite.Depth = 0.1f;
            aSprite.Center();
            fBottom = aCenter.Y + 0.5f * aSprite.ScaledExtents().Y;
            return aSprite;
        }

        public void AddLabel(string aLabel, Vector2 aOffset)
        {
            FontSprite lLabel = new FontSprite16(aLabel);
            fLabels.Add(Place(lLabel, new Vector2(fCenter + aOffset.X, fBottom + aOffset.Y + 0.5f * lLabel.ScaledExtents().Y)));
        }

        /// <summary>
        /// Adds an Option holding aLabel and returns its index. The first one added starts
        /// selected.
        /// </summary>
        public int AddItem(string aLabel, Vector2 aOffset)
        {
            Option lOption = new Option(aLabel);
            float lHeight = lOption.Extents.Y;
            lOption.Position = new Vector2(fCenter + aOffset.X, fBottom + aOffset.Y + 0.5f * lHeight);
            lOption.Selected = fOptions.Count == fItem;
            fBottom = lOption.Position.Y + 0.5f * lHeight;
            fOptions.Add(lOption);
            return fOptions.Count - 1;
        }

        public void AddItem(int aItem, string aLabel)
        {
            fOptions[aItem].Add(aLabel);
        }

        /// <summary>
        /// Returns the chosen option's index (or fAccept), fBack on Esc, B or Back, and -1
        /// otherwise. Without options, Enter, A or Start give fAccept.
        /// </summary>
        public new virtual int Update(GameTime aGameTime)
        {
            int lSelection = -1;
            InputManager lInput = Engine.InputManager;

            if (fOptions.Count > 0)
            {
                int lItem = fItem;
                if (lInput[InputManager.Inputs.Key_Up].Repeating || lInput[InputManager.Inputs.Pad_D_Up].Repeating ||
                    (lInput[InputManager.Inputs.Pad_LeftThumbstick_Y].Value > 0.0f && lInput[InputManager.Inputs.Pad_LeftThumbstick_Y].Repeating))
                {
                    lItem = Math.Max(lItem - 1, 0);
                }
                if (lInput[InputManager.Inputs.Key_Down].Repeating || lInput[InputManager.Inputs.Pad_D_Down].Repeating ||
                    (lInput[InputManager.Inputs.Pad_LeftThumbstick_Y].Value < 0.0f && lInput[InputManager.Inputs.Pad_LeftThumbstick_Y].Repeating))
                {
                    lItem = Math.Min(lItem + 1, fOptions.Count - 1);
                }
                fOptions[fItem].Selected = false;
                fItem = lItem;
                fOptions[fItem].Selected = true;

                for (int lIndex = 0; lIndex < fOptions.Count; lIndex++)
                {
                    if (fOptions[lIndex].Update(aGameTime))
                    {
                        lSelection = fAccept != -1 ? fAccept : lIndex;
                    }
                }
            }
            else if (lInput[InputManager.Inputs.Key_Enter].Clicked || lInput[InputManager.Inputs.Pad_A].Clicked || lInput[InputManager.Inputs.Pad_Start].Clicked)
            {
                lSelection = fAccept;
            }

            if (fBack != -1 && (lInput[InputManager.Inputs.Key_Esc].Clicked || lInput[InputManager.Inputs.Pad_B].Clicked || lInput[InputManager.Inputs.Pad_Back].Clicked))
            {
                lSelection = fBack;
            }

            return lSelection;
        }

        public override void Draw(GameTime aGameTime)
        {
            base.Draw(aGameTime);

            if (fTitle != null)
            {
                fTitle.Draw(aGameTime);
            }
            for (int lIndex = 0; lIndex < fLabels.Count; lIndex++)
            {
                fLabels[lIndex].Draw(aGameTime);
            }
            for (int lIndex = 0; lIndex < fOptions.Count; lIndex++)
            {
                fOptions[lIndex].Draw(aGameTime);
            }
        }

        /// <summary>
        /// The text of the label selected in option aItem.
        /// </summary>
        public virtual string GetSelectedValue(int aItem)
        {
            return fOptions[aItem].Options[fOptions[aItem].Selection].Text;
        }
    }
}
