/*
 * Checks that language texts read from the files by one LanguageService are served by another that
 * loads only from the shared repository. It also checks that ChangeLanguage switches the texts
 * while the service runs.
 */
using Service.Language;
using System;
using System.IO;
using Xunit;

namespace Kiosk.Tests
{
    public class LanguageTests
    {
        private static ILanguageService LoadAsTheStartDoes(Iso639languages language)
        {
            var repository = TestDatabase.NewRepository();
            // This instance only reads the files; the instance returned loads from the repository
            // alone, so the texts must pass through the database.
            ILanguageService reader = new LanguageService(Iso639languages.TWO_LETTER, repository);
            reader.LoadFromFile(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Languages"), "Language.*.xml"));

            ILanguageService service = new LanguageService(language, repository);
            service.LoadFromDB();
            return service;
        }

        [Fact]
        public void FilesReadByOneInstanceAreServedByTheRegisteredOne()
        {
            var service = LoadAsTheStartDoes(Iso639languages.THREE_LETTER);

            Assert.Equal("Oui", service.GetValue("YES"));
            // PAGINATION_TEXT is a format string with two placeholders, filled here with 2 and 5.
            Assert.Equal("Page 2 de 5", string.Format(service.GetValue("PAGINATION_TEXT"), 2, 5));
        }

        [Fact]
        public void ChangeLanguageSwitchesTheTexts()
        {
            var service = LoadAsTheStartDoes(Iso639languages.TWO_LETTER);
            Assert.Equal("Yes", service.GetValue("YES"));

            service.ChangeLanguage(Iso639languages.SPANISH);
            Assert.Equal("Sí", service.GetValue("YES"));
        }
    }
}
