using Microsoft.Xna.Framework;

namespace Heavy_Payload
{
    /// <summary>
    /// The pause menu over play. Play reads 0 as resume and 1 as quit; Esc resumes too.
    /// </summary>
    public class GameMenu : Menu
    {
        public GameMenu()
            : base(
                new Vector2(0.5f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y),
                "Overlays/Fade",
                null,
                null,
                new Vector2(0, 100))
        {
            AddItem("RESUME", new Vector2(0, 180));
            AddItem("QUIT", new Vector2(0, 5));

            fBack = 0;
        }
    }
}
