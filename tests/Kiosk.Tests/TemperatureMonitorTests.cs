/*
 * Drives TemperatureMonitorService with a test sensor board. Zone 1 covers the Cooler and Freezer
 * areas, with a max of 41, an offset of -1 and a shutdown time in minutes chosen per test. Product
 * A1 is in Cooler and gets locked, while B2 on Shelf never does. Zone 1 reads 45 + (-1) = 44,
 * above 41, so it locks at once with shutdown 0 and counts down with shutdown 5. The tests also
 * check unlocking by reset, the countdown clearing when the zone cools, and the lock being
 * reapplied after a sync clears it.
 */
using DataModel;
using DataModel.Repositories;
using Service.Device;
using Service.TemperatureMonitor;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Kiosk.Tests
{
    public class TemperatureMonitorTests
    {
        // Stands in for the VE sensor board (a serial device): zone readings set by the test.
        private sealed class TestSensorBoard : DeviceAbstract, ISensorBoard
        {
            public event EventHandler DoorOpened;
            public event EventHandler DoorClosed;
            /// <summary>
            /// Zones 3 to 5 have no reading (null).
            /// </summary>
            public Dictionary<int, decimal?> Readings = new Dictionary<int, decimal?> { { 1, 45M }, { 2, 38M }, { 3, null }, { 4, null }, { 5, null } };

            /// <summary>
            /// A null reading plus an offset stays null. The offsets must hold every zone key from
            /// 1 to 5, or the indexer throws.
            /// </summary>
            public Dictionary<int, decimal?> GetTemperatures(Dictionary<int, decimal?> offsets) => Readings.ToDictionary(x => x.Key, x => x.Value + offsets[x.Key]);
        }

        private static (TemperatureMonitorService, EquipmentRepositorySqlite, TestSensorBoard) NewMonitor(string shutdownMinutes)
        {
            var repository = TestDatabase.NewRepository();
            repository.UpsertProduct(new Product { Code = "A1", Name = "Water", Area = "Cooler" });
            repository.UpsertProduct(new Product { Code = "B2", Name = "Chips", Area = "Shelf" });
            var configuration = ServicesTests.NewConfiguration(repository, ("TempMonitor.1.Areas", "Cooler, Freezer"),
                ("TempMonitor.1.Max", "41"), ("TempMonitor.1.Offset", "-1"), ("TempMonitor.1.Shutdown", shutdownMinutes));
            IDeviceService deviceService = new DeviceService();
            var board = new TestSensorBoard();
            deviceService.AddDevice(board);
            return (new TemperatureMonitorService(deviceService, configuration, repository), repository, board);
        }

        [Fact]
        public void ZoneAboveItsMaxForItsShutdownTimeLocksItsAreaAndResetUnlocks()
        {
            // Shutdown 0 means a zone above its max locks on the first check.
            var (monitor, repository, board) = NewMonitor("0");
            monitor.Start();

            TestDatabase.WaitUntil(() => repository.GetProduct("A1").TempLock);
            Assert.False(repository.GetProduct("B2").TempLock);
            Assert.True(monitor.TemperatureMonitors.Single(x => x.Id == 1).Locked);
            // The reported value has the offset applied: 45 + (-1) = 44.
            Assert.Equal(44M, monitor.GetTemperatures()[1]);

            // The new reading of 38 gives 37, under 41, so the reset is not undone by the next
            // check.
            board.Readings[1] = 38M;
            monitor.ResetTempSensorLock(1);
            Assert.False(repository.GetProduct("A1").TempLock);
            Assert.False(monitor.TemperatureMonitors.Single(x => x.Id == 1).Locked);
        }

        [Fact]
        public void ZoneCountsDownBeforeLockingAndStopsWhenItCoolsDown()
        {
            var (monitor, repository, board) = NewMonitor("5");
            monitor.Start();

            TestDatabase.WaitUntil(() => monitor.CountDownForLockout[1] != null);
            // A 5-minute shutdown starts a countdown whose remaining time lies between 4 and 5
            // minutes.
            Assert.InRange(monitor.CountDownForLockout[1].Value, TimeSpan.FromMinutes(4), TimeSpan.FromMinutes(5));
            Assert.False(repository.GetProduct("A1").TempLock);

            // 40 - 1 = 39, at or under 41, so the countdown clears to null without locking.
            board.Readings[1] = 40M;
            TestDatabase.WaitUntil(() => monitor.CountDownForLockout[1] == null);
            Assert.False(monitor.TemperatureMonitors.Single(x => x.Id == 1).Locked);
        }

        [Fact]
        public void LockIsAppliedAgainAfterAProductSyncClearsIt()
        {
            var (monitor, repository, board) = NewMonitor("0");
            monitor.Start();
            TestDatabase.WaitUntil(() => repository.GetProduct("A1").TempLock);

            // The middleware's product sync writes products back with TempLock false.
            repository.UpsertProduct(new Product { Code = "A1", Name = "Water", Area = "Cooler" });
            Assert.False(repository.GetProduct("A1").TempLock);
            // Reapplies the lock synchronously; the next line reads it back with no wait.
            monitor.StartCheckLockout();
            Assert.True(repository.GetProduct("A1").TempLock);
        }
    }
}
