namespace Service.Language;

/// <summary>
/// Screen texts by key in the current language.
/// </summary>
public interface ILanguageService
{
    void LoadFromFile(string[] files);
    void LoadFromDB();
    string GetValue(string key);
    void ChangeLanguage(Iso639languages language);
}
