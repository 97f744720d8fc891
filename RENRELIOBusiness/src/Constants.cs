/*
 * Shared, fixed values for the business layer: database and config file names, UI text and font
 * defaults, binary layout sizes, and the MID, PID and data bytes for sirens, relays, lightbars and
 * signal masters. Every member is a const except APP_VERSION and BASE_DIRECTORY, which are worked
 * out again on each read. DatabaseService builds its SQLite paths from DATABASE_NAME and
 * MASTER_DATABASE_NAME.
 */
using RENRELIO.Business.Entities;
using System.Reflection;

namespace RENRELIO.Business
{
    public class Constants
    {
        /// <summary>
        /// DatabaseService opens this file directly in the application folder, but opens the master
        /// file below from the App_Data subfolder.
        /// </summary>
        public const string DATABASE_NAME = "db_convergence_master.sqlite";
        public const string MASTER_DATABASE_NAME = "db_data_master.sqlite";
        public const string PA640_Config = "200_PathFinderConfig.fscfg";
        public const string PA640_CanConfig = "201_PathFinderCan.fscfg";
        public const string PA640_JSONConfig = "203_PA640.json";
      
        /// <summary>
        /// Read from the running assembly on each access, so it reports the business assembly's
        /// version.
        /// </summary>
        public static string APP_VERSION { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }
        /// <summary>
        /// Gives the current AppDomain's base directory on each read, the same folder
        /// DatabaseService combines with DATABASE_NAME.
        /// </summary>
        public static string BASE_DIRECTORY { get { return System.AppDomain.CurrentDomain.BaseDirectory; } }
        public const string APP_NAME = "SELRABEX Convergence";
        /// <summary>
        /// The binary layout sizes below must match the device's expected file format.
        /// SIREN_CFG_SIZE is the siren config byte count, and the header and CAN blocks are 128
        /// bytes each.
        /// </summary>
        public const byte DEFAULT_VALUE = 0;
        public const string FOLDER_NAME = "ConvergenceII";
        /// <summary>
        /// {0} is a format placeholder, so this text must go through string.Format with one
        /// argument before it is shown.
        /// </summary>
        public const string LOAD_CONFIGURATION_MESSAGE = "Loading {0} Configuration, Please Save Current Configuration";
        public const string LOAD_CONFIGURATION_TITLE = "Changing Control Head Defaults";
        /// <summary>
        /// Uses the file dialog filter format, display text and pattern split by a pipe. It matches
        /// FILE_EXTENSION, not SSCFILE_EXTENSION.
        /// </summary>
        public const string SAVE_FILE_FILTER = "SSC files (*.json)|*.json";
        public const string FILE_EXTENSION = ".json";
        public const string SSCFILE_EXTENSION = ".ssc";
        public const string DEFAULT_BUTTON_CONFIG_TEXT = "Button Configuration";
        public const int DEFAULT_PA640_SLIDESWITCH_STEP = 4;
        /// <summary>
        /// WPF pack URIs into the RENRELIO assembly's Images folder. The images must be built into
        /// that assembly as resources, or loading them fails.
        /// </summary>
        public const string SLIDESWITCH_SELECTED_IMG = "/RENRELIO;component/Images/SelectedHandle_1.png";
        public const string SLIDESWITCH_SELECTED_ON_IMG = "/RENRELIO;component/Images/OnHandle.png";
        public const string ONString = "ON";
        public const string OFFString = "OFF";
        public const string Fast = "Fast";
        public const string LowPower = "Low Power";
        public const double POPUP_OPACITY = 0.2;
        public const ushort PA640VID = 0x04D8;
        public const ushort PA640PID = 0x003C;
        public const int SIREN_CFG_SIZE = 14400;
        public const int FILE_NAME_MAX = 64;
        public const int FSFileHdrDatat_SizeOf = 128;
        public const int CAN_CFG_SizeOf = 128;
        /// <summary>
        /// Has the same value, 59, as Siren_Intitalization_Feature_Index at the end of the class.
        /// The two are separate constants, so changing one leaves the other as it is.
        /// </summary>
        public const int GlobalSettingFeature = 59;
        public const byte GlobalSettingsMID = 148;
        public const byte GlobalSettingKeypadMID = 115;
        public const byte GlobalSettingKeypadPID = 220;
        public const byte BackLightLevelPID = 96;
        public const byte ColorStatePID = 97;
        /// <summary>
        /// Backlight is kept on a 0 to 255 scale. The ratio 2.55 converts a percentage to it, so
        /// 100% is 255 and 50% is about 127.5.
        /// </summary>
        public const int DefaultBackLightLevel = 16;
        public const int SliderMinimumValue = 0;
        public const int SliderMaximumValue = 255;
        /// <summary>
        /// Equals SliderMaximumValue minus SliderMinimumValue, 255 - 0. Keep it in step if either
        /// bound changes.
        /// </summary>
        public const int SliderRange = 255;
        /// <summary>
        /// Equals SliderRange divided by 100, which gives 2.55.
        /// </summary>
        public const double BackLightLevelSliderRatio = 2.55;
        /// <summary>
        /// These ON and OFF bytes are the data values written for the matching MID and PID pairs
        /// below.
        /// </summary>
        public const byte Siren_ON = 0x01;
        public const byte Siren_OFF = 0x00;
        public const byte PA640_SirenFunction_MID = 0X73;
        public const string DefaultOnButtonColor = "blue";
        public const string DefaultOffButtonColor = "red";
        public const string DefaultOnButtonState = "on";
        public const string DefaultOffButtonState = "off";
        public const string DefaultFontFamily = "arial";
        public const double DefaultDefaultSirenBip = 0.0d;
        /// <summary>
        /// Labels, text boxes and drop-downs all default to size 14, and buttons default to 12.
        /// </summary>
        public const double DefaultLabelFontSize = 14.0d;
        public const double DefaultTextBoxFontSize = 14.0d;
        public const double DefaultDropDownFontSize = 14.0d;
        public const double DefaultButtonFontSize = 12.0d;

        public const byte PathFinder_RelayMID = 0x93;
        /// <summary>
        /// All four external relays and the flasher share one MID. Each one is picked by its PID,
        /// and the PIDs run one after another from 0x7F to 0x83.
        /// </summary>
        public const byte External_RelayMID = 0X77;
        public const byte External_Relay1_PID = 0x7F;
        public const byte External_Relay2_PID = 0x80;
        public const byte External_Relay3_PID = 0x81;
        public const byte External_Relay4_PID = 0x82;
        public const byte External_Relay_Flasher_PID = 0x83;
        /// <summary>
        /// The data byte for an external relay: 1 for on and 0 for off.
        /// </summary>
        public const byte External_Relay_ON_DAT = 1;
        public const byte External_Relay_OFF_DAT = 0;
        public const byte Lightbar_ON = 0x01;
        public const byte Lightbar_OFF = 0x00;
        /// <summary>
        /// Front and rear get separate MIDs, but both use the ON and OFF data bytes defined just
        /// below.
        /// </summary>
        public const byte FrontSM_MID = 0x87;
        public const byte RearSM_MID = 0x85;
        public const byte CN_SignalMaster_ON_DAT = 0x01;
        public const byte CN_SignalMaster_OFF_DAT = 0x00;
        public const byte NorviNor_Front_SIFLILS = 0x79;
        public const byte NorviNor_Rear_Lower_ILS = 0x7A;
        public const byte NorviNor_Rear_Upper_ILS = 0x7B;
        public const byte NorviNor_Front_Fast_PID = 0x58;
        public const byte NorviNor_Front_Low_PID = 0x57;
        public const int Siren_Intitalization_Feature_Index = 59;
    }
}
