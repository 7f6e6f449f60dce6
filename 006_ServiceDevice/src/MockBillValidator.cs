using System;
using System.Globalization;

namespace Service.Device
{
    /// <summary>
    /// Simulator used when no bill validator is configured. Bills arrive only through CashPayment.
    /// </summary>
    public class MockBillValidator : DeviceAbstract, IBillValidator
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public event EventHandler<BillValidatorEventArgs> BillInserted;

        public void EnableAcceptance()
        {
            logger.Info("Mock Bill Validator - acceptance enabled");
        }

        public void DisableAcceptance()
        {
            logger.Info("Mock Bill Validator - acceptance disabled");
        }

        /// <summary>
        /// Raises BillInserted for a whole amount such as "5"; anything else is logged and dropped.
        /// </summary>
        public void CashPayment(string amount)
        {
            if (decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value))
            {
                logger.Info($"Manual Cash Entry: {amount}");
                BillInserted?.Invoke(this, new BillValidatorEventArgs { Denomination = (int)value });
            }
            else
            {
                logger.Info($"Error - Manual Cash Entry - not an amount: {amount}");
            }
        }
    }
}
