using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;
using Inputs = Heavy_Payload.InputManager.Inputs;

namespace Heavy_Payload.Tests
{
    /// <summary>
    /// The jobs inside a mission, run through Play, and the rules of Play, Player and Enemy.
    /// </summary>
    public class PlayTests
    {
        public PlayTests()
        {
            Harness.Start();
        }

        private static Play.Selection Frames(Play aPlay, int aCount, params Inputs[] aHeld)
        {
            Play.Selection lSelection = Play.Selection.NONE;
            Harness.Frames(aCount, () => lSelection = aPlay.Update(Harness.Time), aHeld);
            return lSelection;
        }

        private static Player PlayerOf(Play aPlay)
        {
            return Harness.Get<Player>(aPlay, "fPlayer");
        }

        private static List<Enemy> EnemiesOf(Play aPlay)
        {
            return Harness.Get<List<Enemy>>(aPlay, "fEnemies");
        }

        private static Play Mission(int aMission, int aDifficulty)
        {
            Play lPlay = new Play(aMission, aDifficulty);
            lPlay.Start();
            return lPlay;
        }

        [Fact]
        public void ArcadeMissionScrollsItsColumnWithTheLevelsEnemies()
        {
            Play lPlay = Mission(0, 1);
            Player lPlayer = PlayerOf(lPlay);

            Assert.Equal(9, EnemiesOf(lPlay).Count);
            Frames(lPlay, 300, Inputs.Key_D);
            Assert.Equal(864, lPlayer.Plane.Position.X);
            Assert.Equal(16200 - 300, Engine.Camera.Position.Y);

            // SIMPLE: the right stick fires in its direction, a volley every 20 frames
            Frames(lPlay, 21, Inputs.Pad_RightThumbstick_X);
            Assert.Equal(2, lPlayer.Bullets.Count);
            Assert.Equal(MathHelper.Pi / 2, lPlayer.Bullets[1].Sprite.Rotation, 3);

            Frames(lPlay, 1, Inputs.Pad_LeftTrigger);
            Assert.Single(lPlayer.Bombs);
        }

        [Fact]
        public void AdvancedMissionFollowsThePlaneOverTheWholeMap()
        {
            string lFile = Path.Combine(AppContext.BaseDirectory, "Content", "Levels", "Advanced-0.xml");
            try
            {
                Play lPlay = new AdvancedPlay(0, 0);
                lPlay.Start();
                Player lPlayer = PlayerOf(lPlay);
                lPlayer.Health = 100000;
                Enemy lTarget = EnemiesOf(lPlay).Find(e => e is Target);
                Assert.Equal(new Vector2(7680, 16200), Engine.Camera.Position);

                Frames(lPlay, 100, Inputs.Key_A);
                Frames(lPlay, 300, Inputs.Key_W);
                Assert.Equal(7280, lPlayer.Plane.Position.X);
                Assert.Equal(16200 - 1600, lPlayer.Plane.Position.Y);
                Assert.Equal(lPlayer.Plane.Position, Engine.Camera.Position);

                Vector2 lToTarget = Vector2.Normalize(lTarget.Sprite.Position - Engine.Camera.Position);
                Vector2 lArrow = Vector2.Normalize(lTarget.Arrow.Position - Engine.Camera.Position);
                Assert.True(lTarget.Arrow.Visible);
                Assert.Equal(lToTarget.X, lArrow.X, 3);
                Assert.Equal(lToTarget.Y, lArrow.Y, 3);

                Engine.Camera.Position = new Vector2(-900, 8000);
                lPlayer.Plane.Position = Engine.Camera.Position;
                Assert.Equal(Play.Selection.LOSE, Frames(lPlay, 400, Inputs.Key_A));
            }
            finally
            {
                File.Delete(lFile);
            }
        }

        [Fact]
        public void PauseHoldsTheMissionUntilResumeOrQuit()
        {
            Play lPlay = Mission(0, 1);

            Frames(lPlay, 1, Inputs.Key_Esc);
            Assert.Equal(Play.Selection.PAUSED, Frames(lPlay, 1));
            float lY = Engine.Camera.Position.Y;
            Frames(lPlay, 10);
            Assert.Equal(lY, Engine.Camera.Position.Y);

            Frames(lPlay, 1, Inputs.Key_Esc);
            Assert.Equal(Play.Selection.FIRST, Frames(lPlay, 1));

            Frames(lPlay, 1, Inputs.Pad_Start);
            Frames(lPlay, 1);
            Frames(lPlay, 1, Inputs.Key_Down);
            Frames(lPlay, 1, Inputs.Key_Enter);
            Assert.Equal(Play.Selection.QUIT, Frames(lPlay, 1));
        }

        [Fact]
        public void BombingTheTargetWinsAndScores()
        {
            Engine.Settings.ArcadeHighScores[0] = 500;
            Play lPlay = Mission(0, 1);
            Engine.Camera.Position = new Vector2(0, 900);
            PlayerOf(lPlay).Plane.Position = new Vector2(0, 750);

            Frames(lPlay, 1, Inputs.Pad_LeftTrigger);
            Assert.Equal(Play.Selection.FIRST, Frames(lPlay, 100));
            Assert.True(PlayerOf(lPlay).AutoPilot);
            Assert.Equal(Play.Selection.WIN, Frames(lPlay, 300));

            Assert.IsType<Target>(Assert.Single(Harness.Get<List<Enemy>>(lPlay, "fKills")));
            Assert.Equal(900, Harness.Get<int>(lPlay, "fScore"));
            Assert.Equal(900, lPlay.HighScore);

            Frames(lPlay, 1, Inputs.Key_Enter);
            Assert.Equal(Play.Selection.CONTINUE, Frames(lPlay, 1));
        }

        [Fact]
        public void HealthGoneOrLeavingTheAreaLoses()
        {
            Play lPlay = Mission(0, 1);
            PlayerOf(lPlay).Health = 0;
            Assert.Equal(Play.Selection.LOSE, Frames(lPlay, 400));
            Frames(lPlay, 1, Inputs.Key_Enter);
            Assert.Equal(Play.Selection.REPLAY, Frames(lPlay, 1));

            lPlay = Mission(0, 1);
            Engine.Camera.Position = new Vector2(0, 1);
            Frames(lPlay, 2);
            Assert.True(PlayerOf(lPlay).AutoPilot);
            Assert.Equal(Play.Selection.LOSE, Frames(lPlay, 600));
            Frames(lPlay, 1, Inputs.Key_Down);
            Frames(lPlay, 1, Inputs.Key_Enter);
            Assert.Equal(Play.Selection.QUIT, Frames(lPlay, 1));
        }
    }
}
