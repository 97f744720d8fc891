using RENRELIO.Business;
using RENRELIO.Business.Entities;
using RENRELIO.Business.Tasks;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace RENRELIO.Tests
{
    /// <summary>
    /// The static catalogues and the enum helpers, as the view models read them. The siren
    /// function catalogues carry WPF types (Visibility, brushes), which Mono lacks, so they are
    /// not loaded here.
    /// </summary>
    public class CatalogueTests
    {
        [Fact]
        public void ToneListsStartWithTheOffToneAndGiveEachChannelItsPID()
        {
            var tones = LazyInstance<SirenFunctionTask>.Instance.GetToneSelectionList();
            Assert.Equal(0, tones[0].Id);

            var channel1 = StaticDataProvider.GetChannel1Tone();
            var channel2 = StaticDataProvider.GetChannel2Tone();
            Assert.Equal("Tone Off", channel1.Single(x => x.Id == 0).Name);
            Assert.Equal(145, channel1[1].PID);
            Assert.Equal(146, channel2[1].PID);
            Assert.Contains(channel1, x => x.IsSpecial && x.Name == "PA (Public Address) OFF");
            Assert.Equal(new[] { "Continuous", "Coast", "One shot", "Peak Hold" }, LazyInstance<SirenFunctionTask>.Instance.GetTonePlayList().Select(x => x.Name));

            var phases = LazyInstance<SirenFunctionTask>.Instance.GetToneModifiersPhaseList();
            Assert.Equal(8, phases.Count);
            Assert.Equal(135, phases[3].Value);
        }

        [Fact]
        public void SignalMasterAndILSOptionsStartUnchosen()
        {
            var front = LazyInstance<CNSignalMasterTask>.Instance.GetSMOptionList((int)Enums.SMType.Front_SM);
            var rear = LazyInstance<CNSignalMasterTask>.Instance.GetSMOptionList((int)Enums.SMType.Rear_SM);
            Assert.NotEmpty(front);
            Assert.All(front.Concat(rear), x => Assert.Null(x.IsChecked));
            Assert.NotEqual(front[0].PID, rear[0].PID);

            var rearILS = LazyInstance<ILSSystemTask>.Instance.GetCommonNorvinorILSList();
            Assert.Equal(rearILS.Select(x => x.Name).OrderBy(x => x), rearILS.Select(x => x.Name));
            Assert.All(rearILS, x => Assert.Null(x.IsChecked));

            var sifz = LazyInstance<ILSSystemTask>.Instance.GetCommonNorvinorILSList(Enums.NorvinorFrontType.Front_SIFZ);
            var firstDisabled = sifz.FindIndex(x => !x.IsEnabled);
            Assert.True(firstDisabled > 0);
            Assert.All(sifz.Skip(firstDisabled), x => Assert.False(x.IsEnabled));
            Assert.NotEmpty(LazyInstance<ILSSystemTask>.Instance.GetILSLightBarOptionList());
        }

        [Fact]
        public void DefaultColourAndStatePickersFindTheStoredNamesIgnoringCase()
        {
            var colors = StaticDataProvider.DefaultColorList(StaticDataProvider.InputColorList(), "ON Color");
            Assert.Equal("Blue", StaticDataProvider.GetSelectedColorItem(colors, Constants.DefaultOnButtonColor).InputColor.ColorText);
            var states = StaticDataProvider.DefaultStateList(StaticDataProvider.ButtonStateList(), "OFF State");
            Assert.Equal("Off", StaticDataProvider.GetSelectedStateItem(states, Constants.DefaultOffButtonState).InputState.Title);
            Assert.Contains(StaticDataProvider.KeypadTypeList(), x => x.Key == "LocalKeypad");
            Assert.NotEqual(StaticDataProvider.StaticButtonPID(0), StaticDataProvider.StaticButtonPID(1));
        }

        [Fact]
        public void ByteHelpersPackTheFirstElementAsTheTopBit()
        {
            Assert.Equal(0x80, CommonHelpers.ConvertByteArraytoByte(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 }));
            Assert.Equal(0x01, CommonHelpers.ConvertByteArraytoByte(new byte[] { 0, 0, 0, 0, 0, 0, 0, 1 }));
            Assert.True(CommonHelpers.ByteArrayCompare(new byte[] { 1, 0 }, new byte[] { 1, 0 }));
            Assert.False(CommonHelpers.ByteArrayCompare(new byte[] { 1, 0 }, new byte[] { 0, 1 }));
        }

        [Fact]
        public void DescriptionsMapBothWaysAsTheAppUsesThem()
        {
            Assert.Equal("Front SM", Enums.GetDescription(Enums.SMType.Front_SM));
            Assert.Equal(Enums.SMType.Rear_SM, DescriptionToEnum.GetValueFromDescription<Enums.SMType>("Rear SM"));
            Assert.Equal(Enums.MainSiren.TONES, DescriptionToEnum.GetValueFromDescription<Enums.MainSiren>("TONES"));
            Assert.Equal(default(Enums.SMType), DescriptionToEnum.GetValueFromDescription<Enums.SMType>(""));
            Assert.Null(Enums.GetDescription((Enums.SMType)0));
            Assert.Equal("Tones", CommonHelpers.GetAttributeOfType<System.ComponentModel.DataAnnotations.DisplayAttribute>(Enums.MainSiren.TONES).Name);
            Assert.Equal("CAN1", new EnumDescriptionTypeConverter(typeof(SirenInputs)).ConvertToString(SirenInputs.CAN_1));
        }
    }
}
