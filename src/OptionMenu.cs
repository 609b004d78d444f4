using System;
using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    public class OptionMenu : Menu
    {
        /// <summary>
        /// Targeting and Volume are indices into fOptions, in the order of the AddItem calls below.
        /// Reordering those calls breaks the preselection lookups.
        /// </summary>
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
            int Item = AddItem("SIMPLE", new Vector2(0, 0));
            AddItem(Item, "CROSSHAIRS");

            // Preselects the current setting by matching label text. If nothing matches, Selection
            // keeps its default.
            string S0 = (int)(Engine.Settings.TargetMode) == 0 ? "SIMPLE" : "CROSSHAIRS";
            int I0 = (int)Selections.Targeting;
            for (int I1 = 0; I1 < fOptions[I0].Options.Count; I1++)
            {
                if (fOptions[I0].Options[I1].Text == S0)
                {
                    fOptions[I0].Selection = I1;
                }
            }

            AddLabel("VOLUME", new Vector2(0, 10));
            Item = -1;
            // Adds 21 labels: 0, 5, ..., 100.
            for (int I1 = 0; I1 <= 100; I1 += 5)
            {
                if (Item == -1)
                {
                    Item = AddItem(I1.ToString(), new Vector2(0, 0));
                }
                else
                {
                    AddItem(Item, I1.ToString());
                }
            }

            // Volume is scaled by 20, truncated and multiplied by 5. For example, 0.37 becomes 7
            // and then "35". Values outside 0..1 match no label.
            S0 = ((int)(20.0f * Engine.Settings.Volume) * 5).ToString();
            I0 = (int)Selections.Volume;
            for (int I1 = 0; I1 < fOptions[I0].Options.Count; I1++)
            {
                if (fOptions[I0].Options[I1].Text == S0)
                {
                    fOptions[I0].Selection = I1;
                }
            }

            fAccept = (int)Selections.Accept;
            fBack   = (int)Selections.Cancel;

            return;
        }
    }
}
