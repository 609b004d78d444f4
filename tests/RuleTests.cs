/*
 * Checks the low-level rules the game rests on: how Input times clicks and repeats, how
 * InputManager maps typed keys to Inputs and limits the cursor, how Option and Menu move and
 * choose, and Settings defaults and saving. It also covers level loading and generation, particle
 * life, sprite motion, drawing through the camera, and hit tests. Probe is a Sprite with fixed 10
 * by 10 extents that records its Draw arguments, so the camera transform can be read without a
 * texture. Several tests call Harness.Start themselves, and one resets the camera rotation it
 * changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using Inputs = Heavy_Payload.InputManager.Inputs;

namespace Heavy_Payload.Tests
{
    /// <summary>
    /// The rules the game rests on: input, options and menus, settings, levels, particles and
    /// sprites.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// A sprite 10 by 10 that keeps what it was last drawn with.
        /// </summary>
        private class Probe : Sprite
        {
            /// <summary>
            /// Hold the position, rotation and scale of Probe's last draw.
            /// </summary>
            public Vector2 fDrawnAt;
            public float fDrawnRotation;
            public Vector2 fDrawnScale;

            protected override void Draw(Vector2 aPosition, float aRotation, Vector2 aScale)
            {
                fDrawnAt = aPosition;
                fDrawnRotation = aRotation;
                fDrawnScale = aScale;
            }

            public override Vector2 Extents()
            {
                return new Vector2(10, 10);
            }

            /// <summary>
            /// With Scale 1, ScaledExtents is (10, 10); a CollisionScale of 0.7071 then gives
            /// collision extents of about (7.07, 7.07).
            /// </summary>
            public override Vector2 ScaledExtents()
            {
                return Scale * Extents();
            }

            public override Vector2 CollisionExtents()
            {
                return CollisionScale * ScaledExtents();
            }
        }

        [Fact]
        public void InputClicksOnReleaseAndRepeatsOnARamp()
        {
            Input lInput = new Input();
            // On the first frame at 1.0 the input is Down and Repeating but not Clicked, because a
            // click waits for the release.
            lInput.Update(Harness.Time, 1.0f);
            Assert.True(lInput.Down && lInput.Repeating && !lInput.Clicked);

            List<int> lRepeats = new List<int>();
            for (int lFrame = 2; lFrame <= 50; lFrame++)
            {
                lInput.Update(Harness.Time, 1.0f);
                if (lInput.Repeating)
                {
                    lRepeats.Add(lFrame);
                }
            }
            // Held from frame 2 to 50, the input first repeats 31 frames after the press and then
            // every 6 frames.
            Assert.Equal(new[] { 32, 38, 44, 50 }, lRepeats);

            // Dropping to 0.0 reports Clicked and Up on that one frame only; the click is gone by
            // the next frame.
            lInput.Update(Harness.Time, 0.0f);
            Assert.True(lInput.Clicked && lInput.Up);
            lInput.Update(Harness.Time, 0.0f);
            Assert.False(lInput.Clicked);
            // A value of 0.3 already counts as Down, yet unlike the press at 1.0 it does not
            // report Repeating on its first frame.
            lInput.Update(Harness.Time, 0.3f);
            Assert.True(lInput.Down && !lInput.Repeating);
        }

        [Fact]
        public void InputManagerMapsKeysAndPadAndClampsTheCursor()
        {
            List<string> lHeld = new List<string>();
            // Each key or escape sequence in the string becomes one frame. For each frame, the
            // inputs held and their values are recorded in enum order.
            Harness.Run("wasd\u001b[A\u001b[B\u001b[C\u001b[D\n\u001b. \bijklfb" + new string('l', 100) + new string('k', 100), g =>
            {
                string lFrame = "";
                foreach (Inputs lInput in Enum.GetValues<Inputs>())
                {
                    if (Engine.InputManager[lInput].Down)
                    {
                        lFrame += lInput + "=" + Engine.InputManager[lInput].Value;
                    }
                }
                lHeld.Add(lFrame);
            });

            // The "." maps to no input, so its frame is empty. The i, j, k and l keys give the
            // right stick's two axes with signs ±1.
            Assert.Equal(new[] { "Key_W=1", "Key_A=1", "Key_S=1", "Key_D=1", "Key_Up=1", "Key_Down=1", "Key_Right=1", "Key_Left=1",
                "Key_Enter=1", "Key_Esc=1", "", "Pad_Start=1", "Pad_Back=1", "Pad_RightThumbstick_Y=1", "Pad_RightThumbstick_X=-1",
                "Pad_RightThumbstick_Y=-1", "Pad_RightThumbstick_X=1", "Pad_RightTrigger=1", "Pad_LeftTrigger=1" }, lHeld.GetRange(0, 19));
            // After 100 l and 100 k presses the cursor stops at 0.9 of the 1920 by 1080 view, less
            // one on each axis.
            Assert.Equal(new Vector2(0.9f * 1920 - 1, 0.9f * 1080 - 1), Engine.InputManager.MouseSprite.Position);
        }

        [Fact]
        public void OptionStepsWithinItsLabelsAndNeverChoosesADisabledOne()
        {
            Harness.Start();
            // B is added disabled, so the labels are A, B (disabled) and C.
            Option lOption = new Option("A");
            lOption.Add("B", false);
            lOption.Add("C");
            bool lChosen = false;
            Action lUpdate = () => lChosen = lOption.Update(Harness.Time);

            // An Option that is not Selected ignores Right.
            Harness.Frames(1, lUpdate, Inputs.Key_Right);
            Assert.Equal(0, lOption.Selection);

            lOption.Selected = true;
            // Left from index 0 stays at 0. Steps do not wrap around.
            Harness.Frames(1, lUpdate, Inputs.Key_Left);
            Assert.Equal(0, lOption.Selection);
            Harness.Frames(1, lUpdate, Inputs.Key_Right);
            // Stepping onto the disabled B is allowed and shows it in red, but Enter there does
            // not choose it.
            Assert.Equal(Color.Red, lOption.Options[1].Color);
            Harness.Frames(1, lUpdate, Inputs.Key_Enter);
            Harness.Frames(1, lUpdate);
            Assert.False(lChosen);

            // From B one Right reaches C, and a second Right stays on 2.
            Harness.Frames(1, lUpdate, Inputs.Key_Right);
            Harness.Frames(1, lUpdate, Inputs.Key_Right);
            Assert.Equal(2, lOption.Selection);
            Harness.Frames(1, lUpdate, Inputs.Key_Enter);
            Harness.Frames(1, lUpdate);
            // Enter on C is reported as chosen on the frame after the press.
            Assert.True(lChosen);
        }

        [Fact]
        public void MenuMovesAcceptsAndGoesBack()
        {
            Harness.Start();
            Menu lMenu = new GameMenu();
            int lResult = -1;
            Action lUpdate = () => lResult = lMenu.Update(Harness.Time);

            Harness.Frames(1, lUpdate, Inputs.Key_Up);
            Harness.Frames(1, lUpdate, Inputs.Key_Down);
            Harness.Frames(1, lUpdate, Inputs.Key_Down);
            Harness.Frames(1, lUpdate, Inputs.Key_Enter);
            Harness.Frames(1, lUpdate);
            // Up, Down, Down, then Enter returns 1.
            Assert.Equal(1, lResult);
            // Pad_B returns 0.
            Harness.Frames(1, lUpdate, Inputs.Pad_B);
            Harness.Frames(1, lUpdate);
            Assert.Equal(0, lResult);

            lMenu = new OptionMenu();
            Harness.Frames(1, lUpdate, Inputs.Key_Down);
            Harness.Frames(1, lUpdate, Inputs.Key_Enter);
            Harness.Frames(1, lUpdate);
            Assert.Equal((int)OptionMenu.Selections.Accept, lResult);
            // After Accept, row 1 of the menu reads "80".
            Assert.Equal("80", lMenu.GetSelectedValue(1));

            lMenu = new Help();
            Harness.Frames(1, lUpdate, Inputs.Key_Down);
            // In Help, moving returns no result (-1). Only Start returns Back.
            Assert.Equal(-1, lResult);
            Harness.Frames(1, lUpdate, Inputs.Pad_Start);
            Harness.Frames(1, lUpdate);
            Assert.Equal((int)Help.Selections.Back, lResult);
        }

        [Fact]
        public void SettingsStartFromDefaultsAndReadBackWhatIsSaved()
        {
            // A fresh home and storage device make Load find no saved file, so the defaults below
            // come from Settings itself.
            Harness.NewHome();
            Engine.StorageDevice = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null));
            try
            {
                Settings lSettings = Settings.Load();
                Assert.Equal(0.8f, lSettings.Volume);
                Assert.Equal(Settings.TargetModes.Arcade, lSettings.TargetMode);
                // Only the first arcade level starts Unlocked; the next one is Locked.
                Assert.Equal(new[] { Settings.Levels.Unlocked, Settings.Levels.Locked }, lSettings.ArcadeLevels[0..2]);
                Assert.Equal(25000, lSettings.ArcadeHighScores[17]);
                Assert.Equal(10000, lSettings.AdvancedHighScores[0]);
                Assert.Equal(1, lSettings.AdvancedDifficulty);

                lSettings.Volume = 0.5f;
                lSettings.AdvancedLevels[3] = Settings.Levels.Complete;
                lSettings.ArcadeHighScores[2] = 31000;
                // The values changed before Save must come back from a new Load.
                lSettings.Save();
                Settings lRead = Settings.Load();
                Assert.Equal(0.5f, lRead.Volume);
                Assert.Equal(Settings.Levels.Complete, lRead.AdvancedLevels[3]);
                Assert.Equal(31000, lRead.ArcadeHighScores[2]);
            }
            finally
            {
                // The device is cleared even if an assertion fails, so other tests do not load
                // from it.
                Engine.StorageDevice = null;
            }
        }

        [Fact]
        public void LevelsAreReadOrGeneratedOnceAndSaved()
        {
            Harness.Start();
            // Every objective in the shipped arcade level 4 has x between 4.0 and 4.99. Its first
            // objective is the Target at (4.5, 1.0).
            Level lShipped = Level.Load("Arcade", 4);
            Assert.Equal(Objective.Types.Target, lShipped.Objectives[0].Type);
            Assert.Equal(new Vector2(4.5f, 1.0f), lShipped.Objectives[0].Position);
            Assert.All(lShipped.Objectives, o => Assert.InRange(o.Position.X, 4.0f, 4.99f));

            string lFile = Path.Combine(AppContext.BaseDirectory, "Content", "Levels", "Advanced-17.xml");
            // The file is deleted first so that Load has to generate the level.
            File.Delete(lFile);
            try
            {
                Level lLevel = Level.Load("Advanced", 17);
                // The generated level has 431 objectives, starts with the Target at (4.5, 1.0),
                // and is written to the file.
                Assert.Equal(431, lLevel.Objectives.Length);
                Assert.Equal(Objective.Types.Target, lLevel.Objectives[0].Type);
                Assert.Equal(new Vector2(4.5f, 1.0f), lLevel.Objectives[0].Position);
                Assert.True(File.Exists(lFile));

                // The second Load reads the saved file and must return every objective's
                // difficulty, type, pattern, position and rotation unchanged.
                Level lRead = Level.Load("Advanced", 17);
                Assert.Equal("Advanced", lRead.Mode);
                for (int i = 0; i < lLevel.Objectives.Length; i++)
                {
                    Objective lA = lLevel.Objectives[i];
                    Objective lB = lRead.Objectives[i];
                    Assert.Equal((lA.Difficulty, lA.Type, lA.Pattern, lA.Position, lA.Rotation), (lB.Difficulty, lB.Type, lB.Pattern, lB.Position, lB.Rotation));
                }
            }
            finally
            {
                File.Delete(lFile);
            }
        }

        [Fact]
        public void ParticlesGrowAndFadeAndLeaveAfterTheirLifeSpan()
        {
            Harness.Start();
            Emitter lEmitter = new Emitter();
            lEmitter.EmitParticle(Emitter.ParticleType.B17_SMOKE, Vector2.Zero, Vector2.Zero, 0);
            lEmitter.EmitParticle(Emitter.ParticleType.ENEMY_FIRE, Vector2.Zero, Vector2.Zero, 0);
            List<Particle> lParticles = Harness.Get<List<Particle>>(lEmitter, "fParticles");
            Particle lSmoke = lParticles[0];
            Particle lFire = lParticles[1];

            for (int lFrame = 0; lFrame < 10; lFrame++)
            {
                lEmitter.Update(Harness.Time);
            }
            // After 10 frames the smoke's scale is 0.5 + 1.5 × 10 / 30 = 1.0, and its grey is
            // 10/15. Fire keeps full red, has green 10/15 and no blue.
            Assert.Equal(0.5f + 1.5f * 10 / 30, lSmoke.Sprite.Scale.X, 4);
            Assert.Equal(new Color(10 / 15.0f, 10 / 15.0f, 10 / 15.0f), lSmoke.Sprite.Color);
            Assert.Equal(new Color(1, 10 / 15.0f, 0), lFire.Sprite.Color);

            for (int lFrame = 10; lFrame < 31; lFrame++)
            {
                lEmitter.Update(Harness.Time);
            }
            // After 31 updates the smoke is gone and only the fire remains. Sixty-one updates
            // empty the list.
            Assert.Equal(new[] { lFire }, lParticles);
            for (int lFrame = 31; lFrame < 61; lFrame++)
            {
                lEmitter.Update(Harness.Time);
            }
            Assert.Empty(lParticles);
        }

        [Fact]
        public void SpritesMoveAndAreDrawnThroughTheCamera()
        {
            Harness.Start();
            Probe lSprite = new Probe();
            lSprite.Rotation = MathHelper.Pi / 2;
            lSprite.Velocity = new Vector2(0, -2);
            lSprite.Update(Harness.Time);
            // The velocity is turned by the sprite's Rotation of Pi/2, so (0, -2) moves the sprite
            // to (2, 0).
            Assert.Equal(2, lSprite.Position.X, 4);
            Assert.Equal(0, lSprite.Position.Y, 4);
            // The bounds run from x -10 to -10 + 11 = 1. The move to 3 is held at 1 and y stays 0.
            lSprite.Update(Harness.Time, new Rectangle(-10, -10, 11, 20));
            Assert.Equal(new Vector2(1, 0), new Vector2(lSprite.Position.X, (float)Math.Round(lSprite.Position.Y, 4)));

            Engine.Camera.Position = new Vector2(1000, 1000);
            Engine.Camera.Rotation = MathHelper.Pi / 2;
            Engine.Scale = new Vector2(0.5f, 0.5f);
            lSprite.Position = new Vector2(1000, 900);
            lSprite.Draw(Harness.Time);
            // The sprite is 100 above a camera turned Pi/2. At scale 0.5 it is drawn 50 left of
            // the screen center (960, 540), and its drawn rotation is its own Pi/2 less the
            // camera's.
            Assert.Equal(960 - 50, lSprite.fDrawnAt.X, 3);
            Assert.Equal(540, lSprite.fDrawnAt.Y, 3);
            Assert.Equal(0, lSprite.fDrawnRotation, 4);
            Assert.Equal(new Vector2(0.5f, 0.5f), lSprite.fDrawnScale);

            lSprite.Type = Sprite.Types.HUD;
            lSprite.Position = new Vector2(100, 50);
            lSprite.Draw(Harness.Time);
            // A HUD sprite is only scaled, (100, 50) × 0.5 = (50, 25), and keeps its own rotation.
            // The camera rotation is reset afterwards for later tests.
            Assert.Equal(new Vector2(50, 25), lSprite.fDrawnAt);
            Assert.Equal(MathHelper.Pi / 2, lSprite.fDrawnRotation);
            Engine.Camera.Rotation = 0;
        }

        [Fact]
        public void SpritesIntersectAsCirclesPointsAndBoxes()
        {
            Probe lA = new Probe();
            Probe lB = new Probe();
            lA.CollisionScale = new Vector2(0.7071f, 0.7071f);
            lB.CollisionScale = lA.CollisionScale;
            lB.Position = new Vector2(9.9f, 0);
            // The results fit a radius of half the collision extents' length: (7.071, 7.071) has
            // length 10, giving a radius of 5. Two Probes 9.9 apart touch, and 10.1 apart do not.
            // A point at distance 8 with a radius of 3.1 reaches 5 + 3.1 = 8.1, so it hits.
            Assert.True(lA.Intersect(lB));
            lB.Position = new Vector2(10.1f, 0);
            Assert.False(lA.Intersect(lB));
            Assert.True(lA.Intersect(new Vector2(0, 8), 3.1f));

            lA.Center();
            // After Center, (4, -4) counts as inside the sprite and (6, 0) does not.
            Assert.True(lA.Intersect(new Vector2(4, -4)));
            Assert.False(lA.Intersect(new Vector2(6, 0)));

            // The box is centered on zero with size 10, so its edges are at ±5 and count as
            // inside. The point (5.1, 0) misses, while a sphere at 8 with radius 3 just reaches
            // the edge at 5.
            Assert.True(Sprite.BoxToSphereIntersect(Vector2.Zero, new Vector2(10, 10), new Vector2(5, 5), 0));
            Assert.False(Sprite.BoxToSphereIntersect(Vector2.Zero, new Vector2(10, 10), new Vector2(5.1f, 0), 0));
            Assert.True(Sprite.BoxToSphereIntersect(Vector2.Zero, new Vector2(10, 10), new Vector2(8, 0), 3));
        }
    }
}
