/*
 * Mirrors a text display from the UCB monitor service and forwards key presses to it. On view load
 * it reads the localized button labels, copies the service's current display, and subscribes to
 * DisplayChanged; unload unsubscribes. Every Display assignment runs CheckMenu, which uses two
 * flags to drive a toggle. ToggleMenu sends the "~" key and shows a wait placeholder. After the
 * toggle is switched off, further "~" keys are sent until a display containing "SELECT" arrives.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Language;
using Service.Middleware;
using Service.UcbMonitor;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    /// <summary>
    /// The UCB Console ViewModel.
    /// </summary>
    public class UcbConsoleViewModel : ObservableObject
    {
        private string display;
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand ExitConsoleCommand { get; private set; }
        public ICommand SelectNumberCommand { get; private set; }
        public ICommand ToggleMenuCommand { get; private set; }

        private string _exitConsoleText;
        private string _toggleMenuText;
        /// <summary>
        /// UCBMenuEnabled stays true from a toggle-on until a display containing "SELECT" is seen
        /// after toggling off, while EnableUCBMenu holds the current toggle state; both are cleared
        /// on each Loaded.
        /// </summary>
        private bool UCBMenuEnabled;
        private bool EnableUCBMenu;

        public string Display
        {
            get { return display; }
            // CheckMenu runs on every assignment, including the ones that CheckMenu and ToggleMenu
            // make themselves.
            set { display = value; OnPropertyChanged(nameof(Display)); CheckMenu();
            }
        }
        public string ExitConsoleText
        {
            get { return _exitConsoleText; }
            set { _exitConsoleText = value; OnPropertyChanged(nameof(ExitConsoleText)); }
        }
        public string ToggleMenuText
        {
            get { return _toggleMenuText; }
            set { _toggleMenuText = value; OnPropertyChanged(nameof(ToggleMenuText)); }
        }

        private IUcbMonitorService ucbMonitorService;
        private ILanguageService languageService;

        public UcbConsoleViewModel(IUcbMonitorService ucbMonitorService, ILanguageService languageService)
        {
            this.ucbMonitorService = ucbMonitorService;
            this.languageService = languageService;

            SelectNumberCommand = new RelayCommand<string?>(SelectNumber);
            ExitConsoleCommand = new RelayCommand(ExitConsole);
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            ToggleMenuCommand = new RelayCommand(ToggleMenu);
        }
        private void Loaded()
        {
            ExitConsoleText = languageService.GetValue("EXIT_CONSOLE");
            ToggleMenuText = languageService.GetValue("TOGGLE_MENU");
            // Copies the current text before subscribing, so the view shows something before the
            // next change arrives.
            Display = ucbMonitorService.Display;
            this.ucbMonitorService.DisplayChanged += UcbMonitorService_DisplayChanged; 
            UCBMenuEnabled = false;
            EnableUCBMenu = false;
        }
        private void Unloaded()
        {
            // Without this, the service's event keeps a reference to this view model, and its
            // handler keeps setting Display after the view closes.
            this.ucbMonitorService.DisplayChanged -= UcbMonitorService_DisplayChanged;
        }
        private void SelectNumber(string? key)
        {
            // The command parameter is passed through as given, including null.
            this.ucbMonitorService.Key(key);
        }
        private void ToggleMenu()
        {
           
            // Toggling on sets both flags. Toggling off clears only EnableUCBMenu, leaving
            // UCBMenuEnabled true so CheckMenu keeps acting on later displays.
            if (EnableUCBMenu)
            {
                EnableUCBMenu = false;
            }
            else
            {
                EnableUCBMenu = true;
                UCBMenuEnabled = true;
            }

            ucbMonitorService.Key("~");
            Display = "PLEASE WAIT . . .";
        }
        private void CheckMenu()
        {
            // Acts only after a toggle-off while UCBMenuEnabled is still set. A display containing
            // "SELECT" ends the sequence. Any other text gets another "~" and the placeholder,
            // whose own Display assignment re-enters here but stops at the "PLEASE WAIT" test.
            if (!EnableUCBMenu && UCBMenuEnabled)
            {
                if (Display.Contains("SELECT"))
                {
                    UCBMenuEnabled = false;
                }
                else
                {
                    if (!Display.Contains("PLEASE WAIT"))
                    {
                        ucbMonitorService.Key("~");
                        Display = "PLEASE WAIT . . .";
                    }
                }
            }
        }
        private void ExitConsole() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage() { Notification = "CloseConsole" });
        /// <summary>
        /// Incoming text is trimmed, and assigning it runs CheckMenu against the new display.
        /// </summary>
        private void UcbMonitorService_DisplayChanged(object? sender, string e) => Display = e.Trim();
    }
}
