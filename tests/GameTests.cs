/*
 * Drives the whole game through Harness.Run on a script of keys. Each character is one frame's
 * key, with '.' a frame holding nothing, and the assertions check the frame lines the text screen
 * wrote. Some tests first write a settings file and pass aSameHome so the run reads it. Others
 * hook each Update to reach private fields by reflection, placing the plane, killing the player or
 * forcing scores, and then compare the in-memory settings with the file read back.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Heavy_Payload.Tests
{
    /// <summary>
    /// The game from its start, run through Game.Run on a key script.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// ToKey reads ESC [ X as a single key, so each arrow is two frames: the press, then an
        /// idle frame from the dot, so repeated presses of one key are separated by a frame holding
        /// nothing.
        /// </summary>
        private const string Up = "\u001b[A.";
        private const string Down = "\u001b[B.";
        private const string Right = "\u001b[C.";
        private const string Left = "\u001b[D.";
        private const string Enter = "\n..";
        /// <summary>
        /// The dot after ESC is needed: ToKey peeks at the next character, and a following '['
        /// would turn this Escape into an arrow.
        /// </summary>
        private const string Esc = "\u001b..";

        private static string Line(string aScreen, string aStart)
        {
            foreach (string lLine in aScreen.Split('\n'))
            {
                if (lLine.Contains(": " + aStart))
                {
                    return lLine.Substring(lLine.IndexOf(": ") + 2);
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the text of the last frame line after "frame N:", for example "25000 | 0" from
        /// "frame 420: 25000 | 0". A frame that drew nothing gives an empty string.
        /// </summary>
        private static string Last(string aScreen)
        {
            string[] lLines = aScreen.TrimEnd().Split('\n');
            string lLast = lLines[lLines.Length - 1];
            return lLast.Substring(lLast.IndexOf(":") + 1).Trim();
        }

        [Fact]
        public void SplashThenStartThenMainMenu()
        {
            // The menu line must come straight after the splash's line. The default settings must
            // also have made a SavedGames folder under the new home and set the master volume to
            // 0.8.
            string lScreen = Harness.Run(Harness.Boot);

            Assert.StartsWith("frame 301: Press START to Play\nframe 311: ARCADE | ADVANCED | OPTIONS | HELP | EXIT\n", lScreen);
            Assert.True(Directory.Exists(Path.Combine(Harness.Home, "SavedGames")));
            Assert.Equal(0.8f, SoundEffect.MasterVolume);
        }

        [Fact]
        public void MainMenuShowsItsFiveItemsAndDownMovesTheSelection()
        {
            // Four Downs reach EXIT and the fifth leaves it there, with no wrap to ARCADE, so the
            // final Up lands on HELP.
            string lScreen = Harness.Run(Harness.Boot + Down + Down + Down + Down + Down + Up);

            Assert.Contains("ARCADE | ADVANCED (Gold) | OPTIONS | HELP | EXIT", lScreen);
            Assert.Contains("ARCADE | ADVANCED | OPTIONS | HELP | EXIT (Gold)", lScreen);
            Assert.Equal("ARCADE | ADVANCED | OPTIONS | HELP (Gold) | EXIT", Last(lScreen));
        }

        [Fact]
        public void MissionSelectPreselectsTheSavedMissionAndRefusesALockedOne()
        {
            Harness.NewHome();
            // Mission 1 is complete, mission 2 unlocked, mission 3 left at its default, and the
            // saved choice is index 1. Enter opens the list on Mission 2, and Right shows Mission
            // 3 in red. Enter on it never reaches Select Difficulty, and Esc goes back to the main
            // menu.
            Harness.WriteSettings(s => { s.ArcadeLevels[0] = Settings.Levels.Complete; s.ArcadeLevels[1] = Settings.Levels.Unlocked; s.ArcadeMission = 1; });

            string lScreen = Harness.Run(Harness.Boot + Enter + Right + Enter + Esc, null, true);
            Assert.Contains("Select Mission | Mission 2 25000 (Gold)", lScreen);
            Assert.Contains("Select Mission | Mission 3 25000 (Red)", lScreen);
            Assert.DoesNotContain("Select Difficulty", lScreen);
            Assert.Equal("ARCADE (Gold) | ADVANCED | OPTIONS | HELP | EXIT", Last(lScreen));

            // Choosing Mission 1 opens the difficulty screen and saves ArcadeMission as 0,
            // replacing the 1 written above.
            lScreen = Harness.Run(Harness.Boot + Enter + Left + Enter + "....", null, true);
            Assert.Equal("Select Difficulty |     1943 NORMAL (Gold)", Last(lScreen));
            Assert.Equal(0, Harness.ReadSettings().ArcadeMission);
        }

        [Fact]
        public void DifficultyIsPreselectedGoesBackAndStartsTheMission()
        {
            Harness.NewHome();
            Harness.WriteSettings(s => s.ArcadeDifficulty = 2);
            Game.States lState = Game.States.Loading;

            // The saved difficulty 2 opens on HARD. Esc returns to the mission list, Enter reopens
            // the difficulty screen, Left picks NORMAL, and Enter starts the mission, which saves
            // difficulty 1.
            string lScreen = Harness.Run(Harness.Boot + Enter + Enter + Esc + Enter + Left + Enter + "......", g => lState = g.State, true);

            Assert.Contains("Select Difficulty |  1944 HARD (Gold)", lScreen);
            // Searching only after "1944 HARD (Gold)" proves that the mission list came back after
            // the difficulty screen, so Esc went back one screen.
            Assert.Contains("Select Mission | Mission 1 25000 (Gold)\n", lScreen.Substring(lScreen.IndexOf("1944 HARD (Gold)")));
            Assert.Contains("Select Difficulty |     1943 NORMAL (Gold)", lScreen);
            Assert.Equal("25000 | 0", Last(lScreen));
            Assert.Equal(Game.States.Arcade, lState);
            Assert.Equal(1, Harness.ReadSettings().ArcadeDifficulty);
        }

        [Fact]
        public void OptionsAcceptAppliesAndSavesAndEscCancels()
        {
            // Two Downs and Enter open OPTIONS. In the first run, Right turns SIMPLE into
            // CROSSHAIRS, Down moves to VOLUME, and Left lowers it from 80 to 75. Enter then saves
            // TargetModes.Advanced and 0.75 and applies the master volume.
            string lOpen = Down + Down + Enter;
            string lScreen = Harness.Run(Harness.Boot + lOpen + Right + Down + Left + Enter + lOpen);

            Assert.Contains("Options | TARGETING | VOLUME | SIMPLE (Gold) | 80", lScreen);
            Assert.Equal("Options | TARGETING | VOLUME | CROSSHAIRS (Gold) | 75", Last(lScreen));
            Assert.Equal(Settings.TargetModes.Advanced, Harness.ReadSettings().TargetMode);
            Assert.Equal(0.75f, Harness.ReadSettings().Volume);
            Assert.Equal(0.75f, SoundEffect.MasterVolume);

            // The second run keeps the home, so it starts from CROSSHAIRS at 75. Left, Down, Right
            // and Enter save SIMPLE at 80. Right and then Esc are discarded, so the reopened
            // screen and the file still hold Arcade and 0.8.
            lScreen = Harness.Run(Harness.Boot + lOpen + Left + Down + Right + Enter + lOpen + Right + Esc + lOpen, null, true);
            Assert.Equal("Options | TARGETING | VOLUME | SIMPLE (Gold) | 80", Last(lScreen));
            Assert.Equal(Settings.TargetModes.Arcade, Harness.ReadSettings().TargetMode);
            Assert.Equal(0.8f, Harness.ReadSettings().Volume);
        }

        [Fact]
        public void HelpShowsAndEnterGoesBack()
        {
            string lScreen = Harness.Run(Harness.Boot + Down + Down + Down + Enter + "..." + Enter);

            // The help screen draws no strings, so its line is a bare "frame N:" between the menu
            // lines.
            Assert.Matches(@"HELP \(Gold\) \| EXIT\nframe \d+:\nframe \d+: ARCADE \| ADVANCED", lScreen);
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            int lFrames = 0;
            // EXIT is four Downs down. The script holds Boot.Length + 21 frames: eight for the
            // Downs, three for Enter and ten idle ones. Only Boot.Length + 10 Updates must run, so
            // the game stops with part of the script unread.
            string lKeys = Harness.Boot + Down + Down + Down + Down + Enter + "..........";

            Harness.Run(lKeys, g => lFrames++);

            Assert.Equal(Harness.Boot.Length + 10, lFrames);
        }

        [Fact]
        public void UnpluggedPadHoldsEverythingUntilStart()
        {
            // While the cable is out, pad Start reads Released, so the first Space does nothing
            // and the keyboard Down is ignored. After the pad is plugged back in, Space dismisses
            // the message, and ARCADE is still selected.
            string lScreen = Harness.Run(Harness.Boot + "u.." + Down + " .." + "u.." + " ..");

            Assert.Contains("Controller Disconnected | Press START to Continue", lScreen);
            Assert.Equal("ARCADE (Gold) | ADVANCED | OPTIONS | HELP | EXIT", Last(lScreen));
        }

        [Fact]
        public void StoragePulledOutDuringASaveIsSelectedAgainOnStart()
        {
            string lSavedGames = null;
            int lFrame = 0;
            string lScreen = Harness.Run(Harness.Boot + Down + Down + Enter + Enter + "...." + " ....", g =>
            {
                // At the last Boot frame, the storage folder is deleted, so
                // StorageDevice.IsConnected turns false before Options saves. Space then selects
                // the device again, and the settings file exists by the end.
                if (++lFrame == Harness.Boot.Length)
                {
                    lSavedGames = Path.Combine(Harness.Home, "SavedGames");
                    Directory.Delete(lSavedGames, true);
                }
            });

            Assert.Contains("Storage Disconnected | Press START to Select", lScreen);
            Assert.Equal("ARCADE (Gold) | ADVANCED | OPTIONS | HELP | EXIT", Last(lScreen));
            Assert.True(File.Exists(Harness.SettingsFile));
        }

        [Fact]
        public void AnOlderSettingsFileIsPaddedTo18Missions()
        {
            Harness.NewHome();
            Harness.WriteSettings(s =>
            {
                // A file with nine missions is padded to 18 on load, and the new tenth mission
                // shows as locked with no score. The ninth entry, written as Complete, reads back
                // as Unlocked, and the stored volume of 0.35 is applied.
                s.ArcadeLevels = Enumerable.Repeat(Settings.Levels.Complete, 9).ToArray();
                s.ArcadeHighScores = new int[9];
                s.AdvancedLevels = new Settings.Levels[9];
                s.Volume = 0.35f;
            });

            string lScreen = Harness.Run(Harness.Boot + Enter + string.Concat(Enumerable.Repeat(Right, 9)), null, true);

            Assert.Contains("Select Mission | Mission 9 0 (Gold)", lScreen);
            Assert.Equal("Select Mission | Mission 10  (Red)", Last(lScreen));
            Assert.Equal(0.35f, SoundEffect.MasterVolume);
            Assert.Equal(18, Engine.Settings.ArcadeLevels.Length);
            Assert.Equal(Settings.Levels.Unlocked, Engine.Settings.ArcadeLevels[8]);
            Assert.Equal(Settings.Levels.Locked, Engine.Settings.ArcadeLevels[17]);
            Assert.Equal(18, Engine.Settings.AdvancedLevels.Length);
        }

        /// <summary>
        /// Flies mission 1 at 1943 to its end: on the first frame of the mission the plane is put
        /// just below the Target, a bomb is dropped, and aChoice is made on the end screen.
        /// </summary>
        private static TestGame Fly(string aChoice, Action<Play> aOnStart = null)
        {
            TestGame lGame = null;
            bool lPlaced = false;
            Harness.Run(Harness.Boot + Enter + Enter + Enter + "...." + "b" + new string('.', 400) + aChoice + "....", g =>
            {
                lGame = g;
                // lPlaced makes the placing and aOnStart happen on the first Arcade frame only, so
                // the plane then flies and drops the bomb on its own.
                if (!lPlaced && g.State == Game.States.Arcade)
                {
                    Play lPlay = Harness.Get<Play>(g, "fPlay");
                    Engine.Camera.Position = new Vector2(0, 900);
                    Harness.Get<Player>(lPlay, "fPlayer").Plane.Position = new Vector2(0, 750);
                    if (aOnStart != null)
                    {
                        aOnStart(lPlay);
                    }
                    lPlaced = true;
                }
            });
            return lGame;
        }

        [Fact]
        public void TrialNeverAdvancesPastAFinishedMission()
        {
            // Harness.Run starts in trial mode, so Enter on the end screen goes to the main menu.
            // Mission 1 is complete in memory, mission 2 stays locked, and the saved mission stays
            // 0.
            TestGame lGame = Fly(Enter);

            Assert.Equal(Game.States.MainMenu, lGame.State);
            Assert.Equal(Settings.Levels.Complete, Engine.Settings.ArcadeLevels[0]);
            Assert.Equal(Settings.Levels.Locked, Engine.Settings.ArcadeLevels[1]);
            Assert.Equal(0, Harness.ReadSettings().ArcadeMission);
        }

        [Fact]
        public void ContinueAfterABoughtWinStartsTheNextMission()
        {
            // Leaving trial mode at the start makes Enter continue into mission index 1, with it
            // unlocked and saved as the current mission.
            TestGame lGame = Fly(Enter, p => Guide.SimulateTrialMode = false);

            Assert.Equal(Game.States.Arcade, lGame.State);
            Assert.Equal(1, Harness.Get<int>(lGame, "fMission"));
            Assert.Equal(Settings.Levels.Unlocked, Harness.ReadSettings().ArcadeLevels[1]);
            Assert.Equal(1, Harness.ReadSettings().ArcadeMission);
        }

        [Fact]
        public void QuitAfterABoughtWinUnlocksTheNextMissionAndKeepsTheScore()
        {
            // Down and Enter quit instead. Both scores start at 100, yet the file ends with 900
            // for mission 1, along with the unlock and the saved mission.
            TestGame lGame = Fly(Down + Enter, p => { Guide.SimulateTrialMode = false; Engine.Settings.ArcadeHighScores[0] = 100; p.HighScore = 100; });

            Assert.Equal(Game.States.MainMenu, lGame.State);
            Settings lSaved = Harness.ReadSettings();
            Assert.Equal(Settings.Levels.Complete, lSaved.ArcadeLevels[0]);
            Assert.Equal(Settings.Levels.Unlocked, lSaved.ArcadeLevels[1]);
            Assert.Equal(1, lSaved.ArcadeMission);
            Assert.Equal(900, lSaved.ArcadeHighScores[0]);
        }

        [Fact]
        public void PauseQuitKeepsABetterScoreUnsaved()
        {
            TestGame lGame = null;
            // The hook sets the score to 26000 on every Arcade frame. Esc pauses, and Down and
            // Enter quit. The in-memory best becomes 26000 while the file keeps the default 25000.
            Harness.Run(Harness.Boot + Enter + Enter + Enter + "......" + Esc + Down + Enter, g =>
            {
                lGame = g;
                if (g.State == Game.States.Arcade)
                {
                    Harness.Get<Play>(g, "fPlay").HighScore = 26000;
                }
            });

            Assert.Equal(Game.States.MainMenu, lGame.State);
            Assert.Equal(26000, Engine.Settings.ArcadeHighScores[0]);
            Assert.Equal(25000, Harness.ReadSettings().ArcadeHighScores[0]);
        }

        [Fact]
        public void TryAgainRestartsTheSameMission()
        {
            TestGame lGame = null;
            Play lFirst = null;
            // Health is zeroed once, on the first Arcade frame, and the 400 idle frames reach the
            // end screen. Enter there builds a new Play for mission 0, which the lFirst guard
            // leaves alive.
            Harness.Run(Harness.Boot + Enter + Enter + Enter + "......" + new string('.', 400) + Enter + "......", g =>
            {
                lGame = g;
                if (lFirst == null && g.State == Game.States.Arcade)
                {
                    lFirst = Harness.Get<Play>(g, "fPlay");
                    Harness.Get<Player>(lFirst, "fPlayer").Health = 0;
                }
            });

            Assert.Equal(Game.States.Arcade, lGame.State);
            Assert.NotSame(lFirst, Harness.Get<Play>(lGame, "fPlay"));
            Assert.Equal(0, Harness.Get<int>(lGame, "fMission"));
        }
    }
}
