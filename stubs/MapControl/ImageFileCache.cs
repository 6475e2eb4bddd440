// Stand-in for XAML Map Control for WPF (namespace MapControl.Caching): ImageFileCache, an
// IDistributedCache that keeps each entry as a file under a folder.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;

namespace MapControl.Caching
{
    public class ImageFileCacheOptions
    {
        public string Path { get; set; }

        public TimeSpan ExpirationScanFrequency { get; set; }
    }

    public class ImageFileCache : IDistributedCache
    {
        private readonly string path;

        public ImageFileCache(ImageFileCacheOptions options, object loggerFactory = null)
        {
            // ExpirationScanFrequency and the logger factory go unused, so no scan ever deletes
            // expired files, unlike Map Control's cache, which scans at that frequency.
            path = options?.Path ?? TileImageLoader.DefaultCacheFolder;
        }

        private string GetFilePath(string key)
        {
            string name = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(key)));
            return System.IO.Path.Combine(path, name);
        }

        public byte[] Get(string key)
        {
            string file = GetFilePath(key);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public Task<byte[]> GetAsync(string key, CancellationToken token = default) => Task.FromResult(Get(key));

        /// <summary>
        /// The entry options are ignored, so nothing set here ever expires.
        /// </summary>
        public void Set(string key, byte[] value, DistributedCacheEntryOptions options)
        {
            Directory.CreateDirectory(path);
            File.WriteAllBytes(GetFilePath(key), value);
        }

        public Task SetAsync(string key, byte[] value, DistributedCacheEntryOptions options, CancellationToken token = default)
        {
            Set(key, value, options);
            return Task.CompletedTask;
        }

        public void Refresh(string key)
        {
            string file = GetFilePath(key);
            if (File.Exists(file))
            {
                File.SetLastAccessTimeUtc(file, DateTime.UtcNow);
            }
        }

        public Task RefreshAsync(string key, CancellationToken token = default)
        {
            Refresh(key);
            return Task.CompletedTask;
        }

        public void Remove(string key)
        {
            string file = GetFilePath(key);
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        public Task RemoveAsync(string key, CancellationToken token = default)
        {
            Remove(key);
            return Task.CompletedTask;
        }
    }
}
