// Stands in for XNA 3.1's Microsoft.Xna.Framework.Content: assets are read from their source
// files under RootDirectory beside the game: name.png (Texture2D, sized from the PNG header),
// name.wav (SoundEffect) and name.spritefont (SpriteFont, from the font description's Size and
// Spacing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string aMessage)
            : base(aMessage)
        {
        }
    }

    public class ContentManager
    {
        private string fRootDirectory = "";
        private Dictionary<string, object> fAssets = new Dictionary<string, object>();

        internal ContentManager()
        {
        }

        public T Load<T>(string aAssetName)
        {
            object lAsset;
            if (!fAssets.TryGetValue(aAssetName, out lAsset))
            {
                string lPath = Path.Combine(AppContext.BaseDirectory, fRootDirectory, aAssetName);
                if (typeof(T) == typeof(Texture2D))
                {
                    byte[] lHeader = new byte[24];
                    using (FileStream lStream = Open(lPath + ".png"))
                    {
                        lStream.ReadExactly(lHeader);
                    }
                    lAsset = new Texture2D(BigEndian(lHeader, 16), BigEndian(lHeader, 20));
                }
                else if (typeof(T) == typeof(SoundEffect))
                {
                    // Only the file's presence is checked, while XNA reads and decodes the sound
                    // data.
                    Open(lPath + ".wav").Dispose();
                    lAsset = new SoundEffect();
                }
                else if (typeof(T) == typeof(SpriteFont))
                {
                    XElement lFont;
                    using (FileStream lStream = Open(lPath + ".spritefont"))
                    {
                        lFont = XDocument.Load(lStream).Root.Element("Asset");
                    }
                    // Only Size and Spacing are kept, while XNA's SpriteFont holds glyphs built
                    // from the whole font description.
                    lAsset = new SpriteFont((float)lFont.Element("Size"), (float)lFont.Element("Spacing"));
                }
                else
                {
                    throw new ContentLoadException("No reader for " + typeof(T).Name + " (" + aAssetName + ")");
                }
                fAssets[aAssetName] = lAsset;
            }
            return (T)lAsset;
        }

        private static FileStream Open(string aPath)
        {
            if (!File.Exists(aPath))
            {
                throw new ContentLoadException("File not found: " + aPath);
            }
            return File.OpenRead(aPath);
        }

        private static int BigEndian(byte[] aBytes, int aIndex)
        {
            return (aBytes[aIndex] << 24) | (aBytes[aIndex + 1] << 16) | (aBytes[aIndex + 2] << 8) | aBytes[aIndex + 3];
        }

        public string RootDirectory { get { return fRootDirectory; } set { fRootDirectory = value; } }
    }
}
