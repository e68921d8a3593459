// Small working replacement for XNA's Microsoft.Xna.Framework.Storage, which MonoGame does not
// have. The selector chooses the machine's disk at once, and each container is a folder under
// the user's local application data.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        public bool IsConnected => true;

        // Task is an IAsyncResult whose wait handle is signalled once the result is set.
        private static Task<T> Completed<T>(T value, AsyncCallback callback, object state)
        {
            var source = new TaskCompletionSource<T>(state);
            source.SetResult(value);
            callback?.Invoke(source.Task);
            return source.Task;
        }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
            => Completed(new StorageDevice(), callback, state);

        public static StorageDevice EndShowSelector(IAsyncResult result) => ((Task<StorageDevice>)result).Result;

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), displayName);
            Directory.CreateDirectory(folder);
            return Completed(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result) => ((Task<StorageContainer>)result).Result;
    }

    public sealed class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder) { this.folder = folder; }

        public bool FileExists(string file) => File.Exists(Path.Combine(folder, file));

        public void DeleteFile(string file) => File.Delete(Path.Combine(folder, file));

        public Stream CreateFile(string file) => File.Create(Path.Combine(folder, file));

        public Stream OpenFile(string file, FileMode mode) => File.Open(Path.Combine(folder, file), mode);

        public void Dispose() { }
    }
}
