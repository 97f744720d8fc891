using RENRELIO.Business.Common;
using RENRELIO.Business.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using static RENRELIO.Business.Enums;

namespace RENRELIO.Business
{
    /// <summary>
    /// The fixed catalogues of the control heads: siren functions, tones, light-bar options,
    /// button colours and states. Each call builds new objects, so callers may change them freely.
    /// </summary>
    public static class StaticDataProvider
    {
        /// <summary>
        /// MID of the siren functions (M_CAR).
        /// </summary>
        private const byte SirenMID = Constants.PA640_SirenFunction_MID;

        /// <summary>
        /// The siren functions of the siren tab. The slider functions carry their value in Data;
        /// the others offer ON and OFF.
        /// </summary>
        public static List<SirenFunction> GetSirenFunctions()
        {
            var list = new List<SirenFunction>();
            int id = 1;
            foreach (var option in new[] { Tuple.Create("Horn Ring", (byte)Settings_t.HORN_RING), Tuple.Create("Radio Re-Broadcast", (byte)0x85), Tuple.Create("PA (Public Address)", (byte)0x86) })
            {
                var function = new SirenFunction { Id = id++, Name = option.Item1 };
                function.Options.Add(new SubItems { Name = Constants.ONString, MID = SirenMID, PID = option.Item2, Data = Constants.Siren_ON, ParentID = function.Id });
                function.Options.Add(new SubItems { Name = Constants.OFFString, MID = SirenMID, PID = option.Item2, Data = Constants.Siren_OFF, ParentID = function.Id });
                list.Add(function);
            }
            // Name, PID and the slider's maximum (0 keeps the slider default of 100).
            var sliders = new[]
            {
                Tuple.Create("Battery Threshold", (byte)Settings_t.SIREN_BATTERY_THRESHOLD, 160),
                Tuple.Create("Volume Select All Channels", (byte)0xC3, 100),
                Tuple.Create("Volume Select Ch. 1", (byte)0xC4, 100),
                Tuple.Create("Volume Select Ch. 2", (byte)0xC5, 100),
                Tuple.Create("AMP under current threshold", (byte)0xCA, 255),
                Tuple.Create("AMP over current threshold", (byte)0xCB, 255),
                Tuple.Create("Factory reset", (byte)Settings_t.SIREN_FACTORY_RESET, 1),
                Tuple.Create("Force Play Timer", (byte)0xD3, 255),
                Tuple.Create("Amp Diag High Threshold", (byte)0xD4, 255),
                Tuple.Create("Amp Diag Low Threshold", (byte)0xD5, 255),
                Tuple.Create("Beep on Init", (byte)Settings_t.START_SIREN_WITH_BEEP, 0)
            };
            foreach (var slider in sliders)
            {
                var function = new SirenFunction { Id = id++, Name = slider.Item1, Max = slider.Item3, SliderVisibility = Visibility.Visible };
                function.Options.Add(new SubItems { Name = slider.Item1, MID = SirenMID, PID = slider.Item2, ParentID = function.Id });
                list.Add(function);
            }
            return list;
        }

        /// <summary>
        /// The group buttons of the siren-functions tab, one per MainSiren value. The channel
        /// functions (AD, radio, remote audio, PA) hold one entry per channel choice, and the
        /// polarity function holds the polarity inputs.
        /// </summary>
        public static List<MainSirenFunction> GetMainSirenFunctions()
        {
            var list = new List<MainSirenFunction>();
            byte channelPID = 0xB0;
            foreach (MainSiren value in Enum.GetValues(typeof(MainSiren)).Cast<MainSiren>().Distinct())
            {
                var function = new MainSirenFunction { Id = (int)value, Name = DisplayName(value) };
                if (value == MainSiren.POLARITY)
                {
                    function.SirenFunctions = GetPolaritySirenFunctions();
                }
                else if (value == MainSiren.AD || value == MainSiren.RADIO || value == MainSiren.RA || value == MainSiren.PA)
                {
                    foreach (SirenChannelType channel in new[] { SirenChannelType.CHANNEL1, SirenChannelType.CHANNEL2, SirenChannelType.BOTH })
                    {
                        var entry = new SirenFunctions { Id = (int)channel, Name = channel == SirenChannelType.BOTH ? "Both" : channel.GetDescription() };
                        entry.Options.Add(new SubItems { Name = Constants.ONString, MID = SirenMID, PID = channelPID, Data = Constants.Siren_ON, ParentID = entry.Id });
                        entry.Options.Add(new SubItems { Name = Constants.OFFString, MID = SirenMID, PID = channelPID, Data = Constants.Siren_OFF });
                        function.SirenFunctions.Add(entry);
                        channelPID++;
                    }
                }
                list.Add(function);
            }
            return list;
        }

        /// <summary>
        /// The tone files the device can play, named as the siren tab names its tones; FileName
        /// starts with the file id, which is the Id. Id 0 is no tone.
        /// </summary>
        public static List<ToneSelection> GetToneSelections()
        {
            var names = new[] { "None", "Wail", "Yelp", "Hi-Low", "Priority", "Air Horn", "Manual" };
            var list = new List<ToneSelection>();
            for (int i = 0; i < names.Length; i++)
            {
                list.Add(new ToneSelection
                {
                    Id = i,
                    Name = names[i],
                    Dat = (byte)i,
                    MID = SirenMID,
                    IsToneWaveFile = i > 0,
                    FileName = i > 0 ? string.Format("{0}_{1}.wav", i, names[i].Replace(' ', '_')) : string.Empty
                });
            }
            return list;
        }

        /// <summary>
        /// The tones of channel 1 (PIDs 145, 148, 151, 154 by play mode; continuous here).
        /// </summary>
        public static List<ToneSelection> GetChannel1Tone()
        {
            return ChannelTones(145);
        }

        /// <summary>
        /// The tones of channel 2 (PIDs 146, 149, 152, 155 by play mode; continuous here).
        /// </summary>
        public static List<ToneSelection> GetChannel2Tone()
        {
            return ChannelTones(146);
        }

        /// <summary>
        /// The play modes, in the order of TonePlayItems.
        /// </summary>
        public static List<TonePlay> GetTonePlay()
        {
            var names = new[] { "Continuous", "Coast", "One shot", "Peak Hold" };
            return names.Select((name, index) => new TonePlay { Id = index + 1, Name = name }).ToList();
        }

        /// <summary>
        /// The inputs whose polarity can be set, each with a Ground and a Battery option.
        /// </summary>
        public static List<SirenFunctions> GetPolaritySirenFunctions()
        {
            var list = new List<SirenFunctions>();
            byte pid = 0xE0;
            foreach (SirenGlobalItemId item in Enum.GetValues(typeof(SirenGlobalItemId)))
            {
                var function = new SirenFunctions { Id = (int)item, Name = item.GetDescription() ?? item.ToString() };
                function.Options.Add(new SubItems { Name = "Ground", MID = SirenMID, PID = pid, Data = 0, ParentID = function.Id });
                function.Options.Add(new SubItems { Name = "Battery", MID = SirenMID, PID = pid, Data = 1, ParentID = function.Id });
                list.Add(function);
                pid++;
            }
            return list;
        }

        /// <summary>
        /// The options of the front (1) or rear (2) CN signal master; none is chosen yet.
        /// </summary>
        public static List<CNSignalMaster> GetSMOptionList(int smType)
        {
            var names = new[] { "Left Arrow", "Right Arrow", "Center Out", "Warning" };
            byte firstPID = smType == (int)SMType.Rear_SM ? (byte)0x50 : (byte)0x40;
            return names.Select((name, index) => new CNSignalMaster { Id = index + 1, Name = name, PID = (byte)(firstPID + index), IsChecked = null }).ToList();
        }

        /// <summary>
        /// The options of the rear lower and rear upper ILS light bars: the rear ILS options of the
        /// other control heads, with the PID DataControl writes for each.
        /// </summary>
        public static List<CommonNorvinorILS> GetCommonNorvinorILS()
        {
            return NorvinorILS(Tuple.Create("Dimming", 101), Tuple.Create("Rear Light Cutoff", 98), Tuple.Create("Work Light", 69), Tuple.Create("Cruise Light", 49));
        }

        /// <summary>
        /// The options of the front ILS light bar: the front ILS options of the other control
        /// heads, with the PID DataControl writes for each. Both modes offer them all and send data
        /// 1 when on.
        /// </summary>
        public static List<CommonNorvinorILS> GetCommonNorvinorILS(NorvinorFrontType type)
        {
            return NorvinorILS(Tuple.Create("Dimming", 101), Tuple.Create("Front Light Cutoff", 97), Tuple.Create("Takedown", 66), Tuple.Create("Steady Burn", 48), Tuple.Create("Flashing Takedown", 100),
                Tuple.Create("White Light Cutoff", 56), Tuple.Create("Scene Light", 70), Tuple.Create("Scene Left", 72), Tuple.Create("Scene Right", 71), Tuple.Create("Cruise Light", 49));
        }

        /// <summary>
        /// The light-bar options of the ILS front tab: none, nothing offers them.
        /// </summary>
        public static List<ILSLightBarOption> GetILYLightBarOptions()
        {
            return new List<ILSLightBarOption>();
        }

        /// <summary>
        /// The button states; DAT is the two state bits sent ahead of the colour bits.
        /// </summary>
        public static List<InputState> ButtonStateList()
        {
            return new List<InputState>
            {
                new InputState { Id = 1, Title = "Off", DAT = new byte[] { 0, 0 } },
                new InputState { Id = 2, Title = "On", DAT = new byte[] { 0, 1 } },
                new InputState { Id = 3, Title = "Slow Flash", DAT = new byte[] { 1, 0 } },
                new InputState { Id = 4, Title = "Fast Flash", DAT = new byte[] { 1, 1 } }
            };
        }

        /// <summary>
        /// The button colours; DAT is the six colour bits (two each for red, green and blue).
        /// </summary>
        public static List<InputColor> InputColorList()
        {
            return new List<InputColor>
            {
                new InputColor { Id = 1, ColorText = "Red", ForeColor = "White", DAT = new byte[] { 1, 1, 0, 0, 0, 0 } },
                new InputColor { Id = 2, ColorText = "Green", ForeColor = "White", DAT = new byte[] { 0, 0, 1, 1, 0, 0 } },
                new InputColor { Id = 3, ColorText = "Blue", ForeColor = "White", DAT = new byte[] { 0, 0, 0, 0, 1, 1 } },
                new InputColor { Id = 4, ColorText = "Yellow", ForeColor = "Black", DAT = new byte[] { 1, 1, 1, 1, 0, 0 } },
                new InputColor { Id = 5, ColorText = "Cyan", ForeColor = "Black", DAT = new byte[] { 0, 0, 1, 1, 1, 1 } },
                new InputColor { Id = 6, ColorText = "Magenta", ForeColor = "White", DAT = new byte[] { 1, 1, 0, 0, 1, 1 } },
                new InputColor { Id = 7, ColorText = "White", ForeColor = "Black", DAT = new byte[] { 1, 1, 1, 1, 1, 1 } }
            };
        }

        /// <summary>
        /// The entries of a default colour picker, titled with the caption.
        /// </summary>
        public static List<DefaultButtonColor> DefaultColorList(List<InputColor> inputColorList, string title)
        {
            return inputColorList.Select(color => new DefaultButtonColor { Title = title, InputColor = color }).ToList();
        }

        /// <summary>
        /// The entries of a default state picker, titled with the caption.
        /// </summary>
        public static List<DefaultButtonState> DefaultStateList(List<InputState> inputStateList, string title)
        {
            return inputStateList.Select(state => new DefaultButtonState { Title = title, InputState = state }).ToList();
        }

        /// <summary>
        /// The entry whose colour name matches, ignoring case, or the first entry.
        /// </summary>
        public static DefaultButtonColor GetSelectedColorItem(List<DefaultButtonColor> defaultColorList, string colorText)
        {
            return defaultColorList.FirstOrDefault(x => string.Equals(x.InputColor.ColorText, colorText, StringComparison.OrdinalIgnoreCase)) ?? defaultColorList.FirstOrDefault();
        }

        /// <summary>
        /// The entry whose state title matches, ignoring case, or the first entry.
        /// </summary>
        public static DefaultButtonState GetSelectedStateItem(List<DefaultButtonState> defaultStateList, string stateTitle)
        {
            return defaultStateList.FirstOrDefault(x => string.Equals(x.InputState.Title, stateTitle, StringComparison.OrdinalIgnoreCase)) ?? defaultStateList.FirstOrDefault();
        }

        /// <summary>
        /// The keypads a control head can use.
        /// </summary>
        public static List<KeypadTypes> KeypadTypeList()
        {
            return new List<KeypadTypes>
            {
                new KeypadTypes { TypeId = 1, Key = "LocalKeypad", Description = "Local Keypad", DAT = 0 },
                new KeypadTypes { TypeId = 2, Key = "RemoteKeypad", Description = "Remote Keypad", DAT = 1 }
            };
        }

        /// <summary>
        /// The font sizes of the application settings.
        /// </summary>
        public static List<FontFamilyModel> FontSizeList()
        {
            return new[] { 10d, 11d, 12d, 13d, 14d, 16d, 18d, 20d }.Select(size => new FontFamilyModel { FontSize = size }).ToList();
        }

        /// <summary>
        /// The PID of a button's colour and state on the control-head MID: the input's number from
        /// 1 (B1 is 1, as its PIDBtnNum), below the global PIDs BackLightLevelPID and ColorStatePID.
        /// </summary>
        public static byte StaticButtonPID(int buttonId)
        {
            return (byte)(buttonId + 1);
        }

        /// <summary>
        /// The tones of a channel: the off tone (Id 0), the tone files, and the special radio and
        /// PA tones with their ON and OFF entries.
        /// </summary>
        private static List<ToneSelection> ChannelTones(byte pid)
        {
            var list = GetToneSelections().Select(tone => new ToneSelection
            {
                Id = tone.Id,
                Name = tone.Id == 0 ? "Tone Off" : tone.Name,
                FileName = tone.FileName,
                IsToneWaveFile = tone.IsToneWaveFile,
                MID = SirenMID,
                PID = pid,
                Dat = tone.Dat
            }).ToList();
            int id = list.Count;
            foreach (var special in new[] { "Radio Re-Broadcast ON", "Radio Re-Broadcast OFF", "PA (Public Address) ON", "PA (Public Address) OFF" })
            {
                list.Add(new ToneSelection { Id = id, Name = special, IsSpecial = true, MID = SirenMID, PID = pid, Dat = (byte)id });
                id++;
            }
            return list;
        }

        /// <summary>
        /// ILS options from name and PID, numbered from 1, on data 1, none chosen yet.
        /// </summary>
        private static List<CommonNorvinorILS> NorvinorILS(params Tuple<string, int>[] options)
        {
            return options.Select((option, index) => new CommonNorvinorILS { Id = index + 1, Name = option.Item1, PID = (byte)option.Item2, DAT = 1, IsEnabled = true, IsChecked = null }).ToList();
        }

        /// <summary>
        /// The Display name of an enum member, else its Description, else its name.
        /// </summary>
        private static string DisplayName(Enum value)
        {
            var display = CommonHelpers.GetAttributeOfType<DisplayAttribute>(value);
            if (display != null && !string.IsNullOrEmpty(display.Name))
            {
                return display.Name;
            }
            var description = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(value);
            return description != null ? description.Description : value.ToString();
        }
    }
}
