/*
 * Checks the façades' caching rules against one in-process server that every test of the class
 * shares. A Cached read returns null until a live call for the same employee and the same
 * arguments has stored a result. Listing documents removes the cached files of documents the
 * server no longer lists. Each test gets a new empty storage folder, so nothing is cached at its
 * start, while changes made on the server carry over between tests. Reads through a new façade
 * instance show the result comes from device storage and not from the instance that made the live
 * call.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Pelrimex.AppComm.Core;
using Xunit;

namespace AppComm.Tests
{
    /// <summary>
    /// The caching rules the pages rest on, through the façades as the view models call them:
    /// a new façade stands for a page opened later, reading the device's storage.
    /// </summary>
    public class CoreCacheTests
    {
        /// <summary>
        /// Static, so the server starts once for the class and not once per test. xUnit builds a
        /// new instance of the class for every test.
        /// </summary>
        private static readonly CommServer Server = CommServer.Start();

        public CoreCacheTests()
        {
            // Runs before every test, because xUnit builds a new instance for each one; a fresh
            // storage folder means no cached file from an earlier test can satisfy a read.
            CommServer.UseNewStorage();
        }

        [Fact]
        public async Task CachedDutiesAreNullUntilALiveResultIsStoredForTheSameEmployeeAndRange()
        {
            var from = DateTime.Today;
            // The range is fourteen days, today through today plus 13. The cache key is built from
            // this exact pair.
            var to = DateTime.Today.AddDays(13);
            // Nothing has been fetched into this test's new storage yet, so the cached read
            // misses.
            Assert.Null(await new DutyService(Server.Url, 4711, "bus4711").GetDutiesCachedAsync(from, to));

            // The live call is what stores the list under this employee and range.
            var live = await new DutyService(Server.Url, 4711, "bus4711").GetDutiesAsync(from, to);

            var cached = await new DutyService(Server.Url, 4711, "bus4711").GetDutiesCachedAsync(from, to);
            Assert.Equal(live.Select(x => x.ShortText), cached.Select(x => x.ShortText));
            Assert.Equal(live.Select(x => x.ServerDateTime), cached.Select(x => x.ServerDateTime));
            // A range one day longer misses even though it covers the stored one, so the key
            // matches only the exact range.
            Assert.Null(await new DutyService(Server.Url, 4711, "bus4711").GetDutiesCachedAsync(from, to.AddDays(1)));
            // Same range but another employee also misses, so the key includes the employee
            // number.
            Assert.Null(await new DutyService(Server.Url, 4712, "tram4712").GetDutiesCachedAsync(from, to));
        }

        [Fact]
        public async Task CachedSingleObjectsAreKeptPerKeyLikeLists()
        {
            Assert.Null(await new ConfigurationService(Server.Url, 4711, "bus4711").GetConfigurationSettingsCachedAsync());
            await new ConfigurationService(Server.Url, 4711, "bus4711").GetConfigurationSettingsAsync();
            await new BalanceService(Server.Url, 4711, "bus4711").GetBalanceDetailsInfoAsync(DateTime.Today, 1);

            // The configuration was cached by the live call above and now reads back with protocol
            // version 1.
            Assert.Equal(1, (await new ConfigurationService(Server.Url, 4711, "bus4711").GetConfigurationSettingsCachedAsync()).Server.ProtocolVersion);
            Assert.Equal("Overtime", (await new BalanceService(Server.Url, 4711, "bus4711").GetBalanceDetailsInfoCachedAsync(DateTime.Today, 1)).Account.Title);
            // The balance details are keyed by date and the second argument as well; changing only
            // 1 to 2 misses.
            Assert.Null(await new BalanceService(Server.Url, 4711, "bus4711").GetBalanceDetailsInfoCachedAsync(DateTime.Today, 2));
        }

        [Fact]
        public async Task ListingDocumentsPrunesTheCachedFilesOfDocumentsNoLongerListed()
        {
            var kept = Guid.Parse("0b5a6f0e-7d3c-4c55-9a52-1c2f3e4d5a03");
            var gone = Guid.Parse("0b5a6f0e-7d3c-4c55-9a52-1c2f3e4d5a01");
            var documentService = new DocumentService(Server.Url, 4711, "bus4711");
            // Fetches both files so that both are in the cache before the deletion.
            await documentService.GetFileAsync(kept);
            await documentService.GetFileAsync(gone);

            // Deleted on the server by another device.
            using (var client = new HttpClient())
            {
                // Basic authentication with the same employee number and password the façades use,
                // so the server marks the document for this employee.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("4711:bus4711")));
                (await client.PostAsync(Server.Url + "DocumentService.svc/MarkAsDeleted/" + gone, null)).EnsureSuccessStatusCode();
            }
            // Listing is the step that prunes; without it the cached file of the deleted document
            // would still be found.
            await documentService.GetInfosAsync();

            Assert.Null(await documentService.GetFileCachedAsync(gone));
            // A new façade also misses, so the file was removed from storage and not only from the
            // instance's memory.
            Assert.Null(await new DocumentService(Server.Url, 4711, "bus4711").GetFileCachedAsync(gone));
            // Pruning removes only the documents missing from the list.
            Assert.NotNull(await new DocumentService(Server.Url, 4711, "bus4711").GetFileCachedAsync(kept));
        }
    }
}
