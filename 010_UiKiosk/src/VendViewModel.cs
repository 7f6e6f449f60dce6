/*
 * Backs a keypad where a three-digit slot number is typed to add a product to the shopping
 * activity. After the third digit, it waits 500 ms, parses the text and looks up the planogram
 * slot and the product it holds. Two timers share SelectionText. MessageTimer returns an invalid
 * or error message to the prompt. WaitTimer restarts on each key press and, once it runs out,
 * resets the prompt and the delete-press count. Five counted Delete presses open the operator
 * login dialog instead.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Service.Language;
using Service.Session;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    /// <summary>
    /// The vend view model
    /// </summary>
    public class VendViewModel : ObservableObject
    {
        /// <summary>
        /// The sessionService
        /// </summary>
        private ISessionService sessionService;

        /// <summary>
        /// The shoppingcart service
        /// </summary>
        private Service.ShoppingCart.IShoppingCartService shoppingCartService;

        /// <summary>
        /// the language service
        /// </summary>
        private ILanguageService languageService;
        /// <summary>
        /// Fetched in ViewLoaded and fetched again just before each AddItem. Cancel completes it.
        /// </summary>
        private IShoppingActivity shoppingActivity;
        private IEquipmentRepository equipmentRepository;

        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private const int MAX_DISPLAY_TIME = 30;
        private const int ANIMATION_DURATION = 2000;
        /// <summary>
        /// Counts Delete presses made while no digits are entered. Reaching 5 opens the operator
        /// login. Deleting a digit or the WaitTimer running out resets the count to 0.
        /// </summary>
        public int clicks = 0;

        /// <summary>
        /// Command for pressing number
        /// </summary>
        public ICommand SelectNumberCommand
        {
            get; 
            private set;
        }
        /// <summary>
        /// Command for clearing selection
        /// </summary>
        public ICommand ClearCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// command for deleting input
        /// </summary>
        public ICommand DeleteCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Command for cancelling session
        /// </summary>
        public ICommand CancelCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Command for showing product selection view
        /// </summary>
        public ICommand AllProductsCommand
        {
            get;
            private set;
        }
        public ICommand ViewLoadedCommand
        {
            get;
            private set;
        }
        public ICommand ViewUnloadedCommand
        {
            get;
            private set;
        }
        private System.Timers.Timer MessageTimer;
        private System.Timers.Timer WaitTimer;

		private string cancelText;
        /// <summary>
        /// gets or sets the cancel text
        /// </summary>
        public string CancelText
        {
            get => cancelText;
            set
            {
                cancelText = value;
                OnPropertyChanged("CancelText");
            }
        }
		private string _selectionText;
        /// <summary>
        /// gets or sets the selection text
        /// </summary>
        public string SelectionText
        {
            get => _selectionText;
            set
            {
                _selectionText = value;
                OnPropertyChanged("SelectionText");
            }
        }
		private string _clearText;
        /// <summary>
        /// gets or sets the clear text
        /// </summary>
        public string ClearText
        {
            get => _clearText;
            set
            {
                _clearText = value;
                OnPropertyChanged("ClearText");
            }
        }
		private string _deleteShortText;
        /// <summary>
        /// gets or sets the delete short
        /// </summary>
        public string DeleteShortText
        {
            get => _deleteShortText;
            set
            {
                _deleteShortText = value;
                OnPropertyChanged("DeleteShortText");
            }
        }
		private string _allProductsText;
        /// <summary>
        /// gets or sets the all products text
        /// </summary>
        public string AllProductsText
        {
            get => _allProductsText;
            set
            {
                _allProductsText = value;
                OnPropertyChanged("AllProductsText");
            }
        }
		private string _viewCartText;
        /// <summary>
        /// gets or sets the view cart text
        /// </summary>
        public string ViewCartText
        {
            get => _viewCartText;
            set
            {
                _viewCartText = value;
                OnPropertyChanged("ViewCartText");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VendViewModel"/> class.
        /// </summary>
        /// <param name="sessionService"></param>
        /// <param name="shoppingCartService"></param>
        /// <param name="languageService"></param>
        public VendViewModel(ISessionService sessionService, Service.ShoppingCart.IShoppingCartService shoppingCartService, ILanguageService languageService, IEquipmentRepository equipmentRepository)
        {
            this.sessionService = sessionService;
            this.shoppingCartService = shoppingCartService;
            this.languageService = languageService;
            this.equipmentRepository = equipmentRepository;
            // The key's command parameter is the text appended to the selection, normally a single
            // digit.
            this.SelectNumberCommand = new RelayCommand<string>(OnSelectNumber);
            this.ClearCommand = new RelayCommand(OnClear);
            this.DeleteCommand = new RelayCommand(OnDelete);
            this.CancelCommand = new RelayCommand(Cancel);
            this.AllProductsCommand = new RelayCommand(AllProducts);
            this.ViewLoadedCommand = new RelayCommand(ViewLoaded);
            this.SelectionText = string.Empty;

            // 3000 ms, repeating by default. Only ShowInvalidSelection and ShowError start it, and
            // ClearSelection stops it on its first elapse.
            this.MessageTimer = new System.Timers.Timer(3000);
            this.MessageTimer.Elapsed += MessageTimer_Elapsed;

            // 6000 ms, one-shot. It is restarted after every key press, so it counts from the last
            // key.
            WaitTimer = new System.Timers.Timer(6000);
            WaitTimer.AutoReset = false;
            WaitTimer.Elapsed += WaitTimer_Elapsed;
        }

        private void ViewLoaded()
        {
            shoppingActivity = sessionService.GetActivity<IShoppingActivity>(true);

            this.CancelText = languageService.GetValue("CANCEL");
            this.ClearText = languageService.GetValue("CLEAR");
            this.DeleteShortText = languageService.GetValue("DELETE_SHORT");
            this.AllProductsText = languageService.GetValue("ALL_PRODUCTS");
            this.ViewCartText = languageService.GetValue("VIEW_CART");
            // Each load starts from the prompt with both timers stopped.
            ClearSelection();
        }

        /// <summary>
        /// Stopping before starting restarts the full 6000 ms interval rather than leaving a
        /// running countdown in place.
        /// </summary>
        private void ResetWaitTimer()
        {
            WaitTimer.Stop();

            WaitTimer.Start();
        }

        private void MessageTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ClearSelection();
        }

        /// <summary>
        /// An idle keypad also clears the delete-press count, so presses spread over a long time do
        /// not add up to the login trigger.
        /// </summary>
        private void WaitTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            clicks = 0;
            ClearSelection();
        }

        /// <summary>
        /// An application resource named SELECTION_ENTER can supply the language key for the
        /// prompt. Without that resource, the literal key is used.
        /// </summary>
        private void ClearSelection()
        {
            string selectionString = Application.Current.Resources["SELECTION_ENTER"] != null ?
                    Application.Current.Resources["SELECTION_ENTER"].ToString() : "SELECTION_ENTER";
            this.SelectionText = languageService.GetValue(selectionString).Trim();

            this.MessageTimer.Stop();
            this.WaitTimer.Stop();
        }

        /// <summary>
        /// Text longer than three characters is not a partial entry, so it is cleared before the
        /// new digit is added. Typing 1, 2, 3 builds "1", "12", then "123", and only the third
        /// press leads to a lookup.
        /// </summary>
        private async void OnSelectNumber(string value)
        {
            if (this.SelectionText.Length > 3)
            {
                this.SelectionText = string.Empty;
                this.MessageTimer.Stop();
            }

            if (this.SelectionText.Length < 3)
            {
                this.SelectionText += value.ToString();
            }

            // Wait approx 500ms before attempting to select a number
            if (this.SelectionText.Length == 3)
            {
                // The command runs as async void. In WPF the continuation resumes on the UI thread
                // that invoked the command.
                await Task.Delay(500);

                int selection;
                // Leading zeros parse normally, e.g. "007" looks up slot 7. Any non-digit text
                // goes to the invalid-selection message.
                if (int.TryParse(this.SelectionText, out selection))
                {
                    LookupSelection(selection);
                }
                else
                    ShowInvalidSelection();
            }

            // Runs after every key press, including one that just finished a lookup, so the
            // 6-second idle countdown always starts again.
            this.ResetWaitTimer();
        }

        private void LookupSelection(int selection)
        {
            try
            {
                // The first slot whose SlotNum matches is used. Its product is then found by
                // matching the product Code with the slot's ProductCode.
                var slots = equipmentRepository.GetPlanogramSlots(true);

                var sel = slots.Where(x => x.SlotNum == selection).FirstOrDefault();

                if (sel != null)
                {
                    var products = equipmentRepository.GetProducts();
                    var product = products.Where(x => x.Code == sel.ProductCode).FirstOrDefault();

                    if (product != null)
                    {
                        // The open dialog is closed before the item is added to the activity.
                        WeakReferenceMessenger.Default.Send(new DialogWindowMessage
                        {
                            UserControlType = null,
                            Notification = "CloseDialog"
                        });

                        this.shoppingActivity = sessionService.GetActivity<IShoppingActivity>(true);
                        this.shoppingActivity.AddItem(product, String.Empty, selection);
                    }

                    // When the slot exists but no product matches its code, the entry returns to
                    // the prompt with no message.
                    ClearSelection();
                }
                else
                {
                    ShowInvalidSelection();
                }
            }
            catch(Exception ex)
            {
                // Any exception from the repository or from AddItem shows the error text for about
                // three seconds and is logged with its details.
                ShowError();
                logger.Error(ex, "An exception was thrown while attempting to lookup a product selection");
            }
        }

        private void ShowInvalidSelection()
        {
            // The timer is started before the text is set, so the message reverts to the prompt
            // about 3 seconds later.
            this.MessageTimer.Start();
            this.SelectionText = this.languageService.GetValue("SELECTION_INVALID");
        }

        private void ShowError()
        {
            this.MessageTimer.Start();
            this.SelectionText = this.languageService.GetValue("ERROR");
        }

        private void OnClear()
        {
            ClearSelection();
        }

        private void OnDelete()
        {
            // With two or three typed characters, the last one is dropped, and a single character
            // resets the entry to the prompt. Both paths reset the count, and only an empty entry
            // (no digits, or the prompt or a message shown) adds to it.
            if (this.SelectionText.Length > 1 && this.SelectionText.Length <= 3)
            {
                this.SelectionText = this.SelectionText.Remove(this.SelectionText.Length - 1, 1);
                this.clicks = 0;
            }
            else if (this.SelectionText.Length == 0 || this.SelectionText.Length > 3)
            {
                this.clicks ++;
            }
            else
            {
                ClearSelection();
                this.clicks = 0;
            }

            // Five counted presses open the login dialog in operator-menu mode. The WaitTimer is
            // stopped so its idle reset does not fire behind the dialog.
            if(this.clicks >= 5)
            {
                WaitTimer.Stop();
                this.clicks = 0;
                var viewModel = App.Current.Services.GetService<LogInViewModel>();
                viewModel.OperatorMenuLogin = true;

                WeakReferenceMessenger.Default.Send(new DialogWindowMessage
                {
                    UserControlType = typeof(LogInControl),
                    Notification = "LogInControl"
                });
            }
        }

        private void Cancel()
        {
            // The activity is completed only when the cart service reports that checkout is not
            // possible. Otherwise the session is left open, and only the dialog closes.
            if (!this.shoppingCartService.CanCheckout())
            {
                sessionService.Complete(shoppingActivity);
            }

            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = null,
                Notification = "CloseDialog"
            });
        }

        private void AllProducts()
        {
            // Asks for the product search control inside a dialog. Nothing is added to the
            // activity on this path.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage
            {
                UserControlType = typeof(ProductSearchControl),
                Notification = "ViewAllProducts"
            });
        }
    }
}
