/*
 * Holds the lasting options and each mode's progress, and stores them as settings.xml in the
 * "Heavy Payload" container on Engine.StorageDevice. Load reads the file when a connected device
 * has one, fills in missing high-score arrays and pads short level arrays to 18 entries. Without a
 * file it builds defaults instead. Save writes the current instance back with XmlSerializer. With
 * no connected device, Load returns defaults and Save writes nothing.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace Heavy_Payload
{
    /// <summary>
    /// XmlSerializer writes the public read/write properties below and needs the implicit public
    /// parameterless constructor. Renaming a property changes its XML element name, so existing
    /// files would no longer fill it.
    /// </summary>
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// Kept per mission; Load's defaults unlock only mission 0.
        /// </summary>
        public enum Levels
        {
            Locked,
            Unlocked,
            Complete
        }

        public enum TargetModes
        {
            Arcade,
            Advanced
        }

        protected bool fFullscreen;
        protected int fWidth;
        protected int fHeight;

        protected float fVolume;

        /// <summary>
        /// Indexed by zero-based mission number, with at least 18 entries after Load.
        /// </summary>
        protected Levels[] fArcadeLevels;
        protected int[] fArcadeHighScores;
        protected int fArcadeMission;
        protected int fArcadeDifficulty;

        protected Levels[] fAdvancedLevels;
        protected int[] fAdvancedHighScores;
        protected int fAdvancedMission;
        protected int fAdvancedDifficulty;

        protected TargetModes fTargetMode;

        public static Settings Load()
        {
            StorageContainer lSC = null;
            
            // Each step of the path chain stays null when the one before it did. Without a
            // connected device lPath is null, and the defaults below are used.
            if (Engine.StorageDevice != null && Engine.StorageDevice.IsConnected)
            {
                lSC = Engine.StorageDevice.OpenContainer("Heavy Payload");
            }

            string lString = null;
            if (lSC != null)
            {
                lString = lSC.Path;
            }

            string lPath = null;
            if (lString != null)
            {
                lPath = Path.Combine(lString, "settings.xml");
            }

            // Defaults for 18 missions per mode, with only the first unlocked. Starting high
            // scores are 25000 for Arcade and 10000 for Advanced.
            Levels[] lArcadeLevels = new Levels[18] { Levels.Unlocked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked,
                                                 Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked,
                                                 Levels.Locked, Levels.Locked };
            int[] lArcadeHighScores = new int[18] { 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000, 25000 };
            
            Levels[] lAdvancedLevels = new Levels[18] { Levels.Unlocked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked,
                                                 Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked, Levels.Locked,
                                                 Levels.Locked, Levels.Locked };
            int[] lAdvancedHighScores = new int[18] { 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000 };

            Settings lSettings;
            
            if (lPath != null && File.Exists(lPath))
            {
                FileStream lFS = File.Open(lPath, FileMode.Open, FileAccess.Read);
                XmlSerializer lXS = new XmlSerializer(typeof(Settings));
                // If deserialising fails, the container is disposed before the exception is
                // rethrown; the file stream is closed either way.
                try
                {
                    lSettings = (Settings)lXS.Deserialize(lFS);
                }
                catch
                {
                    lSC.Dispose();
                    throw;
                }
                finally
                {
                    lFS.Close();
                }
                // A file with fewer than 18 level entries is copied into the default array, so the
                // missions after it stay Locked. A last saved entry of Complete becomes Unlocked:
                // 9 saved entries with index 8 Complete give index 8 Unlocked and 9 to 17 Locked.
                // Arrays of 18 or more are kept as read.
                if (lSettings.ArcadeLevels.Length < lArcadeLevels.Length)
                {
                    for (int i = 0; i < lSettings.ArcadeLevels.Length; i++)
                    {
                        lArcadeLevels[i] = lSettings.ArcadeLevels[i];
                    }
                    if (lArcadeLevels[lSettings.ArcadeLevels.Length - 1] == Levels.Complete)
                    {
                        lArcadeLevels[lSettings.ArcadeLevels.Length - 1] = Levels.Unlocked;
                    }
                    lSettings.ArcadeLevels = lArcadeLevels;
                }
                // High scores are replaced with defaults only when the file has none.
                if (lSettings.ArcadeHighScores == null)
                {
                    lSettings.ArcadeHighScores = lArcadeHighScores;
                }
                if (lSettings.AdvancedLevels.Length < lAdvancedLevels.Length)
                {
                    for (int i = 0; i < lSettings.AdvancedLevels.Length; i++)
                    {
                        lAdvancedLevels[i] = lSettings.AdvancedLevels[i];
                    }
                    if (lAdvancedLevels[lSettings.AdvancedLevels.Length - 1] == Levels.Complete)
                    {
                        lAdvancedLevels[lSettings.AdvancedLevels.Length - 1] = Levels.Unlocked;
                    }
                    lSettings.AdvancedLevels = lAdvancedLevels;
                }
                if (lSettings.AdvancedHighScores == null)
                {
                    lSettings.AdvancedHighScores = lAdvancedHighScores;
                }
            }
            else
            {
                // First run or no file: fullscreen at 1920×1080, Arcade targeting, volume 0.8, and
                // mission 0 with difficulty 1 in both modes.
                lSettings = new Settings();
                
                lSettings.Fullscreen = true;
                lSettings.Width = 1920;
                lSettings.Height = 1080;

                lSettings.TargetMode = TargetModes.Arcade;

                lSettings.Volume = 0.8f;

                lSettings.ArcadeLevels = lArcadeLevels;
                lSettings.ArcadeHighScores = lArcadeHighScores;
                lSettings.ArcadeMission = 0;
                lSettings.ArcadeDifficulty = 1;

                lSettings.AdvancedLevels = lAdvancedLevels;
                lSettings.AdvancedHighScores = lAdvancedHighScores;
                lSettings.AdvancedMission = 0;
                lSettings.AdvancedDifficulty = 1;
            }

            // Disposed only after all reads are done; lSC is null when no device was opened.
            if (lSC != null)
            {
                lSC.Dispose();
            }

            return lSettings;
        }

        public void Save()
        {
            StorageContainer lSC = null;

            if (Engine.StorageDevice != null && Engine.StorageDevice.IsConnected)
            {
                lSC = Engine.StorageDevice.OpenContainer("Heavy Payload");
            }

            string lString = null;
            if (lSC != null)
            {
                lString = lSC.Path;
            }

            string lPath = null;
            if (lString != null)
            {
                lPath = Path.Combine(lString, "settings.xml");
            }

            // Without a path nothing is written. With one, FileMode.Create truncates any existing
            // settings.xml, and the using blocks dispose the stream, then the container, after
            // serialising.
            if (lPath != null)
            {
                using (lSC)
                using (FileStream lFS = File.Open(lPath, FileMode.Create))
                {
                    XmlSerializer lXS = new XmlSerializer(this.GetType());
                    lXS.Serialize(lFS, this);
                }
            }
        }

        public bool Fullscreen
        {
            get { return fFullscreen; }
            set { fFullscreen = value; }
        }

        public int Width
        {
            get { return fWidth; }
            set { fWidth = value; }
        }

        public int Height
        {
            get { return fHeight; }
            set { fHeight = value; }
        }

        /// <summary>
        /// A fraction from 0 to 1 in normal use; the options menu stores the chosen percentage
        /// divided by 100.
        /// </summary>
        public float Volume
        {
            get { return fVolume; }
            set { fVolume = value; }
        }

        public Levels[] ArcadeLevels
        {
            get { return fArcadeLevels; }
            set { fArcadeLevels = value; }
        }

        public int[] ArcadeHighScores
        {
            get { return fArcadeHighScores; }
            set { fArcadeHighScores = value; }
        }

        /// <summary>
        /// Zero-based Arcade mission index, last chosen or reached.
        /// </summary>
        public int ArcadeMission
        {
            get { return fArcadeMission; }
            set { fArcadeMission = value; }
        }

        /// <summary>
        /// Stored as the parsed menu value minus 1942; the default is 1.
        /// </summary>
        public int ArcadeDifficulty
        {
            get { return fArcadeDifficulty; }
            set { fArcadeDifficulty = value; }
        }

        public Levels[] AdvancedLevels
        {
            get { return fAdvancedLevels; }
            set { fAdvancedLevels = value; }
        }

        public int[] AdvancedHighScores
        {
            get { return fAdvancedHighScores; }
            set { fAdvancedHighScores = value; }
        }

        public int AdvancedMission
        {
            get { return fAdvancedMission; }
            set { fAdvancedMission = value; }
        }

        public int AdvancedDifficulty
        {
            get { return fAdvancedDifficulty; }
            set { fAdvancedDifficulty = value; }
        }

        /// <summary>
        /// Set from the options menu: Arcade when the selection reads "SIMPLE", Advanced otherwise.
        /// </summary>
        public TargetModes TargetMode
        {
            get { return fTargetMode; }
            set { fTargetMode = value; }
        }
    }
}
