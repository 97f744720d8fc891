using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using static RENRELIO.Business.Enums;

namespace RENRELIO.Business.Entities
{
    /// <summary>
    /// A function button of the siren tabs: its name and the look it takes when it is picked.
    /// </summary>
    public class FunctionButton : BaseViewModel
    {
        private Color _background;
        private SolidColorBrush _foreground;
        private Visibility _selectedImageVisibility = Visibility.Collapsed;

        public int Id { get; set; }
        public string Name { get; set; }

        public Color Background
        {
            get { return _background; }
            set { _background = value; NotifyPropertyChanged("Background"); }
        }

        public SolidColorBrush Foreground
        {
            get { return _foreground; }
            set { _foreground = value; NotifyPropertyChanged("Foreground"); }
        }

        public Visibility SelectedImageVisibility
        {
            get { return _selectedImageVisibility; }
            set { _selectedImageVisibility = value; NotifyPropertyChanged("SelectedImageVisibility"); }
        }
    }

    /// <summary>
    /// A siren function of the siren tab: its options and the look of its button.
    /// </summary>
    public class SirenFunction : FunctionButton
    {
        private SolidColorBrush _popupStyle;
        private string _selectedText;

        public List<SubItems> Options { get; set; } = new List<SubItems>();

        /// <summary>
        /// Highest value of the slider; 0 keeps the slider's default maximum.
        /// </summary>
        public int Max { get; set; }

        /// <summary>
        /// Visible for the functions that take a value from the slider instead of options.
        /// </summary>
        public Visibility SliderVisibility { get; set; } = Visibility.Collapsed;

        public SolidColorBrush PopupStyle
        {
            get { return _popupStyle; }
            set { _popupStyle = value; NotifyPropertyChanged("PopupStyle"); }
        }

        public string SelectedText
        {
            get { return _selectedText; }
            set { _selectedText = value; NotifyPropertyChanged("SelectedText"); }
        }
    }

    /// <summary>
    /// A function with its options, as it is saved to a button.
    /// </summary>
    public class SirenFunctions
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<SubItems> Options { get; set; } = new List<SubItems>();
    }

    /// <summary>
    /// One option of a function: the MID, PID and Data sent to the device.
    /// </summary>
    public class SubItems : BaseViewModel
    {
        private bool _isChecked;

        public string Name { get; set; }
        public byte MID { get; set; }
        public byte PID { get; set; }
        public byte Data { get; set; }
        public int ParentID { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; NotifyPropertyChanged("IsChecked"); }
        }
    }

    /// <summary>
    /// A group button of the siren-functions tab (tones, polarity, horn ring, ...), opening its popup.
    /// </summary>
    public class MainSirenFunction : FunctionButton
    {
        public List<SirenFunctions> SirenFunctions { get; set; } = new List<SirenFunctions>();
    }

    /// <summary>
    /// A tone; a tone played from a wave file has FileName "&lt;file id&gt;_&lt;name&gt;.wav".
    /// </summary>
    public class ToneSelection
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public bool IsSpecial { get; set; }
        public bool IsToneWaveFile { get; set; }
        public byte MID { get; set; }
        public byte PID { get; set; }
        public byte Dat { get; set; }
    }

    /// <summary>
    /// How a tone plays (continuous, coast, ...).
    /// </summary>
    public class TonePlay
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A phase step of a tone modifier, in degrees.
    /// </summary>
    public class ToneModifiersPhase
    {
        public int Id { get; set; }
        public int Value { get; set; }
        public byte Dat { get; set; }
    }

    /// <summary>
    /// One function slot of a button: the MID, PID and Data sent to the device, and where it came from.
    /// </summary>
    public class CommonModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string ParentTitle { get; set; }
        public int ParentId { get; set; }
        public string Step { get; set; }
        public PA640ButtonStatus ButtonState { get; set; }
        public int CommonMainFunctionId { get; set; }
        public byte FunctMID { get; set; }
        public byte FunctPID { get; set; }
        public byte FunctData { get; set; }
        public TabTypes TabType { get; set; }
    }

    /// <summary>
    /// An entry of a type picker.
    /// </summary>
    public class TypeModel
    {
        public int Id { get; set; }
        public string Type { get; set; }
    }
}
