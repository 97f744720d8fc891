using System.Collections.Generic;
using static RENRELIO.Business.Enums;

namespace RENRELIO.Business.Entities
{
    /// <summary>
    /// The configuration file of a control head: one Siren_t per feature ("Feature 0", ...) and the CAN inputs.
    /// </summary>
    public class Feature
    {
        public Dictionary<string, Siren_t> InputList { get; set; }
        public List<VehicleEventCanConfiguration> CanProperty { get; set; }
    }

    /// <summary>
    /// One feature (button or input) of the configuration.
    /// </summary>
    public class Siren_t
    {
        public uint isEnabled { get; set; }
        public uint priority { get; set; }
        public SirenProperty property { get; set; } = new SirenProperty();
        public DependencyInput[] dependencyList { get; set; }
        public Functions[] function { get; set; }
    }

    /// <summary>
    /// The properties of a feature.
    /// </summary>
    public class SirenProperty
    {
        public SirenInputs Input { get; set; }
        public SirenPropertyType_t Type { get; set; }
        public string ButtonName { get; set; }
        public bool IsCheckedCustomColor { get; set; }
        public int NumSteps { get; set; }
        public int NumStepOff { get; set; }
        public int BeepEnable { get; set; }
        public int BeepReminder { get; set; }
        public int VariableOnTimerValue { get; set; }
        public int VariableOffTimer { get; set; }
        public int PrimaryOper { get; set; }
        public int PrimaryValue { get; set; }
    }

    /// <summary>
    /// The features of the binary configuration, one slot per feature.
    /// </summary>
    public class Siren_St
    {
        public const int FeatureCount = 60;

        public Siren_t[] cfg { get; } = new Siren_t[FeatureCount];
    }

    /// <summary>
    /// One function of a feature, as stored in the configuration file.
    /// </summary>
    public class Functions
    {
        public uint MID { get; set; }
        public uint PID { get; set; }
        public uint Data { get; set; }
        public int MainFunctionId { get; set; }
        public TabTypes TabType { get; set; }
        public int ParentId { get; set; }
        public string ParentTitle { get; set; }
        public string Step { get; set; }
        public PA640ButtonStatus ButtonState { get; set; }
        public int Id { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// A dependency of a feature on an input: the input, the operator and the value compared.
    /// </summary>
    public class DependencyInput
    {
        public SirenInputs Input { get; set; }
        public uint PrimaryOperator { get; set; }
        public uint PrimaryValue { get; set; }
    }

    /// <summary>
    /// How a vehicle event is read from the CAN bus.
    /// </summary>
    public class VehicleEventCanConfiguration
    {
        public int VehicleId { get; set; }
        public int VehicleEventId { get; set; }
        public int Bus { get; set; }
        public int Frame { get; set; }
        public string FrameFormat { get; set; }
        public int MessageId { get; set; }
        public int DataLength { get; set; }
        public int ByteIndex { get; set; }
        public int StartBit { get; set; }
        public int MessageMask { get; set; }
        public int DefaultVal { get; set; }
        public bool LittleEndian { get; set; }
    }
}
