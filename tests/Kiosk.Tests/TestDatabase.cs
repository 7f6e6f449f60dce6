using DataModel.Repositories;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

// Serial, network and timer tests measure time: run the test classes one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Kiosk.Tests
{
    /// <summary>
    /// A repository on a fresh database file in a temp folder, created from the shipped schema.
    /// </summary>
    public static class TestDatabase
    {
        /// <summary>
        /// The services started by earlier tests keep pool threads busy; timed tests (serial
        /// replies, timeouts) need a free pool thread at once.
        /// </summary>
        [ModuleInitializer]
        internal static void MorePoolThreads() => ThreadPool.SetMinThreads(64, 64);

        public static EquipmentRepositorySqlite NewRepository()
        {
            string file = Path.Combine(Path.GetTempPath(), "kiosk-tests", Guid.NewGuid().ToString("N"), "EquipmentDB.sqlite");
            return new EquipmentRepositorySqlite("Data Source=" + file);
        }

        /// <summary>
        /// Waits up to 15 s for work done on the services' own threads; fails the test if the
        /// condition never holds.
        /// </summary>
        public static void WaitUntil(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(15);
            while (!condition() && DateTime.Now < until)
            {
                Thread.Sleep(50);
            }
            Xunit.Assert.True(condition());
        }
    }
}
