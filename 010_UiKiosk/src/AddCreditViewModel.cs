/*
 * Drives the add-credit screen through a stored-value credit reload activity from the session. The
 * configured reload amounts become the choices. Picking one begins the reload for that amount and
 * reveals the card prompt. Success, failure and Cancel each complete the activity and return
 * through the shared account dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Add credit to the account: the customer picks an amount (CREDITHANDLER_CREDITHANDLERCCRELOADAMOUNTS)
    /// and swipes the card that pays it.
    /// </summary>
    public class AddCreditViewModel : ObservableObject
    {
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private IStoredValueCreditReloadActivity activity;
        /// <summary>
        /// Starts collapsed and is collapsed again on every load, so the card prompt shows only
        /// after an amount is chosen.
        /// </summary>
        private Visibility presentCardVisibility = Visibility.Collapsed;

        public TransactionData InfoTransaction { get; set; }
        public List<string> ReloadAmounts { get; }
        public string AddCreditText { get; }
        public string PresentCardText { get; } = "SWIPE CARD";
        public string CancelText { get; }
        public Visibility PresentCardVisibility { get => presentCardVisibility; set => SetProperty(ref presentCardVisibility, value); }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand SelectAmountCommand { get; }
        public ICommand CancelCommand { get; }

        public AddCreditViewModel(ISessionService sessionService, ILanguageService languageService, IConfigurationService configurationService)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            AddCreditText = languageService.GetValue("ADD_CREDIT");
            CancelText = languageService.GetValue("CANCEL");
            // Splits the comma list, trims each entry and keeps the ones decimal.TryParse accepts:
            // "5, 10, abc,,20" gives 5, 10, 20; a null setting gives an empty list.
            ReloadAmounts = (configurationService.GetValue(SettingNames.CREDITHANDLER_CREDITHANDLERCCRELOADAMOUNTS) ?? string.Empty)
                .Split(',').Select(x => x.Trim()).Where(x => decimal.TryParse(x, out _)).ToList();
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            SelectAmountCommand = new RelayCommand<string>(SelectAmount);
            CancelCommand = new RelayCommand(Cancel);
        }

        private void ViewLoaded()
        {
            // A fresh activity per load; the handlers attach here and detach on unload, so
            // reopening the screen doesn't double them.
            activity = sessionService.GetActivity<IStoredValueCreditReloadActivity>(true);
            activity.ReloadSuccess += Activity_ReloadSuccess;
            activity.ReloadFailure += Activity_ReloadFailure;
            PresentCardVisibility = Visibility.Collapsed;
        }

        private void ViewUnloaded()
        {
            activity.ReloadSuccess -= Activity_ReloadSuccess;
            activity.ReloadFailure -= Activity_ReloadFailure;
        }

        private void SelectAmount(string amount)
        {
            // Parse cannot fail for a value taken from ReloadAmounts, since each one passed
            // TryParse under the same culture.
            activity.BeginReload(InfoTransaction, decimal.Parse(amount));
            PresentCardVisibility = Visibility.Visible;
        }

        private void Activity_ReloadSuccess(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(languageService.GetValue("RELOAD_COMPLETED"));
        }

        private void Activity_ReloadFailure(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            // A failure reuses the checkout failure text, with a line break and an empty string as
            // its two format arguments.
            AccountDialogs.ShowResult(string.Format(languageService.GetValue("CHECKOUT_FAILURE"), Environment.NewLine, string.Empty));
        }

        private void Cancel()
        {
            // Cancel, like both outcomes, completes the activity before the account screen
            // returns.
            sessionService.Complete(activity);
            AccountDialogs.BackToAccount();
        }
    }
}
