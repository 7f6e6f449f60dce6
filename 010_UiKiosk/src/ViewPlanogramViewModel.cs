/*
 * Shows planogram slots one row at a time, with left and right paging, a fill-to-par action for
 * the shown row, and actions to apply or review pending planogram changes. When the view loads it
 * sets the localized labels and hides the action columns. LoadSelections then resets to the first
 * row, and LoadContent fetches the pending selections before calling GetSelections. GetSelections
 * is the single refresh point: it queries the slots again, rebuilds the row list, fills Selections
 * for the row at currentRow, and works out which buttons, columns and pagination text to show.
 * Paging, filling, applying and the ParRefillMessage handler all end by calling it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel.Repositories;
using Service.Language;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk;

public class ViewPlanogramViewModel : ObservableObject
{
    #region ICommands

    public ICommand LeftCommand { get; private set; }
    public ICommand RightCommand { get; private set; }
    public ICommand GoBackCommand { get; private set; }
    public ICommand FillRowCommand { get; private set; }
    public ICommand ApplyPOGCommand { get; private set; }
    public ICommand ViewPOGConflictsCommand { get; private set; }
    public ICommand ViewLoadedCommand { get; private set; }
    public ICommand ViewUnloadedCommand { get; private set; }

    #endregion


    #region Bindings

    Visibility _leftVisibility;
    /// <summary>
    /// Every binding setter raises PropertyChanged on each assignment, even when the value is
    /// unchanged.
    /// </summary>
    public Visibility LeftVisibility
    {
        get => _leftVisibility;
        set { _leftVisibility = value; OnPropertyChanged(nameof(LeftVisibility)); }
    }

    Visibility _rightVisibility;
    public Visibility RightVisibility
    {
        get => _rightVisibility;
        set { _rightVisibility = value; OnPropertyChanged(nameof(RightVisibility)); }
    }

    Visibility _loadingDisplay;
    public Visibility LoadingDisplay
    {
        get => _loadingDisplay;
        set { _loadingDisplay = value; OnPropertyChanged(nameof(LoadingDisplay)); }
    }

    Visibility _fillParVisibility;
    public Visibility FillParVisibility
    {
        get => _fillParVisibility;
        set { _fillParVisibility = value; OnPropertyChanged(nameof(FillParVisibility)); }
    }

    Visibility _workingVisibility;
    public Visibility WorkingVisibility
    {
        get => _workingVisibility;
        set { _workingVisibility = value; OnPropertyChanged(nameof(WorkingVisibility)); }
    }

    /// <summary>
    /// The GridLength bindings are star widths that only take 0 (hides the column) or 1 (shows it).
    /// </summary>
    GridLength _acceptPOGGrid;
    public GridLength AcceptPOGGrid
    {
        get => _acceptPOGGrid;
        set { _acceptPOGGrid = value; OnPropertyChanged(nameof(AcceptPOGGrid)); }
    }

    GridLength _viewConflictsGrid;
    public GridLength ViewConflictsGrid
    {
        get => _viewConflictsGrid;
        set { _viewConflictsGrid = value; OnPropertyChanged(nameof(ViewConflictsGrid)); }
    }

    GridLength _viewFillPar;
    public GridLength ViewFillPar
    {
        get => _viewFillPar;
        set { _viewFillPar = value; OnPropertyChanged(nameof(ViewFillPar)); }
    }

    string _paginationText;
    public string PaginationText
    {
        get => _paginationText;
        set { _paginationText = value; OnPropertyChanged(nameof(PaginationText)); }
    }

    string _goBackText;
    public string GoBackText
    {
        get => _goBackText;
        set { _goBackText = value; OnPropertyChanged(nameof(GoBackText)); }
    }

    string _fillParRowText;
    public string FillParRowText
    {
        get => _fillParRowText;
        set { _fillParRowText = value; OnPropertyChanged(nameof(FillParRowText)); }
    }

    string _workingText;
    public string WorkingText
    {
        get => _workingText;
        set { _workingText = value; OnPropertyChanged(nameof(WorkingText)); }
    }

    string _parText;
    public string ParText
    {
        get => _parText;
        set { _parText = value; OnPropertyChanged(nameof(ParText)); }
    }
    string _toFillText;

    public string ToFillText
    {
        get => _toFillText;
        set { _toFillText = value; OnPropertyChanged(nameof(ToFillText)); }
    }

    string _applyPOGText;

    public string ApplyPOGText
    {
        get => _applyPOGText;
        set { _applyPOGText = value; OnPropertyChanged(nameof(ApplyPOGText)); }
    }

    string _viewPOGConflictsText;
    public string ViewPOGConflictsText
    {
        get => _viewPOGConflictsText;
        set { _viewPOGConflictsText = value; OnPropertyChanged(nameof(ViewPOGConflictsText)); }
    }

    string _loadingText;
    public string LoadingText
    {
        get => _loadingText;
        set { _loadingText = value; OnPropertyChanged(nameof(LoadingText)); }
    }

    ObservableCollection<SelectionViewModel> selections;
    public ObservableCollection<SelectionViewModel> Selections
    {
        get => selections;
        set { selections = value; OnPropertyChanged(nameof(Selections)); }
    }

    #endregion


    /// <summary>
    /// currentRow is a zero-based index into rows, while currentRowNumber is the one-based value
    /// used in the pagination text.
    /// </summary>
    int currentRow;
    int currentRowNumber;
    int totalRows;
    /// <summary>
    /// Starts empty, so Right does nothing until GetSelections has loaded the rows.
    /// </summary>
    List<int> rows = [];
    /// <summary>
    /// Filled by LoadContent and read by ApplyPOG and by the button logic in GetSelections.
    /// </summary>
    List<SelectionViewModel> PendingSelections;

    ILanguageService languageService;
    IEquipmentRepository equipmentRepository;

    public ViewPlanogramViewModel(ILanguageService languageService, IEquipmentRepository equipmentRepository)
    {
        this.languageService = languageService;
        this.equipmentRepository = equipmentRepository;

        LeftCommand = new RelayCommand(Left);
        RightCommand = new RelayCommand(Right);
        GoBackCommand = new RelayCommand(GoBack);
        ApplyPOGCommand = new RelayCommand(ApplyPOG);
        ViewPOGConflictsCommand = new RelayCommand(ViewPOGConflicts);
        FillRowCommand = new RelayCommand(FillRow);

        ViewLoadedCommand = new RelayCommand(ViewLoaded);
        ViewUnloadedCommand = new RelayCommand(ViewUnloaded);

        Selections = new ObservableCollection<SelectionViewModel>();
        PendingSelections = [];

        // The weak-reference messenger does not keep this view model alive. Each refill
        // notification re-runs GetSelections for the current row.
        WeakReferenceMessenger.Default.Register<ParRefillMessage>(this, (r, m) =>
        {
            ParRefilled(m);
        });
    }

    private void ViewLoaded()
    {
        GoBackText = languageService.GetValue("GO_BACK");
        ApplyPOGText = languageService.GetValue("APPLY_POG");
        ViewPOGConflictsText = languageService.GetValue("RESOLVE_CONFLICTS");
        PaginationText = languageService.GetValue("LOADING");
        FillParRowText = languageService.GetValue("FILL_ROW_TO_PAR");
        ParText = languageService.GetValue("PAR");
        ToFillText = languageService.GetValue("TO_FILL");
        LoadingText = languageService.GetValue("LOADING_PLEASE_WAIT");

        // The loading overlay stays up and all three action columns stay hidden until
        // GetSelections decides what to show.
        LoadingDisplay = Visibility.Visible;
        AcceptPOGGrid = new GridLength(0, GridUnitType.Star);
        ViewConflictsGrid = new GridLength(0, GridUnitType.Star);
        ViewFillPar = new GridLength(0, GridUnitType.Star);
        WorkingVisibility = Visibility.Collapsed;

        LoadSelections();
    }

    void ViewUnloaded()
    {
        // Resetting the index here means the next view load starts again at the first row.
        currentRow = 0;
        Selections?.Clear();
    }

    public void LoadSelections()
    {
        currentRow = 0;
        LoadContent();
    }

    /// <summary>
    /// This method is async void, so LoadSelections returns at once and the data arrives after the
    /// 500 ms pause. Callers cannot await it or catch its exceptions.
    /// </summary>
    async void LoadContent()
    {
        await Task.Delay(500);
        PendingSelections = PlanogramExtension.GetPendingSelections(languageService, equipmentRepository);
        GetSelections();
    }

    void Left()
    {
        // At the first row the index stays at 0, but the row is still cleared and reloaded.
        if (currentRow > 0) currentRow--;
        Selections?.Clear();
        LoadingDisplay = Visibility.Visible;
        GetSelections();
    }

    /// <summary>
    /// At the last row the index stays where it is, as Left stays at the first.
    /// </summary>
    void Right()
    {
        if (currentRow < rows.Count() - 1)
        {
            currentRow++;
            Selections?.Clear();
            LoadingDisplay = Visibility.Visible;
            GetSelections();
        }
    }

    private void GoBack()
    {
        // UserControlType is default, which is null for a Type, so the message carries only the
        // GoBack notification.
        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = default, Notification = "GoBack" });
    }

    /// <summary>
    /// Shows the working indicator, pauses 250 ms, and fills every fillable item in the shown row.
    /// It then rebuilds the row from the repository so that the new quantities appear.
    /// </summary>
    async void FillRow()
    {
        WorkingVisibility = Visibility.Visible;
        await Task.Delay(250);
        foreach (var item in Selections)
        {
            if (item.Fillable())
            {
                item.Fill();
            }
        }
        GetSelections();
        WorkingVisibility = Visibility.Collapsed;
    }

    void ParRefilled(ParRefillMessage refill)
    {
        // The message contents are ignored; any refill simply refreshes the current row.
        GetSelections();
    }

    /// <summary>
    /// Accepts every pending selection, saves them all through the repository, then reloads from
    /// the first row through LoadSelections.
    /// </summary>
    void ApplyPOG()
    {
        PendingSelections.ForEach(x => x.Accept());
        PlanogramExtension.SavePlanogramChanges(PendingSelections, equipmentRepository);
        LoadSelections();
    }

    void ViewPOGConflicts()
    {
        WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ResolveConflictsControl), Notification = "ResolveConflicts" });
    }

    /// <summary>
    /// Example: with rows = [1, 2, 3] and currentRow = 1, only slots whose row equals 2 are shown,
    /// Left and Right are both visible, and the pagination text is formatted with 2 and 3.
    /// </summary>
    private void GetSelections()
    {
        ViewFillPar = new GridLength(0, GridUnitType.Star);
        ViewConflictsGrid = new GridLength(0, GridUnitType.Star);
        FillParVisibility = Visibility.Collapsed;

        // The slots are queried again on every call, so rows can change in length between calls.
        var slots = equipmentRepository.GetPlanogramSlots(true);
        rows = PlanogramExtension.GetRows(slots);

        // When there are no slots, Selections keeps its earlier collection and is not replaced.
        if (slots != null && slots.Any())
            Selections = new ObservableCollection<SelectionViewModel>(PlanogramExtension.GetSelections([.. slots.Where(x => PlanogramExtension.GetRow(x.SlotNum) == rows[currentRow])], languageService, equipmentRepository));

        if (Selections != null && Selections.Any())
        {
            // Hidden keeps the arrow's layout space at the ends of the list; the empty case below
            // uses Collapsed instead.
            LeftVisibility = currentRow > 0 ? Visibility.Visible : Visibility.Hidden;
            RightVisibility = currentRow < rows.Count() - 1 ? Visibility.Visible : Visibility.Hidden;

            currentRowNumber = currentRow + 1;
            totalRows = rows.Count();
            PaginationText = string.Format(languageService.GetValue("PAGINATION_TEXT"), currentRowNumber, totalRows);

            // The fill column is shown if at least one item in the row can be filled.
            foreach (var item in Selections)
            {
                if (item.Fillable())
                {
                    ViewFillPar = new GridLength(1, GridUnitType.Star);
                }
            }
        }
        else
        {
            LeftVisibility = Visibility.Collapsed;
            RightVisibility = Visibility.Collapsed;
            PaginationText = string.Empty;
        }

        if (Selections.Any(x => x.ToFillValue > 0))
        {
            ViewConflictsGrid = new GridLength(1, GridUnitType.Star);
            FillParVisibility = Visibility.Visible;
        }

        // The accept and conflicts columns are finally set from PendingSelections alone, replacing
        // the conflicts width chosen above.
        AcceptPOGGrid = new GridLength(0, GridUnitType.Star);
        ViewConflictsGrid = new GridLength(0, GridUnitType.Star);

        if (PendingSelections != null)
        {
            if (PendingSelections.Any(x => x.PendingSelection != null))
            {
                AcceptPOGGrid = new GridLength(1, GridUnitType.Star);
                // A conflict is any pending entry whose product code differs from the current one.
                // Because of the null-conditional access, a null current selection paired with a
                // non-null pending code also counts.
                if (PendingSelections.Any(x => x.CurrentSelection?.ProductCode != x.PendingSelection?.ProductCode))
                {
                    ViewConflictsGrid = new GridLength(1, GridUnitType.Star);
                }
            }
        }

        // The overlay is hidden only after every binding has been updated.
        LoadingDisplay = Visibility.Collapsed;
    }
}
