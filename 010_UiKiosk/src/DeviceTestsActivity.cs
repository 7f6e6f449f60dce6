/*
 * Runs the kiosk's hardware self-tests while focused. Focus subscribes to the barcode scanner,
 * magnetic stripe reader, bill validator, sensor board and fingerprint scanner, and for a swipe
 * credit client it also submits a small sale to the card terminal. Each device event becomes a
 * DeviceTestResult raised through TestPerformed, and listeners read its Results array by position.
 * TestTransaction arms a one-shot mode in which the next card read runs a credit sale, and
 * TestTransactionReverse reverses a given transaction; both report through
 * Transaction_PropertyChanged when the transaction's Status changes. Unfocus detaches what Focus
 * attached, so the two must be called in pairs.
 */
namespace Ui.Kiosk
{
    using DataModel;
    using Microsoft.Extensions.DependencyInjection;
    using NLog;
    using Service.CreditHandler;
    using Service.Device;
    using Service.Device.Helpers;
    using Service.Session;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Timers;
    using Timer = System.Timers.Timer;

    public class DeviceTestsActivity : IDeviceTestsActivity
    {
        private const string ACTIVITY_NAME = "Device Test";

        /// <summary>
        /// Amount text for the armed sale, parsed with decimal.Parse on the next card read; only
        /// TestTransaction sets it, so an unparseable value throws at swipe time rather than here.
        /// </summary>
        private string TestAmount;
        /// <summary>
        /// Null until the first door event, so ReadSensorBoard leaves out the door state until the
        /// board has reported one.
        /// </summary>
        private bool? doorOpen;
        /// <summary>
        /// True from TestTransaction until the next Status change on Transaction or until Unfocus;
        /// while true, card reads run a sale instead of the plain read test.
        /// </summary>
        private bool isTestingTransaction;

        private Timer sensorBoardTimer;

        private ISessionService sessionService;
        private IDeviceService deviceService;
        private IBarcodeScanner barcodeScanner;
        private IBillValidator billValidator;
        private IFingerprintScanner fingerprintScanner;
        private IMagneticStripeReader magneticStripeReader;
        private ISensorBoard sensorBoard;
        private ICreditHandlerService creditHandler;
        private ICastlesTerminal ct;
        /// <summary>
        /// Kept so Unfocus can detach its completion handler; it is only assigned when the credit
        /// client is the swipe type.
        /// </summary>
        private Service.CreditHandler.Commands.Swipe.SaleTransactionCommand saleTransactionCommand;

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public event EventHandler<DeviceTestResult> TestPerformed;
        public event EventHandler Completed;

        public bool IsCompleted { get; set; }

        public bool IsFocused { get; private set; }

        public bool HasTimer { get { return false; } }

        /// <summary>
        /// The transaction currently watched through PropertyChanged; every replacement first
        /// detaches the handler from the old one, so an earlier transaction cannot report after a
        /// newer test starts.
        /// </summary>
        public TransactionData Transaction { get; set; }

        public DeviceTestsActivity(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandler)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandler = creditHandler;


            // Starts completed; Focus clears the flag and Complete sets it again.
            IsCompleted = true;
        }

        public void Focus()
        {
            logger.Info("DeviceTestsActivity Focus - Attaching BCS/MSR/BV/SB/FP");
            IsFocused = true;
            IsCompleted = false;


            // The device fields are only assigned here, so Unfocus and every handler assume Focus
            // has already run.
            ct = deviceService?.GetDevice<ICastlesTerminal>();

            barcodeScanner = deviceService.GetDevice<IBarcodeScanner>();
            barcodeScanner.BarcodeScanned += BarcodeScanner_BarcodeScanned;

            magneticStripeReader = deviceService.GetDevice<IMagneticStripeReader>();
            magneticStripeReader.CardRead += MagneticStripeReader_MagstripeScanned;

            billValidator = deviceService.GetDevice<IBillValidator>();
            billValidator.BillInserted += BillValidator_BillInserted;
            // Bills are accepted only while the test screen is focused; Unfocus disables
            // acceptance again.
            billValidator.EnableAcceptance();

            // With a swipe client the terminal test starts at once: a $0.10 sale is submitted and
            // its outcome arrives in SaleTransaction_CommandComplete.
            if (creditHandler.Client is Service.CreditHandler.Swipe)
            {
                decimal amount = 0.1m;
                saleTransactionCommand = new Service.CreditHandler.Commands.Swipe.SaleTransactionCommand(amount, 1);
                ct.SubmitCommand(saleTransactionCommand);
                saleTransactionCommand.CommandComplete += SaleTransaction_CommandComplete;
            }

            sensorBoard = deviceService.GetDevice<ISensorBoard>();
            sensorBoard.DoorOpened += SensorBoard_DoorOpened;
            sensorBoard.DoorClosed += SensorBoard_DoorClosed;

            fingerprintScanner = deviceService?.GetDevice<IFingerprintScanner>();
            fingerprintScanner.FingerprintScanned += FingerprintScanner_FingerprintScanned;

            // The fallback flag on this reader type is set only while focused and is cleared again
            // in Unfocus.
            if (magneticStripeReader is IngenicoUC285)
            {
                ((IngenicoUC285)magneticStripeReader).MsrFallbackEnabled = true;
            }
        }

        /// <summary>
        /// Reports the terminal test. The bool argument is ignored, and success is judged only from
        /// the command's TransactionResult. Results are [activity type, pass flag, message], and on
        /// success the message also carries the card number and brand.
        /// </summary>
        private void SaleTransaction_CommandComplete(object sender, bool e)
        {
            var command = (Service.CreditHandler.Commands.Swipe.SaleTransactionCommand)sender;
            var results = new List<object>();

            if (command.Result.TransactionResult == Service.CreditHandler.Commands.Swipe.SwipeTransactionResult.Success)
            {
                results.Add(GetType());
                results.Add(true);
                results.Add($"$0.1 transaction-Card number:{command.Result.CardNumber}-Card Brand:{command.Result.CardBrand}-Result:{command.Result.TransactionResult}");
                TestPerformed?.Invoke(this, new DeviceTestResult { DeviceType = typeof(ICastlesTerminal), Results = results.ToArray() });

                return;
            }

            results.Add(GetType());
            results.Add(false);
            results.Add($"Result:{command.Result.TransactionResult}");
            TestPerformed?.Invoke(this, new DeviceTestResult { DeviceType = typeof(ICastlesTerminal), Results = results.ToArray() });
        }


        public void Unfocus()
        {
            logger.Info("DeviceTestsActivity Unfocus - Detaching BCS/MSR/BV/SB/FP");
            IsFocused = false;
            // Leaving the screen also cancels an armed transaction test.
            isTestingTransaction = false;

            barcodeScanner.BarcodeScanned -= BarcodeScanner_BarcodeScanned;

            if (magneticStripeReader is IngenicoUC285)
            {
                ((IngenicoUC285)magneticStripeReader).MsrFallbackEnabled = false;
            }
            magneticStripeReader.CardRead -= MagneticStripeReader_MagstripeScanned;

            billValidator.BillInserted -= BillValidator_BillInserted;
            billValidator.DisableAcceptance();

            fingerprintScanner.FingerprintScanned -= FingerprintScanner_FingerprintScanned;

            sensorBoard.DoorOpened -= SensorBoard_DoorOpened;
            sensorBoard.DoorClosed -= SensorBoard_DoorClosed;

            // Uses the same type test as Focus, so this unsubscribe only runs when Focus actually
            // created the command.
            if (creditHandler.Client is Service.CreditHandler.Swipe)
            {
                saleTransactionCommand.CommandComplete -= SaleTransaction_CommandComplete;
            }
        }

        /// <summary>
        /// Results are [activity type, pass flag, message]; a null or empty scan counts as a
        /// failure and is logged.
        /// </summary>
        private void BarcodeScanner_BarcodeScanned(object sender, string e)
        {
            sessionService.ActivityDetected(this, $"{ACTIVITY_NAME} OnActivity - Barcode Scanner Test Scan Read");

            var results = new List<object>();

            results.Add(GetType());
            if (string.IsNullOrEmpty(e))
            {
                results.Add(false);
                results.Add("Scan Missing Barcode Data");
                logger.Error("Device Test - Test Missing Barcode Data");
            }
            else
            {
                results.Add(true);
                results.Add($"Scan Returned: {e}");
            }

            TestPerformed?.Invoke(this, new DeviceTestResult { DeviceType = typeof(IBarcodeScanner), Results = results.ToArray() });
        }

        /// <summary>
        /// Every insert counts as a pass, and Results carries the denomination as an extra element
        /// before the message. For example, a denomination of 20 gives "Successfully inserted
        /// $20.00 bill".
        /// </summary>
        private void BillValidator_BillInserted(object sender, BillValidatorEventArgs e)
        {
            sessionService.ActivityDetected(this, $"{ACTIVITY_NAME} OnActivity - Bill Validator Test ${e.Denomination}.00 Bill Inserted");

            var results = new List<object>();

            results.Add(GetType());
            results.Add(true);
            results.Add(e.Denomination);
            results.Add($"Successfully inserted ${e.Denomination}.00 bill");

            TestPerformed?.Invoke(this, new DeviceTestResult { DeviceType = typeof(IBillValidator), Results = results.ToArray() });
        }

        /// <summary>
        /// Any scan counts as a pass; the fingerprint data itself is not inspected.
        /// </summary>
        private void FingerprintScanner_FingerprintScanned(object sender, FingerprintData fingerprintData)
        {
            sessionService.ActivityDetected(this, $"{ACTIVITY_NAME} OnActivity - Fingerprint Scanner Test Scan Read");

            var results = new List<object>();

            results.Add(GetType());
            results.Add(true);
            results.Add("Fingerprint Scanned");

            TestPerformed?.Invoke(this, new DeviceTestResult { DeviceType = typeof(IFingerprintScanner), Results = results.ToArray() });
        }

        private void MagneticStripeReader_MagstripeScanned(object sender, Service.Device.CardData e)
        {
            sessionService.ActivityDetected(this, $"{ACTIVITY_NAME} OnActivity - MSR Test Swipe Read");

            var results = new List<object>();

            // In armed mode the swipe becomes a one-item credit sale: with TestAmount "1.50", the
            // item price and GrandTotal are both 1.50 and the quantity is 1. The card type is
            // forced to CreditDebit, and no TestPerformed is raised here; the outcome comes later
            // from Transaction_PropertyChanged.
            if (isTestingTransaction)
            {
                TransactionData temp;
                List<SaleItem> temp2;

                e.CardType = CardType.CreditDebit;

                temp = new TransactionData();
                temp2 = new List<SaleItem> { new SaleItem { ProductName = "TestItem", Price = decimal.Parse(TestAmount), Quantity = 1 } };
                temp.Sale = new Sale
                {
                    TransactionDate = DateTime.Now,
                    SaleItems = temp2,
                    PaymentTypeId = PaymentTypes.CreditCard,
                    GrandTotal = decimal.Parse(TestAmount),
                };
                temp.CardSwipes.Add(e);
                temp.TransactionMethod = TransactionMethod.Swipe;
                temp.TransactionType = TransactionType.Sale;

                if (Transaction != null)
                {
                    Transaction.PropertyChanged -= Transaction_PropertyChanged;
                }
                Transaction = temp;

                // Status is set before the handler is attached, so this TransactionStarted change
                // is not reported as a result.
                temp.Status = CreditHandlerTransactionStatus.TransactionStarted;

                Transaction.PropertyChanged += Transaction_PropertyChanged;
                creditHandler.Client.CreditSale(Transaction);

                return;
            }
            else
            {
                results.Add(GetType());

                // Outside armed mode, only the masked track 2 data decides pass or fail; the pass
                // message also includes the reader's serial number.
                if (!string.IsNullOrEmpty(e.Track2Masked))
                {
                    results.Add(true);
                    results.Add($"Device Serial: {magneticStripeReader.GetSerialNumber() }{Environment.NewLine}Data Returned: {e.Track2Masked}");
                }
                else
                {
                    results.Add(false);
                    results.Add("Missing Track 2 Data");
                    logger.Error("Device Test - Test Missing Track2 Mask Data - unable to determine card type");
                }
                TestPerformed?.Invoke(this, new DeviceTestResult { DeviceType = typeof(IMagneticStripeReader), Results = results.ToArray() });
            }


        }

        /// <summary>
        /// Each door event records the new state and then publishes a fresh sensor reading.
        /// </summary>
        private void SensorBoard_DoorOpened(object sender, EventArgs e)
        {
            doorOpen = true;
            ReadSensorBoard();
        }

        private void SensorBoard_DoorClosed(object sender, EventArgs e)
        {
            doorOpen = false;
            ReadSensorBoard();
        }

        /// <summary>
        /// Results hold the door state ("OPENED" or "CLOSED") only once it is known, followed by a
        /// dictionary of formatted temperatures keyed as GetTemperatures returns them. This layout
        /// differs from the other tests, which start with the activity type and a pass flag.
        /// </summary>
        private void ReadSensorBoard()
        {
            var strTemps = new Dictionary<int, string>();

            foreach (KeyValuePair<int, decimal?> t in sensorBoard.GetTemperatures(new Dictionary<int, decimal?>()))
            {
                strTemps.Add(t.Key, DisplayTemp(t.Value));
            }

            var results = new List<object>();

            if (doorOpen.HasValue)
            {
                results.Add(doorOpen.Value ? "OPENED" : "CLOSED");
            }

            results.Add(strTemps);

            TestPerformed?.Invoke(this, new DeviceTestResult { DeviceType = typeof(ISensorBoard), Results = results.ToArray() });
        }

        /// <summary>
        /// Formats a reading to one decimal place with a °F suffix, so 72.46 becomes "72.5°F"; a
        /// null reading becomes an empty string.
        /// </summary>
        public string DisplayTemp(decimal? temp)
        {
            if (temp.HasValue)
            {
                return string.Format("{0:#.#°F}", temp.Value);
            }

            return string.Empty;
        }

        /// <summary>
        /// Waits one second before reading. Because the method is async void, callers cannot await
        /// it and do not see its exceptions.
        /// </summary>
        public async void RefreshSensorBoard()
        {
            await Task.Delay(1000);
            ReadSensorBoard();
        }

        /// <summary>
        /// Only arms the test; nothing runs until a card is read through the magnetic stripe reader
        /// while the screen is focused.
        /// </summary>
        public void TestTransaction(string amount)
        {
            isTestingTransaction = true;
            TestAmount = amount;
        }


        /// <summary>
        /// Swaps the watched transaction in the same way as the sale path, then asks the credit
        /// client to reverse it; the outcome arrives through Transaction_PropertyChanged.
        /// </summary>
        public void TestTransactionReverse(TransactionData transaction)
        {
            if (Transaction != null)
            {
                Transaction.PropertyChanged -= Transaction_PropertyChanged;
            }
            this.Transaction = transaction;
            Transaction.PropertyChanged += Transaction_PropertyChanged;
            creditHandler.Client.CreditReversal(Transaction);
        }

        /// <summary>
        /// Acts only on "Status". Completed or Closed counts as a pass, with a message chosen by
        /// transaction type, and hands the transaction to the admin device tests view model.
        /// TransactionFailed counts as a failure, reporting "Failed" for sales and the sender's
        /// TransactionResult otherwise. Any other status still raises a result, with an empty
        /// array, and every Status change ends armed mode.
        /// </summary>
        private void Transaction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var completeStatus = new List<CreditHandlerTransactionStatus> { CreditHandlerTransactionStatus.Completed, CreditHandlerTransactionStatus.Closed };

            var results = new List<Object>();

            if (e.PropertyName == "Status")
            {
                if (completeStatus.Contains(Transaction.Status))
                {
                    results.Add(true);
                    if (Transaction.TransactionType == TransactionType.Sale)
                    {
                        results.Add($"Success");
                    }
                    else
                    {
                        results.Add($"Success-Transaction Reversed");
                    }

                    App.Current.Services.GetService<AdminDeviceTestsViewModel>().Transaction = Transaction;
                }
                else if (Transaction.Status == CreditHandlerTransactionStatus.TransactionFailed)
                {
                    results.Add(false);
                    if (Transaction.TransactionType == TransactionType.Sale)
                    {
                        results.Add($"Failed");
                    }
                    else
                    {

                        var transData = sender as TransactionData;
                        results.Add($"{transData.TransactionResult ?? ""}");
                    }
                }

                // Reported under the reader's type, with TestName "TRANSACTION TESTS" to tell it
                // apart from a plain card read test.
                TestPerformed?.Invoke(this, new DeviceTestResult { DeviceType = typeof(IMagneticStripeReader), TestName = "TRANSACTION TESTS", Results = results.ToArray() });
                isTestingTransaction = false;
            }
        }

        public void Complete()
        {
            IsCompleted = true;
        }
    }

    /// <summary>
    /// Payload of TestPerformed. DeviceType names the tested device, and Results is a positional
    /// array whose layout depends on the test; TestName is set only for transaction tests.
    /// </summary>
    public class DeviceTestResult
    {
        public Type DeviceType { get; set; }

        public object[] Results { get; set; }

        public string TestName { get; set; }
    }
}
