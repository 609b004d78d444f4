/*
 * Failure-screen menu that shows the enemies destroyed during the mission as small icons, beside
 * its TRY AGAIN and QUIT items. Start must be called with the kill list before the screen runs; it
 * lays out one hidden icon per kill in rows under the title. Update then reveals the next icon
 * every 15 frames with a click sound. Draw paints the icons before the base menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace Heavy_Payload
{
    public class GameLose : Menu
    {
        /// <summary>
        /// These values follow the order in which the constructor adds its items: TRY AGAIN first,
        /// then QUIT.
        /// </summary>
        public enum Selections
        {
            None = -1,
            Replay = 0,
            Quit = 1
        };

        /// <summary>
        /// Icons built by Start, one per kill and in kill order; each starts hidden.
        /// </summary>
        protected List<TextureSprite> fKills;
        /// <summary>
        /// Number of frames between reveals.
        /// </summary>
        protected int fKillSpeed;
        /// <summary>
        /// Counts frames since Start and stops growing at fKillSpeed times the icon count.
        /// </summary>
        protected int fKillTimer;
        protected SoundEffect fKillSE;
        /// <summary>
        /// The last click played, kept so it can be disposed before the next one starts.
        /// </summary>
        protected SoundEffectInstance fKillSEI;

        public GameLose() : 
            base(new Vector2(0.50f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y), "Overlays/Fade", null, "Your mission was a failure!", new Vector2(0.0f, 0.0f))
        {
            AddItem("TRY AGAIN", new Vector2(0.0f, 400.0f));
            AddItem("QUIT", new Vector2(0.0f, 5.0f));

            fKills = new List<TextureSprite>();
            fKillSpeed = 15;
            fKillTimer = 0;
            fKillSE = Engine.ContentManager.Load<SoundEffect>("Sounds/Click");
            fKillSEI = null;
        }

        public void Start(List<Enemy> aKills)
        {
            Vector2 lPosition = fTitle.Position;
            Vector2 lScaledExtents = fTitle.ScaledExtents();
            // The first row sits below the title by half the title's scaled height plus 51.
            lPosition.Y += 0.5f * lScaledExtents.Y + 51.0f;

            Vector2 lExtents = new Vector2(720, 540);
            // Rows span 720 wide, centred on the title, and the first icon sits 40 in from the
            // left edge.
            lPosition.X = fTitle.Position.X - 0.5f * lExtents.X + 40.0f;

            fKills.Clear();
            fKillTimer = 0;
            for (int i = 0; i < aKills.Count; i++)
            {
                // Icon X runs from title X - 320 to title X + 320 in steps of 40, so 17 icons fit
                // in a row. Reaching title X + 360 wraps the position back to the left edge and
                // moves Y down 40.
                if (lPosition.X >= fTitle.Position.X + 0.5f * lExtents.X)
                {
                    lPosition.X = fTitle.Position.X - 0.5f * lExtents.X + 40.0f;
                    lPosition.Y += 40.0f;
                }

                // The kill's texture is shared, not loaded again.
                TextureSprite lKill = new TextureSprite(aKills[i].Sprite.Texture);
                lKill.Type = Sprite.Types.HUD;
                lKill.Color = aKills[i].Sprite.Color;
                lKill.Position = lPosition;
                // Target icons are drawn at half the scale of other kills.
                lKill.Scale = aKills[i] is Target ? new Vector2(0.1667f, 0.1667f) : new Vector2(0.3333f, 0.3333f);
                lKill.Depth = 0.15f;
                lKill.Visible = false;
                lKill.Center();
                fKills.Add(lKill);

                lPosition.X += 40.0f;
            }
        }

        public override int Update(GameTime aGameTime)
        {
            // With an empty list the limit is 0, so nothing is revealed and no sound plays.
            if (fKillTimer < fKillSpeed * fKills.Count)
            {
                fKillTimer++;
                if (fKillTimer % fKillSpeed == 0)
                {
                    // A timer of 15 shows icon 0, 30 shows icon 1, and so on, so the last icon
                    // appears at 15 times the count.
                    fKills[fKillTimer / fKillSpeed - 1].Visible = true;
                    if (fKillSEI != null)
                    {
                        // The previous click is disposed before a new one plays, so at most one
                        // instance is held at a time.
                        fKillSEI.Dispose();
                        fKillSEI = null;
                    }
                    fKillSEI = fKillSE.Play(0.5f, 0.0f, 0.0f, false);
                }
            }

            return base.Update(aGameTime);
        }

        public override void Draw(GameTime aGameTime)
        {
            for (int i = 0; i < fKills.Count; i++)
            {
                fKills[i].Draw(aGameTime);
            }

            base.Draw(aGameTime);
        }

        public override string GetSelectedValue(int aSelection)
        {
            return base.GetSelectedValue(aSelection);
        }
    }
}
