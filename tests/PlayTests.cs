/*
 * Drives whole missions and single game objects frame by frame and checks camera motion, firing,
 * bombing, pausing, winning, losing and enemy patterns against fixed numbers. The private helpers
 * start a mission, run it for a number of frames with chosen inputs held while keeping the
 * Selection the last Update returned, and read private fields by name through Harness.Get. Camera,
 * Settings and InputManager live on the static Engine, so tests that move the camera or change a
 * setting change what later frames in that test see.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;
using Inputs = Heavy_Payload.InputManager.Inputs;

namespace Heavy_Payload.Tests
{
    /// <summary>
    /// Missions, run through Play, and the rules of Play, Player and Enemy.
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// xUnit builds a new PlayTests for each Fact, so Harness.Start runs before every test in
        /// this class.
        /// </summary>
        public PlayTests()
        {
            Harness.Start();
        }

        /// <summary>
        /// Play.Update is called once per frame with aHeld held, but only the Selection of the
        /// final frame is returned. That is why the tests read a result one frame after a key
        /// press. A count of zero returns NONE.
        /// </summary>
        private static Play.Selection Frames(Play aPlay, int aCount, params Inputs[] aHeld)
        {
            Play.Selection lSelection = Play.Selection.NONE;
            Harness.Frames(aCount, () => lSelection = aPlay.Update(Harness.Time), aHeld);
            return lSelection;
        }

        private static Player PlayerOf(Play aPlay)
        {
            // The field is read by its name, so renaming fPlayer in Play breaks these tests at run
            // time rather than at compile time.
            return Harness.Get<Player>(aPlay, "fPlayer");
        }

        private static List<Enemy> EnemiesOf(Play aPlay)
        {
            return Harness.Get<List<Enemy>>(aPlay, "fEnemies");
        }

        private static Play Mission(int aMission, int aDifficulty)
        {
            // Update is only called after Start, so this helper always does both for mission
            // aMission at difficulty aDifficulty.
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
            // Holding D for 300 frames leaves the plane at x 864, while the camera climbs one unit
            // a frame from 16200 to 15900.
            Frames(lPlay, 300, Inputs.Key_D);
            Assert.Equal(864, lPlayer.Plane.Position.X);
            Assert.Equal(16200 - 300, Engine.Camera.Position.Y);

            // SIMPLE: the right stick fires in its direction, a volley every 20 frames
            Frames(lPlay, 21, Inputs.Pad_RightThumbstick_X);
            // Two bullets after 21 frames of the stick on X, matching volleys on frames 1 and 21.
            // The second bullet's rotation of Pi/2 is the stick's direction.
            Assert.Equal(2, lPlayer.Bullets.Count);
            Assert.Equal(MathHelper.Pi / 2, lPlayer.Bullets[1].Sprite.Rotation, 3);

            // A single frame of left trigger is enough to drop one bomb.
            Frames(lPlay, 1, Inputs.Pad_LeftTrigger);
            Assert.Single(lPlayer.Bombs);
        }

        [Fact]
        public void AdvancedMissionFollowsThePlaneOverTheWholeMap()
        {
            // The finally block deletes this level file, so the next run starts without it.
            string lFile = Path.Combine(AppContext.BaseDirectory, "Content", "Levels", "Advanced-0.xml");
            try
            {
                Play lPlay = new AdvancedPlay(0, 0);
                lPlay.Start();
                Player lPlayer = PlayerOf(lPlay);
                // This much health keeps the plane alive through the 400 frames below, so that run
                // can end only through the area rule.
                lPlayer.Health = 100000;
                Enemy lTarget = EnemiesOf(lPlay).Find(e => e is Target);
                Assert.Equal(new Vector2(7680, 16200), Engine.Camera.Position);

                Frames(lPlay, 100, Inputs.Key_A);
                Frames(lPlay, 300, Inputs.Key_W);
                // Over all 400 frames y falls 1600, which is 4 a frame. During the 100 frames of
                // A, x falls 400, also 4 a frame. The camera stays exactly on the plane.
                Assert.Equal(7280, lPlayer.Plane.Position.X);
                Assert.Equal(16200 - 1600, lPlayer.Plane.Position.Y);
                Assert.Equal(lPlayer.Plane.Position, Engine.Camera.Position);

                // Both vectors are unit vectors, so equal components to 3 places mean the arrow
                // lies on the line from the camera to the target.
                Vector2 lToTarget = Vector2.Normalize(lTarget.Sprite.Position - Engine.Camera.Position);
                Vector2 lArrow = Vector2.Normalize(lTarget.Arrow.Position - Engine.Camera.Position);
                Assert.True(lTarget.Arrow.Visible);
                Assert.Equal(lToTarget.X, lArrow.X, 3);
                Assert.Equal(lToTarget.Y, lArrow.Y, 3);

                // Camera and plane are moved to x -900, outside the map; holding A keeps them
                // there until the mission reports LOSE.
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

            // A key acts when it is released, so the PAUSED result shows on the empty frame that
            // follows the press.
            Frames(lPlay, 1, Inputs.Key_Esc);
            Assert.Equal(Play.Selection.PAUSED, Frames(lPlay, 1));
            float lY = Engine.Camera.Position.Y;
            Frames(lPlay, 10);
            // The camera's y stays the same for 10 frames while the mission is paused.
            Assert.Equal(lY, Engine.Camera.Position.Y);

            Frames(lPlay, 1, Inputs.Key_Esc);
            // A second Esc resumes the mission, and Update goes back to returning FIRST.
            Assert.Equal(Play.Selection.FIRST, Frames(lPlay, 1));

            // Pad_Start pauses as well. One Down then Enter picks the second pause entry, which
            // returns QUIT.
            Frames(lPlay, 1, Inputs.Pad_Start);
            Frames(lPlay, 1);
            Frames(lPlay, 1, Inputs.Key_Down);
            Frames(lPlay, 1, Inputs.Key_Enter);
            Assert.Equal(Play.Selection.QUIT, Frames(lPlay, 1));
        }

        [Fact]
        public void BombingTheTargetWinsAndScores()
        {
            // The stored high score is seeded low at 500, so the mission's 900 replaces it.
            Engine.Settings.ArcadeHighScores[0] = 500;
            Play lPlay = Mission(0, 1);
            // Camera and plane are moved near the top of the map, where a bomb dropped straight
            // away reaches the target.
            Engine.Camera.Position = new Vector2(0, 900);
            PlayerOf(lPlay).Plane.Position = new Vector2(0, 750);

            Frames(lPlay, 1, Inputs.Pad_LeftTrigger);
            // After the bomb the mission is still running 100 frames later with the autopilot on,
            // and it reports WIN within 300 more frames.
            Assert.Equal(Play.Selection.FIRST, Frames(lPlay, 100));
            Assert.True(PlayerOf(lPlay).AutoPilot);
            Assert.Equal(Play.Selection.WIN, Frames(lPlay, 300));

            // The Target is the only kill, worth 900, and 900 beats the seeded 500.
            Assert.IsType<Target>(Assert.Single(Harness.Get<List<Enemy>>(lPlay, "fKills")));
            Assert.Equal(900, Harness.Get<int>(lPlay, "fScore"));
            Assert.Equal(900, lPlay.HighScore);

            Frames(lPlay, 1, Inputs.Key_Enter);
            // Enter on the win screen gives CONTINUE.
            Assert.Equal(Play.Selection.CONTINUE, Frames(lPlay, 1));
        }

        [Fact]
        public void HealthGoneOrLeavingTheAreaLoses()
        {
            Play lPlay = Mission(0, 1);
            // With zero health the mission reports LOSE within 400 frames. Enter on the first
            // entry of the loss screen gives REPLAY.
            PlayerOf(lPlay).Health = 0;
            Assert.Equal(Play.Selection.LOSE, Frames(lPlay, 400));
            Frames(lPlay, 1, Inputs.Key_Enter);
            Assert.Equal(Play.Selection.REPLAY, Frames(lPlay, 1));

            lPlay = Mission(0, 1);
            // Camera y of 1 is at the map's top edge; two frames later the autopilot has taken
            // over, and LOSE follows.
            Engine.Camera.Position = new Vector2(0, 1);
            Frames(lPlay, 2);
            Assert.True(PlayerOf(lPlay).AutoPilot);
            Assert.Equal(Play.Selection.LOSE, Frames(lPlay, 600));
            Frames(lPlay, 1, Inputs.Key_Down);
            Frames(lPlay, 1, Inputs.Key_Enter);
            Assert.Equal(Play.Selection.QUIT, Frames(lPlay, 1));
        }
            [Fact]
        public void BulletsDownAnAircraftForItsPointsAndPassOverGroundEnemies()
        {
            Play lPlay = Mission(0, 1);
            Enemy lFighter = EnemiesOf(lPlay).Find(e => e is Bf109);
            Enemy lBunker = EnemiesOf(lPlay).Find(e => e is Bunker);
            // The fighter is put 300 above the camera and the bunker 150 above it, so bullets
            // fired up on the Y stick cross the bunker first.
            lFighter.Sprite.Position = Engine.Camera.Position + new Vector2(0, -300);
            lBunker.Sprite.Position = Engine.Camera.Position + new Vector2(0, -150);

            Frames(lPlay, 40, Inputs.Pad_RightThumbstick_Y);

            // The bunker keeps its 1 health because bullets pass over ground enemies. The score is
            // 360, and HighScore stays 25000 because 360 does not beat the stored score.
            Assert.Equal(0, lFighter.Health);
            Assert.Equal(1, lBunker.Health);
            Assert.Equal(360, Harness.Get<int>(lPlay, "fScore"));
            Assert.Equal(25000, lPlay.HighScore);
        }

        [Fact]
        public void FiringFollowsTheTargetingModeAndItsCoolDown()
        {
            Play lPlay = Mission(0, 1);
            Player lPlayer = PlayerOf(lPlay);

            // In Advanced mode the stick does not fire. The right trigger aims at the mouse, which
            // is placed right of mid-screen on the 1920-wide view.
            Engine.Settings.TargetMode = Settings.TargetModes.Advanced;
            Engine.InputManager.MouseSprite.Position = new Vector2(1500, 540);
            Frames(lPlay, 30, Inputs.Pad_RightThumbstick_X);
            Assert.Empty(lPlayer.Bullets);
            // Twenty frames of trigger give one bullet and the 21st frame a second, so the
            // cool-down is 20 frames. The second bullet turns right of straight up, so its
            // rotation is positive.
            Frames(lPlay, 20, Inputs.Pad_RightTrigger);
            Assert.Single(lPlayer.Bullets);
            Frames(lPlay, 1, Inputs.Pad_RightTrigger);
            Assert.Equal(2, lPlayer.Bullets.Count);
            Assert.True(lPlayer.Bullets[1].Sprite.Rotation > 0);

            // In Arcade mode the trigger does not fire at all, so the count stays at 2.
            Engine.Settings.TargetMode = Settings.TargetModes.Arcade;
            Frames(lPlay, 40, Inputs.Pad_RightTrigger);
            Assert.Equal(2, lPlayer.Bullets.Count);
        }

        [Fact]
        public void BombsDropEveryThirtyFramesAndExplodeOnTheGround()
        {
            Play lPlay = Mission(0, 1);
            Player lPlayer = PlayerOf(lPlay);

            // Thirty frames of trigger give one bomb and the 31st frame a second, so bombs are 30
            // frames apart.
            Frames(lPlay, 30, Inputs.Pad_LeftTrigger);
            Bomb lFirst = Assert.Single(lPlayer.Bombs);
            Frames(lPlay, 1, Inputs.Pad_LeftTrigger);
            Assert.Equal(2, lPlayer.Bombs.Count);

            // Twenty-five frames later the first bomb has stopped moving and its Timer is between
            // 2 and 10. Within 60 more frames it has left the list.
            Frames(lPlay, 25);
            Assert.InRange(lFirst.Timer, 2, 10);
            Assert.Equal(Vector2.Zero, lFirst.Sprite.Velocity);
            Frames(lPlay, 60);
            Assert.DoesNotContain(lFirst, lPlayer.Bombs);
        }

        [Fact]
        public void PlayerIsHitOnlyWhileFlyingByHandAndAutopilotFliesStraight()
        {
            Play lPlay = Mission(0, 1);
            Player lPlayer = PlayerOf(lPlay);
            // A damage of 4 takes the player's starting health down to 44. The same bullet 200
            // units to the right misses.
            EnemyBullet lBullet = new EnemyBullet();
            lBullet.Damage = 4;

            lBullet.Sprite.Position = lPlayer.Plane.Position;
            Assert.True(lPlayer.Hit(lBullet));
            Assert.Equal(44, lPlayer.Health);
            lBullet.Sprite.Position = lPlayer.Plane.Position + new Vector2(200, 0);
            Assert.False(lPlayer.Hit(lBullet));

            lBullet.Sprite.Position = lPlayer.Plane.Position;
            // With the autopilot on, the player cannot be hit and health stays at 44.
            lPlayer.AutoPilot = true;
            Assert.False(lPlayer.Hit(lBullet));
            Assert.Equal(44, lPlayer.Health);

            Vector2 lFrom = lPlayer.Plane.Position;
            // Under the autopilot the held D is ignored, and 10 frames move the plane straight up
            // 40, 4 a frame.
            Frames(lPlay, 10, Inputs.Key_D);
            Assert.Equal(lFrom + new Vector2(0, -40), lPlayer.Plane.Position);
        }

        [Fact]
        public void DifficultyScalesAnEnemy()
        {
            // Difficulties -1 to 3 index both arrays at difficulty + 1. The expected Points match
            // 35 × Modifier with the fraction dropped, for example 35 × 0.9 = 31.5 gives 31.
            int[] lPoints = { 26, 28, 31, 33, 35 };
            float[] lModifiers = { 0.75f, 0.8f, 0.9f, 0.95f, 1.0f };
            for (int lDifficulty = -1; lDifficulty <= 3; lDifficulty++)
            {
                Tank lTank = new Tank(lDifficulty);
                Assert.Equal(lModifiers[lDifficulty + 1], lTank.Modifier);
                Assert.Equal(1.0f / lModifiers[lDifficulty + 1], lTank.Inverse);
                Assert.Equal(lPoints[lDifficulty + 1], lTank.Points);
            }
        }

        /// <summary>
        /// The camera is set to the origin so that the view checks for an enemy at or near zero
        /// give the same answer every time. The fighter is an Fw190 at difficulty 3.
        /// </summary>
        private static Enemy Fighter(Objective.Patterns aPattern)
        {
            Engine.Camera.Position = Vector2.Zero;
            Enemy lEnemy = new Fw190(3);
            lEnemy.Pattern = aPattern;
            return lEnemy;
        }

        [Fact]
        public void PatternsSteerAnEnemy()
        {
            Sprite lTarget = new TextureSprite("Sprites/B17");
            Enemy lEnemy = Fighter(Objective.Patterns.CircleCW);
            // One CircleCW update turns the heading by Radius and then moves Speed along it, so x
            // becomes Speed × sin(Radius). One CircleCCW update turns it back to 0.
            lEnemy.Update(Harness.Time, lTarget);
            Assert.Equal(lEnemy.Radius, lEnemy.Sprite.Rotation);
            Assert.Equal(lEnemy.Speed * (float)Math.Sin(lEnemy.Radius), lEnemy.Sprite.Position.X, 4);
            lEnemy.Pattern = Objective.Patterns.CircleCCW;
            lEnemy.Update(Harness.Time, lTarget);
            Assert.Equal(0, lEnemy.Sprite.Rotation);

            lEnemy = Fighter(Objective.Patterns.OvalCW);
            // OvalCW flies straight for the first 60 frames, reaches Pi by frame 119 and 2 Pi by
            // frame 359. PatternTimer is back at 0 after frame 359.
            for (int lFrame = 0; lFrame < 60; lFrame++)
            {
                lEnemy.Update(Harness.Time, lTarget);
            }
            Assert.Equal(0, lEnemy.Sprite.Rotation);
            for (int lFrame = 60; lFrame < 360; lFrame++)
            {
                lEnemy.Update(Harness.Time, lTarget);
                if (lFrame == 119)
                {
                    Assert.Equal(MathHelper.Pi, lEnemy.Sprite.Rotation, 4);
                }
            }
            Assert.Equal(2 * MathHelper.Pi, lEnemy.Sprite.Rotation, 4);
            Assert.Equal(0, lEnemy.PatternTimer);

            lEnemy = Fighter(Objective.Patterns.Waiting);
            // At y 2000 a Waiting enemy neither moves nor changes pattern. At y 500 it switches to
            // Chasing.
            lEnemy.Sprite.Position = new Vector2(0, 2000);
            lEnemy.Update(Harness.Time, lTarget);
            Assert.Equal(Objective.Patterns.Waiting, lEnemy.Pattern);
            Assert.Equal(new Vector2(0, 2000), lEnemy.Sprite.Position);
            lEnemy.Sprite.Position = new Vector2(0, 500);
            lEnemy.Update(Harness.Time, lTarget);
            Assert.Equal(Objective.Patterns.Chasing, lEnemy.Pattern);

            // Chasing turns at most Radius a frame toward the target, then holds its heading
            lTarget.Position = new Vector2(500, 500);
            // With the target straight to the right, one update turns the heading by exactly
            // Radius.
            lEnemy.Update(Harness.Time, lTarget);
            Assert.Equal(lEnemy.Radius, lEnemy.Sprite.Rotation, 4);
            lEnemy.Sprite.Position = new Vector2(0, 500);
            // A heading within half a Radius of the target's bearing of Pi/2 lands exactly on
            // Pi/2.
            lEnemy.Sprite.Rotation = MathHelper.Pi / 2 - 0.5f * lEnemy.Radius;
            lEnemy.Update(Harness.Time, lTarget);
            Assert.Equal(MathHelper.Pi / 2, lEnemy.Sprite.Rotation, 5);
        }

        [Fact]
        public void AttackFiresItsVolleysOncePerCoolDownWhileInView()
        {
            // The enemy aims at its own sprite. Each volley is two orange bullets; the bullets are
            // cleared after each volley so the next one can be counted.
            Enemy lEnemy = Fighter(Objective.Patterns.Static);
            List<int> lVolleys = new List<int>();
            for (int lFrame = 1; lFrame <= 200; lFrame++)
            {
                lEnemy.Update(Harness.Time, lEnemy.Sprite);
                if (lEnemy.Bullets.Count > 0)
                {
                    Assert.Equal(2, lEnemy.Bullets.Count);
                    Assert.Equal(Color.Orange, lEnemy.Bullets[0].Sprite.Color);
                    lVolleys.Add(lFrame);
                    lEnemy.Bullets.Clear();
                }
            }
            // Volleys come on frames 1, 21, 161 and 181: pairs 20 frames apart, with a 140-frame
            // gap between the pairs.
            Assert.Equal(new[] { 1, 21, 161, 181 }, lVolleys);

            // At y 2000 the enemy is out of view, so it does not fire even with Heat at 0.
            lEnemy.Sprite.Position = new Vector2(0, 2000);
            lEnemy.Heat = 0;
            lEnemy.Update(Harness.Time, lEnemy.Sprite);
            Assert.Empty(lEnemy.Bullets);
        }

        [Fact]
        public void HitsWearAnEnemyDownAndItsWreckSmokes()
        {
            Enemy lEnemy = Fighter(Objective.Patterns.CircleCW);
            PlayerBullet lBullet = new PlayerBullet();

            // Two PlayerBullet hits take the fighter to 0 health. Once it is down, further hits
            // return false.
            Assert.True(lEnemy.Hit(lBullet));
            Assert.True(lEnemy.Hit(lBullet));
            Assert.Equal(0, lEnemy.Health);
            Assert.False(lEnemy.Hit(lBullet));

            // Two updates after death shrink the wreck's scale by 0.01. They also leave a smoke
            // particle that is not fire and has a LifeSpan of 60.
            float lScale = lEnemy.Sprite.Scale.X;
            lEnemy.Update(Harness.Time, lEnemy.Sprite);
            lEnemy.Update(Harness.Time, lEnemy.Sprite);
            Assert.Equal(lScale - 0.01f, lEnemy.Sprite.Scale.X, 4);
            List<Particle> lSmoke = Harness.Get<List<Particle>>(Harness.Get<Emitter>(lEnemy, "fSmokeEmitter"), "fParticles");
            Assert.Contains(lSmoke, p => !p.Fire && p.LifeSpan == 60);

            // Once its health is 0, a circling tank stops and its velocity becomes zero.
            Enemy lTank = new Tank(3);
            lTank.Pattern = Objective.Patterns.CircleCW;
            lTank.Update(Harness.Time, lTank.Sprite);
            lTank.Health = 0;
            lTank.Update(Harness.Time, lTank.Sprite);
            Assert.Equal(Vector2.Zero, lTank.Sprite.Velocity);
        }
    }
}
