using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    /// <summary>
    /// Game reads the items by index: 0 Arcade, 1 Advanced, 2 Options, 3 Help and 4 Exit.
    /// </summary>
    public class MainMenu : Menu
    {
        public MainMenu()
            : base(
                new Vector2(0.5f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y),
                "Backgrounds/Half-Main",
                null,
                null,
                new Vector2(0, 100))
        {
            AddItem("ARCADE", new Vector2(0, 180));
            AddItem("ADVANCED", new Vector2(0, 5));
            AddItem("OPTIONS", new Vector2(0, 5));
            AddItem("HELP", new Vector2(0, 5));
            AddItem("EXIT", new Vector2(0, 5));
        }
    }
}
