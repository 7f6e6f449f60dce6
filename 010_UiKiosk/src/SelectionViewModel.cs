/*
 * Backs a kiosk view that sets a current planogram slot beside a pending one and lets the operator
 * accept the pending slot or record a refill. The constructor caches localized labels and hides
 * the fill area. Fillable then rebuilds the par, fill-date and to-fill texts from CurrentSelection
 * and the equipment repository, and reports whether a refill is due. Accept and Reject both set
 * Accepted; Accept first promotes a non-null pending slot to current. FillCommand waits half a
 * second, then Fill stamps the matching stored slots with a new fill date and broadcasts a
 * ParRefillMessage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Service.Language;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ui.Kiosk
{
    /// <summary>
    /// Setters write the field and raise PropertyChanged on every assignment without comparing old
    /// and new values, so assigning an equal value still notifies the view.
    /// </summary>
    public class SelectionViewModel : ObservableObject
    {

        private PlanogramSlot _currentSelection;

        private Product _currentProduct;
        private ImageSource _currentProductImage;

        private bool _accepted;

        private int _toFillValue;
        /// <summary>
        /// Localized to-fill prefix, read once in the constructor and reused by Fillable on every
        /// call.
        /// </summary>
        private string toFillText;

        private Visibility _currentImageAvailable;
        private Visibility _displayCurrentProductName;
        private Visibility _fillVisibility;

        /// <summary>
        /// Width of the par/fill grid column: 0 star collapses it, and 1 star gives it a share of
        /// the row when Fillable finds stock to add.
        /// </summary>
        private GridLength _parColumnWidth;

        private string _currentSelectionID;
        private string _currentSelectionPrice;
        private string _currentSelectionParFillText;
        private string _currentSelectionParText;

        private string _fillText;

        private string _filledText;
        private string _filledDateText;

        /// <summary>
        /// The pending-side fields mirror the current-side ones, but Accept moves only the slot
        /// itself into CurrentSelection, not these display values.
        /// </summary>
        private PlanogramSlot? _pendingSelection;
        private Product? _pendingProduct;
        private ImageSource _pendingProductImage;
        private Visibility _pendingImageAvailable;
        private Visibility _displayPendingProductName;

        private string? _pendingSelectionID;
        private string _pendingSelectionPrice;
        private string _pendingSelectionParText;




        private ILanguageService languageService;
        private IEquipmentRepository ers;

        public ICommand AcceptPendingCommand { get; private set; }
        public ICommand FillCommand { get; private set; }

        public PlanogramSlot CurrentSelection { get => _currentSelection; set { _currentSelection = value; OnPropertyChanged(nameof(CurrentSelection)); } }
        public Product CurrentProduct { get => _currentProduct; set { _currentProduct = value; OnPropertyChanged(nameof(CurrentProduct)); } }
        public ImageSource CurrentProductImage { get => _currentProductImage; set { _currentProductImage = value; OnPropertyChanged(nameof(CurrentProductImage)); } }


        public int ToFillValue { get => _toFillValue; set { _toFillValue = value; OnPropertyChanged(nameof(ToFillValue)); } }

        public Visibility CurrentImageAvailable { get => _currentImageAvailable; set { _currentImageAvailable = value; OnPropertyChanged(nameof(CurrentImageAvailable)); } }
        public Visibility DisplayCurrentProductName { get => _displayCurrentProductName; set { _displayCurrentProductName = value; OnPropertyChanged(nameof(DisplayCurrentProductName)); } }
        public Visibility FillVisibility { get => _fillVisibility; set { _fillVisibility = value; OnPropertyChanged(nameof(FillVisibility)); } }

        public GridLength ParColumnWidth { get => _parColumnWidth; set { _parColumnWidth = value; OnPropertyChanged(nameof(ParColumnWidth)); } }

        /// <summary>
        /// Unlike most properties here, this setter raises no change notification, so bindings are
        /// not told when the ID changes.
        /// </summary>
        public string CurrentSelectionID { get => _currentSelectionID; set { _currentSelectionID = value; } }
        public string CurrentSelectionPrice { get => _currentSelectionPrice; set { _currentSelectionPrice = value; OnPropertyChanged(nameof(CurrentSelectionPrice)); } }
        public string CurrentSelectionParFillText { get => _currentSelectionParFillText; set { _currentSelectionParFillText = value; OnPropertyChanged(nameof(CurrentSelectionParFillText)); } }
        public string CurrentSelectionParText { get => _currentSelectionParText; set { _currentSelectionParText = value; OnPropertyChanged(nameof(CurrentSelectionParText)); } }

        public string FillText { get => _fillText; set { _fillText = value; OnPropertyChanged(nameof(FillText)); } }

        public string FilledText { get => _filledText; set { _filledText = value; OnPropertyChanged(nameof(FilledText)); } }
        public string FilledDateText { get => _filledDateText; set { _filledDateText = value; OnPropertyChanged(nameof(FilledDateText)); } }


        public PlanogramSlot PendingSelection { get => _pendingSelection; set { _pendingSelection = value; OnPropertyChanged(nameof(PendingSelection)); } }
        public Product? PendingProduct { get => _pendingProduct; set { _pendingProduct = value; OnPropertyChanged(nameof(PendingProduct)); } }
        public ImageSource PendingProductImage { get => _pendingProductImage; set { _pendingProductImage = value; OnPropertyChanged(nameof(PendingProductImage)); } }
        public Visibility PendingImageAvailable { get => _pendingImageAvailable; set { _pendingImageAvailable = value; OnPropertyChanged(nameof(PendingImageAvailable)); } }
        public Visibility DisplayPendingProductName { get => _displayPendingProductName; set { _displayPendingProductName = value; OnPropertyChanged(nameof(DisplayPendingProductName)); } }

        public string? PendingSelectionID { get => _pendingSelectionID; set { _pendingSelectionID = value; OnPropertyChanged(nameof(PendingSelectionID)); } }
        public string PendingSelectionPrice { get => _pendingSelectionPrice; set { _pendingSelectionPrice = value; OnPropertyChanged(nameof(PendingSelectionPrice)); } }
        public string PendingSelectionParText { get => _pendingSelectionParText; set { _pendingSelectionParText = value; OnPropertyChanged(nameof(PendingSelectionParText)); } }

        /// <summary>
        /// Set without notification and made true by both Accept and Reject, so it records that the
        /// operator answered, not which answer was given.
        /// </summary>
        public bool Accepted { get => _accepted; set { _accepted = value; } }


        /// <summary>
        /// Starts with the fill controls hidden: a zero-star column, collapsed fill visibility, and
        /// a to-fill label built from the cached prefix plus 0.
        /// </summary>
        public SelectionViewModel(ILanguageService lngSvc, IEquipmentRepository ers)

        {

            languageService = lngSvc;
            this.ers = ers;

            AcceptPendingCommand = new RelayCommand(Accept);
            FillCommand = new RelayCommand(DoFill);

            Accepted = false;

            toFillText = languageService.GetValue("TO_FILL");
            FillText = languageService.GetValue("FILL");
            ParColumnWidth = new GridLength(0, GridUnitType.Star);
            FillVisibility = Visibility.Collapsed;
            CurrentSelectionParFillText = toFillText + " 0";

        }

        /// <summary>
        /// Resets the fill controls to hidden and then recomputes every label. When a slot is null,
        /// its par and date texts fall back to N/A, but CheckInventory is still called on
        /// CurrentSelection, so a current slot must be set before calling.
        /// </summary>
        public bool Fillable()
        {
            var display = false;

            ParColumnWidth = new GridLength(0, GridUnitType.Star);
            FillVisibility = Visibility.Collapsed;

            var currentPar = CurrentSelection == null ? "N/A" : CurrentSelection.Par.ToString();
            var pendingPar = PendingSelection == null ? "N/A" : PendingSelection.Par.ToString();



            CurrentSelectionParText = languageService.GetValue("PAR") + " " + currentPar;
            PendingSelectionParText = languageService.GetValue("PAR") + " " + pendingPar;

            CurrentSelectionParFillText = toFillText + " 0";

            FilledText = languageService.GetValue("FILLED");
            FilledDateText = (CurrentSelection == null) ? "N/A" : CurrentSelection.FillDate.ToShortDateString() + " " + CurrentSelection.FillDate.ToShortTimeString();

            // A ToFillValue above zero is what switches the fill controls on below.
            ToFillValue = CurrentSelection.CheckInventory(ers, false).ToFillValue;

            if (ToFillValue > 0)
            {

                FillVisibility = Visibility.Visible;
                ParColumnWidth = new GridLength(1, GridUnitType.Star);
                display = true;

                // The shown amount is capped at par. With Par 5 and ToFillValue 8 the label reads
                // the prefix plus 5; with ToFillValue 3 it reads the prefix plus 3.
                if (ToFillValue > CurrentSelection.Par)
                {
                    CurrentSelectionParFillText = string.Format("{0} {1}", toFillText, CurrentSelection.Par);
                }
                else
                {
                    CurrentSelectionParFillText = string.Format("{0} {1}", toFillText, ToFillValue);
                }
            }
            // True only when the fill controls were made visible, that is, when ToFillValue is
            // positive.
            return display;
        }

        /// <summary>
        /// A null pending slot leaves CurrentSelection as it was, yet Accepted still becomes true.
        /// </summary>
        public void Accept()
        {
            if (PendingSelection != null)
            {
                CurrentSelection = PendingSelection;
            }
            Accepted = true;
        }

        /// <summary>
        /// Sets the same flag as Accept and leaves CurrentSelection untouched.
        /// </summary>
        public void Reject()
        {
            Accepted = true;
        }


        /// <summary>
        /// Because the method is async void, the command returns at once and does not wait for the
        /// 500 ms delay or for Fill to finish.
        /// </summary>
        private async void DoFill()
        {
            await Task.Delay(500);
            Fill();
        }
        public void Fill()
        {
            // Reads the slots with the true flag and updates every one whose Id equals the current
            // slot's Id, so all entries sharing that Id are stamped.
            var slots = ers.GetPlanogramSlots(true);

            var uSlots = slots.Where(x => x.Id == CurrentSelection.Id);

            // ToList materializes the filtered query because ForEach is defined on List; each
            // matching slot is saved with its own upsert call.
            uSlots.ToList().ForEach(x =>
            {
                x.FillDate = DateTime.UtcNow;
                ers.UpsertPlanogramSlot(x);
            });

            // Stored slots receive UTC time, while the in-memory CurrentSelection gets local time,
            // and that local value is what Fillable formats into FilledDateText.
            CurrentSelection.FillDate = DateTime.Now;
            // Recipients registered for ParRefillMessage on the default messenger hear of the
            // refill only after all repository writes have run.
            WeakReferenceMessenger.Default.Send(new ParRefillMessage() { Notification = "Refilled" });
        }




    }
}
