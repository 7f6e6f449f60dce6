/*
 * Declares a session activity for device tests: sensor-board refresh, a test transaction from an
 * amount string and its reversal, reported through TestPerformed.
 */
using System;
using Service.CreditHandler;
using Service.Session;

namespace Ui.Kiosk
{
    public interface IDeviceTestsActivity : ISessionActivity
    {
        event EventHandler<DeviceTestResult> TestPerformed;
        void RefreshSensorBoard();
        void TestTransaction(string amount);
        void TestTransactionReverse(TransactionData transaction);
    }
}
