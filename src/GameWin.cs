/*
 * Success-screen menu with CONTINUE and QUIT items that also shows the mission's destroyed enemies
 * as icons. Calling Start with the kill list lays out one hidden icon per kill in rows under the
 * title. After that, each Update counts frames and every 15th frame shows the next icon and plays
 * a click. Draw paints the icons first and the base menu after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace Heavy_Payload
{
    public class GameWin : Menu
    {
        /// <summary>
        /// These values follow the order in which the constructor adds its items: CONTINUE first,
        /// then QUIT.
        /// </summary>
        public enum Selections
        {
            None = -1,
            Continue = 0,
            Quit = 1
        };

        /// <summary>
        /// Icons created by Start in the order of the kill list; each stays invisible until Update
        /// reveals it.
        /// </summary>
        protected List<TextureSprite> fKills;
        /// <summary>
        /// Frames to wait between two reveals.
        /// </summary>
        protected int fKillSpeed;
        /// <summary>
        /// Frames since Start; it stops at fKillSpeed times the number of icons.
        /// </summary>
        protected int fKillTimer;
        protected SoundEffect fKillSE;
        /// <summary>
        /// Holds the latest click so it can be disposed when the next one plays.
        /// </summary>
        protected SoundEffectInstance fKillSEI;

        public GameWin() :
            base(new Vector2(0.50f * Engine.Resolution.X, 0.25f * Engine.Resolution.Y), "Overlays/Fade", null, "Your mission was successful!", new Vector2(0.0f, 0.0f))
        {
            AddItem("CONTINUE", new Vector2(0.0f, 400.0f));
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
            // The icon rows start under the title, half its scaled height plus 51 below its
            // position.
            lPosition.Y += 0.5f * lScaledExtents.Y + 51.0f;

            Vector2 lExtents = new Vector2(720, 540);
            // The rows are 720 wide around the title's X, and the first column is 40 from the left
            // edge.
            lPosition.X = fTitle.Position.X - 0.5f * lExtents.X + 40.0f;

            fKills.Clear();
            fKillTimer = 0;
            for (int i = 0; i < aKills.Count; i++)
            {
                // Columns fall at title X - 320, -280, and so on up to +320, which gives 17 per
                // row. The next step reaches +360, which restarts X at the left and moves Y down
                // 40.
                if (lPosition.X >= fTitle.Position.X + 0.5f * lExtents.X)
                {
                    lPosition.X = fTitle.Position.X - 0.5f * lExtents.X + 40.0f;
                    lPosition.Y += 40.0f;
                }

                // Reuses the kill's own texture rather than loading a new one.
                TextureSprite lKill = new TextureSprite(aKills[i].Sprite.Texture);
                lKill.Type = Sprite.Types.HUD;
                lKill.Color = aKills[i].Sprite.Color;
                lKill.Position = lPosition;
                // Target icons get half the scale of the other kills.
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
            // An empty kill list makes the limit 0, so the block never runs.
            if (fKillTimer < fKillSpeed * fKills.Count)
            {
                fKillTimer++;
                if (fKillTimer % fKillSpeed == 0)
                {
                    // The timer divided by 15, minus one, picks the icon: 15 gives index 0 and 45
                    // gives index 2.
                    fKills[fKillTimer / fKillSpeed - 1].Visible = true;
                    if (fKillSEI != null)
                    {
                        // Disposes the earlier click before starting a new one.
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
