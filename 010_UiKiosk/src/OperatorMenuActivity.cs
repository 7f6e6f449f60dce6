/*
 * Tracks only focus and completion state for the operator menu: Focus clears the completed flag,
 * Unfocus and Complete set it, and no devices are attached.
 */
namespace Ui.Kiosk
{
    using System;
    using Service.CreditHandler;
    using Service.Device;
    using Service.Session;
    using NLog;

    public class OperatorMenuActivity : IOperatorMenuActivity
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private ISessionService sessionService;
        private IDeviceService deviceService;
        private ICreditHandlerService creditHandler;
        private IBarcodeScanner barcodeScanner;
        private IMagneticStripeReader magneticStripeReader;

        public event EventHandler<string> ActivityDetected;
        public event EventHandler Completed;

        public bool IsCompleted { get; set; }

        public bool IsFocused { get; private set; }

        public bool HasTimer { get { return false; } }

        /// <summary>
        /// Starts completed, so the activity reads as finished until it is first focused.
        /// </summary>
        public OperatorMenuActivity()
        {
            IsCompleted = true;
        }

        public void Focus()
        {
            logger.Info("OperatorMenuActivity Focus");
            IsFocused = true;
            IsCompleted = false;
        }

        public void Unfocus()
        {
            logger.Info("OperatorMenuActivity Unfocus");
            IsFocused = false;
            IsCompleted = true;
        }

        public void Complete()
        {
            IsCompleted = true;
        }
    }
}
