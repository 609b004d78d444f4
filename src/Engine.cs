/*
 * Holds game-wide services and settings as static properties that other code reads through Engine,
 * such as the content manager, graphics device, sprite batch, input manager, camera and random
 * source. Update must run each frame, and only after GraphicsDevice and InputManager are assigned.
 * It recomputes Scale and the camera offset from the viewport, updates input and refreshes the
 * trial flag. BeginScene and EndScene bracket one frame's drawing through the shared SpriteBatch,
 * so they must always be called as a pair.
 */
using System;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Heavy_Payload
{
    //Engine caontains elements that need definition no more than once
    class Engine
    {
        private static bool        fReady = false;
        private static Settings    fSettings = null;

        private static ContentManager  fContentManager = null;
        private static GraphicsDevice  fGraphicsDevice = null;
        private static GraphicsDeviceManager fGraphicsDeviceManager = null;
        private static SpriteBatch     fSpriteBatch = null;
        private static InputManager    fInputManager = null;

        /// <summary>
        /// This is the logical resolution the layout is authored in; Update divides the viewport
        /// size by it to get Scale.
        /// </summary>
        private static Vector2  fResolution = new Vector2(640.0f, 480.0f);
        private static Vector2  fScale = new Vector2(1.0f, 1.0f);
        /// <summary>
        /// Starts as the full 640 by 480 logical area.
        /// </summary>
        private static Rectangle fTitleSafeArea = new Rectangle(0, 0, 640, 480);
        private static Camera   fCamera = new Camera();
        private static Random   fRandom = new Random();

        /// <summary>
        /// Stays true until the first Update reads Guide.IsTrialMode.
        /// </summary>
        private static bool fTrialMode = true;

        private static bool fStorageDeviceSelected = false;
        private static StorageDevice fStorageDevice = null;
        /// <summary>
        /// Does nothing; every field gets its value from its initializer or through the setters
        /// below.
        /// </summary>
        public static void Initialize()
        {
        }

        public static void Update(GameTime aGameTime)
        {
            // Viewport is a struct, so this holds a copy of the device's current viewport.
            Viewport lViewport = fGraphicsDevice.Viewport;
            // For example, a 1280 by 720 viewport over the 640 by 480 resolution gives Scale (2.0,
            // 1.5).
            Scale = new Vector2(lViewport.Width / Resolution.X, fGraphicsDevice.Viewport.Height / Resolution.Y);
            // The offset is the viewport centre, for example (640, 360) for a 1280 by 720
            // viewport.
            Camera.Offset = new Vector2(fGraphicsDevice.Viewport.Width / 2.0f, fGraphicsDevice.Viewport.Height / 2.0f);

            // If InputManager is still null, this call throws a NullReferenceException.
            InputManager.Update(aGameTime);
            
            TrialMode = Guide.IsTrialMode;
        }

        public static void BeginScene()
        {
            GraphicsDeviceManager.GraphicsDevice.Clear(Color.Black);
            // BackToFront sorts sprites by layer depth, so each sprite's Depth, not the order of
            // its draw call, decides what ends up on top. AlphaBlend blends textures that have
            // transparency.
            SpriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None);            
        }

        public static void EndScene()
        {
            // Submits the sprites queued since BeginScene; each BeginScene needs exactly one
            // EndScene before the next one.
            SpriteBatch.End();
        }

        public static bool Ready { get { return fReady; } set { fReady = value; } }
        public static Settings Settings { get { return fSettings; } set { fSettings = value; } }

        public static ContentManager ContentManager { get { return fContentManager; } set { fContentManager = value; } }
        public static GraphicsDevice GraphicsDevice { get { return fGraphicsDevice; } set { fGraphicsDevice = value; } }
        public static GraphicsDeviceManager GraphicsDeviceManager { get { return fGraphicsDeviceManager; } set { fGraphicsDeviceManager = value; } }
        public static SpriteBatch SpriteBatch { get { return fSpriteBatch; } set { fSpriteBatch = value; } }
        public static InputManager InputManager { get { return fInputManager; } set { fInputManager = value; } }

        public static Vector2 Resolution { get { return fResolution; } set { fResolution = value; } }
        public static Vector2 Scale { get { return fScale; } set { fScale = value; } }
        public static Rectangle TitleSafeArea { get { return fTitleSafeArea; } set { fTitleSafeArea = value; } }
        public static Camera Camera { get { return fCamera; } set { fCamera = value; } }

        public static Random Random { get { return fRandom; } set { fRandom = value; } }

        public static bool TrialMode { get { return fTrialMode; } set { fTrialMode = value; } }

        public static bool StorageDeviceSelected { get { return fStorageDeviceSelected; } set { fStorageDeviceSelected = value; } }
        public static StorageDevice StorageDevice { get { return fStorageDevice; } set { fStorageDevice = value; } }
    }
}
