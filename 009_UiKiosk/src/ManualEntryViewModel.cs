/*
 * Drives a kiosk manual-entry screen that feeds typed or re-selected values to device objects.
 * Barcodes and RFID values go to the scanner and reader obtained from the device service. A fixed
 * CardData per card brand goes to the magnetic stripe reader, and cash amounts go to the bill
 * validator. Each accepted barcode or RFID value is kept in a newest-first history list, and the
 * matching StackPanel of buttons is rebuilt from that list after every entry. Those buttons bind
 * back to this view model's select commands, so pressing one repeats the entry. The load and
 * unload commands reset the texts and clear the panels, while the lists themselves persist.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DataModel;
using Microsoft.Extensions.DependencyInjection;
using Service.CreditHandler;
using Service.Device;
using Service.Language;
using Service.Session;
using Service.UcbMonitor;


namespace Ui.Kiosk
{
    /// <summary>
    /// View model for the manual entry view. Every device is looked up through
    /// IDeviceService.GetDevice anew on each command, so no device reference is held here.
    /// </summary>
    public class ManualEntryViewModel : ObservableObject
    {
        private string barcodeString;
        private StackPanel previousBarcodes;
        private string _cancelText;
        private string _scanText;
        private string rfidEntry;
        private StackPanel previousRFID;
        private ISessionService sessionService;
        private IShoppingActivity shoppingActivity;
        private IDeviceService deviceService;
        private ILanguageService languageService;
        private IUcbMonitorService UCBMonitorService;
        /// <summary>
        /// Barcode history, newest first with no duplicates. It outlives ViewUnloaded, so
        /// ViewLoaded can rebuild the buttons from it.
        /// </summary>
        private List<string> barcodes;
        /// <summary>
        /// RFID history with the same newest-first, no-duplicate rule as barcodes.
        /// </summary>
        private List<string> rfidEntries;
        private List<Bill> bills;
        private int InsertedCashAmount;
        private const string ACTIVITY_NAME = "CashCheckoutActivity";
        public ICommand SelectBarcodeCommand { get; }
        public ICommand ScanCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand CashCommand { get; }
        public ICommand CreditCommand { get; }
        public ICommand ScanRFIDCommand { get; }
        public ICommand SelectRFIDCommand { get; }
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public TransactionData Transaction { get; set; }
        public event EventHandler<TransactionData> BillInserted;
        /// <summary>
        /// Text submitted by Scan; ViewLoaded resets it to an empty string.
        /// </summary>
        public string BarcodeString
        {
            get => barcodeString;
            set
            {
                barcodeString = value;
                OnPropertyChanged(nameof(BarcodeString));
            }
        }
        /// <summary>
        /// Each rebuild replaces the panel with a new StackPanel instead of editing it, so a view
        /// bound to this property only sees the new buttons through the change notification raised
        /// here.
        /// </summary>
        public StackPanel PreviousBarcodes
        {
            get => previousBarcodes;
            set
            {
                previousBarcodes = value;
                OnPropertyChanged(nameof(PreviousBarcodes));
            }
        }
        public string CancelText
        {
            get => _cancelText;
            set
            {
                _cancelText = value;
                OnPropertyChanged(nameof(CancelText));
            }
        }
        public string ScanText
        {
            get => _scanText;
            set
            {
                _scanText = value;
                OnPropertyChanged(nameof(ScanText));
            }
        }
        /// <summary>
        /// Text submitted by ScanRFID.
        /// </summary>
        public string RFIDentry
        {
            get { return rfidEntry; }
            set
            {
                rfidEntry = value;
                OnPropertyChanged(nameof(RFIDentry));
            }
        }

        public StackPanel PreviousRFID
        {
            get { return previousRFID; }
            set { previousRFID = value; OnPropertyChanged(nameof(PreviousRFID));  }
        }


        /// <summary>
        /// Creates empty histories and panels, then wires each command to its private handler. The
        /// RelayCommand&lt;string&gt; handlers receive the command parameter as a string. The
        /// language texts and the bills list are only set once ViewLoadedCommand runs.
        /// </summary>
        public ManualEntryViewModel(ISessionService sessionService, IDeviceService deviceService, ILanguageService lngSvc, IUcbMonitorService UCBMonitorService)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            languageService = lngSvc;
            this.UCBMonitorService = UCBMonitorService;
            barcodes = new List<string>();
            PreviousBarcodes = new StackPanel();
            rfidEntries = new List<string>();
            PreviousRFID = new StackPanel();
            SelectBarcodeCommand = new RelayCommand<string>(SelectBarcode);
            ScanCommand = new RelayCommand(Scan);
            CashCommand = new RelayCommand<string>(Cash);
            CancelCommand = new RelayCommand(Cancel);
            CreditCommand = new RelayCommand<string>(Credit);
            ScanRFIDCommand = new RelayCommand(ScanRFID);
            SelectRFIDCommand = new RelayCommand<string>(SelectRFID);
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);

        }

        /// <summary>
        /// Resets the input box and reads the button texts for the CANCEL and SCAN keys from the
        /// language service. It then rebuilds the barcode buttons from the retained history and
        /// starts a new bills list.
        /// </summary>
        private void ViewLoaded()
        {
            BarcodeString = String.Empty;
            CancelText = languageService.GetValue("CANCEL");
            ScanText = languageService.GetValue("SCAN");
            PreviousBarcodes = PreviousBarcodesToButtons();
            bills = new List<Bill>();
        }

        /// <summary>
        /// Clears only the panels' children; the barcode and RFID lists keep their entries for the
        /// next time the view loads.
        /// </summary>
        private void ViewUnloaded()
        {
            PreviousBarcodes.Children.Clear();
            PreviousRFID.Children.Clear();
        }

        /// <summary>
        /// Sends the typed RFID value through the same path as a history button press.
        /// </summary>
        private void ScanRFID()
        {
            SelectRFID(RFIDentry);
        }

        /// <summary>
        /// Null or empty input is ignored with no device call. Otherwise the value goes to the RFID
        /// reader first and is then moved to the front of the history. With rfidEntries [A, B, C]
        /// and input B, B is removed and reinserted at index 0, giving [B, A, C]; a new value is
        /// simply prepended.
        /// </summary>
        private void SelectRFID(string rfidEntry)
        {
            if (!string.IsNullOrEmpty(rfidEntry))
            {
                IRfidReader rfidReader = deviceService.GetDevice<IRfidReader>();
                rfidReader.ScanRFID(rfidEntry);
                if (rfidEntries.Contains(rfidEntry))
                {
                    rfidEntries.Remove(rfidEntry);
                }
                rfidEntries.Insert(0, rfidEntry);
                // The rebuild assigns PreviousRFID itself, so its return value is not needed here.
                PreviousRFIDsToButtons();
            }

        }

        /// <summary>
        /// Builds a fresh vertical panel with one button per history entry in list order, so the
        /// newest entry is at the top.
        /// </summary>
        private StackPanel PreviousRFIDsToButtons()
        {
            PreviousRFID = new StackPanel();
            foreach (string rfid in rfidEntries)
            {
                Button button = new Button
                {
                    Margin = new Thickness(0, 2, 0, 2),
                    Style = System.Windows.Application.Current.FindResource("DefaultButton") as Style,
                };
                // A path-only binding has no source, so SelectRFIDCommand resolves against the
                // button's inherited DataContext once the panel is in the view. The parameter's
                // Source is the RFID string itself, so a press calls SelectRFID with that value
                // and moves it back to the front.
                button.SetBinding(ButtonBase.CommandProperty, new System.Windows.Data.Binding("SelectRFIDCommand"));
                button.SetBinding(ButtonBase.CommandParameterProperty, new System.Windows.Data.Binding { Source = rfid });
                button.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                button.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
                // A single star-sized column lets the centered text fill the button, matching the
                // Stretch content alignment set above.
                Grid grid = new Grid
                {
                    Margin = new Thickness(0, 5, 0, 5)
                };
                ColumnDefinition col1 = new ColumnDefinition
                {
                    Width = new GridLength(5, GridUnitType.Star)
                };
                grid.ColumnDefinitions.Add(col1);
                TextBlock textBlock = new TextBlock()
                {
                    TextAlignment = System.Windows.TextAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Text = rfid,
                    Style = System.Windows.Application.Current.FindResource("OperatorPageRegularTextBlock") as Style
                };
                Grid.SetColumn(textBlock, 0);
                grid.Children.Add(textBlock);
                button.Content = grid;
                PreviousRFID.Children.Add(button);
            }
            return PreviousRFID;
        }

        /// <summary>
        /// Picks a fixed CardData by the exact brand string (Discover, Visa, Master or Amex) and
        /// passes it to the reader's ManualCreditPayment. Any other string, including null, matches
        /// no case and sends nothing, although the reader is still looked up first.
        /// </summary>
        private void Credit(string obj)
        {
            IMagneticStripeReader device = deviceService.GetDevice<IMagneticStripeReader>();
            switch (obj)
            {
                case "Discover":
                    // discover
                    CardData data2 = new CardData()
                    {
                        Track1 = null,
                        Track1Masked =
                            "B6510006060133^USA SUPP/TEST CARD 04     ^2312201eiqUjLq4Jd0bwh2H",
                        Track2 = "6510006060133=2312201eiqUjLq4Jd0bwh2H",
                        Track2Masked =
                            ";6510006060133=2312201eiqUjLq4Jd0bwh2H?",
                        Track3 = string.Empty,
                        Track3Masked = string.Empty,
                        KeyTransmissionBlock =
                            "/wECAQEEAoFGAgEH5wUSTDT6jRZwb3NAc2VjdXJlZXhjaGFuZ2UubmV0k583qn5swFiaYbVZ/1RoQlAcMsFcaq8c0Sw8dcXzpvkZmZ7T4iEzC04PLWaU7vtgydB0E7+/I6QrR9EicljTTG0Eg2EdEbkTJUZ3XQYzLyBkGMn/tkccSmZMEkModLs4GuYvKftIuSVLIx/lEw82vYEgcAlj1ta4hFNuqunFlqkArkCFjvI0cCtdY7Dc2kbqTV9ZnTA90c0l5o+751sePhbN49sZ",
                        KeySerialNumber = null
                    };
                    device.ManualCreditPayment(data2);
                    break;
                case "Visa":
                    // visa
                    CardData data3 = new CardData()
                    {
                        Track1 = null,
                        Track1Masked =
                            "B4012007060016^VI TEST CREDIT^2512101T+/8qoaJAHEfnSX24x6c",
                        Track2 = "4012007060016=2512101G7joL8qwu2cbMMi8",
                        Track2Masked =
                            ";4012007060016=2512101G7joL8qwu2cbMMi8?",
                        Track3 = string.Empty,
                        Track3Masked = string.Empty,
                        KeyTransmissionBlock =
                            "/wECAQEEAoFGAgEH5wURTDT6jRZwb3NAc2VjdXJlZXhjaGFuZ2UubmV0t7u4TG7OZEspoZFytJHSaRsEQolGfsYrHQ3Ce6Gjqew+owcCtOLuARZQtvI6y9+Rn+X9zJul1qlunPH8W671Oq4VfaIyjvcJQT4lsn47hp5/YhvpLML0dvsKRpyd6rjPR6bEn7Vbzwe2nOZOXNXrLAVki0jD5NlRcwITLJNKeLEAH/yPz0kJP4kJya23vx8UJCI5htdsYnQGbspMh5AU/YdAKFnh",
                        KeySerialNumber = null
                    };
                    device.ManualCreditPayment(data3);
                    break;
                case "Master":
                    // mastercard
                    CardData data4 = new CardData()
                    {
                        Track1 = null,
                        Track1Masked =
                            "B2223005065780^TEST CARD/EMV BIN-2^191210191EE+bIEZ0y+DZs6",
                        Track2 = "2223005065780=191210191EE+bIEZ0y+DZs6",
                        Track2Masked =
                            ";2223005065780=191210191EE+bIEZ0y+DZs6?",
                        Track3 = string.Empty,
                        Track3Masked = string.Empty,
                        KeyTransmissionBlock =
                            "/wECAQEEAoFGAgEH5wUSTDT6jRZwb3NAc2VjdXJlZXhjaGFuZ2UubmV0k583qn5swFiaYbVZ/1RoQlAcMsFcaq8c0Sw8dcXzpvkZmZ7T4iEzC04PLWaU7vtgydB0E7+/I6QrR9EicljTTG0Eg2EdEbkTJUZ3XQYzLyBkGMn/tkccSmZMEkModLs4GuYvKftIuSVLIx/lEw82vYEgcAlj1ta4hFNuqunFlqkArkCFjvI0cCtdY7Dc2kbqTV9ZnTA90c0l5o+751sePhbN49sZ",
                        KeySerialNumber = null
                    };
                    device.ManualCreditPayment(data4);
                    break;
                case "Amex":
                    // amex
                    CardData data5 = new CardData()
                    {
                        Track1 = null,
                        Track1Masked =
                            "B372700791018^AMEX TEST CARD^25129904ArAhJ8qdoY",
                        Track2 = "372700871018=2512990TSYvtfM4N",
                        Track2Masked =
                            ":372700871018=2512990TSYvtfM4N?",
                        Track3 = string.Empty,
                        Track3Masked = string.Empty,
                        KeyTransmissionBlock =
                            "/wECAQEEAoFGAgEH5wURTDT6jRZwb3NAc2VjdXJlZXhjaGFuZ2UubmV0t7u4TG7OZEspoZFytJHSaRsEQolGfsYrHQ3Ce6Gjqew+owcCtOLuARZQtvI6y9+Rn+X9zJul1qlunPH8W671Oq4VfaIyjvcJQT4lsn47hp5/YhvpLML0dvsKRpyd6rjPR6bEn7Vbzwe2nOZOXNXrLAVki0jD5NlRcwITLJNKeLEAH/yPz0kJP4kJya23vx8UJCI5htdsYnQGbspMh5AU/YdAKFnh",
                        KeySerialNumber = null
                    };
                    device.ManualCreditPayment(data5);
                    break;
            }
        }

        /// <summary>
        /// Passes the command parameter to the bill validator unchanged; parsing and checking the
        /// amount are left to CashPayment.
        /// </summary>
        private void Cash(string CashAmount)
        {
            IBillValidator device = deviceService.GetDevice<IBillValidator>();
            device.CashPayment(CashAmount);
        }

        /// <summary>
        /// Follows the same order as SelectRFID. Null or empty input is ignored, otherwise the
        /// barcode is sent to the scanner, then removed if present and inserted at index 0. For
        /// example, [X, Y] plus Y gives [Y, X].
        /// </summary>
        private void SelectBarcode(string barcode)
        {
            if (!string.IsNullOrEmpty(barcode))
            {
                IBarcodeScanner barcodeScanner = deviceService.GetDevice<IBarcodeScanner>();
                barcodeScanner.ScanBarcode(barcode);

                if (barcodes.Contains(barcode))
                {
                    barcodes.Remove(barcode);
                }
                barcodes.Insert(0, barcode);
                PreviousBarcodesToButtons();
            }
        }

        /// <summary>
        /// Submits the typed barcode through the same path as a history button press.
        /// </summary>
        private void Scan()
        {
            SelectBarcode(BarcodeString);
        }

        /// <summary>
        /// Returns the panel it also stores in PreviousBarcodes. ViewLoaded assigns that result
        /// back to the property, raising a second notification for the same panel.
        /// </summary>
        private StackPanel PreviousBarcodesToButtons()
        {
            PreviousBarcodes = new StackPanel();
            foreach (string barcode in barcodes)
            {
                Button button = new Button
                {
                    Margin = new Thickness(0, 2, 0, 2),
                    Style = System.Windows.Application.Current.FindResource("DefaultButton") as Style,
                };
                // Resolves SelectBarcodeCommand through the button's inherited DataContext, and
                // the barcode string is the parameter, so a press re-sends that barcode.
                button.SetBinding(ButtonBase.CommandProperty, new System.Windows.Data.Binding("SelectBarcodeCommand"));
                button.SetBinding(ButtonBase.CommandParameterProperty, new System.Windows.Data.Binding { Source = barcode });
                button.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                button.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid grid = new Grid
                {
                    Margin = new Thickness(0, 5, 0, 5)
                };
                ColumnDefinition col1 = new ColumnDefinition
                {
                    Width = new GridLength(5, GridUnitType.Star)
                };
                grid.ColumnDefinitions.Add(col1);
                TextBlock textBlock = new TextBlock()
                {
                    TextAlignment = System.Windows.TextAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Text = barcode,
                    Style = System.Windows.Application.Current.FindResource("OperatorPageRegularTextBlock") as Style
                };
                Grid.SetColumn(textBlock, 0);
                grid.Children.Add(textBlock);
                button.Content = grid;
                PreviousBarcodes.Children.Add(button);
            }
            return PreviousBarcodes;
        }

        /// <summary>
        /// Resolves the MainViewModel from the application's service provider and calls
        /// MakeF4PartVisible with false. No history or input state is cleared here.
        /// </summary>
        private void Cancel()
        {
            MainViewModel model = App.Current.Services.GetService<MainViewModel>();
            model.MakeF4PartVisible(false);
        }
    }
}
