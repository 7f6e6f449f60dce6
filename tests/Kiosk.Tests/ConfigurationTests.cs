/*
 * Runs ConfigurationService against a repository from TestDatabase.NewRepository and the
 * Config/Configuration.xml under the test binaries' folder. One test checks that a value already
 * loaded from the database stays in place when the file is loaded afterwards. The other checks
 * that values saved by one kiosk's service are read back by a service built for another kiosk
 * name.
 */
using DataModel;
using Service.Configuration;
using Service.Configuration.Enums;
using System;
using System.IO;
using Xunit;

namespace Kiosk.Tests
{
    public class ConfigurationTests
    {
        private static readonly string File = Path.Combine(AppContext.BaseDirectory, "Config", "Configuration.xml");

        [Fact]
        public void StartLoadsDatabaseThenFileAndTheDatabaseWins()
        {
            var repository = TestDatabase.NewRepository();
            repository.UpsertSetting(new Setting { Name = SettingNames.THEME, Value = "Navy" });

            IConfigurationService configuration = new ConfigurationService("KIOSK1", repository);
            configuration.LoadFromDB();
            // The file is loaded second, yet the theme must still be Navy. Keys present only in
            // the file, such as the middleware address, the credit client and SessionTimeout, must
            // still come through.
            configuration.LoadFromFile(File);

            Assert.Equal("Navy", configuration.GetValue(SettingNames.THEME));
            Assert.Equal("http://127.0.0.1:5080/", configuration.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREURI));
            Assert.Equal(creditHandlerClientTypes.DEMO, configuration.GetValue(SettingNames.CREDITHANDLER_CLIENT, creditHandlerClientTypes.None));
            Assert.Equal(120, configuration.GetValue("SessionTimeout", 0));
        }

        [Fact]
        public void SavedSettingsAreReadByANewService()
        {
            var repository = TestDatabase.NewRepository();
            IConfigurationService configuration = new ConfigurationService("KIOSK1", repository);
            configuration.LoadFromFile(File);
            configuration.SetValue(SettingNames.THEME, themeTypes.Navy);
            configuration.SaveToDB();

            IConfigurationService next = new ConfigurationService("KIOSK2", repository);
            next.LoadFromDB();

            Assert.Equal(themeTypes.Navy, next.GetValue(SettingNames.THEME, themeTypes.Default));
            // NAME is expected to read KIOSK1 even though this service was built with KIOSK2. So
            // the name saved by the first service must win over the constructor's name once
            // LoadFromDB runs.
            Assert.Equal("KIOSK1", next.GetValue(SettingNames.NAME));
        }
    }
}
