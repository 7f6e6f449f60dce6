using DataModel.Repositories;
using System;
using System.IO;

// Serial, network and timer tests measure time: run the test classes one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Kiosk.Tests
{
    /// <summary>
    /// A repository on a fresh database file in a temp folder, created from the shipped schema.
    /// </summary>
    public static class TestDatabase
    {
        public static EquipmentRepositorySqlite NewRepository()
        {
            string file = Path.Combine(Path.GetTempPath(), "kiosk-tests", Guid.NewGuid().ToString("N"), "EquipmentDB.sqlite");
            return new EquipmentRepositorySqlite("Data Source=" + file);
        }
    }
}
