/*
 * Charts estimated data received per hour, day, week and month for a chosen network interface. The
 * constructor lists interfaces by hardware address, loads the stored network-usage stats and
 * selects the first entry. Each change of SelectedInterface runs GetTenMin, then SizeConvert, then
 * CreateChart. GetTenMin takes a ten-minute delta from the stats and scales it into four values;
 * SizeConvert divides them into a larger unit and names it in Size; CreateChart wraps them in a
 * column series. Unloading clears the shared lists and loading refills them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using DataModel;
using DataModel.Repositories;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;
using Service.Configuration;
using Service.Language;
using System.Net.NetworkInformation;
using System.Linq;


namespace Ui.Kiosk.ViewModel
{
    public class AdminDataUsageViewModel : ObservableObject
    {
        #region Properties

        public ICommand ViewLoadedCommand { get; private set; }
        public ICommand ViewUnloadedCommand { get; private set; }
        public ICommand AdministrativeMenuCommand { get; private set; }

        private List<string> _interfaces;
        /// <summary>
        /// Element 0 is the "Select Interface" prompt; the rest are hardware addresses that
        /// GetTenMin looks for inside stats keys.
        /// </summary>
        public List<string> Interfaces
        {
            get { return _interfaces; }
            set
            {
                if (value != _interfaces)
                {
                    _interfaces = value;
                    OnPropertyChanged(nameof(Interfaces));
                }
            }
        }

        private string _selectedInterface;

        /// <summary>
        /// The setter runs the whole chart recalculation, but only when the value actually changes.
        /// </summary>
        public string SelectedInterface
        {
            get { return _selectedInterface; }
            set
            {
                if (value != _selectedInterface)
                {
                    _selectedInterface = value;
                    OnPropertyChanged(nameof(SelectedInterface));
                    GetTenMin();
                }
            }
        }

        private string _size;
        /// <summary>
        /// Chart heading text; when an interface is selected it names the unit chosen by
        /// SizeConvert.
        /// </summary>
        public string Size 
        {
            get { return _size; }
            set
            {
                if (value != _size)
                {
                    _size = value;
                    OnPropertyChanged(nameof(Size));
                }
            }
        }

        private string _adminMenuText;
        public string AdminMenuText
        {
            get { return _adminMenuText; }
            set
            {
                _adminMenuText = value;
                OnPropertyChanged(nameof(AdminMenuText));
            }
        }

        public SeriesCollection SeriesCollection { get; set; }
        public List<string> Labels { get; set; }
        /// <summary>
        /// One shared collection: GetTenMin clears and refills it, SizeConvert divides it in place
        /// and CreateChart's series shows it.
        /// </summary>
        private ChartValues<decimal> bytesRecieved { get; set; }
        public Func<double, string> Formatter { get; set; }
        #endregion

        private readonly IEquipmentRepository equipmentRepository;
        private readonly ILanguageService languageService;
        /// <summary>
        /// Ten-minute intervals per period: 6 per hour, 144 per day, 1008 per week and 4032 per
        /// four-week month.
        /// </summary>
        private int toHour = 6;
        private int toDay = 24 * 6;
        private int toWeek = 7 * 24 * 6;
        private int toMonth = 4 * 7 * 24 * 6;
        private string prevSize;
        private string chartTitle = string.Empty;
        #region Setup/Loaded/UnLoaded
        public AdminDataUsageViewModel(IEquipmentRepository equipmentRepository, ILanguageService languageService)
        {
            ViewLoadedCommand = new RelayCommand(ViewLoaded);
            ViewUnloadedCommand = new RelayCommand(ViewUnloaded);
            AdministrativeMenuCommand = new RelayCommand(GotoAdministrativeMenu);

            this.equipmentRepository = equipmentRepository;
            this.languageService = languageService;
            
            DataSize = new List<string>() { "Bytes", "KB", "MB", "GB", "TB" };
            bytesRecieved = new ChartValues<decimal>();
            Labels = new List<string>();

            // Interfaces and stats are only built when a network is available; otherwise
            // Interfaces stays null, which ViewLoaded checks for.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                //gets list of network interfaces on the machine
                network = NetworkInterface.GetAllNetworkInterfaces();
                Interfaces = new List<string>();
                Interfaces.Add("Select Interface");
                for (int i = 0; i < network.Length; i++)
                {
                    // Interfaces whose hardware address is empty are left out.
                    if (network[i].GetPhysicalAddress().ToString() != string.Empty)
                    {
                        Interfaces.Add(network[i].GetPhysicalAddress().ToString());
                    }
                }
               
                //Get Stats from the kioskService DB
                stats = new List<Stats>();
                // Only entries whose key contains "Network" are kept.
                stats = equipmentRepository.GetNetworkUsage().Where(x => x.Key.Contains("Network")).ToList();

                //Creates Chart and graph initially then will contininue to update on property change.
                Labels.AddRange(new string[] { " Per Hour", "Per Day", "Per Week", "Per Month" });
                // Selecting the prompt entry here runs the first chart calculation.
                SelectedInterface = Interfaces[0];
            }
        }

        private void ViewLoaded()
        {
            AdminMenuText = languageService.GetValue("ADMINISTRATIVE_MENU");

            // An empty Labels list means ViewUnloaded ran. Reselecting entry 0 differs from the
            // empty selection left by unloading, so the chart is recalculated.
            if (Labels.Count <= 0 && Interfaces != null)
            {
                Labels.AddRange(new string[] { " Per Hour", "Per Day", "Per Week", "Per Month" });
                DataSize = new List<string>() { "Bytes", "KB", "MB", "GB", "TB" };
                SelectedInterface = Interfaces[0];
            }
        }

        private void ViewUnloaded()
        {
            // DataSize is emptied before SelectedInterface changes, so the recalculation that
            // change triggers skips unit conversion.
            Labels.Clear();
            bytesRecieved.Clear();
            DataSize.Clear();
            tenMin = 0;
            sizeCount = 0;
            SelectedInterface = string.Empty;
        }

        private void GotoAdministrativeMenu()
        {
            // Asks recipients of AdministrativeMenuMessage to show AdminMainMenuControl.
            WeakReferenceMessenger.Default.Send(new AdministrativeMenuMessage
            {
                UserControlType = typeof(AdminMainMenuControl),
                Notification = "OpenAdminMainMenu"
            });
        }
        #endregion
        #region DataChart
        //Helper method to Convert to large then smaller when value hits 1024
        public List<string> DataSize;
        /// <summary>
        /// Index into DataSize of the unit reached by SizeConvert: 0 for bytes, 1 for KB and so on.
        /// </summary>
        int sizeCount = 0;

        // Loops through list and divides by by 1024 to get to next saze or value in list.
        public void SizeConvert()
        {
            decimal convert = 1024;
            sizeCount = 0;
            //If chart has values
            if (DataSize.Count > 0)
            {
                // Only the last value, the month figure, decides the unit. It is the largest when
                // the delta is positive, so every value ends up in the same unit. A zero or
                // negative delta stays in bytes.
                for (int i = 0; i < DataSize.Count; i++)
                {
                    //if divisor is less than converto;
                    if (!(bytesRecieved[(bytesRecieved.Count - 1)] > convert))
                    {
                        break;
                    }
                    else
                    {
                        // All four values are divided together. For example, a month figure of
                        // 3,000,000 becomes 2929.7 KB and then 2.861 MB, which stops the loop with
                        // sizeCount at 2.
                        for (int j = bytesRecieved.Count - 1; j >= 0; j--)
                        {
                            //convert bytes
                            bytesRecieved[j] = bytesRecieved[j] / convert;
                        }
                        sizeCount = sizeCount + 1;
                    }
                }
                // With the prompt entry selected no unit is named.
                if(SelectedInterface == Interfaces[0])
                {
                    Size = "Data Recieved";
                }
                else
                {
                    Size = "Data Recieved in " + DataSize[sizeCount];
                }
                
            }
            CreateChart();
        }

        public void CreateChart()
        {
            // Builds a new series on each call around the same bytesRecieved collection.
            SeriesCollection = new SeriesCollection
            {
                new ColumnSeries
                {
                    Title = "Data Recieved",
                    Values = bytesRecieved
                }
            };
            // Axis labels show three decimals, which keeps values divided down to larger units
            // readable.
            Formatter = value => value.ToString("0.000");
        }

        List<Stats> stats;
        System.Net.NetworkInformation.NetworkInterface[] network;
        decimal tenMin;
        public void GetTenMin()
        {
            tenMin = 0;
            //Get Last two entries and get values
            bool found = false;
            // Walks the stats from the end. For the last entry whose key contains the selected
            // interface and appears more than once, it takes the nearest other entry with that key
            // scanning back from the end. A null or empty stats list leaves tenMin at 0.
            for (int i = (stats?.Count ?? 0) - 1; i >= 0 && !found; i--)
            {
                for (int j = stats.Count - 1; j >= 0; j--)
                {
                    if (stats[i].Key == stats[j].Key && i != j && stats[i].Key.Contains(SelectedInterface))
                    {
                        // Later-listed value minus earlier-listed value: readings of 5000 and 2000
                        // give 3000, which the scaling turns into 18000 per hour and 432000 per
                        // day.
                        tenMin = Convert.ToDecimal(stats[i].Value) - Convert.ToDecimal(stats[j].Value);
                        found = true;
                        break;
                    }
                }
            }
            bytesRecieved.Clear();
            // Order matches Labels: hour, day, week, month.
            bytesRecieved.AddRange(new List<decimal>() { tenMin * toHour, tenMin * toDay, tenMin * toWeek, tenMin * toMonth });
            SizeConvert();
        }
        #endregion
    }
}
