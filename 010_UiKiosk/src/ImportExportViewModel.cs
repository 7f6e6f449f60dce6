/*
 * Lets a user import settings from a JSON or CSV file, choose which of them to write to the
 * equipment repository, and export all stored settings to a dated JSON text file. Import fills
 * records, CovertToJson filters them by the search text into NewValues, and DisplaySettings turns
 * that map into the SettingsNew rows bound to the view. Ticking a row's checkbox calls back into
 * the view model through the app's service provider, which adds or removes a Setting in
 * UpdateSetting; Save sends that list to the repository. Loaded must run before the other
 * commands, since it creates UpdateSetting and NewValues.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CsvHelper;
using DataModel.Repositories;
using Service.Language;
using NLog;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Windows.Controls;
using DataModel;

namespace Ui.Kiosk
{
    public class ImportExportViewModel : ObservableObject
    {
        private readonly Logger
            logger = LogManager
                .GetCurrentClassLogger();
        private string? searchTextbox;
        private ObservableCollection<SettingsNew>? jsonSetting;
        private bool IsCheckBoxChecked;
        private string? exportSuccessText;
        private Visibility saveVisibility;
        private Visibility optionsVisibility;
        /// <summary>
        /// A WPF Image control, not a bitmap; Save and Export swap its Source between a check icon
        /// and a report icon to show the outcome.
        /// </summary>
        private Image? imageSource;

        #region Commands

        public ICommand ViewLoadedCommand { get; }
        public ICommand ViewUnloadedCommand { get; }
        public ICommand ImportButton { get; }
        public ICommand ExportButton { get; }
        public ICommand ReturnWelcome { get; }
        public ICommand SaveCommand { get; }
        public ICommand SelectAllCommand { get; }
        public ICommand UnselectAllCommand { get; }

        #endregion Commands

        #region Properties

        /// <summary>
        /// The setter has no equality check, so every assignment, even an empty string over an
        /// empty string, reruns SearchEntry; Loaded and Save rely on this to rebuild the row list.
        /// </summary>
        public string? SearchTextbox
        {
            get => searchTextbox;
            set
            {
                searchTextbox = value;
                OnPropertyChanged("SearchTextbox");
                SearchEntry();
            }
        }
        
        public ObservableCollection<SettingsNew>? JsonSetting
        {
            get => jsonSetting;
            set
            {
                jsonSetting = value;
                OnPropertyChanged("JsonSetting");
            }
        }

        public bool isCheckBoxChecked
        {
            get => IsCheckBoxChecked;
            set
            {
                IsCheckBoxChecked = value;
                OnPropertyChanged("isCheckBoxChecked");
            }
        }
        
        public string? ExportSuccessText{
            get => exportSuccessText;
            set
            {
                exportSuccessText = value;
                OnPropertyChanged("ExportSuccessText");
            }
        }

        public Visibility SaveVisibility
        {
            get => saveVisibility;
            set
            {
                saveVisibility = value;
                OnPropertyChanged("SaveVisibility");
            }
        }

        public Visibility OptionsVisibility
        {
            get => optionsVisibility;
            set
            {
                optionsVisibility = value;
                OnPropertyChanged("OptionsVisibility");
            }
        }

        public Image? ImageSource
        {
            get => imageSource;
            set
            {
                imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }


        #endregion Properties
        
        #region Private Data Members

        /// <summary>
        /// Settings the user has ticked and that Save will write; filled and trimmed through
        /// SettingsNew_CheckBoxChecked and emptied each time the rows are rebuilt.
        /// </summary>
        private List<Setting> UpdateSetting { get; set; }
        private readonly ILanguageService languageService;
        private readonly IEquipmentRepository
            equipmentRepository;

        /// <summary>
        /// Name-to-value map of the rows currently shown; being a dictionary, a name repeated in
        /// the imported file shows once, with its last value.
        /// </summary>
        private Dictionary<string, string>?
            NewValues;
        /// <summary>
        /// Every row of the last import, unfiltered; each search filters from this list, not from
        /// what is on screen.
        /// </summary>
        private List<SettingsNew>? records;
        #endregion Private Data Members
        
        public ImportExportViewModel(ILanguageService languageService,
            IEquipmentRepository equipmentRepository)
        {
            this.languageService = languageService;
            this.equipmentRepository = equipmentRepository;
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            ImportButton = new RelayCommand(this.Import);
            ExportButton = new RelayCommand(this.Export);
            ReturnWelcome = new RelayCommand(this.Exit);
            SaveCommand = new RelayCommand(this.Save);
            ImageSource = new Image();
            
            UnselectAllCommand = new RelayCommand(this.UnselectAll);
            SelectAllCommand = new RelayCommand(this.SelectAll);
        }
        
        /// <summary>
        /// records is cleared only when rows are shown; if the search had filtered every row out,
        /// records is kept, and the search reset in Loaded shows them again.
        /// </summary>
        private void Unloaded()
        {
            if (JsonSetting.Count > 0)
            {
                JsonSetting.Clear();
                records.Clear();
            }
        }

        /// <summary>
        /// SearchTextbox is set last because its setter runs a search that needs NewValues and
        /// UpdateSetting already created; before any import records is null, so the list comes out
        /// empty with the options hidden.
        /// </summary>
        private void Loaded()
        {
            UpdateSetting = new List<Setting>();
            NewValues = new Dictionary<string, string>();
            SaveVisibility = Visibility.Hidden;
            OptionsVisibility = Visibility.Hidden;
            SearchTextbox = String.Empty;
        }
        
        /// <summary>
        /// After the repository call, clearing the search rebuilds the rows from records with every
        /// checkbox unticked, so the imported list stays on screen for another pick.
        /// </summary>
        private void Save()
        {
            bool y = equipmentRepository.UpdateSettings(UpdateSetting);
            UpdateSetting.Clear();
            JsonSetting.Clear();
            if (y)
            { 
                ImageSource.Source = new BitmapImage(new Uri(@"../Images/check.png", UriKind.Relative));
                ExportSuccessText = "Saved Successfuly!";
            }
            else
            {
                ImageSource.Source = new BitmapImage(new Uri(@"../Images/report.png", UriKind.Relative));
                ExportSuccessText = "Something went wrong! Couldn't save";
            }
            SaveVisibility = Visibility.Hidden;

            SearchTextbox = String.Empty;

        }

        /// <summary>
        /// Rows are rebuilt unticked; the row setter only reacts to a change from its default
        /// false, so no callback fires and the pending list and Save button must be reset here.
        /// </summary>
        private void UnselectAll()
        {
            SaveVisibility = Visibility.Hidden;
            UpdateSetting.Clear();
            DisplaySettings(false);
        }

        /// <summary>
        /// Each row built with a true checkbox fires the callback, which adds its setting to
        /// UpdateSetting and shows Save; clearing first keeps out entries left from earlier ticks.
        /// </summary>
        private void SelectAll()
        {
            UpdateSetting.Clear();
            DisplaySettings(true);
        }
        
        /// <summary>
        /// Writes every stored setting as one indented JSON object of names to values, the same
        /// shape Import accepts, into the working directory.
        /// </summary>
        private void Export()
        {
            List<Setting> allSettings = equipmentRepository.GetAllSettings();
            Dictionary<string, string> settingsList = new Dictionary<string, string>();
            foreach (var item in allSettings)
            {
                // Indexer assignment, so a name stored twice keeps its last value instead of
                // throwing.
                settingsList[item.Name] = item.Value;
            }
            string jsonString = JsonConvert.SerializeObject(settingsList, Formatting.Indented);
            string fileType = "SettingsJson";
            string actualDirectory = Environment.CurrentDirectory;
            // The name carries only the day, as yyyy-MM-dd__SettingsJson.txt, and the writer does
            // not append, so a second export on the same day replaces the first.
            string fileName = String.Format("{0:yyyy-MM-dd}" + "__" + fileType + ".txt", DateTime.Now);
            string fullpath = Path.Combine(actualDirectory, fileName);

            using (StreamWriter outputFile = new StreamWriter(fullpath, append: false))
            {
                outputFile.WriteLine(jsonString);
            }

            ImageSource.Source = new BitmapImage(new Uri(@"../Images/check.png", UriKind.Relative));
            ExportSuccessText = "Export Successfuly! \n\n Path: " + fullpath;
        }

        /// <summary>
        /// With CovertToJson this gives four cases: empty shows all records, one character leaves
        /// the list as it is, two characters show all records, three or more filter. Typing "t",
        /// "ti", "tim" thus leaves, resets, then filters.
        /// </summary>
        private void SearchEntry()
        {
            if (SearchTextbox?.Length > 1 )
            {
                CovertToJson(records);
            }
            else if (SearchTextbox?.Length == 0)
            {
                CovertToJson(records);
            }
        }
        
        /// <summary>
        /// Any failure is only logged; the rows already on screen are left as they were.
        /// </summary>
        private void Import()
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                var path = string.Empty;
                // The previous import is dropped before the dialog opens. On cancel, path stays
                // empty, reading the file throws, and the catch logs it, leaving an empty record
                // list.
                records = new List<SettingsNew>();
                if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                    path = openFileDialog1.FileName;
                }

                string text = File.ReadAllText(path);
                // Text whose first non-whitespace character is an opening brace is read as JSON;
                // anything else as CSV.
                if (text.TrimStart().StartsWith("{"))
                {
                    // A file written by Export: one JSON object of setting names and values.
                    records = JsonConvert.DeserializeObject<Dictionary<string, string>>(text).Select(x => new SettingsNew { Name = x.Key, Value = x.Value }).ToList();
                }
                else
                using (var reader = new StringReader(text))
                using (CsvReader csv = new CsvReader(reader, CultureInfo.InvariantCulture))
                {
                    // The first record is taken as the header row so later rows can be looked up
                    // by the Name and Value column names.
                    csv.Read();
                    csv.ReadHeader();
                    while (csv.Read())
                    {
                        SettingsNew settingsNew = new SettingsNew();
                        settingsNew.Name = csv.GetField<string>("Name");
                        settingsNew.Value = csv.GetField<string>("Value");
                        records.Add(settingsNew);
                    }
                }
                CovertToJson(records);

            }
            catch (Exception)
            {
                logger.Error("Import Error- ImportExportVidewModel");
            }
        }
        
        /// <summary>
        /// Fills NewValues from records, filtered by the search text when it has more than two
        /// characters, then rebuilds the rows. Matching is a case-insensitive substring test on
        /// Name, so "VOL" matches "MaxVolume".
        /// </summary>
        private void CovertToJson(List<SettingsNew>? records)
        {
            NewValues.Clear();
            if (records != null)
            {  
                if (SearchTextbox?.Length > 2)
                {
                    foreach (var item in records.Where(x => x.Name 
                            .ToLower().Contains(SearchTextbox.ToLower())).ToList())
                    {
                        NewValues[item.Name] = item.Value;
                    }
                }
                else
                { 
                    foreach (var item in records)
                    {
                        NewValues[item.Name] = item.Value;
                    }
                }
            }
            // Every call drops pending ticks, so searching or importing discards any selection not
            // yet saved.
            UpdateSetting.Clear();
            DisplaySettings(false);
        }

        /// <summary>
        /// A fresh collection replaces the bound one, so the view picks up the rows through the
        /// JsonSetting change notification. Name and Value come before isCheckBoxChecked in the
        /// initializer, so a callback fired by a true value already carries them.
        /// </summary>
        private void DisplaySettings(bool isChecked)
        {
            JsonSetting = new ObservableCollection<SettingsNew>();
            if (NewValues.Any())
            {
                foreach (KeyValuePair<string, string> item in NewValues)
                {
                    SettingsNew settingsNew = new SettingsNew()
                    {
                        Name = item.Key,
                        Value = item.Value,
                        isCheckBoxChecked = isChecked
                    };
                    JsonSetting.Add(settingsNew);
                }
                // Options are only ever shown here; an empty result leaves them as they were
                // rather than hiding them.
                OptionsVisibility = Visibility.Visible;
            }
        }

        #region callbacks
        
        /// <summary>
        /// Called by each row when its checkbox changes. Ticking appends a Setting stamped with the
        /// current time; unticking removes the first entry with that name, and leaves Save visible
        /// even when the list becomes empty.
        /// </summary>
        public void SettingsNew_CheckBoxChecked(string Name, string Value, bool isChecked)
        {
            Setting setting = new Setting()
            {
                Name = Name,
                Value = Value,
                LastModified = DateTime.Now
            };
            if (isChecked)
            {
                UpdateSetting.Add(setting);
                SaveVisibility = Visibility.Visible;
            }
            else
            {
                if (UpdateSetting.Where(x => x.Name == Name).Any())
                {  
                    UpdateSetting.RemoveAt(UpdateSetting.FindIndex(x => x.Name == Name));  
                }   
            } 
        }
        #endregion callbacks

        /// <summary>
        /// Sends a CloseDialog notification over the weak-reference messenger; what closes is up to
        /// its registered recipients.
        /// </summary>
        private void Exit()
        {
            var messageDialogWindow = new DialogWindowMessage()
            {
                UserControlType = null,
                Notification = "CloseDialog"
            };
            WeakReferenceMessenger.Default.Send(messageDialogWindow);
        }
        
    }

    /// <summary>
    /// One row of the settings list, binding a name, a value and a checkbox whose changes report
    /// back to the view model.
    /// </summary>
    public class SettingsNew : ObservableObject
    {
        /// <summary>
        /// Is the checkbox checked
        /// </summary>
        private bool isChecked;
        /// <summary>
        /// Name of the setting
        /// </summary>
        /// 
        public string? Name { get; set; }
        
        /// <summary>
        /// Value of the setting
        /// </summary>
        /// 
        public string? Value { get; set; }
        
        /// <summary>
        /// The value for checking the checkbox
        /// </summary>
        public bool isCheckBoxChecked
        {
            get => isChecked;
            set
            {
                // Acting only on a real change keeps a repeated assignment of the same value from
                // adding the setting to UpdateSetting twice.
                if (value != isChecked)
                {
                    isChecked = value;
                    OnPropertyChanged("isCheckBoxChecked");
                    CheckBoxClicked();
                }
            }
        }
        
        /// <summary>
        /// Calls the callback to trigger an event on the parent view model
        /// </summary>
        public void CheckBoxClicked()
        {
            // The view model is resolved from the app's service provider, not held as a reference,
            // so ticks land in whichever instance GetService returns here.
            var getCallBackHandler = (App.Current as App)!.Services.GetService<ImportExportViewModel>();
            getCallBackHandler!.SettingsNew_CheckBoxChecked(Name!,Value!, isCheckBoxChecked);
        }
    }
}
