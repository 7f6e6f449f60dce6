using System;
using System.Threading.Tasks;

namespace Service.Device
{
    /// <summary>
    /// Stands in for the Nayax card terminal (no Nayax terminal driver is held): a sale session
    /// begins at once and the sale is approved for the amount asked, answered from the terminal's
    /// own thread. Info sessions are logged and get no reply.
    /// </summary>
    public class MockNayaxTerminal : DeviceAbstract, INayaxTerminal
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public event EventHandler<string> CardRead;

        public event EventHandler SessionBegin;

        public event EventHandler<bool> SaleTransactionCompleted;

        /// <summary>The amount of the last sale session, as the terminal was asked to charge it.</summary>
        public decimal SaleAmount { get; private set; }

        public void SaleSession(decimal amount)
        {
            logger.Info($"Mock Nayax Terminal - sale session for {amount}");
            SaleAmount = amount;
            Task.Run(() =>
            {
                SessionBegin?.Invoke(this, EventArgs.Empty);
                SaleTransactionCompleted?.Invoke(this, true);
            });
        }

        public void InfoSession()
        {
            logger.Info("Mock Nayax Terminal - info session");
        }

        public void CancelSession()
        {
            logger.Info("Mock Nayax Terminal - session cancelled");
        }

        public string GetSerialNumber()
        {
            return "01234567890";
        }
    }
}
