/*
 * An options menu with two selectors, targeting mode and volume, each preselected to match
 * Engine.Settings. The Selections values are used directly as indices into fOptions, so the
 * targeting selector must be added first and the volume selector second.
 */
using System;
using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    public class OptionMenu : Menu
    {
        public enum Selections
        {
            None = -1,
            Targeting = 0,
            Volume = 1,
            Accept = 2,
            Cancel = 3
        }

        public OptionMenu()
            : base(
                new Vector2(0.5f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y),
                "Backgrounds/Half-Main",
                null,
                "Options",
                new Vector2(0, 0))
        {
            AddLabel("TARGETING", new Vector2(0, 50));
            // AddItem returns the index of the new selector; the two-argument overload appends
            // another choice to that same selector.
            int Item = AddItem("SIMPLE", new Vector2(0, 0));
            AddItem(Item, "CROSSHAIRS");

            // Any target mode other than Arcade is shown as CROSSHAIRS.
            string lText = Engine.Settings.TargetMode == Settings.TargetModes.Arcade ? "SIMPLE" : "CROSSHAIRS";
            int lOptions = (int)Selections.Targeting;
            for (int iOption = 0; iOption < fOptions[lOptions].Options.Count; iOption++)
            {
                if (fOptions[lOptions].Options[iOption].Text == lText)
                {
                    fOptions[lOptions].Selection = iOption;
                }
            }

            AddLabel("VOLUME", new Vector2(0, 10));
            Item = -1;
            // Builds 21 volume choices from 0 to 100 in steps of 5. The first choice creates the
            // selector, and the rest are appended to it.
            for (int iVolume = 0; iVolume <= 100; iVolume += 5)
            {
                if (Item == -1)
                {
                    Item = AddItem(iVolume.ToString(), new Vector2(0, 0));
                }
                else
                {
                    AddItem(Item, iVolume.ToString());
                }
            }

            // Snaps the stored volume down to a multiple of 5 for text matching; 0.57 gives
            // (int)11.4 = 11, times 5, which is "55". If no label matches, the selection is left
            // unchanged.
            lText = ((int)(20.0f * Engine.Settings.Volume) * 5).ToString();
            lOptions = (int)Selections.Volume;
            for (int iOption = 0; iOption < fOptions[lOptions].Options.Count; iOption++)
            {
                if (fOptions[lOptions].Options[iOption].Text == lText)
                {
                    fOptions[lOptions].Selection = iOption;
                }
            }

            fAccept = (int)Selections.Accept;
            fBack   = (int)Selections.Cancel;

            return;
        }
    }
}
