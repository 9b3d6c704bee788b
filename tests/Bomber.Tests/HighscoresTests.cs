/*
 * Tests the Highscores2 Storage singleton against a fresh temporary data folder for each test.
 * Each test attaches a storage whose online table is seeded with three scores out of order. It
 * adds scores with a network status and checks what the local and online queries return and the
 * online event. It also covers saving and reloading, autosave, the data folder fallbacks and the
 * session search status text. The constructor sets BOMBER_DATA_DIR before any Attach, and Dispose
 * clears it and deletes the folder, so no saved file carries over between tests.
 */
using System;
using System.IO;
using System.Linq;
using Highscores2;
using Microsoft.Xna.Framework;
using Xunit;

namespace Bomber.Tests
{
    /// <summary>
    /// Storage is a singleton and BOMBER_DATA_DIR is process-wide, so these tests run alone.
    /// </summary>
    [CollectionDefinition("Storage", DisableParallelization = true)]
    public class StorageCollection
    {
    }

    /// <summary>
    /// Joining the "Storage" collection keeps these tests from running at the same time as one
    /// another or as other tests in that collection, since they change a process-wide variable.
    /// </summary>
    [Collection("Storage")]
    public class HighscoresTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form gives each test instance its own folder name with no separators.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "bomber-hs-" + Guid.NewGuid().ToString("N"));

        public HighscoresTests()
        {
            // This must happen before the first Attach so that the storage reads and writes under
            // this folder.
            Environment.SetEnvironmentVariable("BOMBER_DATA_DIR", m_folder);
        }

        public void Dispose()
        {
            // The variable is cleared first, then the folder is removed recursively only if
            // something created it.
            Environment.SetEnvironmentVariable("BOMBER_DATA_DIR", null);
            if (Directory.Exists(m_folder))
            {
                Directory.Delete(m_folder, true);
            }
        }

        /// <summary>Seeds three online scores out of order, like BomberStorage's defaults.</summary>
        private class SeedingStorage : Storage
        {
            /// <summary>
            /// The seeds are added in the order b 200, a 300, c 100, so a query that returns a, b,
            /// c shows that the table was sorted and not read back in insertion order.
            /// </summary>
            protected override void LoadDefaultOnlineScores()
            {
                lock (onlineHighscores)
                {
                    onlineHighscores.Add(Score("b", 200));
                    onlineHighscores.Add(Score("a", 300));
                    onlineHighscores.Add(Score("c", 100));
                }
            }
        }

        /// <summary>
        /// Only the name and the points vary, and the date is fixed, so every ordering the tests
        /// check rests on the points value.
        /// </summary>
        private static Highscore Score(string a_name, int a_points)
        {
            return new Highscore(new DateTime(2011, 4, 1, 12, 0, 0), a_name, "", 3, a_points, 2, "");
        }

        /// <summary>
        /// Each call builds a new SeedingStorage through the factory, and that storage becomes
        /// Storage.Instance, as the reload test asserts. The autosave flag defaults to off.
        /// </summary>
        private static Storage Attach(bool a_autosave = false)
        {
            return Storage.AttachInternal(null, a_autosave, () => new SeedingStorage());
        }

        private static string[] Names(Highscore[] a_highscores)
        {
            return a_highscores.Select(h => h.Gamertag).ToArray();
        }

        /// <summary>
        /// The test adds 22 distinct point values, then a "tie" at 1000, for 23 adds in all.
        /// </summary>
        [Fact]
        public void LocalTableIsBestFirstAndCutAtTheMax()
        {
            Storage storage = Attach();
            int[] points = { 500, 100, 900, 300, 700, 200, 800, 400, 600, 1000, 50, 150, 250, 350, 450, 550, 650, 750, 850, 950, 1050, 20 };
            foreach (int p in points)
            {
                storage.AddHighscore(Score("p" + p, p), ENetworkStatus.LOCAL_ONLY);
            }
            storage.AddHighscore(Score("tie", 1000), ENetworkStatus.LOCAL_ONLY);

            Highscore[] all = storage.QueryLocalHighscores(null, null, null, null, null, 100);
            Assert.True(Storage.MaxHighscoresPerGametypeLocal >= 20);
            // The expected length is 23, capped at the per-gametype local maximum.
            Assert.Equal(Math.Min(points.Length + 1, Storage.MaxHighscoresPerGametypeLocal), all.Length);
            Assert.Equal(all.OrderByDescending(h => h.Duration).Select(h => h.Duration), all.Select(h => h.Duration));
            // "tie" was added after p1000 with the same points, and it ranks right after it, so an
            // equal score does not push ahead of an earlier one.
            Assert.Equal(new[] { "p1050", "p1000", "tie", "p950" }, Names(all).Take(4));
            // p20 is the lowest of the 23 scores, so it is the one the cut is expected to drop.
            Assert.DoesNotContain("p20", Names(all));
            // A count of 5 must return exactly the first five entries of the full table.
            Assert.Equal(Names(all).Take(5), Names(storage.QueryLocalHighscores(null, null, null, null, null, 5)));
        }

        [Fact]
        public void OnlineStatusDecidesTheOnlineTableAndTheEvent()
        {
            Storage storage = Attach();
            object raised = null;
            EventArgs args = null;
            // The game's HighScoreScreen subscribes a handler of this (object, EventArgs) shape.
            void Found(object sender, EventArgs e) { raised = sender; args = e; }
            storage.NewOnlineHighscoreFound += Found;

            // A LOCAL_ONLY score, even a high one like 5000, raises no event and stays out of the
            // online table.
            storage.AddHighscore(Score("local", 5000), ENetworkStatus.LOCAL_ONLY);
            Assert.Null(args);
            Assert.DoesNotContain("local", Names(storage.QueryOnlineHighscores(null, null, null, null, null, 100)));

            Highscore online = Score("online", 250);
            storage.AddHighscore(online, ENetworkStatus.ONLINE);
            Assert.Same(storage, raised);
            Assert.Same(online, ((HighscoreEventArgs)args).Highscore);
            // Score 250 slots between the seeds a (300) and b (200).
            Assert.Equal(new[] { "a", "online", "b", "c" }, Names(storage.QueryOnlineHighscores(null, null, null, null, null, 100)));
            // The local table holds scores of both statuses, best first: 5000 before 250.
            Assert.Equal(new[] { "local", "online" }, Names(storage.QueryLocalHighscores(null, null, null, null, null, 100)));
        }

        [Fact]
        public void SignedInProfileOnPlayerOneScoresOnline()
        {
            string name;
            ENetworkStatus status;
            Environment.SetEnvironmentVariable("BOMBER_GAMERTAG", "Ace");
            Storage.GetGamerAndNetworkInfo(PlayerIndex.One, out name, out status);
            // The variable is cleared right after the call so that player two's lookup and later
            // tests do not see it.
            Environment.SetEnvironmentVariable("BOMBER_GAMERTAG", null);
            Assert.Equal("Ace", name);
            Assert.Equal(ENetworkStatus.ONLINE, status);

            Storage.GetGamerAndNetworkInfo(PlayerIndex.Two, out name, out status);
            Assert.Equal(ENetworkStatus.LOCAL_ONLY, status);
        }

        [Fact]
        public void SavedTablesReloadInAFreshStorageWithoutReseeding()
        {
            Storage storage = Attach();
            Highscore saved = new Highscore(new DateTime(2012, 5, 6, 7, 8, 9), "Ace", "", 4, 12345, 7, "");
            storage.AddHighscore(saved, ENetworkStatus.ONLINE);
            storage.AddHighscore(Score("second", 10), ENetworkStatus.LOCAL_ONLY);
            // StartSaving is what writes both tables to the data folder, so the next Attach can
            // load them.
            storage.StartSaving();

            Storage reloaded = Attach();
            Assert.NotSame(storage, reloaded);
            Assert.Same(reloaded, Storage.Instance);
            Highscore[] local = reloaded.QueryLocalHighscores(null, null, null, null, null, 100);
            Assert.Equal(new[] { "Ace", "second" }, Names(local));
            // The tuple compares the saved fields in one assertion, so a mismatch reports all four
            // values together.
            Assert.Equal((saved.Date, saved.Score, saved.Duration, saved.Completion), (local[0].Date, local[0].Score, local[0].Duration, local[0].Completion));
            // The three seeded scores came back from the file and were not seeded a second time.
            Assert.Equal(new[] { "Ace", "a", "b", "c" }, Names(reloaded.QueryOnlineHighscores(null, null, null, null, null, 100)));
        }

        [Fact]
        public void AutosaveWritesEachAdd()
        {
            // With autosave on, the add alone reaches the file, and a fresh storage sees "auto".
            Attach(true).AddHighscore(Score("auto", 42), ENetworkStatus.LOCAL_ONLY);
            Assert.Equal(new[] { "auto" }, Names(Attach().QueryLocalHighscores(null, null, null, null, null, 100)));
            // With autosave off and no StartSaving, "manual" is never written, so the next fresh
            // storage still sees only "auto".
            Attach(false).AddHighscore(Score("manual", 43), ENetworkStatus.LOCAL_ONLY);
            Assert.Equal(new[] { "auto" }, Names(Attach().QueryLocalHighscores(null, null, null, null, null, 100)));
        }

        [Fact]
        public void DataFolderFallsBackToXdgThenHome()
        {
            string xdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            try
            {
                // BOMBER_DATA_DIR is cleared first because the test's own folder setting would
                // otherwise take precedence in these assertions.
                Environment.SetEnvironmentVariable("BOMBER_DATA_DIR", null);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", "/x");
                Assert.Equal("/x/Bomber", Storage.DataFolder);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
                Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/Bomber"), Storage.DataFolder);
            }
            finally
            {
                // The caller's XDG_DATA_HOME is restored even when an assertion fails.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", xdg);
            }
        }

        [Fact]
        public void SessionSearchRunsOnlyWhileAllowedAndFindsNone()
        {
            Storage storage = Attach();
            bool allowed = false;
            // The storage polls this delegate, so flipping the captured local between the two
            // Update calls switches the search on without replacing the delegate.
            storage.SessionCreationAllowed = () => allowed;
            storage.Update(new GameTime());
            string off = storage.NetworkStatusText;
            allowed = true;
            storage.Update(new GameTime());
            Assert.NotEqual(off, storage.NetworkStatusText);
            // Once the search is running, the status text reports a count, and "0" shows that no
            // session was found.
            Assert.Contains("0", storage.NetworkStatusText);
        }
    }
}
