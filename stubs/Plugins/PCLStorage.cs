// Stand-in for the PCLStorage plugin, which NuGet does not serve here: the device's local app
// storage as a folder on disk (the platform's local application data folder, "AppComm" below it).
// Only what AppComm.Core's Cache calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum CreationCollisionOption
    {
        ReplaceExisting,
        OpenIfExists
    }

    public interface IFile
    {
        string Name { get; }

        Task<Stream> OpenAsync(FileAccess fileAccess);

        Task DeleteAsync();
    }

    public interface IFolder
    {
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option);

        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);

        /// <summary>
        /// Returns null when no file of that name exists.
        /// </summary>
        Task<IFile> GetFileAsync(string name);

        Task<IList<IFile>> GetFilesAsync();
    }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public static class FileSystem
    {
        public static IFileSystem Current { get; } = new DiskFileSystem();

        private class DiskFileSystem : IFileSystem
        {
            // Read on every access, so a host or test that points the local application data
            // folder elsewhere (XDG_DATA_HOME) gets its own storage.
            public IFolder LocalStorage => new DiskFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "AppComm"));
        }
    }

    internal class DiskFolder : IFolder
    {
        private readonly string path;

        public DiskFolder(string path)
        {
            this.path = path;
            Directory.CreateDirectory(path);
        }

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option)
        {
            // An existing folder is always opened.
            return Task.FromResult<IFolder>(new DiskFolder(Path.Combine(path, desiredName)));
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var file = new DiskFile(Path.Combine(path, desiredName));
            if (option == CreationCollisionOption.ReplaceExisting || !File.Exists(file.FilePath))
                File.WriteAllBytes(file.FilePath, new byte[0]);
            return Task.FromResult<IFile>(file);
        }

        public Task<IFile> GetFileAsync(string name)
        {
            var filePath = Path.Combine(path, name);
            return Task.FromResult<IFile>(File.Exists(filePath) ? new DiskFile(filePath) : null);
        }

        public Task<IList<IFile>> GetFilesAsync()
        {
            return Task.FromResult<IList<IFile>>(Directory.GetFiles(path).Select(x => (IFile)new DiskFile(x)).ToList());
        }
    }

    internal class DiskFile : IFile
    {
        public DiskFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        public string Name => Path.GetFileName(FilePath);

        public Task<Stream> OpenAsync(FileAccess fileAccess)
        {
            return Task.FromResult<Stream>(new FileStream(FilePath, FileMode.Open, fileAccess, FileShare.ReadWrite | FileShare.Delete));
        }

        public Task DeleteAsync()
        {
            File.Delete(FilePath);
            return Task.CompletedTask;
        }
    }
}
