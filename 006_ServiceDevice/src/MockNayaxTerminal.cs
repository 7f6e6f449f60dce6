using System;

namespace Service.Device
{
    /// <summary>
    /// Used when no Nayax terminal is configured. Sessions are logged and get no reply.
    /// </summary>
    public class MockNayaxTerminal : DeviceAbstract, INayaxTerminal
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public event EventHandler<string> CardRead;

        public event EventHandler SessionBegin;

        public event EventHandler<bool> SaleTransactionCompleted;

        public void SaleSession(decimal amount)
        {
            logger.Info($"Mock Nayax Terminal - sale session for {amount}");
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
