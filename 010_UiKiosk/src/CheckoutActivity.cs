/*
 * Runs the kiosk checkout step. While focused, it listens to the barcode scanner, the magnetic
 * stripe reader, the fingerprint scanner and, for some credit clients, a card-swipe event. The
 * first usable payment input builds a Sale from the shopping cart and submits the shared
 * Transaction to the credit handler. Results come back as Status changes on that Transaction,
 * which Transaction_PropertyChanged turns into vending, a UDP sale message, session completion and
 * the CheckoutSuccess, CheckoutFailed and Completed events. Checkout can wait up to ten seconds
 * for a CheckoutSuccess subscriber, signalled through listenerRegister by that event's add
 * accessor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Configuration;
using Service.CreditHandler;
using Service.Device;
using Service.Fingerprint;
using Service.Session;
using Service.ShoppingCart;
using Service.UcbMonitor;
using Service.UdpMessage;

namespace Ui.Kiosk
{
    public class CheckoutActivity : ICheckoutActivity
    {
        private const string ACTIVITY_NAME = "CheckoutActivity";
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gate for every input handler. Each checkout path sets it false before submitting, so
        /// later scans are logged and ignored; only the constructor and Complete set it true again.
        /// </summary>
        private bool canCheckout = true;
        /// <summary>
        /// Guards the checkoutSuccess delegate and the listener handshake fields inside the
        /// CheckoutSuccess add and remove accessors.
        /// </summary>
        private readonly object checkoutLock = new object();

        private IBarcodeScanner barcodeScanner = null;
        private IConfigurationService configuration;
        private ICreditHandlerService creditHandler = null;
        private IDeviceService deviceService = null;
        private IEquipmentRepository equipmentRepository;
        private IFingerprintService fingerprintService;
        private IFingerprintScanner fingerprintScanner = null;
        private ISessionService sessionService = null;
        private IShoppingCartService shoppingCartService = null;
        private IMagneticStripeReader magneticStripeReader = null;
        private IUdpMessageService udpMessageService;
        private IUcbMonitorService UCBMonitorService = null;

        /// <summary>
        /// Signalled by the CheckoutSuccess add accessor. Checkout resets it and blocks on it when
        /// no success listener is attached yet; being auto-reset, one Set releases one wait.
        /// </summary>
        private AutoResetEvent listenerRegister = null;
        /// <summary>
        /// True while a checkout still lacks a CheckoutSuccess subscriber. The add accessor clears
        /// it, so after waiting Checkout reads it to tell a registration apart from a ten-second
        /// timeout.
        /// </summary>
        private bool listenerTimeout = false;

        public event EventHandler<TransactionData> CheckoutFailed;
        /// <summary>
        /// Backing delegate for CheckoutSuccess, raised from Transaction_PropertyChanged; Checkout
        /// tests it for null to decide whether to wait.
        /// </summary>
        private event EventHandler<TransactionData> checkoutSuccess;
        public event EventHandler<TransactionData> CheckoutSuccess
        {
            add
            {
                lock (checkoutLock)
                {
                    checkoutSuccess += value;
                    listenerTimeout = false;
                    // Set only after the handler is stored, so a Checkout blocked in WaitOne
                    // resumes once the new listener can already receive the result.
                    listenerRegister.Set();
                }
            }
            remove
            {
                lock (checkoutLock)
                {
                    checkoutSuccess -= value;
                }
            }
        }

        public event EventHandler<CheckoutVendStatus> CheckoutVending;
        public event EventHandler<CardReadErrorTypes> CardReadError;
        public event EventHandler Completed;

        /// <summary>
        /// Shared transaction that every checkout path fills in and submits; Complete and
        /// CheckReservation replace it with a new instance.
        /// </summary>
        public TransactionData Transaction { get; set; }
        public bool IsFocused { get; private set; }
        public bool IsCompleted { get; set; }
        public bool HasTimer => true;

        public CheckoutActivity(
            IEquipmentRepository equipmentRepository,
            ISessionService sessionService,
            IDeviceService deviceService,
            ICreditHandlerService creditHandler,
            IShoppingCartService shoppingCartService,
            IUdpMessageService udpMessageService,
            IConfigurationService configuration,
            IFingerprintService fingerprintService,
            IUcbMonitorService UCBMonitorService
        )

        {
            this.sessionService = sessionService;
            this.creditHandler = creditHandler;
            this.deviceService = deviceService;
            this.shoppingCartService = shoppingCartService;
            this.udpMessageService = udpMessageService;
            this.configuration = configuration;
            this.equipmentRepository = equipmentRepository;
            this.fingerprintService = fingerprintService;
            this.UCBMonitorService = UCBMonitorService;
            canCheckout = true;
            // Starts idle: completed, able to check out, with an Initialize transaction and an
            // unsignalled listener event, the same state Complete restores.
            IsCompleted = true;
            Transaction = new TransactionData { TransactionType = TransactionType.Initialize };
            listenerRegister = new AutoResetEvent(false);
            listenerTimeout = false;
        }

        /// <summary>
        /// Device handlers are added with +=, so Focus must be paired with Unfocus; a second Focus
        /// without one would run each handler twice per scan.
        /// </summary>
        public void Focus()
        {
            logger.Info("CheckoutActivity Focus - Attaching BCS/MSR/FP");
            IsFocused = true;
            // Marks the activity as in progress until Complete sets it back.
            IsCompleted = false;

            barcodeScanner = deviceService.GetDevice<IBarcodeScanner>();
            barcodeScanner.BarcodeScanned += BarcodeScanner_BarcodeScanned;

            magneticStripeReader = deviceService?.GetDevice<IMagneticStripeReader>();
            magneticStripeReader.CardRead += MagneticStripeReader_MagstripeScanned;
            magneticStripeReader.CardReadError += MagneticStripeReader_CardReadError;
            // Contactless reading starts only when the reader supports EMV, the reader has NFC
            // enabled and the credit handler reports NFC; the current cart total is passed as the
            // amount.
            if (magneticStripeReader is IEmvReader && ((IEmvReader)magneticStripeReader).IsNFCEnabled() && creditHandler.HasNFC())
            {
                ShoppingCartTotal cartTotal = shoppingCartService.GetShoppingCartTotal();
                ((IEmvReader)magneticStripeReader).StartEmv(cartTotal.Total);
            }

            fingerprintScanner = deviceService?.GetDevice<IFingerprintScanner>();
            fingerprintScanner.FingerprintScanned += FingerPrintScanner_FingerPrintScanned;
            // For these client types, swipes reported by the credit handler itself go into the
            // same handler as the stripe reader, so both sources follow one checkout path.
            if (creditHandler.Client is CastlesPay || creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped += MagneticStripeReader_MagstripeScanned;
            }
        }

        /// <summary>
        /// Forwards the read error and then raises Completed, ending the activity without
        /// submitting anything.
        /// </summary>
        private void MagneticStripeReader_CardReadError(object sender, CardReadErrorTypes e)
        {
            CardReadError?.Invoke(this, e);
            Completed?.Invoke(this, EventArgs.Empty);
        }

        public void Unfocus()
        {
            logger.Info("CheckoutActivity Unfocus - Detaching BCS/MSR/FP");
            IsFocused = false;

            barcodeScanner.BarcodeScanned -= BarcodeScanner_BarcodeScanned;

            magneticStripeReader.CardRead -= MagneticStripeReader_MagstripeScanned;
            magneticStripeReader.CardReadError -= MagneticStripeReader_CardReadError;
            // StopEmv is called for any EMV-capable reader, whether or not Focus started it.
            if (magneticStripeReader is IEmvReader)
            {
                ((IEmvReader)magneticStripeReader).StopEmv();
            }

            fingerprintScanner.FingerprintScanned -= FingerPrintScanner_FingerPrintScanned;

            if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped -= MagneticStripeReader_MagstripeScanned;
            }
        }

        /// <summary>
        /// Returns the activity to its idle state, so the next Focus can accept a new payment input
        /// with a fresh Initialize transaction.
        /// </summary>
        public void Complete()
        {
            canCheckout = true;
            IsCompleted = true;
            Transaction = new TransactionData() { TransactionType = TransactionType.Initialize };
        }

        public void MagneticStripeReader_MagstripeScanned(object sender, CardData cardData)
        {
            // Activity is reported before the gate check, so even ignored swipes keep the session
            // alive.
            sessionService.ActivityDetected(this, $"CheckoutActivity OnActivity - MSR Swipe Read");
            try
            {
                if (canCheckout)
                {
                    // A swipe without masked track 2 data is logged and dropped, leaving
                    // canCheckout true so the customer can swipe again.
                    if (!String.IsNullOrEmpty(cardData.Track2Masked))
                    {
                        logger.Warn("CheckoutActivity - MagneticStripeReader detected card swipe, cart is eligible for checkout");

                        creditHandler.GetCardDataType(cardData);

                        // Swipes are appended, so CardSwipes keeps each swipe accepted for this
                        // Transaction.
                        Transaction.CardSwipes.Add(cardData);
                        Transaction.TransactionMethod = TransactionMethod.Swipe;
                        Checkout();
                    }
                    else
                    {
                        logger.Error("CheckoutActivity - Missing Track2 Mask Data - unable to determine card type");
                    }
                }
                else
                {
                    logger.Warn("CheckoutActivity - MagneticStripeReader - additional scan after checkout started - ignoring");
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including any thrown from Checkout, are logged here and not rethrown
                // to the device event source.
                logger.Error(ex, "CheckoutActivity Error: An unhandled exception occurred while msr read");
            }
        }

        public void BarcodeScanner_BarcodeScanned(object sender, string barcode)
        {
            sessionService.ActivityDetected(this, $"CheckoutActivity OnActivity - Barcode Scanned");
            try
            {
                if (canCheckout)
                {
                    // A scanned code counts as payment only when it matches no product barcode and
                    // the credit handler accepts it as a payment barcode; product scans at this
                    // step fall into the else branch.
                    if (!IsProductBarcode(barcode) && creditHandler.IsBarcodePayment(barcode))
                    {
                        logger.Info("CheckoutActivity - Payment Barcode detected, cart is eligible to checkout");
                        Transaction.Barcode = barcode;
                        Transaction.TransactionMethod = TransactionMethod.Barcode;
                        Checkout();
                    }
                    else
                    {
                        logger.Info("CheckoutActivity - Invalid payment barcode Scanned " + barcode);

                    }
                }
                else
                {
                    logger.Warn("CheckoutActivity - BarcodeScanned - additional scan after checkout started - ignoring");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "CheckoutActivity Error: An unhandled exception occurred while scanning barcodes");
            }
        }

        public void FingerPrintScanner_FingerPrintScanned(object sender, FingerprintData fingerprintData)
        {
            sessionService.ActivityDetected(this, $"CheckoutActivity OnActivity - Fingerprint Scanned");
            try
            {
                if (canCheckout)
                {
                    // A null result means no stored fingerprint matched; the customer can scan
                    // again because canCheckout stays true.
                    var fingerprint = fingerprintService.IdentifyFingerprint(fingerprintData.Fmd);

                    if (fingerprint != null)
                    {
                        logger.Info("CheckoutActivity - FingerprintScanned - Successful scan & lookup - proceeding to checkout");
                        Transaction.TransactionMethod = TransactionMethod.Fingerprint;
                        // The matched record's id and token data identify the stored payment for
                        // the credit handler.
                        Transaction.TokenIdentity = fingerprint.Id.ToString();
                        Transaction.Token = fingerprint.TokenData;
                        Checkout();
                    }
                    else
                    {
                        logger.Warn("CheckoutActivity - FingerprintScanned - Successful scan, lookup, match failed");
                    }
                }
                else
                {
                    logger.Warn("CheckoutActivity - FingerprintScanned - additional scan after checkout started - ignoring");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "CheckoutActivity Error: An unhandled exception occurred while scanning fingerprints");
            }
        }

        //Will return true if barcode in scan matches any barcodes in the product list
        private bool IsProductBarcode(string barcode)
        {
            // Matching has two stages: a substring test on the comma-separated Barcodes text
            // narrows the products, then an exact match on the split list confirms. For example,
            // Barcodes "123, 4567" and scan "456" pass the first test but split to "123" and
            // "4567", so the result is false.
            bool isProduct = false;
            try
            {
                if (!String.IsNullOrEmpty(barcode))
                {

                    var products = equipmentRepository.GetProducts().Where(x => x.Barcodes.Contains(barcode)).ToList();

                    if (products.Any())
                    {
                        isProduct = products.Where(p => p.Barcodes.Replace(" ", String.Empty).Split(',').Contains(barcode)).Any();
                    }
                }
                else
                {
                    logger.Error("CheckoutActivity IsProductBarcode - An empty barcode was submitted, cannot succeed");
                }
            }
            catch (Exception ex)
            {
                // Any repository failure yields false, which lets the code still be tried as a
                // payment barcode.
                logger.Error(ex, "CheckoutActivity IsProductBarcode - An unhandled exception has occurred");
            }

            return isProduct;
        }

        public void Checkout()
        {
            // Reset clears any signal left from an earlier subscription, so the wait below ends
            // only for a registration made after this point.
            listenerRegister.Reset();
            // A listener already attached (the checkout screen hosts the processing screen) needs no wait.
            listenerTimeout = checkoutSuccess == null;
            // Closing the gate here means any scan arriving during the wait or the submit is
            // ignored.
            canCheckout = false;
            sessionService.ActivityDetected(this, "Checkout"); // Designed to delay the end of the session on successful transaction

            // PaymentTypeId is StoredValue when the transaction carries a stored-value card
            // number, and CreditCard otherwise.
            Transaction.Sale = new Sale
            {
                TransactionDate = DateTime.Now,
                SaleItems = shoppingCartService.ToSaleItems(),
                PaymentTypeId = String.IsNullOrEmpty(Transaction.GetStoredValueCardNumber()) ? PaymentTypes.CreditCard : PaymentTypes.StoredValue,
            };
            Transaction.ApplyTieredPricing(configuration);

            // If we made it to this line of code successfully, then registration
            //  (as an event recipient) of the upcoming transaction will succeed before
            //  the client (i.e. Castles, IngenicoTelium) acquires the transaction result
            Transaction.PropertyChanged += Transaction_PropertyChanged;

            // Give listeners n-seconds to respond to event registration request
            if (listenerTimeout)
            {
                // Blocks the calling thread for up to 10000 ms. The add accessor both sets the
                // event and clears listenerTimeout, so the flag still being true afterwards means
                // nobody subscribed in time.
                listenerRegister.WaitOne(10000);
            }
            if (listenerTimeout)
            {
                logger.Error("Listener timed out, nothing was registered to consume result of transaction in alloted 10 seconds");
            }

            // Submits even when the wait timed out; the result still reaches
            // Transaction_PropertyChanged, but checkoutSuccess may then be null.
            creditHandler.SubmitTransaction(Transaction);
        }

        /// <summary>
        /// Called from Transaction_PropertyChanged when a RoomCharge stored-value transaction
        /// reports a pending result, for example after CheckReservation. It resubmits the same
        /// Transaction as a stored-value sale without waiting for a listener.
        /// </summary>
        public void CheckOutWithRoomCharge(TransactionData accountInfo)
        {
            listenerRegister.Reset();
            listenerTimeout = true;
            canCheckout = false;
            Transaction.StoredValueInfo = accountInfo.StoredValueInfo;
            sessionService.ActivityDetected(this, "Checkout"); // Designed to delay the end of the session on successful transaction

            Transaction.Sale = new Sale
            {
                TransactionDate = DateTime.Now,
                SaleItems = shoppingCartService.ToSaleItems(),
                PaymentTypeId = PaymentTypes.StoredValue
            };

            // Resets the type to Initialize, the same value the constructor and Complete give a
            // new transaction.
            Transaction.TransactionType = TransactionType.Initialize;

            // If we made it to this line of code successfully, then registration
            //  (as an event recipient) of the upcoming transaction will succeed before
            //  the client (i.e. Castles, IngenicoTelium) acquires the transaction result
            Transaction.PropertyChanged -= Transaction_PropertyChanged;
            // Removing before adding keeps a single subscription. This method runs inside that
            // same handler, which is still attached, so a second += would deliver each later
            // Status change twice.
            Transaction.PropertyChanged += Transaction_PropertyChanged;

            Transaction.ApplyTieredPricing(configuration);
            Transaction.Message = "CheckOutWithRoomCharge";
            if (listenerTimeout)
            {
                logger.Error("Listener timed out, nothing was registered to consume result of transaction in alloted 10 seconds");
            }
            creditHandler.SubmitTransaction(Transaction);
        }

        public void CheckReservation(TransactionData transaction)
        {
            // Replaces the shared Transaction with one carrying only the stored-value info, so the
            // lookup result arrives as Status changes on the new instance.
            Transaction = new TransactionData { StoredValueInfo = transaction.StoredValueInfo };
            Transaction.PropertyChanged += Transaction_PropertyChanged;
            ((OperaHeartland)creditHandler.Client).ReservationLookup(Transaction);
        }

        /// <summary>
        /// Works like Checkout, but the account, barcode and method come from a login result, and
        /// it does not wait for a CheckoutSuccess listener.
        /// </summary>
        public void CheckOutWithLogin(TransactionData accountInfo)
        {
            listenerRegister.Reset();
            listenerTimeout = true;
            canCheckout = false;
            Transaction.StoredValueInfo = accountInfo.StoredValueInfo;
            Transaction.Barcode = accountInfo.StoredValueInfo.Barcode;
            Transaction.TransactionMethod = accountInfo.TransactionMethod;
            sessionService.ActivityDetected(this, "Checkout"); // Designed to delay the end of the session on successful transaction

            Transaction.Sale = new Sale
            {
                TransactionDate = DateTime.Now,
                SaleItems = shoppingCartService.ToSaleItems(),
                PaymentTypeId = (String.IsNullOrEmpty(Transaction.GetStoredValueCardNumber()) ? PaymentTypes.CreditCard : PaymentTypes.StoredValue)
            };
            Transaction.ApplyTieredPricing(configuration);

            // If we made it to this line of code successfully, then registration
            //  (as an event recipient) of the upcoming transaction will succeed before
            //  the client (i.e. Castles, IngenicoTelium) acquires the transaction result
            Transaction.PropertyChanged += Transaction_PropertyChanged;

            if (listenerTimeout)
            {
                logger.Error("Listener timed out, nothing was registered to consume result of transaction in alloted 10 seconds");
            }
            creditHandler.SubmitTransaction(Transaction);
        }

        public void SetTransactionTimedOut()
        {
            logger.Warn("CheckoutActivity SetTransactionTimedOut - CC transaction timed out, OfflineCC disabled");
            // Detaching first keeps the Timeout status set below from reaching
            // Transaction_PropertyChanged.
            Transaction.PropertyChanged -= Transaction_PropertyChanged;
            Transaction.Status = CreditHandlerTransactionStatus.Timeout;
            creditHandler.SaveToDB(Transaction);

            // A follow-up Dispense transaction reuses the sale, payment inputs and token, with
            // TransactionId taken from TransactionId2 of the timed-out transaction.
            TransactionData dispenseTransaction = new TransactionData()
            {
                TransactionType = TransactionType.Dispense,
                TransactionMethod = Transaction.TransactionMethod,
                TransactionId = Transaction.TransactionId2,
                Sale = Transaction.Sale,
                CardSwipes = Transaction.CardSwipes,
                Barcode = Transaction.Barcode,
                Token = Transaction.Token
            };

            creditHandler.SubmitTransaction(dispenseTransaction);

            Completed?.Invoke(this, EventArgs.Empty);
        }

        public void SetOffline()
        {
            logger.Info("CheckoutActivity - Transaction Offline - Offline Enabled - Success");

            // An offline sale still vends when the cart has vend items, then stops listening for
            // status changes.
            Transaction.Offline = true;

            if (shoppingCartService.HasVends())
            {
                Vend();
            }

            Transaction.PropertyChanged -= Transaction_PropertyChanged;
            // The amount is formatted with the current culture's currency format.
            sessionService.ActivityAlert("TransactionWentOffline", $"TransactionID: {Transaction.Id} Method:{Transaction.TransactionMethod.ToString()} Amount:{Transaction.GetGrandTotal().ToString("c")}");
        }

        private void Transaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Pending and NoResults both take the success path below and Declined takes the
            // failure path; any other status is ignored, and the handler stays attached.
            List<CreditHandlerTransactionStatus> pendingStatus = new List<CreditHandlerTransactionStatus>
            {
                CreditHandlerTransactionStatus.Pending,
                CreditHandlerTransactionStatus.NoResults
            };

            // Only Status changes matter; other property notifications are ignored.
            if (e.PropertyName == "Status")
            {
                // The status is read from the Transaction field, not from sender.
                if (pendingStatus.Contains(Transaction.Status))
                {

                    TransactionData transaction = (TransactionData)sender;
                    // A room-charge result is not final: it leads to a stored-value resubmit
                    // instead of completion.
                    if (Transaction.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.RoomCharge)
                    {
                        CheckOutWithRoomCharge(transaction);
                    }
                    else
                    {
                        logger.Info("CheckoutActivity Transaction Success - marking complete");

                        // The UDP sale message and vending happen before CheckoutSuccess and
                        // session completion, and Completed is raised last, after the handler is
                        // detached.
                        SendSaleMessage(Transaction.Sale);

                        if (shoppingCartService.HasVends())
                        {
                            Vend();
                        }


                        checkoutSuccess?.Invoke(this, Transaction);
                        sessionService.Complete(sessionService.GetActivity<IShoppingActivity>(), null); // Designed to end the session on successful transaction
                        Transaction.PropertyChanged -= Transaction_PropertyChanged;
                        Completed?.Invoke(this, EventArgs.Empty);
                    }
                }
                else if (Transaction.Status == CreditHandlerTransactionStatus.Declined)
                {
                    logger.Info("CheckoutActivity - transaction Failure, going back to shopping");
                    // Only the failure event and Completed are raised; the cart is neither vended
                    // nor reported.
                    CheckoutFailed?.Invoke(this, Transaction);
                    Transaction.PropertyChanged -= Transaction_PropertyChanged;
                    Completed?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void Vend()
        {
            // Runs synchronously on the caller's thread, and each vend waits one second, so three
            // selections block for about three seconds.
            List<ShoppingCartItem> cart = shoppingCartService.GetShoppingCart();
            logger.Info("UCB products found on checkout, attempting to vend . . .");
            try
            {
                int currentVend = 0;
                // totalVends counts every slot entry, while currentVend counts only entries with a
                // positive value. For example, items with two and one entries give totalVends 3.
                int totalVends = cart.Select(x => x.SlotNumbers.Count()).Sum();
                foreach (ShoppingCartItem currentCartItem in cart)
                {
                    foreach (KeyValuePair<int, int> selection in currentCartItem.SlotNumbers)
                    {
                        if (selection.Value > 0)
                        {
                            // The selection value is matched against SlotNum of the planogram
                            // slots; no match leaves slot null.
                            PlanogramSlot slot = equipmentRepository.GetPlanogramSlots(true).Where(x => x.SlotNum == selection.Value).FirstOrDefault();

                            currentVend++;

                            sessionService.ActivityDetected(this, "Vending - " + currentCartItem.Product.Name + selection.Value);
                            logger.Info("Vending - " + currentCartItem.Product.Name + selection.Value);

                            CheckoutVending?.Invoke(this, new CheckoutVendStatus
                            {
                                CurrentCartItem = currentCartItem,
                                Selection = selection.Value,
                                Transaction = Transaction,
                                CurrentCount = currentVend,
                                TotalCount = totalVends
                            });

                            // Gives CheckoutVending handlers a one-second pause before the sale
                            // command is sent.
                            Task.Delay(1000).Wait();

                            var slotnum = slot?.SlotNum ?? 0;
                            // Sell is sent only for a found slot with a non-zero number, but an
                            // unmatched selection still counted as a vend in the progress event.
                            if (slotnum != 0)
                            {
                                UCBMonitorService.Sell(slot.SlotNum);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining vends and is only logged.
                logger.Error(ex, "An exception was encountered while attempting to vend products");
            }
        }

        private void SendSaleMessage(Sale sale)
        {
            // One SaleData is built per checkout, with one ProductData per sale item.
            SaleData saleData = new SaleData()
            {
                Canceled = false,
                AddedProduct = true,
                IsScreenSaverOn = false,
                Processed = DateTime.Now,
                Products = new List<ProductData>()
            };

            foreach (SaleItem saleItem in sale.SaleItems)
            {
                // Prices are converted to currency strings using the current culture.
                saleData.Products.Add(new ProductData()
                {
                    Count = saleItem.Quantity,
                    Name = saleItem.ProductName,
                    Price = saleItem.Price.ToString("c"),
                    ProductCode = saleItem.ProductCode
                });
            }

            // The single SaleData is sent as a one-element list.
            udpMessageService.SendMessage(new List<SaleData>() { saleData });
        }
    }
}
