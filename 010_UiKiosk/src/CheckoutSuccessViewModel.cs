/*
 * Drives the kiosk's checkout-success screen. SetTransaction supplies a TransactionData, and the
 * ViewLoaded command then fills the localized labels, the success message, the on-screen item rows
 * and totals. It also decides whether the print button, the QR-code layout or the regular layout
 * is shown. Print builds a separate WPF visual of the receipt from the same Transaction and sends
 * it to the default print queue captured at load. Email, SMS and No only send DialogWindowMessage
 * notifications through WeakReferenceMessenger, and a DialogTimeoutMessage received while loaded
 * becomes a timeout notification. ViewUnloaded clears the per-transaction state and the messenger
 * registration, so loads and unloads must come in pairs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.CreditHandler.Helpers;
using Service.Language;
using Service.Session;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Printing;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Brushes = System.Windows.Media.Brushes;
using Image = System.Windows.Controls.Image;
using ZXing;
using System.Drawing;
using Label = System.Windows.Controls.Label;
using Style = System.Windows.Style;

namespace Ui.Kiosk
{
    /// <summary>
    /// Each bindable property raises change notification by name in its setter. No equality check
    /// is made, so assigning the same value still notifies the view.
    /// </summary>
    public class CheckoutSuccessViewModel : ObservableObject
    {
        private readonly ICreditHandlerService creditHandlerService;
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private readonly IConfigurationService configurationService;
        private readonly IEquipmentRepository equipmentRepository;

        /// <summary>
        /// Static, so one logger is shared by every instance of this view model.
        /// </summary>
        private new static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private string? kioskName;

        private string? _transactionID;

        private string? _currentDateTime;
        private StackPanel? _row2Content;
        private StackPanel? _row3Content;
        /// <summary>
        /// These three visibilities are only assigned in ViewLoaded; before the first load they
        /// hold the Visibility enum's default value.
        /// </summary>
        private Visibility printReceiptVisibility;
        private Visibility fenraRexCheckoutVisibility;
        private Visibility regularCheckoutVisibility;
        /// <summary>
        /// Set only in ViewLoaded, and only when a printer type other than None is configured.
        /// Print does nothing while this is still null.
        /// </summary>
        private PrintQueue sourcePrintQueue;

        public ICommand NoCommand { get; private set; }
        public ICommand EmailCommand { get; private set; }
        public ICommand SMSCommand { get; private set; }
        public ICommand PrintCommand { get; set; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public string? KioskName
        {
            get => kioskName;
            set
            {
                kioskName = value;
                OnPropertyChanged(nameof(KioskName));
            }
        }

        /// <summary>
        /// Holds the localized "TRANSACTION: id" label built in ViewLoaded, not the bare id;
        /// ViewUnloaded resets it to an empty string.
        /// </summary>
        public string? TransactionID
        {
            get => _transactionID;
            set
            {
                _transactionID = value;
                OnPropertyChanged(nameof(TransactionID));
            }
        }

        public string? CurrentDateTime
        {
            get => _currentDateTime;
            set
            {
                _currentDateTime = value;
                OnPropertyChanged(nameof(CurrentDateTime));
            }
        }
        /// <summary>
        /// On-screen item list built in code by PopulateRow2 and bound directly as a WPF element;
        /// the printed receipt builds its own rows separately.
        /// </summary>
        public StackPanel? Row2Content
        {
            get { return _row2Content; }
            set
            {
                _row2Content = value;
                OnPropertyChanged(nameof(Row2Content));
            }
        }
        public StackPanel? Row3Content
        {
            get { return _row3Content; }
            set
            {
                _row3Content = value;
                OnPropertyChanged(nameof(Row3Content));
            }
        }
        public Visibility PrintReceiptVisibility
        {
            get { return printReceiptVisibility; }
            set
            {
                printReceiptVisibility = value;
                OnPropertyChanged(nameof(PrintReceiptVisibility));
            }
        }
        public Visibility FenraRexCheckoutVisibility
        {
            get { return fenraRexCheckoutVisibility; }
            set
            {
                fenraRexCheckoutVisibility = value;
                OnPropertyChanged(nameof(FenraRexCheckoutVisibility));
            }
        }
        public Visibility RegularCheckoutVisibility
        {
            get { return regularCheckoutVisibility; }
            set
            {
                regularCheckoutVisibility = value;
                OnPropertyChanged(nameof(RegularCheckoutVisibility));
            }
        }
        /// <summary>
        /// Subtotal, fee, discount, tax and deposit lines for the on-screen summary; the grand
        /// total is kept apart in GrandTotalValue.
        /// </summary>
        private CartTotal[]? _cartTotals;
        public CartTotal[]? CartTotals
        {
            get => _cartTotals;
            set
            {
                _cartTotals = value;
                OnPropertyChanged(nameof(CartTotals));
            }
        }

        private decimal? _grandTotalValue;
        public decimal? GrandTotalValue
        {
            get => _grandTotalValue;
            set
            {
                _grandTotalValue = value;
                OnPropertyChanged(nameof(GrandTotalValue));
            }
        }

        private string checkoutSuccessMessage;
        public string CheckoutSuccessMessage
        {
            get => checkoutSuccessMessage;
            set { checkoutSuccessMessage = value; OnPropertyChanged(nameof(CheckoutSuccessMessage)); }
        }

        /// <summary>
        /// Must be set through SetTransaction before the view loads. ViewLoaded, the receipt
        /// builders and CreateBarcode all dereference it without a null check, and ViewUnloaded
        /// sets it back to null.
        /// </summary>
        public TransactionData? Transaction { get; set; }
        /// <summary>
        /// Filled in ViewLoaded rather than GetLanguageValues, because its language key first comes
        /// from the application resources.
        /// </summary>
        public string NoText
        {
            get => noText;
            set { noText = value; OnPropertyChanged(nameof(NoText)); }
        }

        public string NoExitText
        {
            get => noExitText;
            set { noExitText = value; OnPropertyChanged(nameof(NoExitText)); }
        }

        public string YesText
        {
            get => _yesText;
            set { _yesText = value; OnPropertyChanged(nameof(YesText)); }
        }

        public string EmailText
        {
            get => _emailText;
            set { _emailText = value; OnPropertyChanged(nameof(EmailText)); }
        }

        public string SendSMSText
        {
            get => _sendSMSText;
            set { _sendSMSText = value; OnPropertyChanged(nameof(SendSMSText)); }
        }

        public string ReceiptText
        {
            get => _receiptText;
            set { _receiptText = value; OnPropertyChanged(nameof(ReceiptText)); }
        }

        public string DescriptionText
        {
            get => _descriptionText;
            set { _descriptionText = value; OnPropertyChanged(nameof(DescriptionText)); }
        }

        public string QTYText
        {
            get => _qtyText;
            set { _qtyText = value; OnPropertyChanged(nameof(QTYText)); }
        }

        public string PriceText
        {
            get => _priceText;
            set { _priceText = value; OnPropertyChanged(nameof(PriceText)); }
        }

        public string TotalText
        {
            get => _totalText;
            set { _totalText = value; OnPropertyChanged(nameof(TotalText)); }
        }

        public string PrintText
        {
            get => _printText;
            set { _printText = value; OnPropertyChanged(nameof(PrintText)); }
        }

        public string Property
        {
            get => _property;
            set { _property = value; OnPropertyChanged(nameof(Property)); }
        }

        public string SuccessMessage
        {
            get => _successMessage;
            set { _successMessage = value; OnPropertyChanged(nameof(SuccessMessage)); }
        }

        public string TotalMessage
        {
            get => _totalMessage;
            set { _totalMessage = value; OnPropertyChanged(nameof(TotalMessage)); }
        }

        public string ReceiptMessage
        {
            get => _receiptMessage;
            set { _receiptMessage = value; OnPropertyChanged(nameof(ReceiptMessage)); }
        }

        public string Scan_OR_Text
        {
            get => scan_OR_Text;
            set { scan_OR_Text = value; OnPropertyChanged(nameof(Scan_OR_Text)); }
        }

        /// <summary>
        /// Path of the temporary PNG written by CreateBarcode, or an empty string when that failed.
        /// </summary>
        public string QRCode
        {
            get => qrCode;
            set { qrCode = value; OnPropertyChanged(nameof(QRCode)); }
        }

        /// <summary>
        /// Relative image path, assigned only in the themed checkout branch of ViewLoaded.
        /// </summary>
        public string SuccessImageSource
        {
            get => successImageSource;
            set { successImageSource = value; OnPropertyChanged(nameof(SuccessImageSource)); }
        }

        private string noText;

        private string noExitText;
        private string _yesText;
        private string _emailText;

        private string _sendSMSText;

        private string _receiptText;

        private string _descriptionText;

        private string _qtyText;

        private string _priceText;

        private string _totalText;

        private string _printText;

        private string _property;

        private string _successMessage;

        private string _totalMessage;

        private string _receiptMessage;

        private string scan_OR_Text;

        private string qrCode;

        private string successImageSource;

        public CheckoutSuccessViewModel(
            ISessionService sessionService,
            ICreditHandlerService creditHandler,
            ILanguageService languageService,
            IConfigurationService configurationService,
            IEquipmentRepository equipmentRepository)
        {
            creditHandlerService = creditHandler;
            this.sessionService = sessionService;
            this.languageService = languageService;
            this.configurationService = configurationService;
            this.equipmentRepository = equipmentRepository;

            // RelayCommands built without a CanExecute delegate, so the view always treats them as
            // enabled.
            NoCommand = new RelayCommand(No);
            EmailCommand = new RelayCommand(Email);
            SMSCommand = new RelayCommand(SMS);
            PrintCommand = new RelayCommand(Print);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
        }

        /// <summary>
        /// Undoes ViewLoaded's per-transaction state so the next SetTransaction and load start
        /// clean.
        /// </summary>
        private void ViewUnloaded()
        {
            Transaction = null;
            CurrentDateTime = string.Empty;
            TransactionID = string.Empty;
            // WeakReferenceMessenger throws if the same recipient registers twice for one message
            // type, so this must run before the next ViewLoaded.
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
        }

        private void ViewLoaded()
        {
            // Formatted with the current culture's short date and short time, read once per load.
            // The same string is printed in the receipt header.
            CurrentDateTime = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
            // Throws if SetTransaction was not called first, since Transaction is read directly
            // here.
            TransactionID = $"{languageService.GetValue("TRANSACTION")}: {Transaction.TransactionId}";

            // Must run before TotalMessage is built further down, which reads TotalText set by
            // this call.
            GetLanguageValues();

            // Stored-value payments get a message with an amount in it; any other payment type
            // gets the fixed credit message.
            if (Transaction.IsStoredValue())
            {
                if (Transaction.Offline == true)
                {
                    var message = languageService.GetValue("CHECKOUT_SUCCESS_MESSAGE_OFFLINE");
                    // Offline, the message's placeholder gets the grand total formatted as
                    // currency, for example 12.5 in en-US gives "$12.50".
                    CheckoutSuccessMessage = string.Format(message, Transaction.GetGrandTotal().ToString("c"));
                }
                else
                {
                    var message = languageService.GetValue("CHECKOUT_SUCCESS_MESSAGE");
                    // Online, the placeholder gets the remaining stored-value balance. With no
                    // StoredValueInfo the argument is null, and string.Format renders it as empty
                    // text.
                    CheckoutSuccessMessage = string.Format(message, Transaction.StoredValueInfo?.Balance.ToString("c"));
                }



            }
            else
            {
                CheckoutSuccessMessage = languageService.GetValue("CHECKOUT_SUCCESS_CREDIT_MESSAGE");
            }

            // The print option becomes visible only when the default queue reports neither an
            // error nor an out-of-paper state. If a printer is configured but the queue is in one
            // of those states, the option is hidden. The queue is kept even then, and
            // Print uses it.
            if (configurationService.GetValue<printerTypes>(SettingNames.DEVICES_PRINTER, printerTypes.None) != printerTypes.None)
            {
                // Only the default queue of the local print server is checked; the queue object is
                // kept for Print.
                LocalPrintServer printServer = new LocalPrintServer();
                sourcePrintQueue = printServer.DefaultPrintQueue;
                if (sourcePrintQueue.IsInError == false && sourcePrintQueue.IsOutOfPaper == false)
                {
                    PrintReceiptVisibility = Visibility.Visible;
                }
                else
                {
                    PrintReceiptVisibility = Visibility.Hidden;
                }
            }
            else
            {
                PrintReceiptVisibility = Visibility.Hidden;
            }

            // The "NO" application resource, when present, supplies the language key as its string
            // form; otherwise the literal "NO" is looked up.
            var noResourceKey = Application.Current.Resources["NO"] != null ? Application.Current.Resources["NO"].ToString() : "NO";
            NoText = languageService.GetValue(noResourceKey);

            // Built now because the on-screen list binds to the element; the printed receipt
            // rebuilds its own rows each time Print runs.
            Row2Content = PopulateRow2();
            // Sets both CartTotals and GrandTotalValue, and GrandTotalValue must be in place
            // before TotalMessage is built below.
            PopulateOnScreenTotals();

            // The audio alert is off unless the setting is explicitly true, since false is the
            // default passed here.
            if (configurationService.GetValue(SettingNames.CREDITHANDLER_SUCCESSAUDIOALERT, false))
                Playsound();

            // Clears the isAgeRestrictionPinSuccess flag on the LogInViewModel instance returned
            // by the service provider, at every checkout-success load.
            LogInViewModel loginvm = App.Current.Services.GetService<LogInViewModel>();
            loginvm.isAgeRestrictionPinSuccess = false;

            // The registration lives until ViewUnloaded. Any DialogTimeoutMessage delivered in
            // between is forwarded to DialogTimedOut.
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) => DialogTimedOut(m));

            // Combines the localized TOTAL label with the grand total in currency format, for
            // example "Total: $12.50".
            TotalMessage = $"{TotalText}: {GrandTotalValue?.ToString("c")}"; ;

            // The LanveVoGreenWhite theme swaps the regular layout for the QR-code layout and
            // replaces the receipt prompt set by GetLanguageValues.
            if (configurationService.GetValue(SettingNames.THEME, themeTypes.Default) == themeTypes.LanveVoGreenWhite)
            {
                FenraRexCheckoutVisibility = Visibility.Visible;
                RegularCheckoutVisibility = Visibility.Collapsed;

                // Reads Transaction.Id and writes a temporary file; on failure QRCode is simply
                // left empty.
                CreateBarcode();
                ReceiptMessage = languageService.GetValue("SCAN_FOR_RECEIPT");
                Scan_OR_Text = languageService.GetValue("SCAN2_QA");
                SuccessImageSource = "../Images/fenrarexcheckout.png";
            }
            else
            {
                FenraRexCheckoutVisibility = Visibility.Collapsed;
                RegularCheckoutVisibility = Visibility.Visible;
                // Repeats the ASK_RECEIPT value already set in GetLanguageValues, so the regular
                // layout always ends with that prompt.
                ReceiptMessage = languageService.GetValue("ASK_RECEIPT");
            }
        }

        /// <summary>
        /// Reloads every static label from the language service, so the screen follows the current
        /// language on each load.
        /// </summary>
        public void GetLanguageValues()
        {
            NoExitText = languageService.GetValue("NO_EXIT");
            YesText = languageService.GetValue("YES");
            EmailText = languageService.GetValue("EMAIL");
            SendSMSText = languageService.GetValue("SEND_TEXT_MESSAGE");
            // The kiosk name comes from configuration, not from the language service, and is
            // printed after "TID: " on the receipt.
            KioskName = configurationService.GetValue(SettingNames.NAME);
            ReceiptText = languageService.GetValue("RECEIPT");
            DescriptionText = languageService.GetValue("DESCRIPTION");
            QTYText = languageService.GetValue("QTY");
            PriceText = languageService.GetValue("PRICE");
            TotalText = languageService.GetValue("TOTAL");
            PrintText = languageService.GetValue("PRINT");
            SuccessMessage = languageService.GetValue("SUCCESS");
            ReceiptMessage = languageService.GetValue("ASK_RECEIPT");
        }

        /// <summary>
        /// Survives between loads, so that the next CreateBarcode call can delete the previous QR
        /// file before making a new one.
        /// </summary>
        private string fullPath;
        /// <summary>
        /// Renders a 150 x 150 QR code for the receipt link into a new temporary file and publishes
        /// the file's path through QRCode. The transaction is re-read from the repository by its
        /// Id, and that copy supplies the TransactionId used in the link. Any failure is
        /// logged, and QRCode is cleared.
        /// </summary>
        private void CreateBarcode()
        {
            try
            {
                // The Bitmap writer is Windows-only in ZXing.Net; the pixel writer gives the same
                // picture as raw pixels, which is saved as PNG below.
                BarcodeWriterPixelData barcode = new BarcodeWriterPixelData();
                // A 150 by 150 QR code; with 4 bytes per pixel that is 90,000 bytes of pixel data.
                barcode.Format = BarcodeFormat.QR_CODE;
                barcode.Options.Height = 150;
                barcode.Options.Width = 150;

                Transaction dTransaction = new Transaction();
                // The Transaction.Id key is used for the lookup; the cast throws if the repository
                // returns another type, and the outer catch handles that.
                dTransaction = (Transaction)equipmentRepository.GetTransaction(Transaction.Id);

                // A failed delete is only logged, and a new temp file is still created, so an old
                // file can be left behind.
                try
                {
                    if (!string.IsNullOrEmpty(fullPath))
                        File.Delete(fullPath);
                }
                catch (Exception deleteEx)
                {
                    logger.Error("Deleting previous barcode file failed: " + deleteEx.Message);
                }
                // GetTempFileName creates an empty file, which is why the stream below can open it
                // with FileMode.Open.
                fullPath = System.IO.Path.GetTempFileName();

                var BarcodeText = "https://receipts.example/?" + dTransaction.TransactionId;
                var bitmap = barcode.Write(BarcodeText);

                // If anything between here and Close throws, the outer catch clears QRCode and the
                // stream is not closed.
                FileStream fs = new FileStream(fullPath, FileMode.Open, System.IO.FileAccess.Write);
                var png = new PngBitmapEncoder();
                // The stride is width times 4 bytes for Bgr32, for example 150 * 4 = 600 bytes per
                // row at 96 DPI.
                png.Frames.Add(BitmapFrame.Create(BitmapSource.Create(bitmap.Width, bitmap.Height, 96, 96, PixelFormats.Bgr32, null, bitmap.Pixels, bitmap.Width * 4)));
                png.Save(fs);
                fs.Close();

                // Bound by the view as an image path, so the view reads the file written above.
                QRCode = fullPath ?? "";
            }
            catch (Exception ex)
            {

                // Any failure, including the repository lookup or the cast, ends here with QRCode
                // set to an empty string.
                logger.Error("Geting Job Barcod Error: " + ex.Message);
                QRCode = "";
            }

        }

        /// <summary>
        /// Only stores the reference. Every derived display value is computed later in ViewLoaded.
        /// </summary>
        public void SetTransaction(TransactionData transaction)
        {
            Transaction = transaction;
        }


        /// <summary>
        /// Must run while the view is loaded: the receipt is built from Transaction and
        /// CurrentDateTime, and ViewUnloaded resets both.
        /// </summary>
        void Print()
        {
            try
            {
                // A null queue means no printer is configured or the view never loaded. The
                // command then does nothing and sends no message.
                if (sourcePrintQueue != null)
                {
                    // Cancels every job currently on the default queue, not just earlier receipts,
                    // before the new receipt is sent.
                    foreach (var printersPrintJobInfo in sourcePrintQueue.GetPrintJobInfoCollection())
                    {
                        printersPrintJobInfo.Cancel();
                    }

                    // PageMediaSize is in WPF units of 1/96 inch, so 264 by 960 is a page 2.75
                    // inches wide and 10 inches tall.
                    PrintDialog pd = new PrintDialog
                    {
                        PrintQueue = sourcePrintQueue,
                        PrintTicket = { PageMediaSize = new PageMediaSize(264, 960), PageOrientation = PageOrientation.Portrait }
                    };
                    // The job name carries a month-day-year and time stamp, and a new visual tree
                    // is built for every print.
                    pd.PrintVisual(BuildVisualElement(), "Print_" + DateTime.Now.ToString("MMddyyyy_HHmmss"));

                    // Sent only after PrintVisual returns without throwing.
                    WeakReferenceMessenger.Default.Send<DialogWindowMessage>(new DialogWindowMessage
                    {
                        Notification = "PrintReceiptSuccess"
                    });
                }
            }
            catch (Exception e)
            {
                // Failures in cancelling, building or printing are only logged; no success or
                // error notification reaches the user.
                logger.Error(e, "An exception occurred while attempting to print");
            }
        }

        /// <summary>
        /// Builds the printable receipt as a top-aligned grid, indented 20 units on the left. Its
        /// sections are logo, kiosk and time header, column headers, item rows, fee and total
        /// lines, and the card footer.
        /// </summary>
        private Grid BuildVisualElement()
        {
            // Each section is placed at the current value and the counter then moves on, so the
            // sections stack in the order they are added.
            var rowCounter = 0;

            Grid mainGrid = new Grid
            {
                Margin = new Thickness(20, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Top
            };

            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            BitmapImage bitmapImage = new BitmapImage();

            bitmapImage.BeginInit();
            // The relative URI is resolved against the application's base location.
            bitmapImage.UriSource = new Uri("Images/DefaultBadgeLogo.png", UriKind.Relative);
            // OnLoad decodes the whole image during EndInit, so the logo is ready before the
            // visual is printed.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
            bitmapImage.EndInit();
            Image logo = new Image()
            {
                Source = bitmapImage,
                Stretch = Stretch.Uniform,
                HorizontalAlignment = HorizontalAlignment.Center,
            };

            Grid.SetRow(logo, rowCounter++);
            mainGrid.Children.Add(logo);

            // FindResource throws when a key is missing, so every receipt style used here must
            // exist in the application resources.
            var headerLabelStyle = Application.Current.FindResource("ReceiptHeaderLabel") as Style;
            Grid topInfoGrid = new Grid();
            topInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            topInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // The left half carries the configured kiosk name and the right half the load-time
            // date string.
            var topInfoLeftColumn = new TextBlock() { Text = "TID: " + KioskName, Style = headerLabelStyle };
            topInfoGrid.Children.Add(topInfoLeftColumn);

            var topInfoRightColumn = new TextBlock() { Text = CurrentDateTime.ToString(), Style = headerLabelStyle };
            Grid.SetColumn(topInfoRightColumn, 1);
            topInfoGrid.Children.Add(topInfoRightColumn);

            Grid.SetRow(topInfoGrid, rowCounter++);
            mainGrid.Children.Add(topInfoGrid);

            Grid topCartHeader = new Grid();
            topCartHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            topCartHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            topCartHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var cartHeaderQTY = new TextBlock() { Text = languageService.GetValue("QTY"), Style = headerLabelStyle };
            topCartHeader.Children.Add(cartHeaderQTY);

            var cartHeaderLabel = new TextBlock() { Text = languageService.GetValue("DESCRIPTION"), Style = headerLabelStyle };

            Grid.SetColumn(cartHeaderLabel, 1);
            topCartHeader.Children.Add(cartHeaderLabel);

            var cartHeaderPrice = new TextBlock() { Text = languageService.GetValue("PRICE"), Style = headerLabelStyle };
            Grid.SetColumn(cartHeaderPrice, 2);
            topCartHeader.Children.Add(cartHeaderPrice);

            Grid.SetRow(topCartHeader, rowCounter++);
            mainGrid.Children.Add(topCartHeader);

            // Item rows are built fresh from Transaction.Sale, independent of the on-screen
            // Row2Content.
            var row3StackPanel = PopulateRow3();

            Grid.SetRow(row3StackPanel, rowCounter++);
            mainGrid.Children.Add(row3StackPanel);

            // An empty TextBlock acts as a blank line between the items and the totals.
            TextBlock spacer = new TextBlock { Text = "" };
            Grid.SetRow(spacer, rowCounter++);
            mainGrid.Children.Add(spacer);

            // Holds only the non-zero totals, plus a tax line that is always present.
            var spStackPanel = BuildPrintableSummary();

            Grid.SetRow(spStackPanel, rowCounter++);
            mainGrid.Children.Add(spStackPanel);


            // The card footer reads the first card swipe on the transaction.
            var aidStackPanel = BuildAidSummary();

            Grid.SetRow(aidStackPanel, rowCounter++);
            mainGrid.Children.Add(aidStackPanel);

            TextBlock footerSpacer = new TextBlock { Text = "" };
            Grid.SetRow(footerSpacer, rowCounter++);
            mainGrid.Children.Add(footerSpacer);

            return mainGrid;
        }


        /// <summary>
        /// Three-row footer. The first row is a blank spacer. The other two show the payment card's
        /// last four digits, application and the sale total, then the card's AID.
        /// </summary>
        private StackPanel BuildAidSummary()
        {
            // The footer's payment amount is the sale total, not the grand total shown on screen.
            var sales = Transaction.GetSaleTotal();
            // Only the first swipe is used; with no swipes, card is null and the card fields print
            // as empty.
            var card = Transaction.CardSwipes.FirstOrDefault();
            // The digits of the masked number before the track separator; the last four are shown.
            var cardNumber = new string((card?.Track2Masked?.Split('=')[0] ?? string.Empty).Where(char.IsDigit).ToArray());
            var aidStackPanel = new StackPanel();

            Grid topInfoGrid = new Grid();
            topInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            topInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            topInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });



            var row1Viewbox = new Viewbox { Style = Application.Current.FindResource("RightAlignedViewBox") as Style };


            var row1Value = new TextBlock() { Text = " " };
            row1Viewbox.Child = row1Value;
            Grid.SetRow(row1Viewbox, 0);
            topInfoGrid.Children.Add(row1Viewbox);



            var row2Viewbox = new Viewbox { Style = Application.Current.FindResource("RightAlignedViewBox") as Style };
            // For digits "123456789" this prints "*6789". Fewer than four digits are printed
            // whole, and an empty number leaves just "*".
            var row2Value = new TextBlock() { Text = "*" + cardNumber.Substring(Math.Max(0, cardNumber.Length - 4)) + " " + card?.Application + " TOTAL PAYMENT " + sales.Total.ToString("c"), Style = Application.Current.FindResource("ReceiptSmallTextBlock") as Style  };
            row2Viewbox.Child = row2Value;

            Grid.SetRow(row2Viewbox, 1);
            topInfoGrid.Children.Add(row2Viewbox);

            var row3Viewbox = new Viewbox { Style = Application.Current.FindResource("RightAlignedViewBox") as Style };
            // The AID prints as an empty value when there is no card swipe or no Aid.
            var row3Value = new TextBlock() { Text = "AID : " + card?.Aid, Style = Application.Current.FindResource("ReceiptSmallTextBlock") as Style };
            row3Viewbox.Child = row3Value;

            Grid.SetRow(row3Viewbox, 2);
            topInfoGrid.Children.Add(row3Viewbox);

            aidStackPanel.Children.Add(topInfoGrid);

            return  aidStackPanel;
        }
        /// <summary>
        /// Builds the printed item list: per item, a grid with a summary line and, under it, a
        /// per-unit breakdown line.
        /// </summary>
        private StackPanel PopulateRow3()
        {
            decimal lineTotal = .00M;

            StackPanel sp = new StackPanel();

            var left2Style = Application.Current.FindResource("LeftAlignedViewBox") as Style;
            var center2Style = Application.Current.FindResource("CenterAlignedViewBox") as Style;
            var right2Style = Application.Current.FindResource("RightAlignedViewBox") as Style;
            var textStyle = Application.Current.FindResource("ReceiptTextBlock") as Style;

            foreach (var saleItem in Transaction.Sale.SaleItems)
            {
                // The line total is price times quantity, rounded to 2 places away from zero. For
                // example 0.345 * 1 becomes 0.35, where banker's rounding would give 0.34.
                lineTotal = saleItem.Price * saleItem.Quantity;
                lineTotal = Math.Round(lineTotal, 2, MidpointRounding.AwayFromZero);

                Grid saleGrid = new Grid();
                saleGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                saleGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });


                Grid summaryGrid = new Grid();
                // Widths 0.1, 1, 8, 2 and 0.1 give the description about 8/11.2, or 71%, of the
                // row, with thin margin columns at the edges.
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });


                var qtyViewbox = new Viewbox { Style = left2Style };
                var qty = new TextBlock() { Text = saleItem.Quantity.ToString(), Style = textStyle };
                qtyViewbox.Child = qty;

                Grid.SetColumn(qtyViewbox, 1);
                summaryGrid.Children.Add(qtyViewbox);

                var productNameViewbox = new Viewbox { Style = left2Style };
                var productName = new TextBlock() { Text = saleItem.ProductName, Style = textStyle, Padding = new Thickness(5) };
                productNameViewbox.Child = productName;

                Grid.SetColumn(productNameViewbox, 2);
                summaryGrid.Children.Add(productNameViewbox);

                var priceViewbox = new Viewbox { Style = right2Style };
                var price = new TextBlock() { Text = lineTotal.ToString("c"), Style = textStyle };
                priceViewbox.Child = price;

                Grid.SetColumn(priceViewbox, 3);
                summaryGrid.Children.Add(priceViewbox);

                Grid.SetRow(summaryGrid, 0);

                saleGrid.Children.Add(summaryGrid);


                Grid perItemGrid = new Grid();
                perItemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });
                perItemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                perItemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
                perItemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                perItemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });

                // Only multi-unit lines show a breakdown such as "3 @ $1.50 ea"; a single unit
                // gets a one-space text in the same column.
                if (saleItem.Quantity > 1)
                {
                    var singleItemCostViewbox = new Viewbox { Style = right2Style };
                    var singleItemCost = new TextBlock() { Text = saleItem.Quantity + " @ " + saleItem.Price.ToString("c") + " ea", Style = textStyle };
                    singleItemCostViewbox.Child = singleItemCost;

                    Grid.SetColumn(singleItemCostViewbox, 2);
                    perItemGrid.Children.Add(singleItemCostViewbox);
                }
                else
                {
                    var singleItemCostViewbox = new Viewbox { Style = right2Style };
                    var singleItemCost = new TextBlock() { Text = " ", Style = textStyle };
                    singleItemCostViewbox.Child = singleItemCost;

                    Grid.SetColumn(singleItemCostViewbox, 2);
                    perItemGrid.Children.Add(singleItemCostViewbox);
                }


                Grid.SetRow(perItemGrid, 1);

                saleGrid.Children.Add(perItemGrid);

                sp.Children.Add(saleGrid);
            }

            return sp;
        }

        /// <summary>
        /// Builds the on-screen item list with a single grid per item: name, quantity, unit price,
        /// then the rounded line total.
        /// </summary>
        private StackPanel PopulateRow2()
        {
            decimal lineTotal = .00M;

            StackPanel sp = new StackPanel();

            var leftStyle = Application.Current.FindResource("LeftAlignedViewBox") as Style;
            var centerStyle = Application.Current.FindResource("CenterAlignedViewBox") as Style;
            var rightStyle = Application.Current.FindResource("RightAlignedViewBox") as Style;
            var textStyle = Application.Current.FindResource("ReceiptTextBlock") as Style;

            foreach (var saleItem in Transaction.Sale.SaleItems)
            {
                // Rounded the same way as the printed receipt, so the screen and the paper show
                // the same line totals.
                lineTotal = saleItem.Price * saleItem.Quantity;
                lineTotal = Math.Round(lineTotal, 2, MidpointRounding.AwayFromZero);

                Grid summaryGrid = new Grid();
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });
                // The name column takes 8 of 12.2 star units; quantity, unit price and line total
                // share the rest, between 0.1 margin columns.
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.7, GridUnitType.Star) });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.3, GridUnitType.Star) });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });

                var productNameViewbox = new Viewbox { Style = leftStyle };
                var productName = new TextBlock() { Text = saleItem.ProductName, Style = textStyle, Padding = new Thickness(5) };
                productNameViewbox.Child = productName;

                Grid.SetColumn(productNameViewbox, 1);
                summaryGrid.Children.Add(productNameViewbox);

                var qtyViewbox = new Viewbox { Style = leftStyle };
                var qty = new TextBlock() { Text = saleItem.Quantity.ToString(), Style = textStyle };
                qtyViewbox.Child = qty;

                Grid.SetColumn(qtyViewbox, 2);
                summaryGrid.Children.Add(qtyViewbox);

                var singleItemCostViewbox = new Viewbox { Style = leftStyle };
                var singleItemCost = new TextBlock() { Text = saleItem.Price.ToString("c"), Style = textStyle };
                singleItemCostViewbox.Child = singleItemCost;

                Grid.SetColumn(singleItemCostViewbox, 3);
                summaryGrid.Children.Add(singleItemCostViewbox);

                var priceViewbox = new Viewbox { Style = leftStyle };
                var price = new TextBlock() { Text = lineTotal.ToString("c"), Style = textStyle };
                priceViewbox.Child = price;

                Grid.SetColumn(priceViewbox, 4);
                summaryGrid.Children.Add(priceViewbox);

                sp.Children.Add(summaryGrid);
            }

            return sp;
        }

        /// <summary>
        /// Adds candidate lines in a fixed order: subtotal, product fee, discount, tax, deposit,
        /// total. PopulateFeesandTotals then drops the lines that do not qualify.
        /// </summary>
        private StackPanel BuildPrintableSummary()
        {
            var sp = new StackPanel();

            var sales = Transaction.GetSaleTotal();

            PopulateFeesandTotals(sp, sales.SubTotal, languageService.GetValue("SUBTOTAL"));
            PopulateFeesandTotals(sp, sales.TotalFees, languageService.GetValue("PRODUCT_FEE"));
            PopulateFeesandTotals(sp, sales.TotalDiscounts, languageService.GetValue("DISCOUNT"));
            PopulateFeesandTotals(sp, sales.TotalTaxes, languageService.GetValue("TAX"));
            PopulateFeesandTotals(sp, sales.TotalDeposits, languageService.GetValue("DEPOSIT"));
            PopulateFeesandTotals(sp, sales.Total, languageService.GetValue("TOTAL"));

            return sp;
        }

        /// <summary>
        /// Appends one label-and-amount row to sp, or nothing at all.
        /// </summary>
        void PopulateFeesandTotals(StackPanel sp, decimal feeOrTotal, string feeOrTotalName)
        {
            // Tax is recognized by its localized label and is always printed, even at zero. Any
            // other line is printed only when its amount is above zero, so zero and negative
            // amounts are left off.
            if ((feeOrTotalName == languageService.GetValue("TAX")) || (feeOrTotal > .00M))
            {
                Grid pricingRow = new Grid();
                // The label sits in column 2 and the amount in column 3, leaving the first column
                // as an indent.
                pricingRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                pricingRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                pricingRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                pricingRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                pricingRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });

                var textStyle = Application.Current.FindResource("ReceiptTextBlock") as Style;

                var feeOrTotalLabel = new TextBlock() { Text = feeOrTotalName, Style = textStyle };
                Grid.SetColumn(feeOrTotalLabel, 2);
                pricingRow.Children.Add(feeOrTotalLabel);

                var subTotalValue = new TextBlock() { Text = feeOrTotal.ToString("c"), Style = textStyle };
                Grid.SetColumn(subTotalValue, 3);
                pricingRow.Children.Add(subTotalValue);

                sp.Children.Add(pricingRow);
            }
        }

        /// <summary>
        /// On-screen totals differ from the printed ones. Fee, discount and deposit appear whenever
        /// they are non-zero, including negative amounts, and the fee uses the FEE key instead of
        /// PRODUCT_FEE.
        /// </summary>
        void PopulateOnScreenTotals()
        {
            var sales = Transaction.GetSaleTotal();

            var cartTotals = new List<CartTotal>();

            // The subtotal line is always shown, even when it is zero.
            cartTotals.Add(new CartTotal { Name = languageService.GetValue("SUBTOTAL"), Amount = sales.SubTotal });

            if (sales.TotalFees != .00M)
            {
                cartTotals.Add(new CartTotal { Name = languageService.GetValue("FEE"), Amount = sales.TotalFees });
            }

            if (sales.TotalDiscounts != .00M)
            {
                cartTotals.Add(new CartTotal { Name = languageService.GetValue("DISCOUNT"), Amount = sales.TotalDiscounts });
            }

            var taxName = languageService.GetValue("TAX");

            // A single non-zero rate is added to the label in percent format; for example 0.0825
            // shows as "8.25%" under en-US formatting. With multiple rates, no percentage is
            // shown.
            if ((sales.TaxRate != .00M) && (sales.MultipleTaxRates == false))
                taxName += " (" + sales.TaxRate.ToString("p") + ")";

            // The tax line is always added, so the on-screen list has at least two entries.
            cartTotals.Add(new CartTotal { Name = taxName, Amount = sales.TotalTaxes });

            if (sales.TotalDeposits != .00M)
            {
                cartTotals.Add(new CartTotal { Name = languageService.GetValue("DEPOSIT"), Amount = sales.TotalDeposits });
            }

            // The grand total is exposed on its own for TotalMessage and the view, not as one of
            // the CartTotals entries.
            GrandTotalValue = sales.Total;

            CartTotals = cartTotals.ToArray();
        }

        /// <summary>
        /// Plays the success sound through the application's shared MediaPlayer.
        /// </summary>
        private void Playsound()
        {
            try
            {
                // Invoke runs the open-and-play step synchronously on the UI dispatcher, where the
                // application's MediaPlayer is used.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ((App)Application.Current).MediaPlayer.Open(new Uri("Sounds/TransactionSuccess.wav", UriKind.Relative));
                    ((App)Application.Current).MediaPlayer.Play();
                });
            }
            catch (Exception e)
            {
                logger.Error(e, "An exception occurred while playing cancelation audio alert");
            }
        }

        /// <summary>
        /// The message content is ignored. Any DialogTimeoutMessage received while loaded produces
        /// the same close notification.
        /// </summary>
        private void DialogTimedOut(DialogTimeoutMessage msg)
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                Notification = "DialogTimeoutCheckoutSuccessDialogue"
            });
        }

        /// <summary>
        /// Hands the current Transaction to the ReceiptSMSViewModel from the service provider, then
        /// asks the dialog host to show the SMS receipt control.
        /// </summary>
        private void SMS()
        {
            ReceiptSMSViewModel rvm = App.Current.Services.GetService<ReceiptSMSViewModel>();
            rvm.Transaction = Transaction;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(ReceiptSMSControl),
                Notification = "SMSReceipt"
            });
        }

        /// <summary>
        /// Same flow as SMS, with the email receipt view model and control.
        /// </summary>
        private void Email()
        {
            ReceiptEmailViewModel rvm = App.Current.Services.GetService<ReceiptEmailViewModel>();
            rvm.Transaction = Transaction;
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(ReceiptEmailControl),
                Notification = "EmailReceipt"
            });
        }

        /// <summary>
        /// Sends a CloseReceipt notification with no control type, so no follow-up dialog is
        /// requested.
        /// </summary>
        private void No()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = null,
                Notification = "CloseReceipt"
            });
        }

        private void Yes()
        {
            var viewModel = App.Current.Services.GetService<CheckoutSuccessViewModel>();
            viewModel.SetTransaction(Transaction);

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(CheckoutSuccessReceiptControl),
                DialogTimeout = new DialogTimeoutMessage
                {
                    Name = $"Receipt Display",
                    Timeout = 10000
                },
                Notification = "ReceiptDisplay"
            });
        }
    }
}
