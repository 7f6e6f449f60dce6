/*
 * Shows the transaction-cancelled dialog with a snapshot image and records the cancellation.
 * Callers set SnapshotGuid, CancelledSale and optionally isVendProduct, and pass the image through
 * SetImageBrush, before the view loads. ViewLoaded then plays an optional alert sound, fills the
 * localized texts, listens for dialog timeouts and writes a ShoppingCartCancelled message tied to
 * that guid and sale. OK or a timeout closes the dialog and resets the session's activities, and
 * ViewUnloaded clears the per-dialog state.
 */
namespace Ui.Kiosk
{
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;
    using DataModel;
    using DataModel.Repositories;
    using Service.Configuration;
    using Service.Configuration.Enums;
    using Service.Language;
    using Service.Session;
    using System.Windows.Input;
    using System.Windows.Media;

    public class ShowSnapshotViewModel : ObservableObject
    {

        public ICommand ViewLoadedCommand { get; private set; }

        public ICommand ViewUnloadedCommand { get; private set; }

        private ImageBrush _snapShotImage;
        public ImageBrush SnapShotImage
        {
            get { return _snapShotImage; }
            set
            {
                _snapShotImage = value;
                OnPropertyChanged("SnapShotImage");
            }
        }

        private string _transactionCanceledText;
        public string TransactionCanceledText
        {
            get { return _transactionCanceledText; }
            set
            {
                _transactionCanceledText = value;
                OnPropertyChanged("TransactionCanceledText");
            }
        }

        private string _messageText;
        public string MessageText
        {
            get { return _messageText; }
            set
            {
                _messageText = value;
                OnPropertyChanged("MessageText");
            }
        }

        private string _thankYouText;
        public string ThankYouText
        {
            get { return _thankYouText; }
            set
            {
                _thankYouText = value;
                OnPropertyChanged("ThankYouText");
            }
        }

        private string _okText;
        public string OKText
        {
            get { return _okText; }
            set
            {
                _okText = value;
                OnPropertyChanged("OKText");
            }
        }

        public string SnapshotGuid { get; set; }

        public Sale CancelledSale { get; set; }

        /// <summary>
        /// Starts true in the constructor and is not changed here; when false, ViewLoaded leaves
        /// MessageText with whatever it last held.
        /// </summary>
        public bool isVendProduct;

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly ISessionService sessionService;

        private readonly ILanguageService languageService;

        private readonly IConfigurationService configurationService;

        private readonly IEquipmentRepository equipmentRepository;

        public ShowSnapshotViewModel(ISessionService sessionService, ILanguageService languageService, IConfigurationService configurationService, IEquipmentRepository equipmentRepository)
        {
            this.sessionService = sessionService;
            this.languageService = languageService;
            this.configurationService = configurationService;
            this.equipmentRepository = equipmentRepository;

            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            isVendProduct = true;
        }

        private void ViewLoaded()
        {
            try
            {
                // The alert setting defaults to on when missing. Playback runs on the UI thread
                // through Invoke, and any exception in this block is logged and swallowed, so the
                // texts and the cancellation record below are still produced.
                if (configurationService.GetValue(SettingNames.CREDITHANDLER_CANCELATIONAUDIOALERT, true))
                {
                    App.Current.Dispatcher.Invoke(() =>
                    {
                        ((App)App.Current).MediaPlayer.Open(new System.Uri("Sounds/TransactionCanceled.wav", System.UriKind.Relative));
                        ((App)App.Current).MediaPlayer.Play();
                    });
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex, "An exception occurred while playing cancelation audio alert");
            }

            TransactionCanceledText = languageService.GetValue("TRANSACTION_CANCELLED");
            if (isVendProduct)
            {
                MessageText = languageService.GetValue("TRANSACTION_CANCELLED_MESSAGE");
            }
            ThankYouText = languageService.GetValue("THANK_YOU");
            OKText = languageService.GetValue("OK");

            // The messenger allows one registration per recipient and message type, so this relies
            // on ViewUnloaded unregistering before the next load.
            WeakReferenceMessenger.Default.Register<DialogTimeoutMessage>(this, (r, m) =>
            {
                DialogueTimedOut(m);
            });

            // Runs on every load and uses the guid and sale as they stand at that moment. Both are
            // reset on unload, so they must be set again before each showing.
            equipmentRepository.AddMessage(MessageTypes.ShoppingCartCancelled, string.Empty, "ShoppingCartCancelled", dataFileGuid: SnapshotGuid, sale: CancelledSale);
        }

        private void ViewUnloaded()
        {
            SnapShotImage = null;
            CancelledSale = null;
            SnapshotGuid = string.Empty;
            WeakReferenceMessenger.Default.Unregister<DialogTimeoutMessage>(this);
        }

        /// <summary>
        /// Assigning through the property raises the change notification so the view picks up the
        /// new brush.
        /// </summary>
        public void SetImageBrush(System.Windows.Media.Imaging.BitmapImage bmp)
        {
            ImageBrush DQ_Image = new ImageBrush();
            DQ_Image.ImageSource = bmp;
            SnapShotImage = DQ_Image;
        }

        /// <summary>
        /// The close message carries no control type and is sent before ResetActivities, so the
        /// dialog is dismissed before the activities are reset.
        /// </summary>
        public void OK()
        {
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = null, Notification = "CloseSnapshot" });
            sessionService.ResetActivities();
        }

        /// <summary>
        /// Called by the messenger handler registered on load; Invoke moves the call to the UI
        /// thread, or runs OK directly when already there.
        /// </summary>
        public void DialogueTimedOut(DialogTimeoutMessage msg)
        {
            App.Current.Dispatcher.Invoke(() =>
            {
                OK();
            });
        }

    }
}
