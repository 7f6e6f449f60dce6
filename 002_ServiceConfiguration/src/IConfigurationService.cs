/*
 * Contract of the settings store: it loads from the database or a file, reads and sets values by
 * name as typed values, and persists them through SaveToDB.
 */
namespace Service.Configuration;

/// <summary>
/// The settings store the services read and the admin screens write (see ConfigurationService).
/// </summary>
public interface IConfigurationService
{
    void LoadFromDB();
    void LoadFromFile(string filename);
    void SaveToDB(bool settingsUpdatedEvent = true);
    void SaveToDB(string settingName, string newValue, bool localOnly = false, bool settingsUpdatedEvent = true);

    /// <summary>
    /// A call that passes only a name binds to this string overload, because C# prefers it over the
    /// typed ones that would need their defaults filled in.
    /// </summary>
    string GetValue(string name);
    bool GetValue(string name, bool defaultValue = false);
    int GetValue(string name, int defaultValue = 0);
    decimal GetValue(string name, decimal defaultValue = 0);
    TEnum GetValue<TEnum>(string name, TEnum defaultValue = default(TEnum));

    void SetValue(string name, string newValue);
    void SetValue(string name, bool newValue);
    void SetValue(string name, int newValue);
    void SetValue(string name, decimal newValue);
    void SetValue<TEnum>(string name, TEnum newValue);
}
