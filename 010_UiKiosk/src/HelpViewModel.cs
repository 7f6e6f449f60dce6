/*
 * Supplies localized help and company texts, showing the company part only while CompanyInfo is
 * true. Close sends CloseDialog on the default messenger.
 */
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// Help dialog; CompanyInfo (set before it opens) adds the operator's company text for
    /// customers.
    /// </summary>
    public class HelpViewModel : ObservableObject
    {
        private bool companyInfo;
        public bool CompanyInfo
        {
            get => companyInfo;
            // CompanyInfoVisibility is derived from this flag, so its change notice is raised too.
            // True gives Visible and false gives Collapsed, so the hidden block takes no layout
            // space.
            set { SetProperty(ref companyInfo, value); OnPropertyChanged(nameof(CompanyInfoVisibility)); }
        }
        public Visibility CompanyInfoVisibility => CompanyInfo ? Visibility.Visible : Visibility.Collapsed;
        public string HelpText { get; }
        public string CompanyInfoText { get; }
        public ICommand CloseCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));

        public HelpViewModel(ILanguageService languageService)
        {
            HelpText = languageService.GetValue("HELP");
            CompanyInfoText = languageService.GetValue("VE_INFO_HELP");
        }
    }
}
