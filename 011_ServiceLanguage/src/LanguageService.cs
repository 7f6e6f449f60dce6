/*
 * Builds an in-memory table of screen texts, keyed by language code and then by text key, and
 * answers lookups for the current language. LoadFromFile parses the XML files, saves every parsed
 * row through the repository and merges the rows into the table. LoadFromDB merges the rows the
 * repository returns. The constructor and ChangeLanguage only set the current code, so a lookup
 * finds text only after a load has filled that language. A later load overwrites earlier values
 * for the same code and key.
 */
namespace Service.Language;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using DataModel.Repositories;

using NLog;

/// <summary>
/// Reads Languages/Language.{code}.xml files (&lt;Language&gt;&lt;Text Key=".." Value=".."/&gt;...), stores
/// their texts through the repository, and serves them for the current language.
/// </summary>
public class LanguageService : ILanguageService
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    private readonly IEquipmentRepository repository;

    /// <summary>
    /// Maps language code to (key to text); only Keep adds to it, and nothing clears it.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();

    private string code;

    public LanguageService(Iso639languages language, IEquipmentRepository repository)
    {
        this.repository = repository ?? throw new ArgumentNullException(nameof(repository));
        this.code = ToCode(language);
    }

    /// <summary>
    /// Each file holds one language, named by the file name: Language.en.xml holds "en".
    /// </summary>
    public void LoadFromFile(string[] files)
    {
        var languages = new List<DataModel.Language>();

        foreach (var file in files)
        {
            try
            {
                // Takes the part after the last dot of the name without its extension:
                // Languages/Language.fr.xml gives "Language.fr" and then "fr".
                var fileCode = Path.GetFileNameWithoutExtension(file).Split('.').Last();

                languages.AddRange(XDocument.Load(file).Root.Elements("Text").Select(x => new DataModel.Language
                {
                    Code = fileCode,
                    Key = (string)x.Attribute("Key"),
                    Value = (string)x.Attribute("Value"),
                }));
            }
            catch (Exception ex)
            {
                // A file that fails to load or parse is logged and skipped, and rows from the
                // other files are still stored.
                logger.Error(ex, $"An unhandled exception has occurred while attempting to Load {file} file");
            }
        }

        // All rows from the readable files go to the repository in one call, including when none
        // were read.
        this.repository.AddLanguages(languages);
        Keep(languages);
    }

    public void LoadFromDB()
    {
        Keep(this.repository.GetAllLanguages() ?? new List<DataModel.Language>());
    }

    /// <summary>
    /// Returns the text for the key in the current language, or null for an unknown key.
    /// </summary>
    public string GetValue(string key)
    {
        // Gives null when the key is null, when the current language has no texts loaded, or when
        // the key is missing; it never falls back to another language.
        if (key != null && texts.TryGetValue(code, out var language) && language.TryGetValue(key, out var value))
        {
            return value;
        }

        return null;
    }

    public void ChangeLanguage(Iso639languages language)
    {
        code = ToCode(language);
    }

    /// <summary>
    /// FRENCH and SPANISH map to fr and es; ENGLISH and any other value give en.
    /// </summary>
    private static string ToCode(Iso639languages language)
    {
        switch (language)
        {
            case Iso639languages.FRENCH:
                return "fr";
            case Iso639languages.SPANISH:
                return "es";
            default:
                return "en";
        }
    }

    private void Keep(IEnumerable<DataModel.Language> languages)
    {
        // Rows without a code or key are skipped. A null Value is kept, so GetValue returns null
        // for it, just as for a missing key.
        foreach (var language in languages.Where(x => x.Code != null && x.Key != null))
        {
            if (!texts.TryGetValue(language.Code, out var keys))
            {
                texts[language.Code] = keys = new Dictionary<string, string>();
            }

            keys[language.Key] = language.Value;
        }
    }
}
