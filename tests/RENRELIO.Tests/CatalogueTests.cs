using RENRELIO.Business;
using RENRELIO.Business.Tasks;
using System;
using System.Linq;
using Xunit;
using static RENRELIO.Business.Enums;

namespace RENRELIO.Tests
{
    /// <summary>
    /// The catalogues the tabs offer, as their view models ask for them, on the shipped master
    /// database (which holds an inactive signal master type, pattern type and relay).
    /// </summary>
    public class CatalogueTests
    {
        [Fact]
        public void SignalMasterOffersTheActiveTypesAndPatternsAndEveryOption()
        {
            var task = LazyInstance<SignalMasterTask>.Instance;
            Assert.Equal(new[] { 0x87, 0x85 }, task.GetSignalMasterType().Select(x => x.MID));
            Assert.Equal(new[] { "SAE Patterns", "Non-SAE Patterns" }, task.GetSignalPatternType().Select(x => x.Name));
            var options = task.GetSignalMasterOptions();
            Assert.Equal(6, options.Count);
            Assert.Equal(3, options.Count(x => x.IsSAEDirectional));
        }

        [Fact]
        public void RelayTabOffersTheActiveRelays()
        {
            Assert.Equal(new[] { "Front Flood", "Rear Flood", "Scene Left", "Scene Right" }, LazyInstance<RelaysTask>.Instance.GetPathFinderRelays().Select(x => x.RelayFunctionName));
        }

        [Fact]
        public void DeviceListNamesEachDeviceTypeAndModuleListEachModule()
        {
            var devices = LazyInstance<DeviceTask>.Instance.SystemOptions();
            Assert.Equal(4, devices.Count);
            Assert.All(devices, x => Assert.Equal((DeviceType)x.Id, (DeviceType)Enum.Parse(typeof(DeviceType), x.Name)));
            Assert.Equal(new[] { "Siren", "Lightbar", "Signal Master", "External Relay", "ILS System" }, LazyInstance<ModuleTasks>.Instance.GetConfigureationCatagoryList().Select(x => x.Configuration));
        }

        /// <summary>
        /// The app asks for the lightbar types of device 1; "None" comes first, then the active
        /// types linked to the device. A type's options are every option, by name, enabled where
        /// the type has it.
        /// </summary>
        [Fact]
        public void LightbarTabOffersNoneThenTheDevicesTypesWithTheirOptionsAndFlashPatterns()
        {
            var types = LazyInstance<LightbarTypeTasks>.Instance.GetActiveList(1);
            Assert.Equal(0, types[0].Id);
            Assert.Equal("None", types[0].Name);
            using (var master = LazyInstance<DatabaseService>.Instance.GetConnection(DBType.MASTERDB))
            {
                Assert.Equal(master.ExecuteScalar<int>("select count(*) from LightbarType LT join DeviceLightBarType DLT on DLT.LightBarTypeId = LT.Id where DLT.DeviceID = 1 and LT.Status = 1"), types.Count - 1);
                foreach (var type in types.Skip(1))
                {
                    var options = LazyInstance<LightbarXOptionsTasks>.Instance.GetLightbarTypeWiseList(type.Id);
                    Assert.Equal(master.ExecuteScalar<int>("select count(*) from LightbarOption"), options.Count);
                    Assert.Equal(master.ExecuteScalar<int>("select count(*) from LightbarXOptions where LightbarTypeId = ?", type.Id), options.Count(x => x.IsEnabled));
                    Assert.Equal(options.Select(x => x.OptionName).OrderBy(x => x, StringComparer.Ordinal), options.Select(x => x.OptionName));
                }
            }
            var patterns = LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList();
            Assert.Equal(Enumerable.Range(0, 29), patterns.Select(x => (int)x.Data));
        }

        /// <summary>
        /// The CN signal master radio buttons find their option by Id; nothing is chosen yet.
        /// The ILS lists come sorted by name, the front ones enabled first.
        /// </summary>
        [Fact]
        public void CNSignalMasterAndILSListsStartUnchosenInTheirOrder()
        {
            var front = LazyInstance<CNSignalMasterTask>.Instance.GetSMOptionList((int)SMType.Front_SM);
            var rear = LazyInstance<CNSignalMasterTask>.Instance.GetSMOptionList((int)SMType.Rear_SM);
            Assert.NotEmpty(front);
            Assert.NotEmpty(rear);
            Assert.Equal(front.Count, front.Select(x => x.Id).Distinct().Count());
            Assert.Equal(rear.Count, rear.Select(x => x.Id).Distinct().Count());
            Assert.All(front.Concat(rear), x => Assert.Null(x.IsChecked));

            var ils = LazyInstance<ILSSystemTask>.Instance;
            var rearILS = ils.GetCommonNorvinorILSList();
            Assert.NotEmpty(rearILS);
            Assert.Equal(rearILS.Select(x => x.Name).OrderBy(x => x), rearILS.Select(x => x.Name));
            Assert.All(rearILS, x => Assert.Null(x.IsChecked));
            foreach (var type in new[] { NorvinorFrontType.NorvinorFrontSPM, NorvinorFrontType.NorvinorFrontSIFZ })
            {
                var frontILS = ils.GetCommonNorvinorILSList(type);
                Assert.NotEmpty(frontILS);
                Assert.Equal(frontILS.OrderBy(x => !x.IsEnabled).ThenBy(x => x.Name).Select(x => x.Name), frontILS.Select(x => x.Name));
                Assert.All(frontILS, x => Assert.Null(x.IsChecked));
            }
        }

        /// <summary>
        /// A Button Control radio hands its caption to the mode command, which finds the mode by
        /// that caption and shows the mode's own caption in the tree.
        /// </summary>
        [Fact]
        public void ButtonControlRadioCaptionsReadBackAsTheirOwnMode()
        {
            foreach (var caption in new[] { "Momentory", "Push On/Off", "Exclusive", "Timer", "Security Timer", "Ignition Timer", "Advanced Mode", "Step" })
            {
                Assert.Equal(caption, Enums.GetDescription(DescriptionToEnum.GetValueFromDescription<ButtonControlType>(caption)));
            }
        }
    }
}
