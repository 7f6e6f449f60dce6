/*
 * Builds one styled WPF button per product that has a hot-button value, and keeps the list
 * current. The constructor and each middleware ProductUpdate event re-read the repository and
 * rebuild the buttons on the UI thread. Clicking a button adds its product to the session's
 * shopping activity. Loaded subscribes to updates and sends a message hiding the panel when there
 * are no hot products or the theme is LANLETOR; Unloaded unsubscribes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;
using DataModel.Repositories;
using Service.Middleware;
using Service.Session;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ui.Kiosk;
public class HotButtonsViewModel : ObservableObject
{
    private string productName;
    private ObservableCollection<Button> hotProductsList;
    private int numberOfColumns;
    private Visibility leftArrowVisibility;
    private Visibility rightArrowVisibility;

    private readonly ISessionService sessionService;
    private readonly IMiddlewareService middlewareService;
    private IShoppingActivity shoppingActivity;
    private readonly Service.Configuration.IConfigurationService configurationService;
    private readonly IEquipmentRepository equipmentRepository;
    /// <summary>
    /// Replaced by InitProducts on each refresh, never modified in place; CreateButtons reads from
    /// it.
    /// </summary>
    private ObservableCollection<Product> ProductsList;

    public ICommand ViewLoadedCommand { get; private set; }
    public ICommand ViewUnloadedCommand { get; private set; }

    public ICommand ButtonLeft_Click { get; private set; }


    public ICommand ButtonRight_Click { get; private set; }

    public string ProductName { get => productName; set { productName = value; OnPropertyChanged(nameof(ProductName)); } }

    public ObservableCollection<Button> HotProductsList { get => hotProductsList; set { hotProductsList = value; OnPropertyChanged(nameof(HotProductsList)); } }

    public int NumberOfColumns { get => numberOfColumns; set { numberOfColumns = value; OnPropertyChanged(nameof(NumberOfColumns)); } }

    public Visibility LeftArrowVisibility { get => leftArrowVisibility; set { leftArrowVisibility = value; OnPropertyChanged(nameof(LeftArrowVisibility)); } }

    public Visibility RightArrowVisibility { get => rightArrowVisibility; set { rightArrowVisibility = value; OnPropertyChanged(nameof(RightArrowVisibility)); } }

    /// <summary>
    /// Builds the buttons right away, so the list is filled before the view loads; this needs
    /// Application.Current and its dispatcher to exist.
    /// </summary>
    public HotButtonsViewModel(IEquipmentRepository equipmentRepository, ISessionService sessionService, IMiddlewareService middlewareService, Service.Configuration.IConfigurationService configurationService)
    {
        this.sessionService = sessionService;
        this.middlewareService = middlewareService;
        this.equipmentRepository = equipmentRepository;
        this.configurationService = configurationService;

        ViewLoadedCommand = new RelayCommand(Loaded);
        ViewUnloadedCommand = new RelayCommand(Unloaded);

        HotProductsList = new ObservableCollection<Button>();

        InitProducts();
    }

    private void Loaded()
    {
        middlewareService.ProductUpdate += MiddlewareService_ProductUpdate;

        // The empty check runs only on Loaded, so a later update that removes all hot products
        // does not hide the panel. This class never sends a Visible = true message.
        if (ProductsList.Count == 0 ||
            configurationService.GetValue<Service.Configuration.Enums.themeTypes>("Theme", Service.Configuration.Enums.themeTypes.DEFAULT) == Service.Configuration.Enums.themeTypes.LANLETOR)
        {
            WeakReferenceMessenger.Default.Send(new HotButtonsVisible() { Visible = false, Notification = "HotButtonsVisible" });
        }
    }

    private void Unloaded()
    {
        middlewareService.ProductUpdate -= MiddlewareService_ProductUpdate;
    }

    /// <summary>
    /// The event may come from any thread; CreateButtons marshals the rebuild onto the UI thread.
    /// </summary>
    private void MiddlewareService_ProductUpdate(object? sender, EventArgs e)
    {
        InitProducts();
    }
    private void InitProducts()
    {

        // A null or empty HotButton excludes a product; whitespace-only text still counts as set.
        ProductsList = new ObservableCollection<Product>(equipmentRepository.GetProducts().Where(x => (x.HotButton ?? string.Empty) != string.Empty));

        CreateButtons();
    }

    private void CreateButtons()
    {
        // Invoke blocks the caller until the UI thread has rebuilt the list, because WPF buttons
        // and the bound collection must be touched on that thread.
        Application.Current.Dispatcher.Invoke(() =>
        {
            HotProductsList.Clear();
            var hotButtonStyle = Application.Current.FindResource("HotButton") as Style;

            foreach (var product in ProductsList)
            {
                // A null name gives a blank label; other names are upper-cased and trimmed.
                var button = new Button { Content = product.Name?.ToUpper().Trim() ?? "", Style = hotButtonStyle, Margin = new Thickness(5) };
                // The foreach variable is fresh in every iteration, so each button adds its own
                // product.
                button.Click += (s, args) => SelectProduct(product);
                HotProductsList.Add(button);
            }
        });
    }

    private void SelectProduct(Product product)
    {
        // Fetches the activity on every click rather than caching it, so each click works on the
        // session's current activity.
        shoppingActivity = sessionService.GetActivity<IShoppingActivity>(true);
        shoppingActivity.AddItem(product, string.Empty, 0);
    }

}
