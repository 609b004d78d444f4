// Stands in for XNA 3.1's Microsoft.Xna.Framework: the math types, the game loop and the device
// manager. It shows no window: a frame takes one key, updates and draws (see Graphics.cs for the
// text screen).
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;

        public static float Clamp(float aValue, float aMin, float aMax)
        {
            return Math.Min(Math.Max(aValue, aMin), aMax);
        }

        public static float ToRadians(float aDegrees)
        {
            return aDegrees * Pi / 180.0f;
        }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float aX, float aY)
        {
            X = aX;
            Y = aY;
        }

        public static Vector2 Zero { get { return new Vector2(0.0f, 0.0f); } }
        public static Vector2 One { get { return new Vector2(1.0f, 1.0f); } }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }

        public void Normalize()
        {
            this = Normalize(this);
        }

        public static Vector2 Normalize(Vector2 aVector)
        {
            return aVector / aVector.Length();
        }

        public static Vector2 operator +(Vector2 aLeft, Vector2 aRight) { return new Vector2(aLeft.X + aRight.X, aLeft.Y + aRight.Y); }
        public static Vector2 operator -(Vector2 aLeft, Vector2 aRight) { return new Vector2(aLeft.X - aRight.X, aLeft.Y - aRight.Y); }
        public static Vector2 operator -(Vector2 aVector) { return new Vector2(-aVector.X, -aVector.Y); }
        public static Vector2 operator *(Vector2 aLeft, Vector2 aRight) { return new Vector2(aLeft.X * aRight.X, aLeft.Y * aRight.Y); }
        public static Vector2 operator *(Vector2 aVector, float aScale) { return new Vector2(aVector.X * aScale, aVector.Y * aScale); }
        public static Vector2 operator *(float aScale, Vector2 aVector) { return aVector * aScale; }
        public static Vector2 operator /(Vector2 aVector, float aDivider) { return new Vector2(aVector.X / aDivider, aVector.Y / aDivider); }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int aX, int aY, int aWidth, int aHeight)
        {
            X = aX;
            Y = aY;
            Width = aWidth;
            Height = aHeight;
        }
    }

    public struct Color
    {
        private byte fR;
        private byte fG;
        private byte fB;
        private byte fA;

        private static readonly string[] fNames = { "White", "Black", "Gray", "Gold", "Red", "Yellow", "Orange" };
        private static readonly Color[] fNamed = { new Color(255, 255, 255), new Color(0, 0, 0), new Color(128, 128, 128), new Color(255, 215, 0), new Color(255, 0, 0), new Color(255, 255, 0), new Color(255, 165, 0) };

        private Color(byte aR, byte aG, byte aB)
        {
            fR = aR;
            fG = aG;
            fB = aB;
            fA = 255;
        }

        public Color(float aR, float aG, float aB)
            : this(ToByte(aR), ToByte(aG), ToByte(aB))
        {
        }

        private static byte ToByte(float aValue)
        {
            return (byte)Math.Round(255.0f * Math.Clamp(aValue, 0.0f, 1.0f));
        }

        public static Color White { get { return fNamed[0]; } }
        public static Color Black { get { return fNamed[1]; } }
        public static Color Gray { get { return fNamed[2]; } }
        public static Color Gold { get { return fNamed[3]; } }
        public static Color Red { get { return fNamed[4]; } }
        public static Color Yellow { get { return fNamed[5]; } }
        public static Color Orange { get { return fNamed[6]; } }

        public static bool operator ==(Color aLeft, Color aRight)
        {
            return aLeft.fR == aRight.fR && aLeft.fG == aRight.fG && aLeft.fB == aRight.fB && aLeft.fA == aRight.fA;
        }

        public static bool operator !=(Color aLeft, Color aRight)
        {
            return !(aLeft == aRight);
        }

        public override bool Equals(object aObject)
        {
            return aObject is Color && this == (Color)aObject;
        }

        public override int GetHashCode()
        {
            return (fR << 24) | (fG << 16) | (fB << 8) | fA;
        }

        /// <summary>
        /// The name of the named colour this equals, as the text screen writes it.
        /// </summary>
        public override string ToString()
        {
            // Named colours print their name here. XNA prints every colour as {R:... G:... B:...
            // A:...} in braces, which the fallback below leaves out.
            for (int lIndex = 0; lIndex < fNamed.Length; lIndex++)
            {
                if (fNamed[lIndex] == this)
                {
                    return fNames[lIndex];
                }
            }
            return "R:" + fR + " G:" + fG + " B:" + fB + " A:" + fA;
        }
    }

    public class GameTime
    {
        private TimeSpan fTotalGameTime;
        private TimeSpan fElapsedGameTime;

        public GameTime()
        {
        }

        internal GameTime(TimeSpan aTotalGameTime, TimeSpan aElapsedGameTime)
        {
            fTotalGameTime = aTotalGameTime;
            fElapsedGameTime = aElapsedGameTime;
        }

        public TimeSpan TotalGameTime { get { return fTotalGameTime; } }
        public TimeSpan ElapsedGameTime { get { return fElapsedGameTime; } }
    }

    public class GameComponent
    {
        public GameComponent(Game aGame)
        {
        }

        public virtual void Update(GameTime aGameTime)
        {
        }
    }

    public class GameComponentCollection : Collection<GameComponent>
    {
    }

    public class GraphicsDeviceInformation
    {
        private PresentationParameters fPresentationParameters = new PresentationParameters();

        public PresentationParameters PresentationParameters { get { return fPresentationParameters; } set { fPresentationParameters = value; } }
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        private GraphicsDeviceInformation fGraphicsDeviceInformation;

        public PreparingDeviceSettingsEventArgs(GraphicsDeviceInformation aGraphicsDeviceInformation)
        {
            fGraphicsDeviceInformation = aGraphicsDeviceInformation;
        }

        public GraphicsDeviceInformation GraphicsDeviceInformation { get { return fGraphicsDeviceInformation; } }
    }

    public class GraphicsDeviceManager
    {
        private GraphicsDevice fGraphicsDevice;
        private bool fIsFullScreen;
        private int fPreferredBackBufferWidth = 800;
        private int fPreferredBackBufferHeight = 600;
        private SurfaceFormat fPreferredBackBufferFormat;
        private bool fPreferMultiSampling;

        public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

        public GraphicsDeviceManager(Game aGame)
        {
            aGame.GraphicsDeviceManager = this;
        }

        internal void CreateDevice()
        {
            if (PreparingDeviceSettings != null)
            {
                // Handlers get a fresh GraphicsDeviceInformation that is dropped afterwards, so
                // their changes have no effect. XNA creates the device from the settings the
                // handlers leave.
                PreparingDeviceSettings(this, new PreparingDeviceSettingsEventArgs(new GraphicsDeviceInformation()));
            }
            fGraphicsDevice = new GraphicsDevice();
            ApplyChanges();
        }

        /// <summary>
        /// The viewport takes the preferred back-buffer size, as a device reset would give it.
        /// </summary>
        public void ApplyChanges()
        {
            // IsFullScreen, PreferredBackBufferFormat and PreferMultiSampling are stored but never
            // applied, unlike in XNA.
            Viewport lViewport = fGraphicsDevice.Viewport;
            lViewport.Width = fPreferredBackBufferWidth;
            lViewport.Height = fPreferredBackBufferHeight;
            fGraphicsDevice.Viewport = lViewport;
        }

        public GraphicsDevice GraphicsDevice { get { return fGraphicsDevice; } }
        public bool IsFullScreen { get { return fIsFullScreen; } set { fIsFullScreen = value; } }
        public int PreferredBackBufferWidth { get { return fPreferredBackBufferWidth; } set { fPreferredBackBufferWidth = value; } }
        public int PreferredBackBufferHeight { get { return fPreferredBackBufferHeight; } set { fPreferredBackBufferHeight = value; } }
        public SurfaceFormat PreferredBackBufferFormat { get { return fPreferredBackBufferFormat; } set { fPreferredBackBufferFormat = value; } }
        public bool PreferMultiSampling { get { return fPreferMultiSampling; } set { fPreferMultiSampling = value; } }
    }

    /// <summary>
    /// Runs frames until Exit, or away from a terminal until standard input ends. Each frame takes one key
    /// (see Input.cs), updates, then draws.
    /// </summary>
    public class Game : IDisposable
    {
        private GameComponentCollection fComponents = new GameComponentCollection();
        private ContentManager fContent = new ContentManager();
        private TimeSpan fTargetElapsedTime = TimeSpan.FromTicks(166667L);
        private GraphicsDeviceManager fGraphicsDeviceManager;
        private bool fExiting;

        public void Run()
        {
            fGraphicsDeviceManager.CreateDevice();
            Initialize();

            Terminal.Reset();
            SpriteBatch.Reset();
            TimeSpan lTotal = TimeSpan.Zero;
            Stopwatch lClock = Stopwatch.StartNew();
            while (!fExiting && Terminal.NextKey())
            {
                SpriteBatch.fFrame++;
                lTotal += fTargetElapsedTime;
                GameTime lGameTime = new GameTime(lTotal, fTargetElapsedTime);
                Update(lGameTime);
                Draw(lGameTime);

                if (Terminal.AtTerminal)
                {
                    TimeSpan lWait = lTotal - lClock.Elapsed;
                    if (lWait > TimeSpan.Zero)
                    {
                        Thread.Sleep(lWait);
                    }
                }
            }
        }

        public void Exit()
        {
            fExiting = true;
        }

        protected virtual void Initialize()
        {
            // Components are not initialized first here, unlike in XNA, which initializes every
            // component before LoadContent.
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void Update(GameTime aGameTime)
        {
            // Every component updates in the order it was added. XNA updates only enabled
            // components, sorted by UpdateOrder.
            for (int lIndex = 0; lIndex < fComponents.Count; lIndex++)
            {
                fComponents[lIndex].Update(aGameTime);
            }
        }

        protected virtual void Draw(GameTime aGameTime)
        {
        }

        public void Dispose()
        {
        }

        public GameComponentCollection Components { get { return fComponents; } }
        public ContentManager Content { get { return fContent; } set { fContent = value; } }
        public TimeSpan TargetElapsedTime { get { return fTargetElapsedTime; } set { fTargetElapsedTime = value; } }
        public GraphicsDevice GraphicsDevice { get { return fGraphicsDeviceManager.GraphicsDevice; } }
        internal GraphicsDeviceManager GraphicsDeviceManager { get { return fGraphicsDeviceManager; } set { fGraphicsDeviceManager = value; } }
    }
}
