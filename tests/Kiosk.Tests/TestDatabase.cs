using DataModel.Repositories;
using System;
using System.IO;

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
