using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using Service.CreditHandler;
using Service.Language;
using Service.Session;
using Ui.Kiosk.Model;

namespace Ui.Kiosk
{
    /// <summary>
    /// The main window's model: it hosts the main menu, the dialog overlay and the administration
    /// screen. It opens the control a DialogWindowMessage names (a null type closes the dialog),
    /// sends the message's DialogTimeoutMessage back when its time runs out and closes the dialog
    /// if it is still shown then, and switches the administration screen on
    /// AdministrativeMenuMessage. The session's timeouts close the screens and return the main
    /// area to the cart, count down the last seconds and show the screen saver.
    /// </summary>
    public class MainViewModel : ObservableObject
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ISessionService sessionService;
        private readonly DispatcherTimer dialogTimer = new DispatcherTimer();
        private DialogTimeoutMessage pendingTimeout;

        private UserControl dialogContent;
        private UserControl adminContent;
        private Visibility f4PartVisibility = Visibility.Collapsed;
        private Visibility screenSaverVisibility = Visibility.Collapsed;
        private string timeoutWarning;

        public MainMenuViewModel MainMenu { get; }

        public UserControl DialogContent { get => dialogContent; set => SetProperty(ref dialogContent, value); }
        public UserControl AdminContent { get => adminContent; set => SetProperty(ref adminContent, value); }
        public Visibility F4PartVisibility { get => f4PartVisibility; set => SetProperty(ref f4PartVisibility, value); }
        public Visibility ScreenSaverVisibility { get => screenSaverVisibility; set => SetProperty(ref screenSaverVisibility, value); }
        /// <summary>Seconds left before the session times out; empty outside the warning time.</summary>
        public string TimeoutWarning { get => timeoutWarning; set => SetProperty(ref timeoutWarning, value); }
        public string ScreenSaverText { get; }

        public ICommand ToggleF4Command { get; }
        public ICommand WakeCommand { get; }

        public MainViewModel(MainMenuViewModel mainMenu, ISessionService sessionService, ILanguageService languageService)
        {
            MainMenu = mainMenu;
            this.sessionService = sessionService;
            ToggleF4Command = new RelayCommand(() => MakeF4PartVisible(F4PartVisibility != Visibility.Visible));
            // A touch on the screen saver counts as activity, which wakes the kiosk below.
            WakeCommand = new RelayCommand(() => sessionService.ActivityDetected(this, "MainViewModel - screen saver touched"));
            ScreenSaverText = languageService.GetValue("START_SHOPPING");

            dialogTimer.Tick += DialogTimer_Tick;

            WeakReferenceMessenger.Default.Register<DialogWindowMessage>(this, (r, m) => OnUiThread(() => ShowDialog(m)));
            WeakReferenceMessenger.Default.Register<AdministrativeMenuMessage>(this, (r, m) => OnUiThread(() => ShowAdministration(m)));
            WeakReferenceMessenger.Default.Register<OperatorMenuMessage>(this, (r, m) => OnUiThread(() => ExitOperatorMenu(m)));
            WeakReferenceMessenger.Default.Register<ServiceMessage>(this, (r, m) => logger.Info(m.Notification));
            // A product button's selection goes into the cart as a hot button's does.
            WeakReferenceMessenger.Default.Register<SelectProductMessage>(this, (r, m) => sessionService.GetActivity<IShoppingActivity>(true).AddItem(m.Product, string.Empty, 0));

            sessionService.SessionTimeout += (s, e) => OnUiThread(CloseAll);
            sessionService.SessionTimeoutWarning += (s, seconds) => OnUiThread(() => TimeoutWarning = seconds.ToString());
            sessionService.SessionIdleTimeout += (s, e) => OnUiThread(() => ScreenSaverVisibility = Visibility.Visible);
            sessionService.SessionActivityDetected += (s, e) => OnUiThread(() =>
            {
                TimeoutWarning = string.Empty;
                ScreenSaverVisibility = Visibility.Collapsed;
            });

            var storedValueActivity = sessionService.GetActivity<IStoredValueActivity>(false);
            storedValueActivity.GetInfoSuccess += (s, e) => OnUiThread(() => StoredValueLookup(e, true));
            storedValueActivity.GetInfoFailure += (s, e) => OnUiThread(() => StoredValueLookup(e, false));
            storedValueActivity.RegistrationFailure += (s, e) => OnUiThread(() => StoredValueLookup(e, false));
        }

        /// <summary>
        /// A card scanned or swiped for its account (at the idle, shopping or account screen) starts
        /// a lookup that no screen waits for: its account, its registration or the failure is shown
        /// here. The screens that start an account request take its result themselves.
        /// </summary>
        private void StoredValueLookup(TransactionData e, bool found)
        {
            if (DialogContent is StoredValueManageProcessingControl || DialogContent is ConvertCardProcessingControl || DialogContent is StoredValueAccountEditPinControl || DialogContent is SVCConfirmationControl)
            {
                return;
            }
            if (DialogContent is StoredValueAddingCardControl)
            {
                // The card scanned to be added: the processing screen adds it to the account (AddCardToAccount).
                ShowDialog(new DialogWindowMessage { UserControlType = typeof(StoredValueManageProcessingControl), Notification = "StoredValueAddingCardControl" });
            }
            else if (found)
            {
                ShowDialog(new DialogWindowMessage { UserControlType = typeof(UserAccountControl), DialogTimeout = new DialogTimeoutMessage { Timeout = 15000 }, Notification = "StoredValueManageAccount" });
            }
            else if (e.StoredValueInfo?.StoredValueTransactionType == StoredValueTransactionType.Registration)
            {
                App.Current.Services.GetService<NewAccountRegistrationViewModel>().BarcodeNumber = e.Barcode;
                ShowDialog(new DialogWindowMessage { UserControlType = typeof(NewAccountRegistrationControl), Notification = "NewAccount" });
            }
            else
            {
                ShowDialog(new DialogWindowMessage { UserControlType = typeof(UserAccountFailControl), Notification = "StoredValueManageFailControl" });
            }
        }

        public void MakeF4PartVisible(bool visible)
        {
            F4PartVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ShowDialog(DialogWindowMessage m)
        {
            dialogTimer.Stop();
            pendingTimeout = null;

            DialogContent = m.UserControlType == null ? null : (UserControl)Activator.CreateInstance(m.UserControlType);

            if (m.UserControlType != null && m.DialogTimeout != null && m.DialogTimeout.Timeout > 0)
            {
                pendingTimeout = m.DialogTimeout;
                dialogTimer.Interval = TimeSpan.FromMilliseconds(m.DialogTimeout.Timeout);
                dialogTimer.Start();
            }
        }

        private void DialogTimer_Tick(object sender, EventArgs e)
        {
            dialogTimer.Stop();
            var timeout = pendingTimeout;
            pendingTimeout = null;
            if (timeout != null)
            {
                var dialog = DialogContent;
                WeakReferenceMessenger.Default.Send(timeout);
                // A dialog whose view model takes no timeout is still the one shown: the shell closes it.
                if (dialog != null && DialogContent == dialog)
                {
                    ShowDialog(new DialogWindowMessage { Notification = "DialogTimeout" });
                }
            }
        }

        private void ShowAdministration(AdministrativeMenuMessage m)
        {
            ShowDialog(new DialogWindowMessage { Notification = "CloseDialog" });
            AdminContent = m.UserControlType == null ? null : (UserControl)Activator.CreateInstance(m.UserControlType);
            if (m.UserControlType == null)
            {
                // Logging out of the administration returns the kiosk to its idle screen.
                sessionService.ResetActivities();
            }
        }

        private void ExitOperatorMenu(OperatorMenuMessage m)
        {
            ShowDialog(new DialogWindowMessage { Notification = m.Notification });
            sessionService.Complete(sessionService.GetActivity<IOperatorMenuActivity>(false));
        }

        private void CloseAll()
        {
            ShowDialog(new DialogWindowMessage { Notification = "SessionTimeout" });
            AdminContent = null;
            TimeoutWarning = string.Empty;
            // The next customer starts at the cart with the hot buttons, as the search screen's Exit leaves it.
            WeakReferenceMessenger.Default.Send(new HotButtonsVisible { Visible = true, Notification = "HotButtonsVisible" });
            WeakReferenceMessenger.Default.Send(new SwitchCurrentContentViewMessage { UserControlType = typeof(ShoppingCartControl), Notification = "SwitchCurrentViewContent" });
        }

        private static void OnUiThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
