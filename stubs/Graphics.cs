// Stands in for XNA 3.1's Microsoft.Xna.Framework.Graphics. Nothing is rendered: SpriteBatch
// records the textures drawn, and writes the strings drawn to standard output as the text screen.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SurfaceFormat
    {
        Bgr32
    }

    public enum MultiSampleType
    {
        None,
        FourSamples
    }

    public enum SpriteBlendMode
    {
        AlphaBlend
    }

    public enum SpriteSortMode
    {
        BackToFront
    }

    public enum SaveStateMode
    {
        None
    }

    public enum SpriteEffects
    {
        None
    }

    public class PresentationParameters
    {
        private int fMultiSampleQuality;
        private MultiSampleType fMultiSampleType;

        public int MultiSampleQuality { get { return fMultiSampleQuality; } set { fMultiSampleQuality = value; } }
        public MultiSampleType MultiSampleType { get { return fMultiSampleType; } set { fMultiSampleType = value; } }
    }

    public struct Viewport
    {
        private int fWidth;
        private int fHeight;

        public int Width { get { return fWidth; } set { fWidth = value; } }
        public int Height { get { return fHeight; } set { fHeight = value; } }
    }

    public class DisplayMode
    {
        /// <summary>
        /// Width and Height are fixed at 1920 by 1080 in this stub, whereas XNA reports the mode
        /// the display is actually in.
        /// </summary>
        public int Width { get { return 1920; } }
        public int Height { get { return 1080; } }
        public Rectangle TitleSafeArea { get { return new Rectangle(0, 0, Width, Height); } }
    }

    public class GraphicsDevice
    {
        private Viewport fViewport;
        private DisplayMode fDisplayMode = new DisplayMode();

        /// <summary>
        /// Clear does nothing here, where XNA fills the render target with aColor.
        /// </summary>
        public void Clear(Color aColor)
        {
        }

        public Viewport Viewport { get { return fViewport; } set { fViewport = value; } }
        public DisplayMode DisplayMode { get { return fDisplayMode; } }
    }

    public class Texture2D
    {
        private int fWidth;
        private int fHeight;

        internal Texture2D(int aWidth, int aHeight)
        {
            fWidth = aWidth;
            fHeight = aHeight;
        }

        public int Width { get { return fWidth; } }
        public int Height { get { return fHeight; } }
    }

    /// <summary>
    /// A monospace font: every character is 0.6 of Size wide plus Spacing, every line 1.2 of Size.
    /// </summary>
    public class SpriteFont
    {
        private float fSize;
        private float fSpacing;

        internal SpriteFont(float aSize, float aSpacing)
        {
            fSize = aSize;
            fSpacing = aSpacing;
        }

        public Vector2 MeasureString(string aText)
        {
            string[] lLines = aText.Split('\n');
            int lLongest = 0;
            for (int lIndex = 0; lIndex < lLines.Length; lIndex++)
            {
                lLongest = Math.Max(lLongest, lLines[lIndex].Length);
            }
            return new Vector2(lLongest * (0.6f * fSize + fSpacing), lLines.Length * 1.2f * fSize);
        }
    }

    /// <summary>
    /// At End, when the strings drawn since Begin differ from the frame before, writes
    /// "frame N: text | text (Gold) | ..." to standard output.
    /// </summary>
    public class SpriteBatch
    {
        internal static int fFrame;
        private static string fLastScreen = "";

        private List<Texture2D> fTextures = new List<Texture2D>();
        private List<string> fTexts = new List<string>();

        public SpriteBatch(GraphicsDevice aGraphicsDevice)
        {
        }

        internal static void Reset()
        {
            fFrame = 0;
            fLastScreen = "";
        }

        public void Begin(SpriteBlendMode aBlendMode, SpriteSortMode aSortMode, SaveStateMode aStateMode)
        {
            fTextures.Clear();
            fTexts.Clear();
        }

        /// <summary>
        /// Only records the texture and ignores every other argument, where XNA queues the sprite
        /// and draws it at End.
        /// </summary>
        public void Draw(Texture2D aTexture, Vector2 aPosition, Rectangle? aSourceRectangle, Color aColor, float aRotation, Vector2 aOrigin, Vector2 aScale, SpriteEffects aEffects, float aLayerDepth)
        {
            fTextures.Add(aTexture);
        }

        /// <summary>
        /// Newlines become spaces so each frame stays on one output line, and any color but white
        /// is appended in parentheses; XNA renders the glyphs instead.
        /// </summary>
        public void DrawString(SpriteFont aSpriteFont, string aText, Vector2 aPosition, Color aColor, float aRotation, Vector2 aOrigin, Vector2 aScale, SpriteEffects aEffects, float aLayerDepth)
        {
            string lText = aText.Replace('\n', ' ');
            fTexts.Add(aColor == Color.White ? lText : lText + " (" + aColor + ")");
        }

        public void End()
        {
            string lScreen = string.Join(" | ", fTexts);
            if (lScreen != fLastScreen)
            {
                Console.Out.WriteLine(("frame " + fFrame + ": " + lScreen).TrimEnd());
                fLastScreen = lScreen;
            }
        }
    }
}
