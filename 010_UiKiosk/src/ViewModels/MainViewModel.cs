using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using NLog;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// The main window's model: it hosts the main menu, the dialog overlay and the administration
    /// screen. It opens the control a DialogWindowMessage names (a null type closes the dialog),
    /// sends the message's DialogTimeoutMessage back when its time runs out, and switches the
    /// administration screen on AdministrativeMenuMessage.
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

        public MainMenuViewModel MainMenu { get; }

        public UserControl DialogContent { get => dialogContent; set => SetProperty(ref dialogContent, value); }
        public UserControl AdminContent { get => adminContent; set => SetProperty(ref adminContent, value); }
        public Visibility F4PartVisibility { get => f4PartVisibility; set => SetProperty(ref f4PartVisibility, value); }

        public ICommand ToggleF4Command { get; }

        public MainViewModel(MainMenuViewModel mainMenu, ISessionService sessionService)
        {
            MainMenu = mainMenu;
            this.sessionService = sessionService;
            ToggleF4Command = new RelayCommand(() => MakeF4PartVisible(F4PartVisibility != Visibility.Visible));

            dialogTimer.Tick += DialogTimer_Tick;

            WeakReferenceMessenger.Default.Register<DialogWindowMessage>(this, (r, m) => OnUiThread(() => ShowDialog(m)));
            WeakReferenceMessenger.Default.Register<AdministrativeMenuMessage>(this, (r, m) => OnUiThread(() => ShowAdministration(m)));
            WeakReferenceMessenger.Default.Register<OperatorMenuMessage>(this, (r, m) => OnUiThread(() => ExitOperatorMenu(m)));
            WeakReferenceMessenger.Default.Register<ServiceMessage>(this, (r, m) => logger.Info(m.Notification));

            sessionService.SessionTimeout += (s, e) => OnUiThread(CloseAll);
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
                WeakReferenceMessenger.Default.Send(timeout);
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
