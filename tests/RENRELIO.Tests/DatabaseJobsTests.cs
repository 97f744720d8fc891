using RENRELIO.Business;
using RENRELIO.Business.DatabaseEntities;
using RENRELIO.Business.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace RENRELIO.Tests
{
    /// <summary>
    /// The library's database jobs, as the app calls them, on the shipped master database and a
    /// user database made by DBSetup in the test folder.
    /// </summary>
    [Collection("Database")]
    public class DatabaseJobsTests
    {
        private static readonly string UserDbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.DATABASE_NAME);

        public DatabaseJobsTests()
        {
            new DBSetup().ExecuteDatabaseUpdates();
        }

        private static GlobalSettings Setting(string key, string value)
        {
            return new GlobalSettings { Key = key, Value = value, Status = 1, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow };
        }

        [Fact]
        public void DBSetupCreatesTheUserTablesAndKeepsStoredRows()
        {
            LazyInstance<GlobalSettingsTask>.Instance.SaveGlobalConfiguration(new List<GlobalSettings> { Setting("KeptKey", "kept") });

            new DBSetup().ExecuteDatabaseUpdates();

            Assert.True(File.Exists(UserDbPath));
            Assert.Equal("kept", LazyInstance<GlobalSettingsTask>.Instance.GetGlobalSettingItemByKey("KeptKey"));
            using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.USERDB))
            {
                Assert.Equal(0, connection.Table<CanConfiguration>().Count());
            }
        }

        [Fact]
        public void GlobalSettingsAreInsertedThenUpdatedByKeyAndRead()
        {
            var task = LazyInstance<GlobalSettingsTask>.Instance;
            task.SaveGlobalConfiguration(new List<GlobalSettings> { Setting(Convert.ToString(Enums.GlobalSettingType.BacklightLevel), "50") });
            task.SaveGlobalConfiguration(new List<GlobalSettings> { Setting(Convert.ToString(Enums.GlobalSettingType.BacklightLevel), "100") });

            Assert.Single(task.GetGlobalSettings(), x => x.Key == Convert.ToString(Enums.GlobalSettingType.BacklightLevel));
            Assert.Equal("100", task.GetGlobalSettingItemByKey(Convert.ToString(Enums.GlobalSettingType.BacklightLevel)));
            Assert.Equal(255u, task.GetBackLightLevelSetting());

            task.SaveGlobalConfiguration(new List<GlobalSettings> { Setting(Convert.ToString(Enums.GlobalSettingType.BacklightLevel), "50") });
            Assert.Equal(127u, task.GetBackLightLevelSetting());
        }

        [Fact]
        public void InputColorStatePacksStateBitsAheadOfColourBits()
        {
            var state = StaticDataProvider.ButtonStateList().First(x => x.Title == "On");
            var color = StaticDataProvider.InputColorList().First(x => x.ColorText == "Blue");
            LazyInstance<GlobalSettingsTask>.Instance.SaveGlobalConfiguration(new List<GlobalSettings>
            {
                Setting(Convert.ToString(Enums.GlobalSettingType.ONInputState), state.Id.ToString()),
                Setting(Convert.ToString(Enums.GlobalSettingType.ONInputColor), color.Id.ToString())
            });

            var expected = CommonHelpers.ConvertByteArraytoByte(state.DAT.Concat(color.DAT).ToArray());
            Assert.Equal(expected, LazyInstance<GlobalSettingsTask>.Instance.GetInputColorState((int)Enums.CombinedGlobalSettingsType.ONInputColorState));
            Assert.Equal(0x43, expected);
        }

        [Fact]
        public void MissingSettingsGiveEmptyAndZeroValues()
        {
            var task = LazyInstance<GlobalSettingsTask>.Instance;
            Assert.Equal(string.Empty, task.GetGlobalSettingItemByKey("NoSuchKey"));
            using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.USERDB))
            {
                connection.DropTable<GlobalSettings>();
            }
            Assert.Empty(task.GetGlobalSettings());
            Assert.Equal(0u, task.GetBackLightLevelSetting());
        }

        [Fact]
        public void SignalMasterCatalogueReadsActiveTypesPatternsAndOptions()
        {
            var task = LazyInstance<SignalMasterTask>.Instance;
            var types = task.GetSignalMasterType();
            Assert.NotEmpty(types);
            Assert.All(types, x => Assert.Equal(1, x.Status));
            Assert.NotEmpty(task.GetSignalPatternType());
            Assert.NotEmpty(task.GetSignalMasterOptions());
        }

        [Fact]
        public void LightbarCatalogueStartsWithNoneAndListsOptionsPerType()
        {
            var types = LazyInstance<LightbarTypeTasks>.Instance.GetActiveList((int)Enums.DeviceType.PA640);
            Assert.Equal("None", types[0].Name);
            Assert.True(types.Count > 1);

            var options = LazyInstance<LightbarXOptionsTasks>.Instance.GetLightbarTypeWiseList(types[1].Id);
            Assert.NotEmpty(options);
            Assert.Contains(options, x => x.IsEnabled);
            Assert.Equal(options.Select(x => x.OptionName).OrderBy(x => x, StringComparer.Ordinal), options.Select(x => x.OptionName));

            var flashPatterns = LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList();
            Assert.Equal(29, flashPatterns.Count);
        }

        [Fact]
        public void RelaysTaskReadsTheActivePA640Relays()
        {
            var relays = LazyInstance<RelaysTask>.Instance.GetPathFinderRelays();
            Assert.NotEmpty(relays);
            Assert.All(relays, x => Assert.Equal(1, x.Status));
        }

        [Fact]
        public void VehicleEventsValuesAndCanConfigurationMeetOnTheSameRows()
        {
            var vehicleTask = LazyInstance<VehicleTask>.Instance;
            var vehicle = vehicleTask.GetActiveVehicleList().First();
            var events = vehicleTask.GetActiveVehicleEventList(vehicle.Id);
            Assert.NotEmpty(events);

            var slots = vehicleTask.GetVehicleCANConfigList();
            Assert.Equal(16, slots.Count);
            Assert.Equal((int)SirenInputs.CAN_1, slots[0].Id);

            var values = vehicleTask.GetVehicleEventValues(events[0].Id, vehicle.Id);
            Assert.NotEmpty(values);
            Assert.Empty(vehicleTask.GetVehicleEventValues(events[0].Id, -1));
            Assert.Empty(vehicleTask.GetActiveVehicleEventList(-1));

            var canConfig = LazyInstance<CanConfigurationTask>.Instance.GetCanConfigurationByVehicleIdAndEventId(vehicle.Id, events[0].Id);
            Assert.Equal(vehicle.Id, canConfig.VehicleId);
            Assert.Equal(events[0].Id, canConfig.VehicleEventId);
            Assert.NotEqual(0, canConfig.MessageId);
            Assert.True(canConfig.DataLength > 0);
            Assert.NotEmpty(LazyInstance<CanConfigurationTask>.Instance.GetCanSignalConfiguration());
            Assert.NotEmpty(LazyInstance<CanConfigurationTask>.Instance.GetCanMessageConfiguration());
            Assert.NotEmpty(LazyInstance<CanConfigurationTask>.Instance.GetCanEventValuesConfiguration());
        }

        [Fact]
        public void UnknownVehicleEventGivesAnEmptyCanRecord()
        {
            var canConfig = LazyInstance<CanConfigurationTask>.Instance.GetCanConfigurationByVehicleIdAndEventId(-1, -1);
            Assert.Equal(0, canConfig.VehicleId);
            Assert.Equal(0, canConfig.MessageId);
        }

        [Fact]
        public void DeviceOptionsAndModuleCategoriesComeFromTheMasterDatabase()
        {
            Assert.NotEmpty(LazyInstance<DeviceTask>.Instance.SystemOptions());
            Assert.NotEmpty(LazyInstance<ModuleTasks>.Instance.GetConfigureationCatagoryList());
        }
    }
}
