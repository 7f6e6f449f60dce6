/*
 * Backs the kiosk main menu screen with bindable WPF content controls, star-sized row heights and
 * a demo-mode banner. The view runs ViewLoadedCommand and ViewUnloadedCommand to drive its
 * lifetime. Loading subscribes to HeaderVisible and WelcomeTextVisible messages on the default
 * weak-reference messenger, creates the header, welcome and orientation-specific controls, and
 * sets the banner. Unloading removes both subscriptions. The message handlers turn each visibility
 * flag into a GridLength, giving larger weights when the work area is wider than it is tall, and
 * every setter raises a change notification so bound views update.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Language;
using Service.Session;
using Service.Configuration;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class MainMenuViewModel : ObservableObject
    {
        private UserControl _headerContent;
        private UserControl _welcomeContent;
        private UserControl currentDialogView;
        private UserControl responsivePart;
        private string demoText;
        private Visibility demoModeTextVisibility;
        private GridLength headerHeight;
        private GridLength welcomeContenttHeight;
        private readonly ICreditHandlerService creditHandlerService;
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private readonly IConfigurationService configurationService;
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }

        public UserControl HeaderContent
        {
            get { return _headerContent; }
            set
            {
                _headerContent = value;
                OnPropertyChanged(nameof(HeaderContent));
            }
        }

        public UserControl WelcomeContent
        {
            get { return _welcomeContent; }
            set
            {
                _welcomeContent = value;
                OnPropertyChanged(nameof(WelcomeContent));
            }
        }

        /// <summary>
        /// The reference check skips the notification when the same control is assigned again, so
        /// the view does not redraw for nothing.
        /// </summary>
        public UserControl CurrentDialogView
        {
            get => currentDialogView;
            set
            {
                if (value != currentDialogView)
                {
                    currentDialogView = value;
                    OnPropertyChanged(nameof(CurrentDialogView));
                }
            }
        }

        public UserControl ResponsivePart
        {
            get => responsivePart;
            set
            {
                if (value != responsivePart)
                {
                    responsivePart = value;
                    OnPropertyChanged(nameof(ResponsivePart));
                }
            }
        }

        public string DemoText { 
            get{return demoText;}
            set
            {
                demoText = value;
                OnPropertyChanged(nameof(DemoText));
            }
        }
        public Visibility DemoModeTextVisibility { 
            get => demoModeTextVisibility;
            set
            {
                demoModeTextVisibility = value;
                OnPropertyChanged(nameof(DemoModeTextVisibility));
            }
        }
        public GridLength HeaderHeight
        {
            get => headerHeight;
            set
            {
                headerHeight = value;
                OnPropertyChanged(nameof(HeaderHeight));
            }
        }

        /// <summary>
        /// Both message handlers write this height, so whichever message arrives last decides its
        /// value.
        /// </summary>
        public GridLength WelcomeContenttHeight
        {
            get => welcomeContenttHeight;
            set
            {
                welcomeContenttHeight = value;
                OnPropertyChanged(nameof(WelcomeContenttHeight));
            }
        }
        private UserControl CurrentMainMenu { get; set; }
        public MainMenuViewModel(ICreditHandlerService creditHandlerService,
            ISessionService sessionService,
            ILanguageService languageService,
            IConfigurationService configurationService)
        {
            this.creditHandlerService = creditHandlerService;
            this.sessionService = sessionService;
            this.languageService = languageService;
            this.configurationService = configurationService;
            // Nothing is subscribed until the view executes ViewLoadedCommand, so messages sent
            // before that are not handled here.
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
        }

        private void Loaded()
        {
            // WeakReferenceMessenger throws if the same recipient registers the same message type
            // twice, so Loaded and Unloaded must alternate.
            WeakReferenceMessenger.Default.Register<HeaderVisible>(this, (r, m) => { HeaderVisible(m); });
            WeakReferenceMessenger.Default.Register<WelcomeTextVisible>(this, (r, m) => { WelcomeTextVisible(m); });

            // The backing field starts at Visibility.Visible, the enum's default, so the banner
            // shows unless the check below hides it.
            if (creditHandlerService.Client is Service.CreditHandler.Demo)
            {
                DemoModeTextVisibility = Visibility.Visible;
            }

            HeaderContent = new HeaderControl();
            WelcomeContent = new WelcomeMessageControl();
            // Orientation is read once, when the view loads. If the display is rotated later, the
            // layout control does not change until the view loads again.
            if (SystemParameters.WorkArea.Width > SystemParameters.WorkArea.Height)
            {
                ResponsivePart = new LandscapeControl();
            }
            else
            {
                ResponsivePart = new PotraitControl();
            }
            // This is the step that hides the banner for any client that is not the Demo type.
            if (!(creditHandlerService.Client is Service.CreditHandler.Demo))
            {
                DemoModeTextVisibility = Visibility.Hidden;
            }
            // The text is looked up in every mode, and the visibility alone decides whether it
            // appears.
            DemoText = languageService.GetValue("DEMO_MODE");
        }

        private void Unloaded()
        {
            // These calls stop the handlers from running after the view is gone, because the weak
            // registration alone does not prevent delivery while this object is still alive.
            WeakReferenceMessenger.Default.Unregister<HeaderVisible>(this);
            WeakReferenceMessenger.Default.Unregister<WelcomeTextVisible>(this);
        }

        private void WelcomeTextVisible(WelcomeTextVisible m)
        {
            if (m.Visible)
            {
                // For example, a 1920×1080 work area counts as landscape and gets a 1.5* row. A
                // 1080×1920 one gets 0.9*, and a hidden message gives 0*, which collapses the row.
                if (SystemParameters.WorkArea.Width > SystemParameters.WorkArea.Height)
                {
                    WelcomeContenttHeight = new GridLength(1.5, GridUnitType.Star);
                }
                else
                {
                    WelcomeContenttHeight = new GridLength(0.9, GridUnitType.Star);
                }
            }
            else
            {
                WelcomeContenttHeight = new GridLength(0, GridUnitType.Star);
            }
        }

        private void HeaderVisible(HeaderVisible m)
        {
            if (m.Visible)
            {
                // Landscape gives the header 2.2*, and portrait gives it 1.2*.
                if (SystemParameters.WorkArea.Width > SystemParameters.WorkArea.Height)
                {
                    HeaderHeight = new GridLength(2.2, GridUnitType.Star);
                }
                else
                {
                    HeaderHeight = new GridLength(1.2, GridUnitType.Star);
                }
            }
            else
            {
                // When no theme is configured, Classic is used. With the Round theme, hiding the
                // header keeps it at 1.2* and sets the welcome row to 2*, overwriting any earlier
                // WelcomeTextVisible result. Other themes collapse the header to 0*.
                if(configurationService.GetValue(SettingNames.THEME, themeTypes.Classic)== themeTypes.Round)
                {
                    HeaderHeight = new GridLength(1.2, GridUnitType.Star);
                    WelcomeContenttHeight = new GridLength(2, GridUnitType.Star);
                }
                else
                {
                    HeaderHeight = new GridLength(0, GridUnitType.Star);
                }
            }
        }
    }
}
