/*
 * A help menu that shows only the help background, with no title and no items. fAccept and fBack
 * both point at Back, so the base Menu sees the same selection for either input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Heavy_Payload
{
    public class Help : Menu
    {
        public enum Selections
        {
            None = -1,
            Back = 0
        }

        public Help()
            : base(
                new Vector2(0.5f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y),
                "Backgrounds/Help",
                null,
                null,
                new Vector2(0, 0))
        {
            fAccept = (int)Selections.Back;
            fBack   = (int)Selections.Back;

            return;
        }
    }
}
