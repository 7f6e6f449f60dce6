/*
 * Waits on the idle screen for the first customer input, hands it to the matching activity and
 * then raises Completed. Focus empties the shopping cart and subscribes to barcode, card and
 * fingerprint events, also routing a swipe credit client's CardSwiped into the same card handler;
 * Unfocus detaches them all. Card and fingerprint input go to the stored value activity only when
 * the credit client has account management, and non-payment barcodes start a shopping activity.
 */
namespace Ui.Kiosk
{
    using Service.CreditHandler;
    using Service.Device;
    using Service.Session;
    using System;

    public class IdleActivity : IIdleActivity
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private IBarcodeScanner barcodeScanner;
        private ICreditHandlerService creditHandler;
        private IDeviceService deviceService;
        private IFingerprintScanner fingerprintScanner;
        private IMagneticStripeReader magneticStripeReader;
        private ISessionService sessionService;
        private Service.ShoppingCart.IShoppingCartService shoppingCartService;

        public event EventHandler Completed;

        public bool IsCompleted { get; set; }

        public bool IsFocused { get; private set; }

        public bool HasTimer { get { return false; } }

        public IdleActivity(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandler, Service.ShoppingCart.IShoppingCartService shoppingCartService)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandler = creditHandler;
            this.shoppingCartService = shoppingCartService;

            IsCompleted = true;
        }

        public void Focus()
        {
            logger.Info("IdleActivity - Attaching BCS/MSR to Idle Activity");
            IsFocused = true;
            IsCompleted = false;

            // Every return to idle starts with an empty cart.
            shoppingCartService.EmptyCart();

            barcodeScanner = deviceService.GetDevice<IBarcodeScanner>();
            barcodeScanner.BarcodeScanned += BarcodeScanner_BarcodeScanned;

            magneticStripeReader = deviceService.GetDevice<IMagneticStripeReader>();
            magneticStripeReader.CardRead += MagneticStripeReader_MagstripeScanned;

            fingerprintScanner = deviceService.GetDevice<IFingerprintScanner>();
            fingerprintScanner.FingerprintScanned += FingerprintScanner_FingerprintScanned;

            // Swipes seen by a swipe-type credit client take the same path as reads from the
            // stripe reader.
            if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped += MagneticStripeReader_MagstripeScanned;
            }


        }

        public void Unfocus()
        {
            logger.Info("Detatching BCS/MSR from Idle Activity");
            IsFocused = false;
            // Unlike Focus, leaving the screen marks the activity completed.
            IsCompleted = true;

            barcodeScanner.BarcodeScanned -= BarcodeScanner_BarcodeScanned;
            magneticStripeReader.CardRead -= MagneticStripeReader_MagstripeScanned;
            fingerprintScanner.FingerprintScanned -= FingerprintScanner_FingerprintScanned;


            if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped -= MagneticStripeReader_MagstripeScanned;
            }
        }

        /// <summary>
        /// The card type is filled in first because routing depends on it. Only a stored value card
        /// with account management is passed on; for a swipe client, any other card is cleared.
        /// Completed is raised in every case.
        /// </summary>
        private void MagneticStripeReader_MagstripeScanned(object sender, Service.Device.CardData e)
        {

            // need to determine card type first
            creditHandler.GetCardDataType(e);

            if (creditHandler.Client.HasAccountManagement() && (e.CardType == CardType.StoredValue))
            {
                logger.Info($"IdleActivity - MSR Swipe read - Stored Value card swipe");
                sessionService.GetActivity<IStoredValueActivity>(true)
                        .MagneticStripeReader_MagstripeScanned(this, e);
            }
            else if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).ClearCardSwipe();
            }

            this.Completed?.Invoke(this, EventArgs.Empty);
        }

        private void BarcodeScanner_BarcodeScanned(object sender, string barcode)
        {
            // A payment barcode without account management is dropped but still completes idle;
            // any other barcode is passed to a new shopping activity.
            if (creditHandler.IsBarcodePayment(barcode))
            {
                if (creditHandler.Client.HasAccountManagement())
                {
                    logger.Info($"IdleActivity - Payment Barcode Scan - move to StoredValue");
                    sessionService.GetActivity<IStoredValueActivity>(true)
                    .BarcodeScanner_BarcodeScanned(this, barcode);
                }
            }
            else
            {
                logger.Info($"IdleActivity - Barcode Scan - starting new ShoppingActivity");
                var shoppingActivity = sessionService.GetActivity<IShoppingActivity>(true);
                shoppingActivity.BarcodeScanner_BarcodeScanned(shoppingActivity, barcode);
            }

            this.Completed?.Invoke(this, EventArgs.Empty);
        }

        private void FingerprintScanner_FingerprintScanned(object sender, Service.Device.FingerprintData fingerprintData)
        {
            // Without account management a fingerprint is ignored and idle stays active, because
            // Completed is only raised inside this branch.
            if (creditHandler.Client.HasAccountManagement())
            {
                logger.Info("IdleActivity FingerprintScanned - Fingerprint Scan Detected");
                sessionService.GetActivity<IStoredValueActivity>(true)
                        .FingerPrintScanner_FingerPrintScanned(this, fingerprintData);

                this.Completed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Complete()
        {
            IsCompleted = true;
        }
    }
}
