/*
 * Option models for the light-bar, signal-master and intersection pickers. Each holds fixed codes
 * (Id, Name, MID, PID, Data or DAT) and, on the BaseViewModel types, check or enable flags whose
 * setters raise PropertyChanged so bound views refresh. A SignalMasterTypeModel carries its
 * SignalMasterVersionModel list. Plain auto-properties, and all of IntersectionPatterns, raise no
 * notification, so changing them after binding does not update the view.
 */
namespace RENRELIO.Business.Entities
{
    /// <summary>
    /// An option of the ILS and CN light bars, with the MID, PID and Data it sends.
    /// </summary>
    public class CommonNorvinorILS : BaseViewModel
    {
        /// <summary>
        /// Nullable because StaticDataProvider builds these with IsChecked = null, meaning "no
        /// choice yet", which a view can tell apart from false.
        /// </summary>
        private bool? _isChecked;

        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public byte MID { get; set; }
        public byte PID { get; set; }
        public byte Data { get; set; }
        /// <summary>
        /// NorvinorILS fills DAT with 1 and leaves Data at 0; "Dimming", for example, gets PID 101,
        /// DAT 1 and Data 0.
        /// </summary>
        public int DAT { get; set; }

        public bool? IsChecked
        {
            get { return _isChecked; }
            // The setter notifies on every assignment, even when the value is unchanged.
            set { _isChecked = value; NotifyPropertyChanged("IsChecked"); }
        }
    }

    /// <summary>
    /// An option of the front or rear CN signal master.
    /// </summary>
    public class CNSignalMaster : BaseViewModel
    {
        private bool? _isChecked;

        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// GetSMOptionList numbers these from 0x40 (front) or 0x50 (rear) by position; the rear
        /// "Warning", fourth in the list, gets 0x53.
        /// </summary>
        public byte PID { get; set; }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; NotifyPropertyChanged("IsChecked"); }
        }
    }

    /// <summary>
    /// A light-bar option of the ILS front tab.
    /// </summary>
    public class ILSLightBarOption : CommonNorvinorILS
    {
    }

    /// <summary>
    /// An intersection pattern.
    /// </summary>
    public class IntersectionPatterns
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int MID { get; set; }
        public int PID { get; set; }
        public byte Data { get; set; }
    }

    /// <summary>
    /// A signal master type with its pattern versions.
    /// </summary>
    public class SignalMasterTypeModel : BaseViewModel
    {
        private bool _isSMTypeEnabled;
        private bool _signalMasterTypeChecked;
        private System.Collections.Generic.List<SignalMasterVersionModel> _signalMasterPatternTypeList;

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int MID { get; set; }
        /// <summary>
        /// Only assigning a new list notifies; adding to or removing from the List does not refresh
        /// the view.
        /// </summary>
        public System.Collections.Generic.List<SignalMasterVersionModel> SignalMasterPatternTypeList
        {
            get { return _signalMasterPatternTypeList; }
            set { _signalMasterPatternTypeList = value; NotifyPropertyChanged("SignalMasterPatternTypeList"); }
        }

        /// <summary>
        /// The enabled flag is kept apart from the checked flag, so a type can be shown but not
        /// selectable.
        /// </summary>
        public bool IsSMTypeEnabled
        {
            get { return _isSMTypeEnabled; }
            set { _isSMTypeEnabled = value; NotifyPropertyChanged("IsSMTypeEnabled"); }
        }

        public bool SignalMasterTypeChecked
        {
            get { return _signalMasterTypeChecked; }
            set { _signalMasterTypeChecked = value; NotifyPropertyChanged("SignalMasterTypeChecked"); }
        }
    }

    /// <summary>
    /// A pattern version of a signal master type.
    /// </summary>
    public class SignalMasterVersionModel : BaseViewModel
    {
        private bool _isSMVersionEnabled;
        private bool _signalMasterVersionChecked;

        public int Id { get; set; }
        public string Name { get; set; }
        public int PID { get; set; }

        public bool IsSMVersionEnabled
        {
            get { return _isSMVersionEnabled; }
            set { _isSMVersionEnabled = value; NotifyPropertyChanged("IsSMVersionEnabled"); }
        }

        public bool SignalMasterVersionChecked
        {
            get { return _signalMasterVersionChecked; }
            set { _signalMasterVersionChecked = value; NotifyPropertyChanged("SignalMasterVersionChecked"); }
        }
    }

    /// <summary>
    /// A signal master pattern option.
    /// </summary>
    public class SignalMasterOptionModel : BaseViewModel
    {
        private bool _isPatternChecked;

        public int Id { get; set; }
        public string Name { get; set; }
        public int DAT { get; set; }
        public bool IsSAEDirectional { get; set; }

        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsPatternChecked
        {
            get { return _isPatternChecked; }
            set { _isPatternChecked = value; NotifyPropertyChanged("IsPatternChecked"); }
        }
    }
}
