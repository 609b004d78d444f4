// Stands in for XNA 3.1's Microsoft.Xna.Framework.Storage: the storage device is a folder, which
// is connected while it exists; a container is a folder inside it.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        private string fFolder;

        internal StorageDevice(string aFolder)
        {
            fFolder = aFolder;
        }

        public StorageContainer OpenContainer(string aTitleName)
        {
            return new StorageContainer(System.IO.Path.Combine(fFolder, aTitleName));
        }

        public bool IsConnected { get { return Directory.Exists(fFolder); } }
    }

    public class StorageContainer : IDisposable
    {
        private string fPath;

        internal StorageContainer(string aPath)
        {
            fPath = aPath;
            Directory.CreateDirectory(fPath);
        }

        public void Dispose()
        {
        }

        public string Path { get { return fPath; } }

        public static string TitleLocation { get { return AppContext.BaseDirectory; } }
    }
}
