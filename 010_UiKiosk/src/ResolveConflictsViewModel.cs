/*
 * Walks the user through pending planogram selections one conflict at a time, lets each be
 * accepted or rejected, and then saves them. ViewLoaded fills the localized labels and calls
 * LoadSelections, which fetches the pending list and shows its first entry not yet accepted. Left,
 * Right, Accept and Reject each change currentPage or the current entry and then call
 * GetNextConflict. GetNextConflict rebuilds the unaccepted list, clamps the page into range, and
 * refreshes CurrentConflict, the pagination text and the arrow and notice visibilities. When no
 * unaccepted entry is left, or AcceptAll is pressed, the selections are saved through the
 * equipment repository and the view returns to the planogram.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel.Repositories;
using Service.Language;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class ResolveConflictsViewModel : ObservableObject
    {
        #region Bindable properties

        /// <summary>
        /// Arrow visibilities: Left is hidden on the first page and Right on the last page of
        /// unaccepted entries.
        /// </summary>
        private Visibility _leftVisibility;
        private Visibility _rightVisibility;

        /// <summary>
        /// Visibility of the unavailable notice for the current selection.
        /// </summary>
        private Visibility _leftProductUnavailable;

        /// <summary>
        /// Visibility of the unavailable notice for the pending selection.
        /// </summary>
        private Visibility _rightProductUnavailable;

        private string _paginationText;
        private string _selectionText;
        private string _currentText;
        private string _pendingText;
        private string _noProductText;
        private string __acceptText;
        private string _acceptAllText;
        private string _rejectText;
        private string _cancelText;
        /// <summary>
        /// The full list returned by GetPendingSelections, including entries already accepted;
        /// paging runs over the filtered unaccepted view of it.
        /// </summary>
        private List<SelectionViewModel> _selections;

        public ICommand LeftCommand { get; private set; }
        public ICommand RightCommand { get; private set; }
        public ICommand AcceptCommand { get; private set; }
        public ICommand RejectCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand AcceptAllCommand { get; private set; }
        public ICommand ViewLoadedCommand { get; private set; }

        public Visibility LeftVisibility { get => _leftVisibility; set { _leftVisibility = value; OnPropertyChanged(nameof(LeftVisibility)); } }
        public Visibility RightVisibility { get => _rightVisibility; set { _rightVisibility = value; OnPropertyChanged(nameof(RightVisibility)); } }


        /// <summary>
        /// Visibility of the unavailable notice for the current selection.
        /// </summary>
        public Visibility LeftProductUnavailable { get => _leftProductUnavailable; set { _leftProductUnavailable = value; OnPropertyChanged(nameof(LeftProductUnavailable)); } }

        /// <summary>
        /// Visibility of the unavailable notice for the pending selection.
        /// </summary>
        public Visibility RightProductUnavailable { get => _rightProductUnavailable; set { _rightProductUnavailable = value; OnPropertyChanged(nameof(RightProductUnavailable)); } }

        public string PaginationText { get => _paginationText; set { _paginationText = value; OnPropertyChanged(nameof(PaginationText)); } }
        public string SelectionText { get => _selectionText; set { _selectionText = value; OnPropertyChanged(nameof(SelectionText)); } }
        public string CurrentText { get => _currentText; set { _currentText = value; OnPropertyChanged(nameof(CurrentText)); } }
        public string PendingText { get => _pendingText; set { _pendingText = value; OnPropertyChanged(nameof(PendingText)); } }
        public string NoProductText { get => _noProductText; set { _noProductText = value; OnPropertyChanged(nameof(NoProductText)); } }
        public string AcceptText { get => __acceptText; set { __acceptText = value; OnPropertyChanged(nameof(AcceptText)); } }
        public string AcceptAllText { get => _acceptAllText; set { _acceptAllText = value; OnPropertyChanged(nameof(AcceptAllText)); } }
        public string RejectText { get => _rejectText; set { _rejectText = value; OnPropertyChanged(nameof(RejectText)); } }
        public string CancelText { get => _cancelText; set { _cancelText = value; OnPropertyChanged(nameof(CancelText)); } }
        public List<SelectionViewModel> Selections { get => _selections; set { _selections = value; OnPropertyChanged(nameof(Selections)); } }

        private SelectionViewModel _currentConflict;
        public SelectionViewModel CurrentConflict { get => _currentConflict; set { _currentConflict = value; OnPropertyChanged(nameof(CurrentConflict)); } }

        /// <summary>
        /// Zero-based index into the unaccepted entries; currentPageNumber is its one-based form
        /// for display and totalPages is the count of unaccepted entries.
        /// </summary>
        private int currentPage = 0;
        private int currentPageNumber;
        private int totalPages;

        ILanguageService languageService;
        IEquipmentRepository equipmentRepository;

        #endregion

        public ResolveConflictsViewModel(ILanguageService languageService, IEquipmentRepository equipmentRepository)
        {
            this.languageService = languageService;
            this.equipmentRepository = equipmentRepository;

            LeftCommand = new RelayCommand(Left);
            RightCommand = new RelayCommand(Right);
            AcceptCommand = new RelayCommand(Accept);
            RejectCommand = new RelayCommand(Reject);
            CancelCommand = new RelayCommand(Exit);
            AcceptAllCommand = new RelayCommand(AcceptAll);

            // Runs from the view's Loaded event; the constructor loads nothing, so labels and
            // selections stay empty until then.
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
        }

        private void ViewLoaded()
        {
            SelectionText = languageService.GetValue("SELECTION");
            CurrentText = languageService.GetValue("CURRENT");
            PendingText = languageService.GetValue("PENDING");
            NoProductText = languageService.GetValue("NO_PRODUCT_IN_SELECTION");
            AcceptText = languageService.GetValue("ACCEPT");
            AcceptAllText = languageService.GetValue("ACCEPT_ALL");
            RejectText = languageService.GetValue("REJECT");
            CancelText = languageService.GetValue("CANCEL");

            // Labels are set before LoadSelections so the first page appears with its captions
            // already filled.
            LoadSelections();
        }

        private void Left()
        {
            // Left on the first page stays at 0 and only refreshes the current entry.
            if (currentPage > 0) currentPage--;
            GetNextConflict();
        }

        private void Right()
        {
            // There is no upper bound here; GetNextConflict clamps an index past the end back to
            // the last entry, so with 3 entries a press on page 2 gives 3 and is clamped back to
            // 2.
            currentPage++;
            GetNextConflict();
        }
        private void Accept()
        {
            // ToList is needed because ForEach is defined on List and not on IEnumerable; the page
            // index is not changed, so after the refresh the same index shows whichever entry now
            // sits there.
            Selections.Where(x => x == CurrentConflict).ToList().ForEach(x => x.Accept());
            GetNextConflict();
        }

        private void Reject()
        {
            // Same flow as Accept but calls Reject; the page index is not advanced.
            Selections.Where(x => x == CurrentConflict).ToList().ForEach(x => x.Reject());
            GetNextConflict();
        }

        private void Exit()
        {
            // Asks the dialog host, through the messenger, to show ViewPlanogramControl; Cancel
            // uses this path without saving.
            WeakReferenceMessenger.Default.Send(new DialogWindowMessage { UserControlType = typeof(ViewPlanogramControl), Notification = "ViewPlanogram" });
        }

        private void AcceptAll()
        {
            // Saves every entry in Selections, not only the one on screen, and then navigates
            // back.
            PlanogramExtension.SavePlanogramChanges(Selections, equipmentRepository);
            Exit();
        }

        private void GetNextConflict()
        {
            // The list is rebuilt on each call, so any entry whose Accepted flag became true since
            // the last call drops out and later indexes shift down by one.
            var list = Selections.Where(x => !x.Accepted).ToList();

            if (list.Any())
            {
                // With 3 unaccepted entries, pages 0 and 1 take the entry at that index and keep
                // Right visible; page 2 or higher falls to the else branch.
                if (currentPage < list.Count() - 1)
                {
                    CurrentConflict = list.Skip(currentPage).Take(1).FirstOrDefault()!;
                    RightVisibility = Visibility.Visible;
                }
                else
                {
                    // Clamps currentPage so a Right press past the end, or a list that has shrunk,
                    // leaves it on the last valid index.
                    currentPage = list.Count - 1;
                    CurrentConflict = list.LastOrDefault()!;
                    RightVisibility = Visibility.Hidden;
                }

                CurrentConflict.Fillable();
                currentPageNumber = currentPage + 1;
                totalPages = list.Count();
                // The localized format receives the one-based page and the total, so page index 1
                // of 3 entries passes the arguments 2 and 3.
                PaginationText = string.Format(languageService.GetValue("PAGINATION_TEXT"), currentPageNumber, totalPages);

                LeftVisibility = currentPage > 0 ? Visibility.Visible : Visibility.Hidden;
                // A null CurrentSelection shows the left notice; Collapsed removes the left notice
                // from layout, while the right notice uses Hidden and keeps its space.
                LeftProductUnavailable = CurrentConflict.CurrentSelection == null ? Visibility.Visible : Visibility.Collapsed;
                // PendingSelection must not be null here; a null or empty ProductCode shows the
                // right notice.
                RightProductUnavailable = string.IsNullOrEmpty(CurrentConflict.PendingSelection.ProductCode) ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                // When no unaccepted entry is left, everything is saved and the view closes
                // without further input.
                AcceptAll();
            }
        }

        private void LoadSelections()
        {
            // Replaces any previous list, so reopening the view starts again at page 0.
            Selections = PlanogramExtension.GetPendingSelections(languageService, equipmentRepository);

            var list = Selections.Where(x => !x.Accepted).ToList();
            // With no unaccepted entries nothing below is set, and CurrentConflict keeps its
            // previous value.
            if (list.Any())
            {
                currentPage = 0;
                currentPageNumber = 1;
                totalPages = list.Count();
                PaginationText = string.Format(languageService.GetValue("PAGINATION_TEXT"), currentPageNumber, totalPages);
                CurrentConflict = list.FirstOrDefault()!;
                CurrentConflict.Fillable();
                LeftVisibility = Visibility.Hidden;
                // Right is shown when Selections holds more than one entry, counting accepted
                // entries too.
                RightVisibility = Selections.Count > 1 ? Visibility.Visible : Visibility.Hidden;
                LeftProductUnavailable = CurrentConflict.CurrentSelection == null ? Visibility.Visible : Visibility.Collapsed;
                RightProductUnavailable = string.IsNullOrEmpty(CurrentConflict.PendingSelection.ProductCode) ? Visibility.Visible : Visibility.Hidden;
            }
        }
    }
}
