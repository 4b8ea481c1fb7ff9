// Stand-in for Microsoft.Xna.Framework.Storage, which MonoGame does not have. A storage device is
// a folder in this user's application-data folder, made if it is missing; selecting one finishes at once.
namespace Microsoft.Xna.Framework.Storage
{
    using System;
    using System.IO;
    using System.Threading.Tasks;

    public sealed class StorageDevice
    {
        /// <summary>
        /// IsConnected is always true in this stub, while XNA reports whether the chosen storage
        /// device is still attached.
        /// </summary>
        public bool IsConnected { get { return true; } }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Finished(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return Finished(new StorageContainer(Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "BookOfBiblets", displayName)), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return ((Task<StorageContainer>)result).Result;
        }

        private static IAsyncResult Finished<T>(T value, AsyncCallback callback, object state)
        {
            TaskCompletionSource<T> source = new TaskCompletionSource<T>(state);
            source.SetResult(value);
            if (callback != null)
                callback(source.Task);
            return source.Task;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        private string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            return File.Open(Path.Combine(folder, file), mode);
        }

        public void Dispose()
        {
        }
    }
}
