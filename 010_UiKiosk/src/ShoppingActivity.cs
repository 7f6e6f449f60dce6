/*
 * Handles kiosk input while the shopping screen has focus: Focus attaches barcode, card-reader and
 * fingerprint handlers and Unfocus detaches them, and each event either adds a product to the cart
 * or passes the input to the checkout or stored-value activity fetched from the session service. A
 * swipe, payment barcode or identified fingerprint goes to checkout when the cart can check out.
 * Otherwise it goes to the stored-value activity when the credit client has account management,
 * and Completed is then raised. Scanned barcodes are matched against each product's
 * comma-separated barcode list. AddItem applies the temperature-lock and age-restriction checks
 * before the cart service receives the item. Focus must run before Unfocus, because Unfocus uses
 * the device references that Focus stores.
 */
using DataModel;
using DataModel.Repositories;
using Service.CreditHandler;
using Service.Device;
using Service.Session;
using System;
using NLog;
using Service.ShoppingCart;
using System.Linq;
using System.Runtime.CompilerServices;
using Service.Configuration;
using Service.Configuration.Enums;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    public class ShoppingActivity : IShoppingActivity
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These device references are filled in by Focus, not by the constructor, and Unfocus
        /// reads them again to remove the same handlers.
        /// </summary>
        IBarcodeScanner barcodeScanner;
        ICreditHandlerService creditHandler;
        IDeviceService deviceService;
        IEquipmentRepository equipmentRepository;
        IFingerprintScanner fingerprintScanner;
        Service.Fingerprint.IFingerprintService fingerprintService;
        ISessionService sessionService;
        IShoppingCartService shoppingCartService;
        IMagneticStripeReader magneticStripeReader;
        IConfigurationService configurationService;

        /// <summary>
        /// Raised only when a swipe, payment barcode or fingerprint is handed to the stored-value
        /// activity.
        /// </summary>
        public event EventHandler Completed;
        /// <summary>
        /// Relays reader errors with this activity as the sender instead of the reader.
        /// </summary>
        public event EventHandler<CardReadErrorTypes> CardReadError;

        /// <summary>
        /// Starts true, so the activity reads as finished until Focus clears it; Complete sets it
        /// true again after emptying the cart.
        /// </summary>
        public bool IsCompleted { get; set; } = true;
        public bool IsFocused { get; private set; }
        public bool HasTimer { get { return true; } }

        public bool OperatorMenuLogin {get; set;  }

        public bool isAgeRestrictionEnabled { get; set; }

        /// <summary>
        /// Only the services are injected; the device handles are resolved later, each time Focus
        /// runs.
        /// </summary>
        public ShoppingActivity(
            IEquipmentRepository equipmentRepository, 
            ISessionService sessionService,
            IDeviceService deviceService,
            ICreditHandlerService creditHandler,
            IShoppingCartService shoppingCartService,
            Service.Fingerprint.IFingerprintService fingerprintService,
            IConfigurationService configurationService
        )
        {
            this.sessionService = sessionService;
            this.creditHandler = creditHandler;
            this.deviceService = deviceService;
            this.shoppingCartService = shoppingCartService;
            this.equipmentRepository = equipmentRepository;
            this.fingerprintService = fingerprintService;
            this.configurationService = configurationService;
        }
        public void Focus()
        {
            IsFocused = true;
            IsCompleted = false;
            logger.Info("ShoppingActivity Focus - Attaching BCS/MSR/FP");

                barcodeScanner = deviceService?.GetDevice<IBarcodeScanner>();
                barcodeScanner.BarcodeScanned += BarcodeScanner_BarcodeScanned;
                
                magneticStripeReader = deviceService?.GetDevice<IMagneticStripeReader>();
                magneticStripeReader.CardRead += MagneticStripeReader_MagstripeScanned;
                magneticStripeReader.CardReadError += MagneticStripeReader_CardReadError;

                fingerprintScanner = deviceService?.GetDevice<IFingerprintScanner>();
                fingerprintScanner.FingerprintScanned += FingerPrintScanner_FingerPrintScanned;

                // Contactless EMV reading starts only when three things hold: the reader
                // implements IEmvReader, it reports NFC enabled, and the credit handler also
                // reports NFC.
                if (magneticStripeReader is IEmvReader && ((IEmvReader)magneticStripeReader).IsNFCEnabled() && creditHandler.HasNFC())
                {
                    ((IEmvReader)magneticStripeReader).StartEmv(0.1M);
                }

            // A payment client that raises its own swipe events feeds the same handler as the
            // hardware reader, so a swipe arriving by either path is routed the same way.
            if(creditHandler.Client is CastlesPay)
            {
                var castles = (CastlesPay)creditHandler.Client;
                castles.CardSwiped += MagneticStripeReader_MagstripeScanned;
            }
            else if(creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped += MagneticStripeReader_MagstripeScanned;
            }
        }
        /// <summary>
        /// Forwards the reader's error type unchanged to subscribers of this activity's
        /// CardReadError.
        /// </summary>
        private void MagneticStripeReader_CardReadError(object sender, CardReadErrorTypes e)
        {
           CardReadError?.Invoke(this, e);
        }
        /// <summary>
        /// Reverses Focus using the stored device references; IsCompleted is left as it is.
        /// </summary>
        public void Unfocus()
        {
            IsFocused = false;
            logger.Info("ShoppingActivity Unfocus - Detaching BCS/MSR/FP");
                barcodeScanner.BarcodeScanned -= BarcodeScanner_BarcodeScanned;
                magneticStripeReader.CardRead -= MagneticStripeReader_MagstripeScanned;
                magneticStripeReader.CardReadError -= MagneticStripeReader_CardReadError;
                fingerprintScanner.FingerprintScanned -= FingerPrintScanner_FingerPrintScanned;

            if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped -= MagneticStripeReader_MagstripeScanned;
            }

            // StopEmv is called for any IEmvReader, including when Focus did not start EMV because
            // NFC was unavailable.
            if (magneticStripeReader is IEmvReader)
            {
                ((IEmvReader)magneticStripeReader).StopEmv();
            }
        }
        /// <summary>
        /// Routing order is checkout first, then account lookup, then clearing the client's swipe.
        /// If none applies, for example when the cart cannot check out, there is no account
        /// management and the client has no swipe interface, the card data is dropped.
        /// </summary>
        private void MagneticStripeReader_MagstripeScanned(object sender, CardData e)
        {
            // Recorded before any routing, so every swipe counts as session activity even when
            // nothing else happens.
            sessionService.ActivityDetected(this, $"ShoppingActivity OnActivity - MSR Swipe Read");

            if (shoppingCartService.CanCheckout())
            {
                logger.Warn("ShoppingActivity - MagneticStripeReader detected card swipe, cart is eligible for checkout");
                // The checkout activity receives the same card data, with this activity as the
                // sender.
                sessionService.GetActivity<ICheckoutActivity>(true)
                    .MagneticStripeReader_MagstripeScanned(this, e);
            }
            else if (creditHandler.Client.HasAccountManagement())
            {
                logger.Warn("ShoppingActivity - MagneticStripeReader detected card swipe while unable to checkout - assuming account lookup");
                sessionService.GetActivity<IStoredValueActivity>(true)
                    .MagneticStripeReader_MagstripeScanned(this, e);
                // Raised after the hand-off, so by the time subscribers run, the stored-value
                // activity already holds the swipe.
                Completed?.Invoke(this, EventArgs.Empty);
            }
            else if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).ClearCardSwipe();
            }
        }
        /// <summary>
        /// A product match is tested first, so a code listed on a product is never treated as a
        /// payment barcode. A payment barcode that can neither check out nor start an account
        /// lookup is ignored without any log or alert.
        /// </summary>
        public void BarcodeScanner_BarcodeScanned(object sender, string barcode)
        {
            sessionService.ActivityDetected(this, $"ShoppingActivity OnActivity - Barcode Scanned");
            try
            {
                // GetProductByBarcode also returns null after an internal error, so a repository
                // failure falls through to the payment and invalid-barcode checks.
                Product product = GetProductByBarcode(barcode);

                if (product != null)
                {
                    logger.Info($"ShoppingActivity - Product Barcode scanned successfully, {product.Name} - {barcode} @ {product.Price.ToString("c")}");
                    // Scanned items use slot number 0.
                    AddItem(product, barcode, 0);
                }
                else if (creditHandler.IsBarcodePayment(barcode))
                {
                    if (shoppingCartService.CanCheckout())
                    {
                        logger.Info("ShoppingActivity BarcodeScanned - Payment Barcode detected, cart is eligible to checkout");
                        sessionService.GetActivity<ICheckoutActivity>(true).BarcodeScanner_BarcodeScanned(this, barcode);
                    }
                    else if (creditHandler.Client.HasAccountManagement())
                    {
                        logger.Info("ShoppingActivity BarcodeScanned - Payment Barcode scanned while unable to checkout - assuming account lookup");
                        sessionService.GetActivity<IStoredValueActivity>(true).BarcodeScanner_BarcodeScanned(this, barcode);
                        Completed?.Invoke(this, EventArgs.Empty);
                    }
                }
                else
                {
                    string message = $"ShoppingActivity BarcodeScanned - Invalid Barcode Scanned {barcode}";
                    logger.Warn(message);
                    // An invalid code raises an InvalidBarcode alert and also records activity
                    // with the same message text.
                    sessionService.ActivityAlert("InvalidBarcode", message);
                    sessionService.ActivityDetected(this, message);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so that a failing scan does not reach the
                // scanner's event source.
                logger.Error(ex, "ShoppingActivity BarcodeScanned Error: An unhandled exception occurred while scanning barcodes");
            }
        }
        /// <summary>
        /// Identification happens here only to choose a route; the raw fingerprint data is then
        /// passed on, and the stored-value activity's handler identifies it again. A match that can
        /// neither check out nor use account management does nothing.
        /// </summary>
        private void FingerPrintScanner_FingerPrintScanned(object sender, FingerprintData fingerprintData)
        {
            try
            {
                sessionService.ActivityDetected(this, "StoredValueActivity FingerprintScanned");
                logger.Info($"StoredValueActivity FingerprintScanned - Fingerprint scanned successfully, performing lookup");
                var fingerprint = fingerprintService.IdentifyFingerprint(fingerprintData.Fmd);
                
                if (fingerprint != null)
                {               
                    if (shoppingCartService.CanCheckout())
                    {
                        logger.Warn("ShoppingActivity - FingerprintScanned and identified, cart is eligible for checkout");
                        sessionService.GetActivity<ICheckoutActivity>(true)
                        .FingerPrintScanner_FingerPrintScanned(this, fingerprintData);
                    }

                    else if (creditHandler.Client.HasAccountManagement())
                    {
                        logger.Warn("ShoppingActivity - FingerprintScanned while unable to checkout - assuming account lookup");
                        sessionService.GetActivity<IStoredValueActivity>(true)
                       .FingerPrintScanner_FingerPrintScanned(this, fingerprintData);
                        Completed?.Invoke(this, EventArgs.Empty);
                    }

                }
                else
                {
                    sessionService.ActivityDetected(this, "StoredValueActivity - Fingerprint Lookup Failed");
                    logger.Warn("StoredValueActivity FingerprintScanned - FingerprintScanned - Successful scan, lookup, match failed");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"StoredValueActivity FingerprintScanned - An unhandled exception has occurred");
            }
        }

        /// <summary>
        /// Filters in two stages. A cheap substring test on the raw Barcodes string runs first,
        /// ToList materialises those candidates, and then each candidate is kept only on an exact
        /// match after spaces are removed and the string is split on commas. Example: with Barcodes
        /// "123, 4567", scanning "456" passes stage one but fails stage two on ["123","4567"],
        /// while "4567" matches. The first match is returned. The result is null when nothing
        /// matches or when any exception is logged.
        /// </summary>
        public Product GetProductByBarcode(string barcode)
        {
            Product product = null;

            try{
            product = equipmentRepository.GetProducts()
                    .Where(x=> x.Barcodes.Contains(barcode)).ToList()
                    .Where(p => p.Barcodes.Replace(" ", string.Empty).Split(',').Contains(barcode))
                    .FirstOrDefault();
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"ShoppingActivity GetProductByBarcode - An unhandled exception has occurred");
            }
            return product;
        }
        /// <summary>
        /// Requires a non-null product, because TempLock is read directly. The lock flag is
        /// refreshed from the repository copy found by product code. When the product is locked,
        /// nothing is added.
        /// </summary>
        public void AddItem(Product product, string scannedBarcode, int slotNum)
        {
            sessionService.ActivityDetected(this, $"ShoppingActivity AddItem - Added item ({product?.Name} x 1) to Cart");

            // Check for TempLock - for scanned barcode products. TempLock is needed for vending logic so it can be un-disabled if UCB allows it.           
            if (product.TempLock != equipmentRepository.GetProduct(product.Code).TempLock)
            {
                product.TempLock = equipmentRepository.GetProduct(product.Code).TempLock;
            }
            if (product.TempLock)
            {
                string message = $"ShoppingActivity ProductTempLocked - Temperature Lock detected on {product.Name} ({product.Area}), cannot add to cart.";
                
                sessionService.ActivityDetected("ProductTempLocked", message);
                logger.Error(message);
                // Removes every unit of this product already in the cart. If the cart ends up
                // empty, the activity also unfocuses.
                shoppingCartService.RemoveAllItem(product);

                if (shoppingCartService.ShoppingCart.Count == 0)
                {
                    Unfocus();
                    return;
                }
            }
            else
            {
                // The category is compared as an exact string to the configured age-restriction
                // category.
                if(product.Category.ToString() == configurationService.GetValue(SettingNames.AGERESTRICTION_CATEGORY))
                {
                    // The condition reduces to "override setting is true, or the PIN has not
                    // succeeded", with the setting defaulting to true. Example: setting false and
                    // PIN succeeded gives false || (true && false) = false, so the item is added
                    // directly. Every other combination shows the age-restriction screen.
                    if (configurationService.GetValue(SettingNames.AGERESTRICTION_PIN_OVERRIDE, true) || (!configurationService.GetValue(SettingNames.AGERESTRICTION_PIN_OVERRIDE, true) && !IsAgeRestrictionPinSuccess()))
                    {
                        ShowAgeRestriction(product, scannedBarcode, slotNum);
                    }
                    else
                    {
                        shoppingCartService.AddItem(product, scannedBarcode, slotNum);
                    }
                }
                else
                {
                    shoppingCartService.AddItem(product, scannedBarcode, slotNum);
                }
            }
        }

        // The screens are reached in methods of their own, so AddItem runs where no WPF is loaded.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsAgeRestrictionPinSuccess()
        {
            // Reads the flag from the LogInViewModel resolved from the application's service
            // provider at each call.
            return App.Current.Services.GetService<LogInViewModel>().isAgeRestrictionPinSuccess;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowAgeRestriction(Product product, string scannedBarcode, int slotNum)
        {
            // This path does not call shoppingCartService.AddItem; the product, barcode and slot
            // go to the cart view model's AgeRestriction instead.
            App.Current.Services.GetService<ShoppingCartViewModel>().AgeRestriction(product, scannedBarcode, slotNum);
        }

        /// <summary>
        /// Empties the cart before marking completion; the device handlers stay attached until
        /// Unfocus.
        /// </summary>
        public void Complete()
        {
            shoppingCartService.EmptyCart();
            IsCompleted = true;
        }
    }
}
