/*
 * Tests DBSetup and GlobalSettingsTask against a user database that the constructor deletes before
 * each test. A test runs ExecuteDatabaseUpdates to create the tables, saves the five popup rows
 * that PopupSettings builds, and reads them back through the task's getters. The task is the
 * shared LazyInstance, so only the file is reset between tests. The last test also reads before
 * any table exists, to pin the empty and zero results.
 */
using RENRELIO.Business;
using RENRELIO.Business.DatabaseEntities;
using RENRELIO.Business.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static RENRELIO.Business.Enums;

namespace RENRELIO.Tests
{
    /// <summary>
    /// The user database: DBSetup at the program's start and the global settings. Each test
    /// starts with no user database file (DatabaseService keeps it beside the program).
    /// </summary>
    public class UserDatabaseTests
    {
        private static readonly string UserDbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.DATABASE_NAME);

        private readonly GlobalSettingsTask task = LazyInstance<GlobalSettingsTask>.Instance;

        public UserDatabaseTests()
        {
            // xUnit builds a new instance per test, so this runs before each one; File.Delete does
            // not throw when the file is already absent.
            File.Delete(UserDbPath);
        }

        /// <summary>
        /// The rows GlobalSettingsViewModel.SaveGlobalSettings writes: the backlight level, then
        /// the ON and OFF colour and state (Value the Id, Description the name).
        /// </summary>
        private static List<GlobalSettings> PopupSettings(string backLight, string onColor, string onState, string offColor, string offState)
        {
            // Single throws when a name matches no entry or more than one entry in the static
            // lists, so a bad name fails the test instead of saving a bad row.
            var colors = StaticDataProvider.InputColorList();
            var states = StaticDataProvider.ButtonStateList();
            // The Key is the enum member's name, and the row's Status is Active.
            Func<int, GlobalSettingType, string, string, GlobalSettings> row = (id, key, value, description) => new GlobalSettings
            {
                Id = id, Key = Convert.ToString(key), Value = value, Description = description, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow
            };
            var on = colors.Single(x => x.ColorText == onColor);
            var off = colors.Single(x => x.ColorText == offColor);
            var onS = states.Single(x => x.Title == onState);
            var offS = states.Single(x => x.Title == offState);
            // Ids and keys are fixed at 1 to 5, so saving twice reuses the same keys.
            return new List<GlobalSettings>
            {
                row(1, GlobalSettingType.BackLightLevel, backLight, null),
                row(2, GlobalSettingType.DefaultContinuousColor, on.Id.ToString(), on.ColorText),
                row(3, GlobalSettingType.DefaultContinuousState, onS.Id.ToString(), onS.Title),
                row(4, GlobalSettingType.DefaultOtherColor, off.Id.ToString(), off.ColorText),
                row(5, GlobalSettingType.DefaultOtherState, offS.Id.ToString(), offS.Title)
            };
        }

        [Fact]
        public void StartCreatesTheUserTablesAndKeepsTheSettings()
        {
            new DBSetup().ExecuteDatabaseUpdates();
            foreach (var table in new[] { "LightbarOption", "LightbarType", "LightbarXOptions", "Device", "ModuleType", "Vehicle", "VehicleEvents", "CanConfiguration", "CANMessage", "CANEventValues", "GlobalSettings" })
            {
                Assert.True(LazyInstance<DatabaseService>.Instance.IsTableExists(table, DBType.USERDB), table);
            }

            task.SaveGlobalConfiguration(PopupSettings("40", "Blue", "On", "Red", "Off"));
            // A second ExecuteDatabaseUpdates must keep the saved rows, so the count stays 5.
            new DBSetup().ExecuteDatabaseUpdates();

            Assert.Equal(5, task.GetGlobalSettings().Count);
        }

        [Fact]
        public void PopupSettingsAreUpdatedByKeyAndReadUnderTheTasksKeys()
        {
            new DBSetup().ExecuteDatabaseUpdates();
            task.SaveGlobalConfiguration(PopupSettings("40", "Blue", "On", "Red", "Off"));
            // Saving the same five keys again must overwrite their values instead of adding rows,
            // so 5 rows remain and Blue becomes Green.
            task.SaveGlobalConfiguration(PopupSettings("100", "Green", "On", "Red", "Off"));

            var stored = task.GetGlobalSettings();
            Assert.Equal(5, stored.Count);
            Assert.Equal("Green", stored.Single(x => x.Key == Convert.ToString(GlobalSettingType.DefaultContinuousColor)).Description);
            // The lookup uses BacklightLevel while the row was saved under BackLightLevel, and the
            // saved 100 is still expected.
            Assert.Equal("100", task.GetGlobalSettingItemByKey(Convert.ToString(GlobalSettingType.BacklightLevel)));
            // A stored level of 100 is expected to read back as 255.
            Assert.Equal(255u, task.GetBackLightLevelSetting());
        }

        /// <summary>
        /// The byte is the two state bits, then the six colour bits (red, green, blue pairs).
        /// </summary>
        [Fact]
        public void OnAndOffColourStateBytesComeFromTheirOwnSettings()
        {
            new DBSetup().ExecuteDatabaseUpdates();
            task.SaveGlobalConfiguration(PopupSettings("40", "Blue", "On", "Red", "Off"));

            // Blue and On: 0x43 is 01 000011, which is state 01, red 00, green 00, blue 11.
            Assert.Equal(0x43, task.GetInputColorState((int)CombinedGlobalSettingsType.ONInputColorState));
            // Red and Off: 0x30 is 00 110000, which is state 00, red 11, green 00, blue 00.
            Assert.Equal(0x30, task.GetInputColorState((int)CombinedGlobalSettingsType.OFFInputColorState));
        }

        [Fact]
        public void SettingsReadersGiveEmptyAndZeroWhenTheKeyOrTheTableIsMissing()
        {
            // Before DBSetup runs there is no GlobalSettings table.
            Assert.Empty(task.GetGlobalSettings());
            // With no table the readers give an empty list and an empty string instead of
            // throwing.
            Assert.Equal(string.Empty, task.GetGlobalSettingItemByKey(Convert.ToString(GlobalSettingType.BacklightLevel)));

            new DBSetup().ExecuteDatabaseUpdates();
            Assert.Empty(task.GetGlobalSettings());
            // With the table present but empty, the backlight level and the colour-state byte both
            // come back as 0.
            Assert.Equal(0u, task.GetBackLightLevelSetting());
            Assert.Equal(0, task.GetInputColorState((int)CombinedGlobalSettingsType.ONInputColorState));
            // An unknown key gives an empty string, the same as a missing table.
            Assert.Equal(string.Empty, task.GetGlobalSettingItemByKey("NoSuchKey"));
        }
    }
}
