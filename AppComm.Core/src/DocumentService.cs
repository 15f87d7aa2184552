using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelrimex.AppComm.Core.DocumentWebClient;
using PCLStorage;

namespace Pelrimex.AppComm.Core
{
    /// <summary>
    /// Represents the communication façade for documents with an external service.
    /// </summary>
    public class DocumentService : CoreServiceBase
    {
        private readonly DocumentServiceClient serviceClient;
        private readonly Cache xmlCacheDocumentInfo;
        private readonly Cache xmlCacheDocumentFile;
        /// <summary>
        /// The memory caches use the same keys as the on-disk caches, so a key missing from memory
        /// is looked up on disk under the same string.
        /// </summary>
        private readonly Dictionary<string, DocumentInfo[]> memoryCacheDocumentInfo;
        private readonly Dictionary<string, byte[]> memoryCacheDocumentFile;

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="Pelrimex.AppComm.Core.DocumentService"/> class.
        /// </summary>
        /// <param name="servicesBaseUrl">The services base URL.</param>
        /// <param name="employeeNumber">The employee number.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="servicesBaseUrl"/> is null.</exception>
        public DocumentService(string servicesBaseUrl, int employeeNumber, string password)
            : base(employeeNumber)
        {
            if (servicesBaseUrl == null)
                throw new ArgumentNullException("servicesBaseUrl");

            // The base URL is joined to the service file name by plain concatenation, so it must
            // end with a path separator: a base ending in "/svc/" gives
            // "/svc/DocumentService.svc".
            serviceClient = new DocumentServiceClient(servicesBaseUrl + "DocumentService.svc", employeeNumber, password);
            xmlCacheDocumentInfo = new Cache(CacheObject.DocumentInfo);
            xmlCacheDocumentFile = new Cache(CacheObject.DocumentFile);
            memoryCacheDocumentInfo = new Dictionary<string, DocumentInfo[]>();
            memoryCacheDocumentFile = new Dictionary<string, byte[]>();
        }

        #endregion

        #region DocumentInfo

        /// <summary>
        /// Asynchronously gets the infos about all available documents.
        /// </summary>
        /// <returns>A task that represents the asynchronous get operation.</returns>
        public async Task<DocumentInfo[]> GetInfosAsync()
        {
            // The service call comes first; if it throws, neither cache is touched and the last
            // stored infos stay readable through GetInfosCachedAsync.
            var infos = await serviceClient.GetInfosAsync();

            var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key
            await UpdateInfosCacheAsync(cacheKey, infos);

            // Pruning runs only after the infos cache was rewritten and only for a non-null
            // result; an empty array still prunes and so removes every cached file.
            if (infos != null)
                await RemoveNotNeededFileCacheAsync(infos.Select(x => x.Id).ToList());

            return infos;
        }

        /// <summary>
        /// Asynchronously gets the infos about all available documents pulled from cache.
        /// </summary>
        /// <returns>A task that represents the asynchronous get operation.</returns>
        public async Task<DocumentInfo[]> GetInfosCachedAsync()
        {
            var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key

            DocumentInfo[] infos;
            if (!memoryCacheDocumentInfo.TryGetValue(cacheKey, out infos))
            {
                var observableInfos = await xmlCacheDocumentInfo.ReadItemsByKeyAsync<DocumentInfo>(cacheKey);
                // A disk miss (null) is not put into memory, so the next call reads the disk
                // again.
                if (observableInfos != null)
                {
                    infos = observableInfos.ToArray();
                    memoryCacheDocumentInfo[cacheKey] = infos;
                }
            }
            return infos;
        }

        /// <summary>
        /// Asynchronously updates the cached xml and memory infos for all documents.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="infos">The infos to store.</param>
        /// <returns>A task that represents the asynchronous update operation.</returns>
        private async Task UpdateInfosCacheAsync(string cacheKey, DocumentInfo[] infos)
        {
            // update xml & memory cache only if a valid cache key was computed
            if (cacheKey != null)
            {
                // A null result is stored as null, as the other services store theirs.
                await xmlCacheDocumentInfo.UpdateItemsByKeyAsync<DocumentInfo>(cacheKey, infos != null ? new System.Collections.ObjectModel.ObservableCollection<DocumentInfo>(infos) : null);
                memoryCacheDocumentInfo[cacheKey] = infos;
            }
        }

        /// <summary>
        /// Asynchronously marks the document with the specified id as deleted.
        /// This should hide the document for future requests by default.
        /// </summary>
        /// <param name="id">The document's id.</param>
        /// <returns>A task that represents the asynchronous mark operation.</returns>
        public async Task MarkAsDeletedAsync(Guid id)
        {
            // hide info inside of res
            var res = await GetInfosCachedAsync();
            // A missing or empty cached list is left as it is; otherwise the document is dropped
            // and the shorter list is written back under the same key.
            if (res != null && res.Any())
            {
                res = res.Where(x => x.Id != id).ToArray(); // remove document (it can be new only once)
                await UpdateInfosCacheAsync(CreateCacheKey(null), res);
            }

            // remove file from cache
            await RemoveFileCacheAsync(CreateCacheKey(id));

            // Both local caches are changed before the server call, so if this call throws, the
            // document stays hidden locally and its file stays removed until GetInfosAsync
            // rewrites the list.
            await serviceClient.MarkAsDeletedAsync(id);
        }

        /// <summary>
        /// Asynchronously marks the document with the specified id as read.
        /// This should flag the document as "read" for future requests.
        /// </summary>
        /// <param name="id">The document's id.</param>
        /// <returns>A task that represents the asynchronous mark operation.</returns>
        public async Task MarkAsReadAsync(Guid id)
        {
            await serviceClient.MarkAsReadAsync(id);
        }

        /// <summary>
        /// Asynchronously marks the document with the specified id as acknowledged.
        /// This should flag the document as "acknowledged" for future requests.
        /// </summary>
        /// <param name="id">The document's id.</param>
        /// <returns>A task that represents the asynchronous mark operation.</returns>
        public async Task MarkAsAcknowledged(Guid id)
        {
            await serviceClient.MarkAsAcknowledged(id);
        }

        #endregion

        #region DocumentFile

        /// <summary>
        /// Asynchronously gets the file of the document with the given id.
        /// The file is got from the backend.
        /// </summary>
        /// <param name="documentId">The document's id.</param>
        /// <returns>A task that represents the asynchronous get operation.</returns>
        public async Task<byte[]> GetFileAsync(Guid documentId)
        {
            // Item1 is read as the content stream and Item2 as its length in bytes; the buffer is
            // sized from Item2 before reading.
            var streamAndLength = await serviceClient.GetFileAsync(documentId);
            byte[] bytes;
            using (var stream = streamAndLength.Item1)
            {
                bytes = new byte[streamAndLength.Item2];
                var offset = 0;
                // Reads until the buffer is full or the stream ends. Example: Item2 = 1000 with
                // reads of 400 and 600 gives offset 400, then 1000, and the loop stops. If the
                // stream ends early, the remaining bytes stay zero and the full-length array is
                // still cached and returned. A length of 0 skips the loop and caches an empty
                // array.
                while (bytes.Length - offset > 0)
                {
                    var read = await stream.ReadAsync(bytes, offset, bytes.Length - offset);
                    if (read == 0)
                        break;
                    offset += read;
                }
            }

            // The key must be built the same way as in GetFileCachedAsync and
            // RemoveNotNeededFileCacheAsync, or the cached file is neither found nor pruned.
            var cacheKey = CreateCacheKey(documentId);
            await UpdateFileCacheAsync(cacheKey, bytes);

            return bytes;
        }

        /// <summary>
        /// Asynchronously gets the file of the document with the given id.
        /// The file is pulled from cache.
        /// </summary>
        /// <param name="documentId">The document's id.</param>
        /// <returns>A task that represents the asynchronous get operation.</returns>
        public async Task<byte[]> GetFileCachedAsync(Guid documentId)
        {
            var cacheKey = CreateCacheKey(documentId);

            byte[] bytes;
            if (!memoryCacheDocumentFile.TryGetValue(cacheKey, out bytes))
            {
                bytes = await xmlCacheDocumentFile.ReadItemByKeyAsync<byte[]>(cacheKey);
                // A null disk result is stored too, so later calls return null from memory without
                // reading the disk until GetFileAsync writes this key.
                memoryCacheDocumentFile[cacheKey] = bytes;
            }
            return bytes;
        }

        /// <summary>
        /// Asynchronously updates the cached xml and memory file of the document with the given id.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="bytes">The file to store.</param>
        /// <returns>A task that represents the asynchronous update operation.</returns>
        private async Task UpdateFileCacheAsync(string cacheKey, byte[] bytes)
        {
            // update xml & memory cache only if a valid cache key was computed
            if (cacheKey != null)
            {
                await xmlCacheDocumentFile.UpdateItemByKeyAsync(cacheKey, bytes);
                memoryCacheDocumentFile[cacheKey] = bytes;
            }
        }

        /// <summary>
        /// Asynchronously removes the cached xml and memory file of the document with the given id.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <returns>A task that represents the asynchronous remove operation.</returns>
        private async Task RemoveFileCacheAsync(string cacheKey)
        {
            // remove xml & memory cache only if a valid cache key was computed
            if (cacheKey != null)
            {
                await xmlCacheDocumentFile.RemoveItemByKeyAsync<byte[]>(cacheKey);
                memoryCacheDocumentFile.Remove(cacheKey);
            }
        }

        /// <summary>
        /// Asynchronously removes the cached xml and memory file for each document which is not present in the given collection of ids.
        /// </summary>
        /// <param name="newDocumentIds">New document ids.</param>
        /// <returns>A task that represents the asynchronous remove operation.</returns>
        private async Task RemoveNotNeededFileCacheAsync(List<Guid> newDocumentIds)
        {
            if (newDocumentIds != null)
            {
                // Keys of the documents still listed by the service; every cached file whose key
                // is not among them is deleted from disk and from memory. An empty list clears all
                // cached files.
                var newDocumentIdKeys = newDocumentIds.Select(x => CreateCacheKey(x)).ToList();

                // get all xml cache keys on the disc
                var xmlCacheItems = await xmlCacheDocumentFile.ReadAllItemsAsync<byte[]>();
                if (xmlCacheItems != null && xmlCacheItems.Any())
                {
                    var xmlCacheKeys = xmlCacheItems.Select(x => x.Key).ToList(); // <--- xml cache keys
                    var notNeededXmlCacheKeys = xmlCacheKeys.Where(x => !newDocumentIdKeys.Contains(x)).ToList(); // <--- not needed cache keys
                    if (notNeededXmlCacheKeys.Any())
                    {
                        await xmlCacheDocumentFile.RemoveItemsByKeysAsync<byte[]>(notNeededXmlCacheKeys);
                    }
                }

                // now do the same for the memory cache
                if (memoryCacheDocumentFile.Any())
                {
                    // The keys are copied first because a Dictionary cannot be modified while its
                    // Keys collection is being enumerated.
                    var memoryCacheKeys = memoryCacheDocumentFile.Keys.ToList(); // <--- memory cache keys
                    var notNeededMemoryCacheKeys = memoryCacheKeys.Where(x => !newDocumentIdKeys.Contains(x)).ToList(); // <--- not needed cache keys
                    foreach (var notNeededMemoryCacheKey in notNeededMemoryCacheKeys.ToList())
                    {
                        memoryCacheDocumentFile.Remove(notNeededMemoryCacheKey);
                    }
                }
            }
        }

        #endregion
    }
}
