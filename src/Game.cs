/*
 * Runs the whole title as a per-frame state machine on the XNA Game class. Update moves fState
 * through splash, start, menus, mission and difficulty choice, and play. It creates each screen
 * object on entry and reads back that screen's integer selection. Draw renders whichever screen
 * matches fState. Two conditions take priority in both methods: once fState is at or past
 * MainMenu, a lost gamepad shows the reconnect screen, and pending fLoad or fSave flags send every
 * frame through storage selection and Settings Load or Save first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Heavy_Payload
{
    public class Game : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Declaration order matters because Update and Draw test fState &gt;= MainMenu. Loading,
        /// Splash and Start are therefore exempt from the gamepad reconnect screen, and any state
        /// inserted before MainMenu would be exempt as well.
        /// </summary>
        public enum States
        {
            Loading,
            Splash,
            Start,
            MainMenu,
            Mission,
            Difficulty,
            LoadingGame,
            Arcade,
            Advanced,
            Options,
            Help,
            Exit
        }

        /// <summary>
        /// Decides whether LoadingGame builds Play or AdvancedPlay. It also decides which set of
        /// Settings fields, Arcade or Advanced, receives missions, difficulties, level states and
        /// high scores.
        /// </summary>
        public enum Modes
        {
            Arcade,
            Advanced
        }

        protected States fState;
        protected Modes fMode;
        protected Splash fSplash;
        protected Start fStart;
        protected MainMenu fMainMenu;
        protected SelectDifficulty fSelectDifficulty;
        protected SelectMission fSelectMission;
        protected OptionMenu fOptionMenu;
        protected Help fHelp;
        protected Reconnect fReconnect;
        protected ReconnectStorage fReconnectStorage;

        /// <summary>
        /// Pending storage-device selector request. It is non-null only from
        /// BeginShowStorageDeviceSelector until the frame in which it is seen completed.
        /// </summary>
        protected IAsyncResult fResult;

        protected Play fPlay;

        protected SoundEffect fBackgroundMusic;

        /// <summary>
        /// Zero-based mission index. It is parsed from the mission menu and advanced after a
        /// completed mission.
        /// </summary>
        protected int fMission;
        protected int fDifficulty;

        /// <summary>
        /// Counts Update calls in the Splash state only; it is compared with 300 and never reset.
        /// </summary>
        protected int fTimer;

        /// <summary>
        /// Pending storage work. While either flag is true, Update does device selection and
        /// Settings Load or Save instead of running the state switch, so the current screen's
        /// Update is not called.
        /// </summary>
        protected bool fLoad;
        protected bool fSave;

        public Game()
        {
            // Guide and Gamer.SignedInGamers, used during storage selection, depend on this
            // component being registered.
            this.Components.Add(new GamerServicesComponent(this));

            Content.RootDirectory = "Content";

            // 166666 ticks of 100 ns make 16.67 ms per fixed step.
            TargetElapsedTime = TimeSpan.FromTicks(166666L); //60Hz           

            // This size is only the initial request; the Loading state later replaces it with the
            // display mode size.
            Engine.GraphicsDeviceManager = new GraphicsDeviceManager(this);
            Engine.GraphicsDeviceManager.IsFullScreen = true;
            Engine.GraphicsDeviceManager.PreferredBackBufferWidth = 1920;
            Engine.GraphicsDeviceManager.PreferredBackBufferHeight = 1080;
            Engine.GraphicsDeviceManager.PreferredBackBufferFormat = SurfaceFormat.Bgr32;
            Engine.GraphicsDeviceManager.PreferMultiSampling = true;
            // Subscribed before the device is created, so the settings in
            // graphics_PreparingDeviceSettings apply to the first device too.
            Engine.GraphicsDeviceManager.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(graphics_PreparingDeviceSettings);

            SoundEffect.MasterVolume = 0.0f; //Mute ContentManager.Load sounds until a callback defines this later

            //Asynchronous
            fResult = null;

            // Update waits in Loading until LoadContent sets Engine.Ready.
            fState = States.Loading;
            fMode = Modes.Arcade;

            fTimer = 0;

            fLoad = false;
            fSave = false;
        }

        protected override void LoadContent()
        {
            // Engine's static members are filled before Engine.Initialize and before any screen
            // exists; ExplodingProjectile, for one, loads its content through
            // Engine.ContentManager.
            Engine.ContentManager = Content;
            Engine.GraphicsDevice = GraphicsDevice;
            Engine.SpriteBatch = new SpriteBatch(GraphicsDevice);
            Engine.InputManager = new InputManager();
            Engine.Initialize();

            // Viewport is a struct, so it is copied, edited and then assigned back.
            Viewport lVP = Engine.GraphicsDevice.Viewport;
            lVP.Width = Engine.GraphicsDevice.DisplayMode.Width;
            lVP.Height = Engine.GraphicsDevice.DisplayMode.Height;
            Engine.GraphicsDevice.Viewport = lVP;
            // Height is fixed at 1080 virtual units and width follows the aspect ratio. A 1280×720
            // display gives 1920×1080, and a 1024×768 display gives 1440×1080.
            Engine.Resolution = new Vector2(1080f * ((float)Engine.GraphicsDevice.Viewport.Width / (float)Engine.GraphicsDevice.Viewport.Height), 1080f);
            Engine.TitleSafeArea = Engine.GraphicsDevice.DisplayMode.TitleSafeArea;

            Engine.InputManager.UseMouse = false;

            Engine.TrialMode = true;

            // Lets the Loading state in Update move on.
            Engine.Ready = true;
        }

        protected override void Update(GameTime aGameTime)
        {
            // Runs every frame, before whichever branch below is taken.
            Engine.Update(aGameTime);

            // From MainMenu onward, gamepad loss takes priority over everything else, including
            // pending storage work.
            if (fState >= States.MainMenu && !Engine.InputManager.GamePadConnected)
            {
                fReconnect.Update(aGameTime);
            }
            else
            {
                if (fLoad || fSave)
                {
                    if (!Engine.StorageDeviceSelected)
                    {
                        // A new selector is requested only when none is pending and the Guide is
                        // not already open.
                        if (fResult == null && (!Guide.IsVisible))
                        {
                            // With no signed-in gamer at the active player index, no selector is
                            // shown. The device is marked selected with a null StorageDevice, so
                            // Settings.Load returns defaults and Settings.Save writes nothing.
                            if (Gamer.SignedInGamers[Engine.InputManager.PlayerIndex] != null)
                            {
                                fResult = Guide.BeginShowStorageDeviceSelector(Engine.InputManager.PlayerIndex, null, null);
                            }
                            else
                            {
                                Engine.StorageDeviceSelected = true;
                            }
                            // Clears any earlier device whenever a new selection starts.
                            Engine.StorageDevice = null;
                        }

                        if (fResult != null)
                        {
                            // The request is polled each frame, so the state machine stays frozen
                            // until the player is done with the selector.
                            if (fResult.IsCompleted)
                            {
                                Engine.StorageDeviceSelected = true;
                                StorageDevice device = Guide.EndShowStorageDeviceSelector(fResult);
                                // A cancelled or disconnected choice still counts as selected.
                                // StorageDevice then stays null, with the same
                                // defaults-and-no-write result as above.
                                if (device != null && device.IsConnected)
                                {
                                    Engine.StorageDevice = device;
                                }
                                fResult = null;
                            }
                        }
                    }
                    else
                    {
                        // The chosen device has since been removed, so the reconnect screen runs.
                        // A return of Skip drops the device, and the selector is shown again on the
                        // next frame. Any other value keeps waiting with the request still
                        // pending.
                        if (Engine.StorageDevice != null && !Engine.StorageDevice.IsConnected)
                        {
                            int lReturn = fReconnectStorage.Update(aGameTime);

                            if (lReturn == (int)ReconnectStorage.Selections.Skip)
                            {
                                Engine.StorageDeviceSelected = false;
                                Engine.StorageDevice = null;
                            }
                        }
                        else
                        {
                            // Load runs before Save, so when both flags are pending the freshly
                            // loaded settings are what gets written.
                            if (fLoad)
                            {
                                Engine.Settings = Settings.Load();
                                // Applies the stored volume; until this point MasterVolume stays
                                // at the 0 set in the constructor.
                                SoundEffect.MasterVolume = Engine.Settings.Volume;
                                fLoad = false;
                            }

                            if (fSave)
                            {
                                Engine.Settings.Save();
                                fSave = false;
                            }
                        }
                    }
                }
                else
                {
                    switch (fState)
                    {
                        case States.Loading:
                            if (Engine.Ready)
                            {
                                // Once the device exists, resizes the back buffer to the real
                                // display mode, replacing the 1920×1080 request.
                                Engine.GraphicsDeviceManager.PreferredBackBufferWidth = Engine.GraphicsDevice.DisplayMode.Width;
                                Engine.GraphicsDeviceManager.PreferredBackBufferHeight = Engine.GraphicsDevice.DisplayMode.Height;
                                Engine.GraphicsDeviceManager.ApplyChanges();
                                // Both reconnect screens must exist before fState reaches
                                // MainMenu, because from there on Update and Draw may call them.
                                fReconnect = new Reconnect();
                                fReconnectStorage = new ReconnectStorage();
                                fState = States.Splash;
                                fSplash = new Splash("Backgrounds/Blacklist");
                                Engine.InputManager.MouseSprite.Visible = false;
                            }
                            break;
                        case States.Splash:
                            {
                                // At the fixed 60 Hz step, 300 updates take about five seconds.
                                fTimer++;
                                if (fTimer == 300)
                                {
                                    fState = States.Start;
                                    fStart = new Start();
                                    fBackgroundMusic = Engine.ContentManager.Load<SoundEffect>("Sounds/Background");
                                    // Play(volume, pitch, pan, loop) plays at half volume, with no
                                    // pitch shift, centred, and looping for the rest of the
                                    // session. The returned instance is not kept.
                                    fBackgroundMusic.Play(0.5f, 0f, 0f, true);
                                }
                            }
                            break;
                        case States.Start:
                            {
                                int lSelection = fStart.Update(aGameTime);

                                if (lSelection == (int)Start.Selections.Start)
                                {
                                    fState = States.MainMenu;
                                    fMainMenu = new MainMenu();
                                    // Triggers the first Settings.Load. Because fLoad takes
                                    // priority over the switch, MainMenu.Update does not run until
                                    // loading finishes.
                                    fLoad = true;
                                    Engine.InputManager.MouseSprite.Visible = true;
                                }
                            }
                            break;
                        case States.MainMenu:
                            {
                                int lSelection = fMainMenu.Update(aGameTime);

                                // Indices 0 to 4 map to Arcade, Advanced, Options, Help and Exit;
                                // any other value leaves the state unchanged.
                                switch (lSelection)
                                {
                                    case 0:
                                        fMode = Modes.Arcade;
                                        fState = States.Mission;
                                        fSelectMission = new SelectMission(fMode);
                                        break;
                                    case 1:
                                        fMode = Modes.Advanced;
                                        fState = States.Mission;
                                        fSelectMission = new SelectMission(fMode);
                                        break;
                                    case 2:
                                        fState = States.Options;
                                        fOptionMenu = new OptionMenu();
                                        break;
                                    case 3:
                                        fState = States.Help;
                                        fHelp = new Help();
                                        break;
                                    case 4:
                                        fState = States.Exit;
                                        // Asks the XNA run loop to end; this state has no case in
                                        // either switch.
                                        Exit();
                                        break;
                                }
                            }
                            break;
                        case States.Mission:
                            {
                                int lSelection = fSelectMission.Update(aGameTime);

                                // Any other value keeps waiting.
                                switch (lSelection)
                                {
                                    case (int)SelectDifficulty.Selections.Back:
                                        fState = States.MainMenu;
                                        fMainMenu = new MainMenu();
                                        break;
                                    case (int)SelectDifficulty.Selections.Next:
                                        // The mission number is the text after "Mission" plus one
                                        // more character, up to the next newline. For example
                                        // "Mission 3\n…" yields "3", which gives fMission 2.
                                        string lValueString = fSelectMission.GetSelectedValue(0);
                                        int lIndex = lValueString.IndexOf("Mission");
                                        lValueString = lValueString.Substring(lIndex + 8);
                                        lIndex = lValueString.IndexOf("\n");
                                        int lValue = int.Parse(lValueString.Substring(0, lIndex));
                                        fMission = lValue - 1;
                                        if (fMode == Modes.Arcade)
                                        {
                                            // Records the chosen mission for the current mode in
                                            // memory; the fSave set below writes it out when
                                            // storage handling next runs.
                                            Engine.Settings.ArcadeMission = fMission;
                                        }
                                        else
                                        {
                                            Engine.Settings.AdvancedMission = fMission;
                                        }
                                        fState = States.Difficulty;
                                        fSelectDifficulty = new SelectDifficulty(fMode);
                                        fSave = true;
                                        break;
                                }
                            }
                            break;
                        case States.Difficulty:
                            {
                                int lSelection = fSelectDifficulty.Update(aGameTime);

                                switch (lSelection)
                                {
                                    case (int)SelectDifficulty.Selections.Back:
                                        fState = States.Mission;
                                        fSelectMission = new SelectMission(fMode);
                                        break;
                                    case (int)SelectDifficulty.Selections.Next:
                                        string lValueString = fSelectDifficulty.GetSelectedValue(0);
                                        // The difficulty is the text from the first "19" up to the
                                        // next newline, minus 1942. A value ending in "1943\n"
                                        // gives fDifficulty 1, and "1942\n" gives 0.
                                        int lIndex = lValueString.IndexOf("19");
                                        lValueString = lValueString.Substring(lIndex);
                                        lIndex = lValueString.IndexOf("\n");
                                        int lValue = int.Parse(lValueString.Substring(0, lIndex));
                                        fDifficulty = lValue - 1942;
                                        if (fMode == Modes.Arcade)
                                        {
                                            Engine.Settings.ArcadeDifficulty = fDifficulty;
                                        }
                                        else
                                        {
                                            Engine.Settings.AdvancedDifficulty = fDifficulty;
                                        }
                                        // Hides the cursor for play; each path back to MainMenu
                                        // shows it again.
                                        Engine.InputManager.MouseSprite.Visible = false;
                                        // The loading splash drawn in LoadingGame stays on screen
                                        // during the pending save and the Play construction on the
                                        // following frames.
                                        fState = States.LoadingGame;
                                        fSplash = new Splash("Backgrounds/Loading");
                                        fSave = true;
                                        break;
                                }
                            }
                            break;
                        case States.LoadingGame:
                            // AdvancedPlay is stored in the same Play field, so the Arcade and
                            // Advanced states share one update and draw path.
                            if (fMode == Modes.Arcade)
                            {
                                fState = States.Arcade;
                                fPlay = new Play(fMission, fDifficulty);
                            }
                            else if (fMode == Modes.Advanced)
                            {
                                fState = States.Advanced;
                                fPlay = new AdvancedPlay(fMission, fDifficulty);
                            }
                            // Called once for each new Play object, including replays and
                            // continues that come back through LoadingGame.
                            fPlay.Start();
                            break;
                        case States.Arcade:
                        case States.Advanced:
                            // Any result value not listed below leaves the game running.
                            switch (fPlay.Update(aGameTime))
                            {
                                // QUIT only records a better high score and does not set fSave, so
                                // that score stays in memory until a later save.
                                case Play.Selection.QUIT:
                                    if (fMode == Modes.Arcade)
                                    {
                                        if (fPlay.HighScore > Engine.Settings.ArcadeHighScores[fMission])
                                        {
                                            Engine.Settings.ArcadeHighScores[fMission] = fPlay.HighScore;
                                        }
                                    }
                                    else if (fMode == Modes.Advanced)
                                    {
                                        if (fPlay.HighScore > Engine.Settings.AdvancedHighScores[fMission])
                                        {
                                            Engine.Settings.AdvancedHighScores[fMission] = fPlay.HighScore;
                                        }
                                    }
                                    fState = States.MainMenu;
                                    fMainMenu = new MainMenu();
                                    Engine.InputManager.MouseSprite.Visible = true;
                                    break;
                                // QUIT2 marks the mission complete, moves to and unlocks the next
                                // mission, then returns to MainMenu and saves.
                                case Play.Selection.QUIT2:
                                    if (fMode == Modes.Arcade)
                                    {
                                        Engine.Settings.ArcadeLevels[fMission] = Settings.Levels.Complete;
                                        if (fPlay.HighScore > Engine.Settings.ArcadeHighScores[fMission])
                                        {
                                            Engine.Settings.ArcadeHighScores[fMission] = fPlay.HighScore;
                                        }
                                        // Moving on requires full mode and a stored mission index
                                        // below 8: index 7 moves to 8, and index 8 stays. In trial
                                        // mode fMission does not change.
                                        if (!Engine.TrialMode && Engine.Settings.ArcadeMission < 8)
                                        {
                                            fMission++;
                                        }
                                        // When fMission did not advance, this entry is the one
                                        // just marked Complete, so nothing is unlocked.
                                        if (Engine.Settings.ArcadeLevels[fMission] == Settings.Levels.Locked)
                                        {
                                            Engine.Settings.ArcadeLevels[fMission] = Settings.Levels.Unlocked;
                                        }
                                        Engine.Settings.ArcadeMission = fMission;
                                        Engine.Settings.ArcadeDifficulty = fDifficulty;
                                    }
                                    else if (fMode == Modes.Advanced)
                                    {
                                        Engine.Settings.AdvancedLevels[fMission] = Settings.Levels.Complete;
                                        if (fPlay.HighScore > Engine.Settings.AdvancedHighScores[fMission])
                                        {
                                            Engine.Settings.AdvancedHighScores[fMission] = fPlay.HighScore;
                                        }
                                        if (!Engine.TrialMode && Engine.Settings.AdvancedMission < 8)
                                        {
                                            fMission++;
                                        }
                                        if (Engine.Settings.AdvancedLevels[fMission] == Settings.Levels.Locked)
                                        {
                                            Engine.Settings.AdvancedLevels[fMission] = Settings.Levels.Unlocked;
                                        }
                                        Engine.Settings.AdvancedMission = fMission;
                                        Engine.Settings.AdvancedDifficulty = fDifficulty;
                                    }
                                    fState = States.MainMenu;
                                    fMainMenu = new MainMenu();
                                    fSave = true;
                                    Engine.InputManager.MouseSprite.Visible = true;
                                    break;
                                // REPLAY restarts the same mission and difficulty through
                                // LoadingGame, without saving.
                                case Play.Selection.REPLAY:
                                    if (fMode == Modes.Arcade)
                                    {
                                        if (fPlay.HighScore > Engine.Settings.ArcadeHighScores[fMission])
                                        {
                                            Engine.Settings.ArcadeHighScores[fMission] = fPlay.HighScore;
                                        }
                                    }
                                    else if (fMode == Modes.Advanced)
                                    {
                                        if (fPlay.HighScore > Engine.Settings.AdvancedHighScores[fMission])
                                        {
                                            Engine.Settings.AdvancedHighScores[fMission] = fPlay.HighScore;
                                        }
                                    }
                                    fState = States.LoadingGame;
                                    fSplash = new Splash("Backgrounds/Loading");
                                    break;
                                // CONTINUE keeps the same records as QUIT2. When fMission advances
                                // it goes straight to LoadingGame with the next mission; otherwise
                                // it returns to MainMenu.
                                case Play.Selection.CONTINUE:
                                    // Default target; it is replaced with LoadingGame below only
                                    // when the mission index advances.
                                    fState = States.MainMenu;
                                    if (fMode == Modes.Arcade)
                                    {
                                        Engine.Settings.ArcadeLevels[fMission] = Settings.Levels.Complete;
                                        if (fPlay.HighScore > Engine.Settings.ArcadeHighScores[fMission])
                                        {
                                            Engine.Settings.ArcadeHighScores[fMission] = fPlay.HighScore;
                                        }
                                        if (!Engine.TrialMode && Engine.Settings.ArcadeMission < 8)
                                        {
                                            fState = States.LoadingGame;
                                            fMission++;
                                        }
                                        if (Engine.Settings.ArcadeLevels[fMission] == Settings.Levels.Locked)
                                        {
                                            Engine.Settings.ArcadeLevels[fMission] = Settings.Levels.Unlocked;
                                        }
                                        Engine.Settings.ArcadeMission = fMission;
                                        Engine.Settings.ArcadeDifficulty = fDifficulty;
                                    }
                                    else if (fMode == Modes.Advanced)
                                    {
                                        Engine.Settings.AdvancedLevels[fMission] = Settings.Levels.Complete;
                                        if (fPlay.HighScore > Engine.Settings.AdvancedHighScores[fMission])
                                        {
                                            Engine.Settings.AdvancedHighScores[fMission] = fPlay.HighScore;
                                        }
                                        if (!Engine.TrialMode && Engine.Settings.AdvancedMission < 8)
                                        {
                                            fState = States.LoadingGame;
                                            fMission++;
                                        }
                                        if (Engine.Settings.AdvancedLevels[fMission] == Settings.Levels.Locked)
                                        {
                                            Engine.Settings.AdvancedLevels[fMission] = Settings.Levels.Unlocked;
                                        }
                                        Engine.Settings.AdvancedMission = fMission;
                                        Engine.Settings.AdvancedDifficulty = fDifficulty;
                                    }
                                    // Builds the screen object for the final state: a new main
                                    // menu, or the loading splash for the next mission.
                                    if (fState == States.MainMenu)
                                    {
                                        fMainMenu = new MainMenu();
                                        Engine.InputManager.MouseSprite.Visible = true;
                                    }
                                    else
                                    {
                                        fSplash = new Splash("Backgrounds/Loading");
                                    }
                                    fSave = true;
                                    break;
                            }
                            break;
                        case States.Options:
                            switch (fOptionMenu.Update(aGameTime))
                            {
                                case (int)OptionMenu.Selections.Accept:
                                    {
                                        string lValueString = fOptionMenu.GetSelectedValue(0);
                                        // Any value other than exactly "SIMPLE" selects Advanced.
                                        Settings.TargetModes lTargetMode = (lValueString == "SIMPLE" ? Settings.TargetModes.Arcade : Settings.TargetModes.Advanced);
                                        lValueString = fOptionMenu.GetSelectedValue(1);
                                        // The second selection is a whole-number percentage, so
                                        // "80" becomes a Volume of 0.8.
                                        int lVolume = int.Parse(lValueString);

                                        Engine.Settings.TargetMode = lTargetMode;
                                        Engine.Settings.Volume = (float)lVolume / 100.0f;
                                        // Applied at once as well as stored, so the change is
                                        // heard before the save runs.
                                        SoundEffect.MasterVolume = (float)lVolume / 100.0f;

                                        fState = States.MainMenu;
                                        fMainMenu = new MainMenu();
                                        fSave = true;
                                    }
                                    break;
                                // Cancel discards the choices: Engine.Settings is not touched and
                                // nothing is saved.
                                case (int)OptionMenu.Selections.Cancel:
                                    fState = States.MainMenu;
                                    fMainMenu = new MainMenu();
                                    break;
                            }
                            break;
                        case States.Help:
                            {
                                int lSelection = fHelp.Update(aGameTime);

                                if (lSelection == (int)Help.Selections.Back)
                                {
                                    fState = States.MainMenu;
                                    fMainMenu = new MainMenu();
                                }
                            }
                            break;
                    }
                }
            }

            base.Update(aGameTime);
        }

        protected override void Draw(GameTime aGameTime)
        {
            // Every branch below draws between BeginScene and EndScene.
            Engine.BeginScene();

            if (fState >= States.MainMenu && !Engine.InputManager.GamePadConnected)
            {
                fReconnect.Draw(aGameTime);
            }
            else
            {
                // Matches the Update branch that runs ReconnectStorage: storage work is pending
                // and the chosen device is disconnected.
                if ((fLoad || fSave) && (Engine.StorageDeviceSelected && Engine.StorageDevice != null && !Engine.StorageDevice.IsConnected))
                {
                    fReconnectStorage.Draw(aGameTime);
                }
                else
                {
                    // Loading has no case, so only the scene bracket is drawn until the Splash
                    // state is reached.
                    switch (fState)
                    {
                        case States.Splash:
                            fSplash.Draw(aGameTime);
                            break;
                        case States.Start:
                            fStart.Draw(aGameTime);
                            break;
                        case States.MainMenu:
                            fMainMenu.Draw(aGameTime);
                            break;
                        case States.Mission:
                            fSelectMission.Draw(aGameTime);
                            break;
                        case States.Difficulty:
                            fSelectDifficulty.Draw(aGameTime);
                            break;
                        case States.LoadingGame:
                            fSplash.Draw(aGameTime);
                            break;
                        case States.Arcade:
                        case States.Advanced:
                            fPlay.Draw(aGameTime);
                            break;
                        case States.Options:
                            fOptionMenu.Draw(aGameTime);
                            break;
                        case States.Help:
                            fHelp.Draw(aGameTime);
                            break;
                    }

                    // Drawn last, so the cursor appears above the current screen.
                    if (Engine.InputManager.UseMouse)
                    {
                        Engine.InputManager.MouseSprite.Draw(aGameTime);
                    }
                }
            }

            Engine.EndScene();

            base.Draw(aGameTime);
        }

        private void graphics_PreparingDeviceSettings(Object sender, PreparingDeviceSettingsEventArgs e)
        {
            // Runs when the device is created or reset, and requests four-sample multisampling at
            // quality level 0.
            e.GraphicsDeviceInformation.PresentationParameters.MultiSampleQuality = 0;
            e.GraphicsDeviceInformation.PresentationParameters.MultiSampleType = MultiSampleType.FourSamples;
        }
    }
}
