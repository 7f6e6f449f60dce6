using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Service.CreditHandler;
using Service.Language;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Redeem a promotion code onto the account.
    /// </summary>
    public class RedeemPromoCodeViewModel : ObservableObject
    {
        private readonly ISessionService sessionService;
        private readonly ILanguageService languageService;
        private IStoredValueRedeemPromoActivity activity;
        private string promoCodeEntry;

        public TransactionData InfoTransaction { get; set; }
        public string PromoCodeEntry { get => promoCodeEntry; set => SetProperty(ref promoCodeEntry, value); }
        public string RedeemPromoCodeText { get; }
        public string SubmitText { get; }
        public string CancelText { get; }

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand SubmitCommand { get; }
        public ICommand CancelCommand { get; }

        public RedeemPromoCodeViewModel(ISessionService sessionService, ILanguageService languageService)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            RedeemPromoCodeText = languageService.GetValue("REDEEM_PROMO_CODE");
            SubmitText = languageService.GetValue("SUBMIT");
            CancelText = languageService.GetValue("CANCEL");
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            SubmitCommand = new RelayCommand(Submit);
            CancelCommand = new RelayCommand(Cancel);
        }

        private void ViewLoaded()
        {
            PromoCodeEntry = string.Empty;
            activity = sessionService.GetActivity<IStoredValueRedeemPromoActivity>(true);
            activity.RedeemSuccess += Activity_RedeemSuccess;
            activity.RedeemFailure += Activity_RedeemFailure;
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) => KeyboardEntry.Apply(this, m));
        }

        private void ViewUnloaded()
        {
            activity.RedeemSuccess -= Activity_RedeemSuccess;
            activity.RedeemFailure -= Activity_RedeemFailure;
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
        }

        private void Submit()
        {
            if (!string.IsNullOrWhiteSpace(PromoCodeEntry))
            {
                activity.Redeem(InfoTransaction, PromoCodeEntry.Trim());
            }
        }

        private void Activity_RedeemSuccess(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(languageService.GetValue("PROMOTIONAL_DISCOUNT"));
        }

        private void Activity_RedeemFailure(object sender, TransactionData e)
        {
            sessionService.Complete(activity);
            AccountDialogs.ShowResult(string.Format(languageService.GetValue("CHECKOUT_FAILURE"), Environment.NewLine, string.Empty));
        }

        private void Cancel()
        {
            sessionService.Complete(activity);
            AccountDialogs.BackToAccount();
        }
    }
}
