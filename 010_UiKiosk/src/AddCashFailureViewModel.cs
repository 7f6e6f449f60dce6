using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// The cash reload failed; the inserted amount is kept by the credit handler for later.
    /// </summary>
    public class AddCashFailureViewModel : ObservableObject
    {
        public string FailureText { get; }
        public string OkText { get; }
        public ICommand OkCommand { get; } = new RelayCommand(AccountDialogs.BackToAccount);

        public AddCashFailureViewModel(ILanguageService languageService)
        {
            FailureText = string.Format(languageService.GetValue("CHECKOUT_FAILURE"), Environment.NewLine, string.Empty);
            OkText = languageService.GetValue("OK");
        }
    }
}
