/*
 * Drives the three regions of a portrait kiosk layout: a main content area, a hot-button strip and
 * a horizontal menu. Each region is a UserControl property, and the two strips also have a
 * star-sized row height. The view's loaded and unloaded commands register and unregister this
 * instance with the default WeakReferenceMessenger, so incoming messages only take effect while
 * the view is loaded. A SwitchViewMessage replaces the main content with a new instance of the
 * requested control type. The two visibility messages recompute the strip heights from the screen
 * work area, and hot-button visibility also depends on whether any repository product has a hot
 * button.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel.Repositories;
using System;
using System.Linq;
using System.Printing;
using System.Windows.Input;

namespace Ui.Kiosk
{
    public class PotraitViewModel : ObservableObject
    {
        #region Properties
        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }


        /// <summary>
        /// SwitchViewContext reads this field directly and calls GetType on it, so it must never be
        /// null; the constructor fills it before any message can arrive.
        /// </summary>
        private System.Windows.Controls.UserControl _currentContent;
        public System.Windows.Controls.UserControl CurrentContent
        {
            get { return _currentContent; }

            set
            {
                // Compares references, so assigning the instance already shown raises no
                // PropertyChanged and the bound view is not re-rendered.
                if (value != _currentContent)
                {
                    _currentContent = (System.Windows.Controls.UserControl)value;
                    OnPropertyChanged("CurrentContent");
                }
            }
        }

        private System.Windows.Controls.UserControl _hotButtonControl;
        public System.Windows.Controls.UserControl HotButtonControl
        {
            get { return _hotButtonControl; }

            set
            {

                // Unlike CurrentContent, this setter raises PropertyChanged on every assignment,
                // even when the same instance is assigned again.
                _hotButtonControl = (System.Windows.Controls.UserControl)value;
                OnPropertyChanged("HotButtonControl");
            }
        }

        private System.Windows.Controls.UserControl _menuControl;

        public System.Windows.Controls.UserControl MenuControl
        {
            get { return _menuControl; }

            set
            {

                _menuControl = (System.Windows.Controls.UserControl)value;
                OnPropertyChanged("MenuControl");
            }
        }

        private System.Windows.GridLength mainContentHeight;
        public System.Windows.GridLength MainContentHeight
        {
            get { return mainContentHeight; }

            set
            {

                mainContentHeight = value;
                OnPropertyChanged("MainContentHeight");
            }
        }

        /// <summary>
        /// Row height for the hot-button strip, in star units, set only by HotButtonsVisible. Until
        /// the first message arrives it holds default(GridLength), whose unit is Auto.
        /// </summary>
        private System.Windows.GridLength hotButtonContentHeight;
        public System.Windows.GridLength HotButtonContentHeight
        {
            get { return hotButtonContentHeight; }

            set
            {

                hotButtonContentHeight = value;
                OnPropertyChanged("HotButtonContentHeight");
            }
        }

        /// <summary>
        /// Row height for the horizontal menu strip, set only by HorizontalMenuVisible. A value of
        /// 0 star collapses the row.
        /// </summary>
        private System.Windows.GridLength horizontalMenuContentHeight;

        public System.Windows.GridLength HorizontalMenuContentHeight
        {
            get { return horizontalMenuContentHeight; }

            set
            {

                horizontalMenuContentHeight = value;
                OnPropertyChanged("HorizontalMenuContentHeight");
            }
        }


        /// <summary>
        /// Only read by HotButtonsVisible, which queries it again on every hot-button message
        /// rather than caching the product list.
        /// </summary>
        private readonly IEquipmentRepository equipmentRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// All three regions get their initial controls here, so the layout is populated before the
        /// view loads and before any message can switch it.
        /// </summary>
        public PotraitViewModel(IEquipmentRepository equipmentRepository)
        {

            CurrentContent = new CurrenContentControl();

            HotButtonControl = new HotButtonControl();


            MenuControl = new HorizontalButtonMenuControl();

            // The view binds these to its load and unload events. Together they bracket the
            // messenger registrations so that each Loaded is matched by one Unloaded.
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            this.equipmentRepository = equipmentRepository;
        }
        #endregion

        #region ViewLoadedCommand
        /// <summary>
        /// The default WeakReferenceMessenger throws InvalidOperationException if this recipient
        /// registers twice for the same message type, so Loaded must not run again without an
        /// Unloaded in between.
        /// </summary>
        private void Loaded()
        {
            WeakReferenceMessenger.Default.Register<SwitchViewMessage>(this, (r, m) =>
            {
                // The handler calls through the captured instance rather than the recipient
                // argument r, which is this same object.
                SwitchViewContext(m);
            });

            WeakReferenceMessenger.Default.Register<HotButtonsVisible>(this, (r, m) =>
            {
                HotButtonsVisible(m);
            });

            WeakReferenceMessenger.Default.Register<HorizontalMenuVisible>(this, (r, m) =>
            {
                HorizontalMenuVisible(m);
            });
        }
        #endregion

        #region ViewUnloadedCommand
        private void Unloaded()
        {
            // Removes every registration made in Loaded, so messages sent while the view is
            // unloaded leave the layout untouched.
            WeakReferenceMessenger.Default.Unregister<SwitchViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<HotButtonsVisible>(this);
            WeakReferenceMessenger.Default.Unregister<HorizontalMenuVisible>(this);
        }
        #endregion

        #region HotButtonDisplayMessages
        /// <summary>
        /// Picks the menu row height from the work-area size. Example: 1080 wide by 1920 high is
        /// portrait and wider than 1000, so the row gets 1.40 star. 1024 by 1280 matches an exact
        /// size and gets 1.80 star. 768 by 1024 gets 1.6 star. A landscape 1920 by 1080 matches no
        /// branch, so the height stays unchanged. A message with Visible false always gives 0 star.
        /// </summary>
        private void HorizontalMenuVisible(HorizontalMenuVisible m)
        {
            if (m.Visible)
            {
                // First branch: portrait orientation (width less than height) and a width greater
                // than 1000 device-independent units.
                if (System.Windows.SystemParameters.WorkArea.Width < System.Windows.SystemParameters.WorkArea.Height && System.Windows.SystemParameters.WorkArea.Width > 1000d)
                {
                    if ((System.Windows.SystemParameters.WorkArea.Height == 1240 && System.Windows.SystemParameters.WorkArea.Width == 1024) ||
                        (System.Windows.SystemParameters.WorkArea.Height == 1280 && System.Windows.SystemParameters.WorkArea.Width == 1024))
                    {
                        // hack - Stretch for menu for templates 2161 
                        this.HorizontalMenuContentHeight = new System.Windows.GridLength(1.80, System.Windows.GridUnitType.Star);
                    }
                    else
                    {

                        this.HorizontalMenuContentHeight = new System.Windows.GridLength(1.40, System.Windows.GridUnitType.Star);
                    }
                }
                else if (System.Windows.SystemParameters.WorkArea.Width < System.Windows.SystemParameters.WorkArea.Height)
                {
                    // Portrait screens 1000 units wide or narrower land here. Landscape screens
                    // fall through all branches, and the previous height is kept.
                    this.HorizontalMenuContentHeight = new System.Windows.GridLength(1.6, System.Windows.GridUnitType.Star);
                }

            }
            else
            {
                this.HorizontalMenuContentHeight = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
            }
        }
        /// <summary>
        /// Applies the same work-area rules as HorizontalMenuVisible, but with 1.6, 1.2 and 1.4
        /// star. A product counts as having a hot button when HotButton is neither null nor empty.
        /// If there is none, the row collapses to 0 star even when the message asks for it to be
        /// visible.
        /// </summary>
        private void HotButtonsVisible(HotButtonsVisible m)
        {
            // Only make the hot button visible if we have at least 1 hotbutton
            if (equipmentRepository.GetProducts().Where(x => (x.HotButton ?? string.Empty) != string.Empty).ToList().Count == 0)
            {
                this.HotButtonContentHeight = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
                // The early return skips the Visible check, so a show request cannot override the
                // empty hot-button case.
                return;
            }
            if (m.Visible)
            {
                if (System.Windows.SystemParameters.WorkArea.Width < System.Windows.SystemParameters.WorkArea.Height && System.Windows.SystemParameters.WorkArea.Width > 1000d)
                {
                    if ((System.Windows.SystemParameters.WorkArea.Height == 1240 && System.Windows.SystemParameters.WorkArea.Width == 1024) ||
                        (System.Windows.SystemParameters.WorkArea.Height == 1280 && System.Windows.SystemParameters.WorkArea.Width == 1024))
                    {
                        // hack - Stretch for hot button for templates 2161 
                        this.HotButtonContentHeight = new System.Windows.GridLength(1.6, System.Windows.GridUnitType.Star);
                    }
                    else
                    {

                        this.HotButtonContentHeight = new System.Windows.GridLength(1.2, System.Windows.GridUnitType.Star);
                    }
                }
                else if (System.Windows.SystemParameters.WorkArea.Width < System.Windows.SystemParameters.WorkArea.Height)
                {
                    // Portrait screens no wider than 1000 units. On landscape screens nothing is
                    // assigned and the earlier height remains.
                    this.HotButtonContentHeight = new System.Windows.GridLength(1.4, System.Windows.GridUnitType.Star);
                }
            }
            else
            {
                this.HotButtonContentHeight = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
            }
        }
        #endregion

        #region Switch CurrentView Context
        /// <summary>
        /// Acts only when Notification is exactly "SwitchViewContent" and the requested type
        /// differs from the control already shown. Requesting the current type keeps the existing
        /// instance and its state.
        /// </summary>
        public void SwitchViewContext(SwitchViewMessage msgType)
        {
            if (msgType.Notification == "SwitchViewContent" && this._currentContent.GetType() != msgType.UserControlType)
            {
                // Activator needs a public parameterless constructor. If the type does not derive
                // from UserControl, the cast throws InvalidCastException.
                this.CurrentContent = (System.Windows.Controls.UserControl)Activator.CreateInstance(msgType.UserControlType);
            }
        }
        #endregion
    }
}
