/*
 * Static state shared across the application: device limits, per-device function counts, the
 * button table AllData with a second array of the same size, and cursors into them. TCPControl
 * fills AllData on download, sends it on upload and moves ArrayPosition while it works.
 */
using static RENRELIO.Business.Enums;
using System.Collections.Generic;

namespace RENRELIO
{
    public class Session
    {
        static int _arraySize;

        public static int SIREN_MAX_FUNCTIONS { get; set; }
        public static int SIREN_MAX_ON_OFF_FUNCTIONS { get; set; }
        public static int SIREN_STEP_OFF_DURATION { get; set; }
        public static int SIREN_MAX_FEATURES { get; set; }
        public static int SIREN_MAX_FEATURE_PER_INPUT { get; set; }
        public static int SIREN_MAX_DEPENDENCIES { get; set; }
        public static int SIREN_PRIMARY_INPUT { get; set; }
        public static int SIREN_MAX_FUNCTION_LIST { get; set; }
        public static int CAN_MAX_CHANNEL { get; set; }
        public static int CAN_MAX_INPUT { get; set; }
        public static int SIREN_BINARY_FILE_SIZE { get; set; }
        public static int TotalOnFunction = 30;
        public static int TotalOffFunction = 30;
        public static int TotalDefaultFunction = 21;
        public static string TreeChildData = "20";
        /// <summary>
        /// Both arrays are sized once, when the class initializes, from ArraySize, so they have 33
        /// slots. TCPControl reads and writes only slots 1 to 32.
        /// </summary>
        public static ButtonConfiguration[] AllData = new ButtonConfiguration[ArraySize];
        public static ButtonConfiguration[] AllDataUpload = new ButtonConfiguration[ArraySize];
        public static List<ButtonConfigViewModel> ButtonConfiguration = new List<ButtonConfigViewModel>();

        /// <summary>
        /// The getter returns 33 whatever was set. A value that is set is kept only in _arraySize.
        /// </summary>
        public static int ArraySize
        { 
            get
            {
                return 33;
            }
            set
            {
                _arraySize = value;
            }
        }

        public static int ChildArraySize
        {
            // For an SSP3000 this is 30 + 30 = 60 function slots per record; for any other device
            // it is 21. TotalUploadCkSum sums entries 1 up to this bound minus one.
            get => CurrentDevice == DeviceType.SSP3000 ? TotalOnFunction + TotalOffFunction : TotalDefaultFunction;
        }
        /// <summary>
        /// Shared cursor into AllData. TotalUploadCkSum and the Receive_TCP download both move it
        /// and leave it at 1.
        /// </summary>
        public static int ArrayPosition { get; set; }
        public static int DataOffPosition { get; set; }
        public static int TreePosition { get; set; }
        public static DeviceType CurrentDevice { get; set; }
        public static int TotalAssignedFunctionCount { get; set; }
        public static PA640ButtonStatus ButtonStatus { get; set; }

        /// <summary>
        /// Wrapper dll loaded result
        /// </summary>
        public static bool IsWrapperDLLLoad = false;
        public static List<int> SelectedToneFiles = new List<int>();
    }
}
