/*
 * Backs the kiosk product search screen. Text from the on-screen keyboard reaches
 * ProductSearchTextEntry by reflection, and its setter runs EnterSearch. EnterSearch filters a
 * cached product list by name and, when planogram slots exist, by slot number prefix, then fills a
 * StackPanel with buttons bound back to SelectProductCommand. Choosing a product adds it to the
 * shopping activity, and cart changes show an "added" banner for about a second through a timer.
 * ViewLoaded registers messenger handlers and event subscriptions that ViewUnloaded removes, so
 * the two calls must come in pairs.
 */
namespace Ui.Kiosk;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using DataModel;
using DataModel.Repositories;

using Microsoft.Extensions.DependencyInjection;

using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using Service.Language;
using Service.Middleware;
using Service.Session;
using Service.ShoppingCart;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Timer = System.Timers.Timer;

public class ProductSearchViewModel : ObservableObject
{
    public StackPanel ProductButton
    {
        get
        {
            return this.productButton;
        }

        set
        {
            this.productButton = value;
            this.OnPropertyChanged(nameof(this.ProductButton));
        }
    }

    /// <summary>
    /// Search text bound to the screen; changing it is what drives the search.
    /// </summary>
    public string ProductSearchTextEntry
    {
        get
        {
            return this.productSearchTextEntry;
        }

        set
        {
            // The search reruns only when the value really changes, so assigning the current text
            // again leaves the results as they are.
            if (value != this.productSearchTextEntry)
            {
                this.productSearchTextEntry = value;
                this.OnPropertyChanged(nameof(this.ProductSearchTextEntry));

                this.EnterSearch();
            }
        }
    }

    public string CancelText
    {
        get
        {
            return this._cancelText;
        }

        set
        {
            this._cancelText = value;
            this.OnPropertyChanged(nameof(this.CancelText));
        }
    }

    public string StartTypingText
    {
        get
        {
            return this.startTypingText;
        }

        set
        {
            this.startTypingText = value;
            this.OnPropertyChanged(nameof(this.StartTypingText));
        }
    }

    public string IndexOfResults
    {
        get
        {
            return this.indexOfResults;
        }

        set
        {
            this.indexOfResults = value;
            this.OnPropertyChanged(nameof(this.IndexOfResults));
        }
    }

    public string ProductName
    {
        get
        {
            return this.productName;
        }

        set
        {
            this.productName = value;
            this.OnPropertyChanged(nameof(this.ProductName));
        }
    }

    public string ProductPrice
    {
        get
        {
            return this.productPrice;
        }

        set
        {
            this.productPrice = value;
            this.OnPropertyChanged(nameof(this.ProductPrice));
        }
    }

    public string ClearText
    {
        get
        {
            return this.clearText;
        }

        set
        {
            this.clearText = value;
            this.OnPropertyChanged(nameof(this.ClearText));
        }
    }

    public string CloseText
    {
        get
        {
            return this.closeText;
        }

        set
        {
            this.closeText = value;
            this.OnPropertyChanged(nameof(this.CloseText));
        }
    }

    public string ProductAddedText
    {
        get
        {
            return this.productAddedText;
        }

        set
        {
            this.productAddedText = value;
            this.OnPropertyChanged(nameof(this.ProductAddedText));
        }
    }

    public ICommand SelectProductCommand { get; }

    public ICommand ViewLoadedCommand { get; private set; }

    public ICommand ViewUnloadedCommand { get; private set; }

    public ICommand ReturnWelcome { get; private set; }

    public ICommand ClearSearchEntry { get; private set; }

    public List<Product> FilteredItems
    {
        get
        {
            return this.filteredItems;
        }

        set
        {
            this.filteredItems = value;
            this.OnPropertyChanged(nameof(this.FilteredItems));
        }
    }

    public StackPanel SearchResults
    {
        get
        {
            return this.searchResults;
        }

        set
        {
            this.searchResults = value;
            this.OnPropertyChanged(nameof(this.SearchResults));
        }
    }

    public Visibility ProductAddedGridVisibility
    {
        get
        {
            return this.productAddedGridVisibility;
        }

        set
        {
            this.productAddedGridVisibility = value;
            this.OnPropertyChanged(nameof(this.ProductAddedGridVisibility));
        }
    }

    public Visibility SearchTextVisibility
    {
        get
        {
            return this.searchTextVisibility;
        }

        set
        {
            this.searchTextVisibility = value;
            this.OnPropertyChanged(nameof(this.SearchTextVisibility));
        }
    }

    /// <summary>
    /// Raises a change notification like the public properties, though it is private.
    /// </summary>
    private Grid ProductAddedGrid
    {
        get
        {
            return this.productAddedGrid;
        }

        set
        {
            this.productAddedGrid = value;
            this.OnPropertyChanged(nameof(this.ProductAddedGrid));
        }
    }

    private StackPanel productButton;
    private string productSearchTextEntry;
    private string _cancelText;
    private string startTypingText;
    private string indexOfResults;
    private string productName;
    private string productPrice;
    private string clearText;
    private string closeText;
    private string productAddedText;
    private List<Product> filteredItems;
    private StackPanel searchResults;
    private Visibility productAddedGridVisibility;
    private Visibility searchTextVisibility;
    private Grid productAddedGrid;
    private ISessionService sessionService;
    private IMiddlewareService middlewareService;
    private IShoppingActivity shoppingActivity;
    /// <summary>
    /// Name of the property that keyboard messages target, taken from
    /// KeyboardWindowMessage.TextBoxName and adjusted by TextBoxNameUpdate.
    /// </summary>
    private string SelectedTextBox = string.Empty;
    private string SelectedTextBoxText = string.Empty;
    private ILanguageService languageService;
    private IEquipmentRepository equipmentRepository;
    private IConfigurationService configuration;
    private IShoppingCartService shoppingCartService;
    private IDeviceService deviceService;
    /// <summary>
    /// Resolved from the application's service provider when this object is built, not injected
    /// through the constructor.
    /// </summary>
    private WelcomeMessageViewModel welcomeMessage = App.Current.Services.GetService<WelcomeMessageViewModel>() !;
    /// <summary>
    /// Cached snapshot that every search runs against; it is reloaded only by InitProducts.
    /// </summary>
    private List<Product> products;
    /// <summary>
    /// Public static properties of this type, which TextBoxNameUpdate compares with the keyboard's
    /// target name.
    /// </summary>
    private PropertyInfo[] propertyInfos;
    private bool isAgeRestrictionOn;
    /// <summary>
    /// Ticks left before the "added" banner is hidden; Tick counts it down.
    /// </summary>
    private int TimerForAddedItem;
    private Timer timer;

    public ProductSearchViewModel( ISessionService sessionService, IEquipmentRepository equipmentRepository, IMiddlewareService middlewareService, ILanguageService languageService, IConfigurationService configuration, IShoppingCartService shoppingCartService, IDeviceService deviceService )
    {
        this.sessionService = sessionService;
        this.middlewareService = middlewareService;
        this.languageService = languageService;
        this.equipmentRepository = equipmentRepository;
        this.configuration = configuration;
        this.shoppingCartService = shoppingCartService;
        this.deviceService = deviceService;
        this.products = new List<Product>();
        this.FilteredItems = new List<Product>();
        this.SearchResults = new StackPanel();
        //--- Command handlers
        this.SelectProductCommand = new RelayCommand<Product>( this.SelectProduct );
        this.ViewLoadedCommand = new RelayCommand( this.ViewLoaded );
        this.ViewUnloadedCommand = new RelayCommand( this.ViewUnloaded );
        this.ReturnWelcome = new RelayCommand( this.Exit );
        this.ClearSearchEntry = new RelayCommand( this.ClearEntry );
        // Property lookup is cached once here rather than repeated for each keyboard message.
        this.propertyInfos = typeof( ProductSearchViewModel ).GetProperties( BindingFlags.Static | BindingFlags.Public );
        this.isAgeRestrictionOn = this.configuration.GetValue(SettingNames.AGERESTRICTION_PIN_OVERRIDE, true);
        // Loads the product cache before any search can run.
        this.InitProducts();
    }

    private void ViewLoaded()
    {
        // On first load the backing field is null, so this assignment counts as a change and runs
        // EnterSearch with an empty entry. That clears any old results and shows the prompt again.
        this.ProductSearchTextEntry = string.Empty;
        WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(
        this,
        ( r, m ) =>
        {
            this.KeyboardMessage( m );
        } );
        WeakReferenceMessenger.Default.Register<ChangeLanguageMessage>(
        this,
        ( r, m ) =>
        {
            this.UpdateText( m );
        } );

        var vm = App.Current.Services.GetService<KeyboardViewModel>() !;
        // Sets up the message the keyboard uses when it opens, so typed text targets the
        // ProductSearchTextEntry property, starting with a capital letter.
        vm.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage()
        {
            InputScope = "Default",
            TextBoxName = "ProductSearchTextEntry",
            MakeInitialCapital = true,
        };
        // Each += here is matched by a -= in ViewUnloaded.
        this.middlewareService.ProductUpdate += this.MiddlewareService_ProductUpdate;
        this.shoppingCartService.ShoppingCart.CollectionChanged += ShoppingCart_CollectionChanged;
        this.ProductAddedGridVisibility = Visibility.Hidden;
        this.SearchTextVisibility = Visibility.Visible;
        this.GetText();
        this.welcomeMessage.ShoppingCartItems();

        // The vend button is hidden only when the UCB device is a MockUcb instance.
        if (deviceService.GetDevice<IUcb>() is MockUcb)
        {
            this.welcomeMessage.VendButtonVisibility = Visibility.Hidden;
        }
        else
        {
            this.welcomeMessage.VendButtonVisibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Undoes ViewLoaded in reverse: drops the messenger registrations and event handlers, ends any
    /// banner countdown, and empties the results.
    /// </summary>
    private void ViewUnloaded()
    {
        WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>( this );
        WeakReferenceMessenger.Default.Unregister<ChangeLanguageMessage>( this );
        this.shoppingCartService.ShoppingCart.CollectionChanged -= ShoppingCart_CollectionChanged;
        this.middlewareService.ProductUpdate -= this.MiddlewareService_ProductUpdate;
        timer?.Stop();
        timer?.Dispose();
        this.FilteredItems.Clear();
        this.SearchResults.Children.Clear();

        // Collapsed here, while ViewLoaded uses Visible or Hidden.
        this.welcomeMessage.VendButtonVisibility = Visibility.Collapsed;
    }

    private void ShoppingCart_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
    {
        // Runs on the UI dispatcher because the handler changes bound properties and the results
        // panel.
        Application.Current.Dispatcher.Invoke( () =>
        {

            var shoppingCart = shoppingCartService.GetShoppingCart().ToSaleItems();
            // Counts units rather than lines: cart lines with quantities 2 and 1 give 3.
            var saleItemCount = 0;
            foreach (var item in shoppingCart)
            {
                saleItemCount += item.Quantity;
            }

            // Any change that leaves at least one unit shows the banner, including a removal that
            // leaves items in the cart.
            if (saleItemCount > 0)
            {
                this.ProductAddedGridVisibility = Visibility.Visible;
                // The previous countdown is stopped and disposed first, so only one timer can hide
                // the banner.
                timer?.Stop();
                timer?.Dispose();
                timer = new Timer(1000);
                timer.Elapsed += Tick!;
                // With a 1000 ms interval and a count of 1, the first Elapsed event brings the
                // count to 0 and hides the banner after about one second.
                TimerForAddedItem = 1;
                timer.Enabled = true;
                // Reads ProductName from the concrete ShoppingCartService, so the injected service
                // must be that type or the cast throws.
                var productName = ((ShoppingCartService)shoppingCartService).ProductName;
                // Fills the localized PRODUCT_ADDED template with the product name and shows it in
                // upper case.
                this.ProductAddedText = string.Format(this.languageService.GetValue("PRODUCT_ADDED"), productName).ToUpper();
            }
            else
            {
                // An empty cart also empties the search results.
                this.FilteredItems.Clear();
                this.SearchResults.Children.Clear();
            }
        } );
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the UI change is sent to the
    /// dispatcher. The timer that fired arrives as source and is stopped there.
    /// </summary>
    private void Tick( object source, System.Timers.ElapsedEventArgs e )
    {
        TimerForAddedItem--;
        if (TimerForAddedItem == 0)
        {
            Application.Current.Dispatcher.Invoke( () =>
            {
                this.ProductAddedGridVisibility = Visibility.Collapsed;
                ((Timer)source).Stop();
            } );
        }
    }

    private void UpdateText( ChangeLanguageMessage msg )
    {
        this.GetText();
    }

    /// <summary>
    /// Sets the shared header to the localized SEARCH text with the cart hidden, then reloads this
    /// screen's labels. It runs on load and again on each language change.
    /// </summary>
    private void GetText()
    {
        WeakReferenceMessenger.Default.Send( new WelcomeSectionMessage()
        {
            HeaderOnTheTop = this.languageService.GetValue( "SEARCH" ),
            HeaderOnTheBottom = "",
            CartVisibility = Visibility.Hidden,
        } );
        this.CancelText = this.languageService.GetValue( "CANCEL" );
        this.ClearText = this.languageService.GetValue( "CLEAR" );
        this.StartTypingText = this.languageService.GetValue( "START_TYPING" );
        this.CloseText = this.languageService.GetValue( "CLOSE_TEXT" );
    }

    /// <summary>
    /// Shows the hot buttons again and switches the main content to ShoppingCartControl.
    /// </summary>
    private void Exit()
    {
        WeakReferenceMessenger.Default.Send( new HotButtonsVisible()
        {
            Visible = true,
            Notification = "HotButtonsVisible",
        } );
        WeakReferenceMessenger.Default.Send( new SwitchCurrentContentViewMessage()
        {
            UserControlType = typeof(ShoppingCartControl),
            Notification = "SwitchCurrentViewContent",
        } );
    }

    private void MiddlewareService_ProductUpdate( object sender, EventArgs e )
    {
        this.InitProducts();
    }

    /// <summary>
    /// Replaces the cache with a new list from the repository. Repository changes reach searches
    /// only after a ProductUpdate event.
    /// </summary>
    private void InitProducts()
    {
        this.products.Clear();
        this.products = this.equipmentRepository.GetProducts().ToList();
    }

    /// <summary>
    /// Adds to SearchResults without clearing it first, so EnterSearch clears the panel beforehand.
    /// It returns the same panel instance.
    /// </summary>
    private StackPanel SearchResultsToButtons( List<Product> filteredItems )
    {
        foreach (var product in filteredItems)
        {
            var btn = new Button
            {
                Margin = new Thickness( 0, 2, 0, 2 ),
                Style = Application.Current.FindResource( "ProductSearchButton" ) as Style,
            };
            // A binding with only a path resolves against the button's DataContext. It works only
            // once the panel is hosted under an element whose DataContext exposes
            // SelectProductCommand.
            btn.SetBinding( Button.CommandProperty, new System.Windows.Data.Binding( "SelectProductCommand" ) );
            // The Product instance itself becomes the command parameter, so SelectProduct receives
            // the clicked product.
            btn.SetBinding( Button.CommandParameterProperty, new System.Windows.Data.Binding()
            {
                Source = product,
            } );
            btn.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            btn.VerticalContentAlignment = VerticalAlignment.Stretch;
            var resultsGrid = new Grid()
            {
                Margin = new Thickness( 0, 5, 0, 5 ),
            };
            // The name column is 5* and the next two default to 1*. With all three filled, the
            // name gets 5/7 of the width.
            var colDef = new ColumnDefinition
            {
                Width = new GridLength( 5, GridUnitType.Star ),
            };
            resultsGrid.ColumnDefinitions.Add( colDef );
            var productNameTxt = new TextBlock
            {
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Text = product.Name.Trim(),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Style = Application.Current.FindResource( "ProductSearchTextBlock" ) as Style,
            };
            Grid.SetColumn( productNameTxt, 0 );
            resultsGrid.Children.Add( productNameTxt );
            colDef = new ColumnDefinition();
            resultsGrid.ColumnDefinitions.Add( colDef );
            // The "c" format shows the price in the current culture's currency style.
            var productPrice = new TextBlock
            {
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Right,
                Text = product.Price.ToString( "c" ),
                Style = Application.Current.FindResource( "ProductSearchTextBlock" ) as Style,
            };
            Grid.SetColumn( productPrice, 1 );
            resultsGrid.Children.Add( productPrice );
            colDef = new ColumnDefinition();
            resultsGrid.ColumnDefinitions.Add( colDef );
            // Slots are read again for every result, keeping those whose ProductCode equals this
            // product's code.
            var mappedSlots = equipmentRepository.GetPlanogramSlots(true).ToList().Where(x => x.ProductCode == product.Code).ToList();
            var slotNumber = new List<string>();
            foreach (var mappedSlot in mappedSlots)
            {
                slotNumber.Add(mappedSlot.SlotNum.ToString());
            }
                
            // The slot column is filled only when the product is mapped. Slots 12 and 14 give the
            // text "12,14".
            if (slotNumber.Count > 0)
            {
                var mappedSlotNumbers = new TextBlock
                {
                    TextAlignment = TextAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Text = string.Join(",", slotNumber),
                    Style = Application.Current.FindResource( "ProductSearchTextBlock" ) as Style,
                    Margin = new Thickness(0,0,10,0)
                };
                Grid.SetColumn( mappedSlotNumbers, 2 );
                resultsGrid.Children.Add( mappedSlotNumbers );
            }
            btn.Content = resultsGrid;

            this.SearchResults.Children.Add( btn );
        }

        return this.SearchResults;
    }

    /// <summary>
    /// Needs at least two characters. With slots present, the entry "12" matches names containing
    /// "12" in any case, and also products in slots 12, 120 or 125, because slot numbers are
    /// compared as string prefixes.
    /// </summary>
    private void EnterSearch()
    {
        if (this.ProductSearchTextEntry.Length > 1)
        {
            this.SearchResults.Children.Clear();
            if (this.equipmentRepository.GetPlanogramSlots(true).Count > 0)
            {
                var mappedSlots = new List<PlanogramSlot>();
                mappedSlots = this.equipmentRepository.GetPlanogramSlots(true).ToList();
                mappedSlots = mappedSlots.Where(x => x.SlotNum.ToString().StartsWith(this.ProductSearchTextEntry)).ToList();
                var productResults = this.products.Where(x => mappedSlots.Any(y => y.ProductCode == x.Code) == true).ToList();
                var productsByName = this.products.Where( x => x.Name.ToLower().Contains( this.ProductSearchTextEntry.ToLower() ) ).OrderBy( x => x.Name ).ToList();
                // Name matches come first, sorted by name, and slot-only matches follow. Both
                // lists hold instances from the same cache, so Union drops a product found both
                // ways.
                this.FilteredItems = productsByName.Union(productResults).ToList();
            }
            else
            {
                this.FilteredItems = this.products.Where( x => x.Name.ToLower().Contains( this.ProductSearchTextEntry.ToLower() ) ).OrderBy( x => x.Name ).ToList();
            }
            // The returned panel is the same object, but the setter still raises a change
            // notification.
            this.SearchResults = this.SearchResultsToButtons(this.FilteredItems);
            // The "start typing" prompt is hidden only when at least one product matched.
            if (this.FilteredItems.Count > 0)
            {
                this.SearchTextVisibility = Visibility.Hidden;
            }
            else
            {
                this.SearchTextVisibility = Visibility.Visible;
            }
        }
        else
        {
            // With zero or one character the buttons are removed, but FilteredItems keeps its
            // previous contents.
            this.SearchResults.Children.Clear();
            this.SearchTextVisibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Sets the target property by reflection on the ProductSearchViewModel resolved from the
    /// service provider, which runs that property's setter and, for the search text, a new search.
    /// TextBoxName must name a public instance property of this type.
    /// </summary>
    private void KeyboardMessage( KeyboardWindowMessage m )
    {
        var inputScopeType = m.InputScope;
        this.SelectedTextBox = m.TextBoxName;
        this.TextBoxNameUpdate();
        if (m.isKeyboardOpen)
        {
            this.SelectedTextBoxText = m.AllUserEntry;
            this.GetType().GetProperty( this.SelectedTextBox ).SetValue( App.Current.Services.GetService<ProductSearchViewModel>(), this.SelectedTextBoxText );
        }
    }

    /// <summary>
    /// Runs only when there is text. It clears the entry, which empties the results through the
    /// setter. It then broadcasts an empty open-keyboard message and resets the keyboard view
    /// model's UserEntry so the keyboard also starts from empty.
    /// </summary>
    private void ClearEntry()
    {
        if (this.ProductSearchTextEntry.Length > 0)
        {
            this.ProductSearchTextEntry = string.Empty;
            WeakReferenceMessenger.Default.Send(
                new KeyboardWindowMessage
                {
                    AllUserEntry = string.Empty,
                    InputScope = "Default",
                    TextBoxName = "ProductSearchTextEntry",
                    LetterEntry = string.Empty,
                    EntryLength = 0,
                    CurrentIndex = 0,
                    NextIndex = 0,
                    isKeyboardOpen = true,
                } );
            var viewModel = App.Current.Services.GetService<KeyboardViewModel>() !;
            viewModel.UserEntry = string.Empty;
        }
    }

    /// <summary>
    /// Swaps in the property's own name when the upper-cased target equals that name exactly.
    /// </summary>
    private void TextBoxNameUpdate()
    {
        foreach (var info in this.propertyInfos)
        {
            if (this.SelectedTextBox.ToUpper() == info.Name)
            {
                this.SelectedTextBox = info.Name;
            }
        }
    }

    /// <summary>
    /// Asks the session for the shopping activity, passing true, and adds the product. Banner
    /// feedback comes from ShoppingCart_CollectionChanged, not from this method.
    /// </summary>
    private void SelectProduct( Product? product )
    {
        this.shoppingActivity = this.sessionService.GetActivity<IShoppingActivity>( true );
        this.shoppingActivity!.AddItem( product, string.Empty, 0 );
    }

}
