using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Heavy_Payload.Tests
{
    /// <summary>
    /// The game with a hook that a test runs after each Update.
    /// </summary>
    public class TestGame : Game
    {
        private Action<TestGame> fOnFrame;

        public TestGame(Action<TestGame> aOnFrame)
        {
            fOnFrame = aOnFrame;
        }

        protected override void Update(GameTime aGameTime)
        {
            base.Update(aGameTime);
            if (fOnFrame != null)
            {
                fOnFrame(this);
            }
        }

        public States State { get { return fState; } }
    }

    public static class Harness
    {
        /// <summary>
        /// The splash's 300 frames, then Start on the pad and a few frames for the settings load:
        /// the main menu is up, ARCADE selected.
        /// </summary>
        public static readonly string Boot = new string('.', 310) + " ....";

        public static string Home;
        public static GameTime Time = new GameTime();

        public static string SettingsFile { get { return Path.Combine(Home, "SavedGames", "Heavy Payload", "settings.xml"); } }

        public static void NewHome()
        {
            Home = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
        }

        /// <summary>
        /// Runs the game from its start on a key script, in a new home folder unless aSameHome,
        /// and returns what its text screen wrote.
        /// </summary>
        public static string Run(string aKeys, Action<TestGame> aOnFrame = null, bool aSameHome = false)
        {
            if (!aSameHome)
            {
                NewHome();
            }
            Engine.StorageDeviceSelected = false;
            Engine.StorageDevice = null;
            Engine.Settings = null;
            Guide.SimulateTrialMode = true;

            TextWriter lOut = Console.Out;
            StringWriter lScreen = new StringWriter();
            Console.SetIn(new StringReader(aKeys));
            Console.SetOut(lScreen);
            try
            {
                using (TestGame lGame = new TestGame(aOnFrame))
                {
                    lGame.Run();
                }
            }
            finally
            {
                Console.SetOut(lOut);
            }
            return lScreen.ToString();
        }

        /// <summary>
        /// Sets the engine up as the game's start does, with the default settings and no storage
        /// device, for tests that drive a mission or a menu themselves.
        /// </summary>
        public static void Start()
        {
            Run("");
            Engine.Settings = Settings.Load();
            Engine.Update(Time);
        }

        /// <summary>
        /// One frame as the game runs it: the engine's update, then aHeld held down, then aUpdate.
        /// </summary>
        public static void Frames(int aCount, Action aUpdate, params InputManager.Inputs[] aHeld)
        {
            for (int lFrame = 0; lFrame < aCount; lFrame++)
            {
                Engine.Update(Time);
                foreach (InputManager.Inputs lInput in aHeld)
                {
                    Engine.InputManager[lInput].Update(Time, 1.0f);
                }
                aUpdate();
            }
        }

        /// <summary>
        /// Writes a settings file as the game would: the defaults, changed by aChange.
        /// </summary>
        public static void WriteSettings(Action<Settings> aChange)
        {
            Engine.StorageDevice = null;
            Settings lSettings = Settings.Load();
            aChange(lSettings);
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            using (FileStream lStream = File.Create(SettingsFile))
            {
                new XmlSerializer(typeof(Settings)).Serialize(lStream, lSettings);
            }
        }

        public static Settings ReadSettings()
        {
            using (FileStream lStream = File.OpenRead(SettingsFile))
            {
                return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(lStream);
            }
        }

        /// <summary>
        /// A protected or private field of aObject, declared on its class or a base.
        /// </summary>
        public static T Get<T>(object aObject, string aField)
        {
            for (Type lType = aObject.GetType(); lType != null; lType = lType.BaseType)
            {
                FieldInfo lInfo = lType.GetField(aField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (lInfo != null)
                {
                    return (T)lInfo.GetValue(aObject);
                }
            }
            throw new MissingFieldException(aField);
        }
    }
}
