/*
 * Keeps an in-memory list of named string settings and syncs it with an equipment repository and
 * an XML file. The constructor seeds the list with a local-only Name entry. LoadFromDB then
 * overwrites values by name, and LoadFromFile only adds names not yet present before writing the
 * whole list back to the repository. SaveToFile and the SaveToDB overloads push data out. Typed
 * GetValue overloads parse the stored strings with fallbacks, and SetValue overloads format values
 * back to strings, changing only entries already in the list. Most public methods log exceptions
 * through NLog and swallow them instead of rethrowing.
 */
namespace Service.Configuration;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using DataModel;
using DataModel.Repositories;

using NLog;
using NLog.Fluent;

public class ConfigurationService : IConfigurationService
{
    private static readonly Logger logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Required; the constructor rejects null, so every method uses it without a check.
    /// </summary>
    private IEquipmentRepository repository; 

    /// <summary>
    /// Raised only by the SaveToDB overloads, and only when the repository reports a change and the
    /// caller left settingsUpdatedEvent true.
    /// </summary>
    public event EventHandler SettingsUpdated;

    /// <summary>
    /// Names are matched with ordinal, case-sensitive ==, and lookups take the first match, so a
    /// duplicate name later in the list is never read or updated. The setter is public; replacing
    /// the list with null makes Where throw, which the getters and setters log and absorb.
    /// </summary>
    public List<Setting> SettingItems { get; set; }

    public ConfigurationService(string defaultName, IEquipmentRepository repository)
    {
        // The repository is checked before defaultName, so if both are missing the exception names
        // repository; an empty defaultName is also rejected with ArgumentNullException.
        if (repository != null)
        {
            this.repository = repository;
        }
        else
        {
            throw new ArgumentNullException(nameof(repository));
        }

        if (!string.IsNullOrEmpty(defaultName))
        {
            // Seeds one Name entry marked LocalOnly and stamped with local time; later loads and
            // SetValue change only its Value, never these flags.
            SettingItems = new List<Setting>()
            {
                new Setting { Name = "Name", Value = defaultName,
                    LastModified = DateTime.Now, LocalOnly = true },
            };
        }
        else
        {
            throw new ArgumentNullException(nameof(defaultName));
        }
    }

    public void LoadFromDB()
    {
        // No try/catch here, so repository exceptions reach the caller, unlike the other load and
        // save methods.
        var config = this.repository.GetAllSettings();

        foreach (var setting in config)
        {
            if( setting.Name == "Middleware.MiddlewareUri")
            {
                logger.Error("test");
            }

            // Database values win for existing names: only Value is copied, so LocalOnly and
            // LastModified stay as they were, and unknown names are appended as the repository's
            // own objects. For example, with Name=A in memory and Name=B in the database, the
            // entry ends as B.
            var result = SettingItems.Where(x => x.Name == setting.Name).FirstOrDefault();
            if (result == null)
            {
                SettingItems.Add(setting);
            }
            else
            {
                // Update the data in the settings file
                if (result.Value != setting.Value)
                {
                    result.Value = setting.Value;
                }
            }
        }
    }

    public void LoadFromFile(string filename)
    {
        try
        {
            // A missing file is skipped silently: nothing is added and the repository is not
            // written.
            if (File.Exists(filename))
            {
                var serializer = new XmlSerializer(typeof(ConfigurationFile));
                var settings = new XmlReaderSettings() { IgnoreComments = true };

                using (XmlReader reader = XmlReader.Create(filename, settings))
                {
                    var file = (ConfigurationFile)serializer.Deserialize(reader);

                    // If the file has no Items, ToList throws on null and the catch below logs it.
                    var fileConfig = file.Items.ToList();

                    foreach (var setting in fileConfig)
                    {
                        // File entries only fill gaps: a name already in memory, such as one
                        // loaded from the database, keeps its current value. New entries get no
                        // LastModified.
                        if (
                            SettingItems.Where(x => x.Name == setting.Name).FirstOrDefault() == null
                           )
                        {
                            SettingItems.Add(new Setting
                            {
                                Name = setting.Name,
                                LocalOnly = setting.LocalOnly,
                                Value = setting.Value
                            });
                        }
                    }
                }
                // update the configuration in the DB
                this.repository.UpdateSettings(SettingItems);
            }
        }
        catch (Exception ex)
        {
            // Deserialization and repository errors are both logged here and not rethrown; entries
            // added before a repository failure stay in memory.
            logger.Error(ex, $"An unhandled exception has occurred while attempting to Load {filename} file");
        }
    }

    public void SaveToFile()
    {
        try
        {
            var serializer = new XmlSerializer(typeof(ConfigurationFile));
            var configurationFile = new ConfigurationFile();

            var configList = new List<ConfigurationFileSetting>();

            foreach (var setting in this.SettingItems)
            {
                configList.Add(new ConfigurationFileSetting
                {
                    Name = setting.Name,
                    Value = setting.Value,
                    LocalOnly = setting.LocalOnly,
                });

                var name = setting.Name.ToUpper().Replace('.', '_');
            }

            configurationFile.Items = configList.ToArray();

            var settings = new XmlWriterSettings() { Indent = true };

            // The output path is fixed and relative, so it resolves against the process's current
            // directory rather than the filename passed to LoadFromFile, and an existing file
            // there is overwritten.
            using (XmlWriter reader = XmlWriter.Create("Configuration.xml", settings))
            {
                serializer.Serialize(reader, configurationFile);
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"An unhandled exception has occurred while attempting to save Kiosk Configuration to file");
        }
    }

    public void SaveToDB(bool settingsUpdatedEvent = true)
    {
        try
        {
            // The repository's return value decides whether anything changed; if it throws, the
            // error is logged and the event is not raised.
            var wereSettingsUpdated = this.repository.UpdateSettings(this.SettingItems);

            if (settingsUpdatedEvent && wereSettingsUpdated)
            {
                this.SettingsUpdated?.Invoke(this, EventArgs.Empty);
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"An exception was thrown while attempting to save the settings to DB");
        }
    }
    /// <summary>
    /// Writes the single setting to the repository first, then mirrors it in memory through
    /// SetValue, which only updates existing names. A new name therefore reaches the database but
    /// not SettingItems until LoadFromDB runs. If the upsert throws, memory is left unchanged.
    /// </summary>
    public void SaveToDB(string settingName, string newValue, bool localOnly = false, bool settingsUpdatedEvent=true)
    {
        try
        {
            // update setting in configuration service (in memory and DB)
            var wasSettingUpdated = this.repository.UpsertSetting(new Setting
            {
                Name = settingName,
                Value = newValue,
                LocalOnly = localOnly,
            });

            SetValue(settingName, newValue);

            // Let anyone who is listening know these setting were updated
            if (settingsUpdatedEvent && wasSettingUpdated)
            {
                this.SettingsUpdated?.Invoke(this, EventArgs.Empty);
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"An exception was thrown while attempting to save the setting {settingName}={newValue} to DB");
        }
    }

    /// <summary>
    /// Returns the value for the requested setting
    /// </summary>
    /// <param name="name">The name of the setting to return the value for</param>
    public string GetValue(string name)
    {
        var settingValue = string.Empty;

        try
        {
            // Returns null when the name is absent; the empty-string start value is returned only
            // if the lookup throws.
            settingValue = this.SettingItems.Where(x => x.Name == name).FirstOrDefault()?.Value;
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"An exception was thrown while attempting to return the setting for {name}");
        }

        return settingValue;
    }

    public bool GetValue(string name, bool defaultValue = false)
    {
        // Starts false rather than defaultValue, so an exception in the body returns false
        // regardless of the default.
        var returnValue = false;

        try
        {
            string value = GetValue(name);

            // Missing and empty values both take defaultValue. Other text is compared
            // case-insensitively via ToUpper, so "True" written by SetValue(string, bool) reads
            // back as true, while "yes" or "1" logs an error and falls back to defaultValue.
            if (string.IsNullOrEmpty(value))
            {
                logger.Warn($"{name} was NULL - using default value of {defaultValue}");
                returnValue = defaultValue;
            }
            else if (value.ToUpper() == "TRUE")
            {
                returnValue = true;
            }
            else if (value.ToUpper() == "FALSE")
            {
                returnValue = false;
            }
            else
            {
                logger.Error($"{name} value: {value} not recognized - using default value of {defaultValue}");
                returnValue = defaultValue;
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"An exception was thrown while attempting to return the setting for {name}");
        }

        return returnValue;
    }

    public int GetValue(string name, int defaultValue = 0)
    {
        var returnValue = 0;

        try
        {
            // TryParse uses the current culture and sets returnValue to 0 on failure, which is
            // then replaced with defaultValue; "42" gives 42, while "4.2" or "abc" gives
            // defaultValue. An exception returns 0.
            string value = GetValue(name);

            if (string.IsNullOrEmpty(value))
            {
                logger.Warn($"{name} was NULL - using default value of {defaultValue}");
                returnValue = defaultValue;
            }
            else if (!int.TryParse(value, out returnValue))
            {
                logger.Error($"{name} value: {value} not recognized - using default value of {defaultValue}");
                returnValue = defaultValue;
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"An exception was thrown while attempting to return the setting for {name}");
        }

        return returnValue;
    }

    public decimal GetValue(string name, decimal defaultValue = 0)
    {
        var returnValue = 0M;

        try
        {
            // Parsed with the current culture, matching how SetValue(string, decimal) formats, so
            // a value round-trips only while the culture stays the same; "1,5" written under a
            // comma culture reads back differently under a dot culture.
            string value = GetValue(name);

            if (string.IsNullOrEmpty(value))
            {
                logger.Warn($"{name} was NULL - using default value of {defaultValue}");
                returnValue = defaultValue;
            }
            else if (!decimal.TryParse(value, out returnValue))
            {
                logger.Error($"{name} value: {value} not recognized - using default value of {defaultValue}");
                returnValue = defaultValue;
            }
        }
        catch ( Exception ex )
        {
            logger.Error(ex, $"An exception was thrown while attempting to return the setting for {name}");
        }

        return returnValue;
    }

    public TEnum GetValue<TEnum>(string name, TEnum defaultValue = default(TEnum))
    {
        // Starts at default(TEnum); if TEnum is not an enum, Enum.IsDefined throws and this value,
        // not defaultValue, is returned.
        var returnValue = default(TEnum);

        try
        {
            string value = GetValue(name);

            if (string.IsNullOrEmpty(value))
            {
                logger.Warn($"{name} was NULL - using default value of {defaultValue}");
                returnValue = defaultValue;
            }
            else if (!Enum.IsDefined(typeof(TEnum), value))
            {
                // Reached for any value that is not an exact, case-sensitive member name, such as
                // "red" for a member Red or a numeric string like "1".
                logger.Error($"{name} value: {value} not recognized - using default value of {defaultValue}");
                returnValue = defaultValue;
            }
            else
            {
                returnValue = (TEnum)Enum.Parse(typeof(TEnum), value);
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"An exception was thrown while attempting to return the setting for {name}");
        }

        return returnValue;
    }

    /// <summary>
    /// Updates a setting in the configuration list
    /// </summary>
    /// <param name="name">The name of the value that is going to be updated</param>
    /// <param name="newValue">The value that is going to be updated</param>
    public void SetValue(string name, string newValue)
    {
        try
        {
            // Names not already in the list are ignored, so SetValue never adds a setting; changes
            // stay in memory until SaveToDB or SaveToFile.
            var setting = this.SettingItems.Where(x => x.Name == name).FirstOrDefault();

            if (setting != null)
            {
                // if setting is in place - check to see if the value has changed
                if (setting.Value != newValue)
                {
                    setting.Value = newValue;
                }
            }
        }
        catch ( Exception ex)
        {
            logger.Error(ex, "An unhandled exception has occurred");
        }
    }

    /// <summary>
    /// bool.ToString writes "True" or "False", which GetValue(string, bool) accepts
    /// case-insensitively.
    /// </summary>
    public void SetValue(string name, bool newValue)
    {
        try
        {
            SetValue(name, newValue.ToString());
        }
        catch (Exception ex)
        {
            logger.Error(ex, "An unhandled exception has occurred");
        }
    }

    public void SetValue(string name, int newValue)
    {
        try
        {
            SetValue(name, newValue.ToString());
        }
        catch (Exception ex)
        {
            logger.Error(ex, "An unhandled exception has occurred");
        }
    }

    /// <summary>
    /// Formats with the current culture, matching the parse in the decimal GetValue.
    /// </summary>
    public void SetValue(string name, decimal newValue)
    {
        try
        {
            SetValue(name, newValue.ToString());
        }
        catch (Exception ex)
        {
            logger.Error(ex, "An unhandled exception has occurred");
        }
    }

    /// <summary>
    /// Writes the enum member name, such as Red, which GetValue&lt;TEnum&gt; accepts; a value with
    /// no named member is written as its number and later reads back as defaultValue.
    /// </summary>
    public void SetValue<TEnum>(string name, TEnum newValue)
    {
        try
        {
            SetValue(name, newValue.ToString());
        }
        catch (Exception ex)
        {
            logger.Error(ex, "An unhandled exception has occurred");
        }
    }
}
