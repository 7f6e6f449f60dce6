/*
 * Drives a kiosk header panel. Once the view loads, a one-second timer refreshes two display
 * strings from the clock. The configured default language is applied through SelectedLanguage. A
 * hidden five-tap gesture on one command opens the operator login dialog. A language change flows
 * from the SelectedLanguage setter into ChangeLanguage, which sets the language service,
 * broadcasts a ChangeLanguageMessage, and then calls DetectLanguage to re-read the localized label
 * and the multi-language column width. The clock timer runs only between the ViewLoaded and
 * ViewUnloaded commands, while a separate five-second timer bounds the tap count.
 */
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using System.Windows.Input;
using System.Timers;
using Service.Language;
using Lantaria;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    public class TimeAndWeatherViewModel : ObservableObject
    {
        private string currentTime;
        private string currentDate;
        private string _languageText;
        private GridLength _multiLanguageGridLength;
        private List<string> languageList;
        private string selectedLanguage;

        /// <summary>
        /// Ticks every 1000 ms while the view is loaded; System.Timers.Timer raises Elapsed on a
        /// thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer t;
        /// <summary>
        /// The first tap opens a five-second window, and when it elapses clicks is reset, so all
        /// five taps must fall inside that window.
        /// </summary>
        private System.Timers.Timer waitTimer;
        private int clicks;

        private IConfigurationService configurationService;
        private ILanguageService languageService;

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand OpMenuLoginCommand { get; private set; }
        public ICommand ChangeLanguageCommand { get; private set; }
        public string CurrentTime
        {
            get { return currentTime; }
            set { currentTime = value; OnPropertyChanged("CurrentTime"); }
        }
        public string CurrentDate
        {
            get { return currentDate; }
            set { currentDate = value; OnPropertyChanged("CurrentDate"); }
        }
        public string LanguageText
        {
            get { return _languageText; }
            set { _languageText = value; OnPropertyChanged(nameof(LanguageText)); }
        }
        public GridLength MultiLanguageGridLength
        {
            get { return _multiLanguageGridLength; }
            set { _multiLanguageGridLength = value; OnPropertyChanged(nameof(MultiLanguageGridLength)); }
        }
        public List<string> LanguageList
        {
            get { return languageList; }
            set { languageList = value; OnPropertyChanged(nameof(LanguageList)); }
        }
        public string SelectedLanguage
        {
            get { return selectedLanguage; }
            set
            {
                // Setting the current value again does nothing, so ChangeLanguage runs only on an
                // actual change; Loaded picking the same default a second time doesn't re-apply
                // it.
                if (value != selectedLanguage)
                {
                    selectedLanguage = value;
                    OnPropertyChanged(nameof(SelectedLanguage));
                    ChangeLanguage();
                }
            }
        }

        public TimeAndWeatherViewModel(IConfigurationService configurationService, ILanguageService languageService)
        {
            this.configurationService = configurationService;
            this.languageService = languageService;

            // Init commands
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            OpMenuLoginCommand = new RelayCommand(Clicked);
            ChangeLanguageCommand = new RelayCommand(ChangeLanguage);

            // Seeds the text before the first tick, which comes one second after Loaded starts t.
            CurrentTime = DateTime.Now.ToShortDateString();

            t = new System.Timers.Timer(1000);
            t.Elapsed += T_Elapsed;

            waitTimer = new System.Timers.Timer(5000);
            waitTimer.Elapsed += WaitTimer_Elapsed;

            // This order is relied on: Loaded indexes 0, 1 and 2 for English, French and Spanish,
            // and ChangeLanguage matches these exact strings.
            LanguageList = new List<string>() { "En", "Fr", "Es" };
        }
        private void Loaded()
        {
            DetectLanguage();
            t.Start();
            // Passes ENGLISH as the default. A value outside the three handled cases leaves
            // SelectedLanguage as it was. For example, FRENCH picks LanguageList[1] = "Fr", and
            // its setter then calls ChangeLanguage.
            defaultLanguages dl = configurationService.GetValue<defaultLanguages>(SettingNames.MULTILANGUAGE_DEFAULT, defaultLanguages.ENGLISH);
            switch (dl)
            {
                case defaultLanguages.ENGLISH:
                    SelectedLanguage = LanguageList[0];
                    break;
                case defaultLanguages.FRENCH:
                    SelectedLanguage = LanguageList[1];
                    break;
                case defaultLanguages.SPANISH:
                    SelectedLanguage = LanguageList[2];
                    break;
            }
        }
        /// <summary>
        /// Stops only the clock timer; a tap window already running in waitTimer is left to expire
        /// on its own.
        /// </summary>
        private void Unloaded() { t.Stop(); }
        private void ChangeLanguage()
        {
            // English is the fallback, so null or any string other than the three codes still
            // switches the service to English.
            Iso639languages lang = Iso639languages.ENGLISH;
            switch (SelectedLanguage)
            {
                case "En":
                    lang = Iso639languages.ENGLISH;
                    break;
                case "Fr":
                    lang = Iso639languages.FRENCH;
                    break;
                case "Es":
                    lang = Iso639languages.SPANISH;
                    break;
            }
            languageService.ChangeLanguage(lang);
            // Broadcasts after the service has switched so receivers read text in the new
            // language; DetectLanguage then refreshes this view's own label.
            WeakReferenceMessenger.Default.Send(new ChangeLanguageMessage());
            DetectLanguage();
        }
        private void DetectLanguage()
        {
            // When enabled, the multi-language column gets a 0.48-star width; a 0-star width
            // collapses it.
            if (configurationService.GetValue(SettingNames.MULTILANGUAGEENABLED, false))
            {
                MultiLanguageGridLength = new GridLength(0.48, GridUnitType.Star);
            }
            else
            {
                MultiLanguageGridLength = new GridLength(0, GridUnitType.Star);
            }

            LanguageText = languageService.GetValue("LANGUAGE");
        }
        private void WaitTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Closing the window discards an unfinished tap sequence.
            waitTimer.Stop();
            clicks = 0;
        }
        private void T_Elapsed(object sender, ElapsedEventArgs e)
        {
            CurrentTime = DateTime.Now.ToShortDateString();
            CurrentDate = DateTime.Now.ToLongTimeString();
        }
        private void Clicked()
        {
            // Only the first tap of a sequence starts the window, and later taps don't restart it.
            // Taps at 0, 1, 2, 3 and 4 s reach 5 and open login. Four taps followed by a pause
            // past 5 s start over from zero.
            if (!waitTimer.Enabled)
            {
                waitTimer.Start();
            }

            clicks++;

            if (clicks >= 5)
            {
                // Ending the window here means a sixth tap begins a fresh sequence instead of
                // counting on.
                waitTimer.Stop();
                clicks = 0;

                //// Request Login.
                App.Current.Services.GetService<LogInViewModel>()!.OperatorMenuLogin = true;
                WeakReferenceMessenger.Default.Send(new DialogWindowMessage()
                {
                    UserControlType = typeof(LogInControl),
                    Notification = "LogInControl",
                });
            }
        }
    }
}
