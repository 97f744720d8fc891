using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using RENRELIO.Business;
using RENRELIO.Business.Common;
using RENRELIO.Business.DatabaseEntities;

namespace RENRELIO
{
    /// <summary>
    /// One row of the dependencies grid: the input a feature depends on, the operator and the value.
    /// The value is picked from a list (on/off inputs), typed (inputs that carry a number) or picked
    /// from the vehicle event's CAN values (shown by ButtonConfigViewModel.DisplayCANSelections).
    /// </summary>
    public class DependencyCANConfig : ObservableObject
    {
        private ObservableCollection<DependencyInputValuesModel> _inputEnumValueList;
        private ObservableCollection<CANEventValues> _canEventValueSelection;
        private SirenInputs _input;
        private PrimaryOperatorModel _primaryOperator;
        private uint _primaryValue;
        private bool _isCANEventValueSelectionVisible;
        private CANEventValues _selectedCANEventValue;
        private DependencyInputValuesModel _selectedInputValueItem;
        private string _dependencyTextValue;
        private int _selectedInputIndex = -1;
        private int _selectedOperatorIndex = -1;

        public int RowIndex { get; set; }

        /// <summary>
        /// The input choices of the row, as the button configuration offers them.
        /// </summary>
        public ObservableCollection<DependencyInputValuesModel> InputEnumValueList
        {
            get { return _inputEnumValueList ?? (_inputEnumValueList = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.LoadInputEnumValues()); }
        }

        /// <summary>
        /// Position of the chosen input in InputEnumValueList; choosing one sets Input.
        /// </summary>
        public int SelectedInputIndex
        {
            get { return _selectedInputIndex; }
            set
            {
                _selectedInputIndex = value;
                if (value >= 0 && value < InputEnumValueList.Count)
                {
                    Input = (SirenInputs)InputEnumValueList[value].Value;
                }
                RaisePropertyChanged(() => SelectedInputIndex);
            }
        }

        public SirenInputs Input
        {
            get { return _input; }
            set
            {
                _input = value;
                RaisePropertyChanged(() => Input);
                RaisePropertyChanged(() => PrimaryOperators);
                RaisePropertyChanged(() => IsInputValueSelectionVisible);
                RaisePropertyChanged(() => IsDependencyTextValueVisible);
            }
        }

        /// <summary>
        /// True for the inputs that carry a number, which compare with Equal, Greater Than or Less Than.
        /// </summary>
        private bool IsNumericInput
        {
            get { return Input >= SirenInputs.VEH_EVENT_VALUE && Input <= SirenInputs.CARBURATED_SPEED; }
        }

        /// <summary>
        /// The operators the input allows, with the Ids stored in DependencyInput.PrimaryOperator.
        /// </summary>
        public ObservableCollection<PrimaryOperatorModel> PrimaryOperators
        {
            get
            {
                var operators = new ObservableCollection<PrimaryOperatorModel> { new PrimaryOperatorModel { Id = 2, Key = "REL_EQUAL", Description = "Equal" } };
                if (IsNumericInput)
                {
                    operators.Add(new PrimaryOperatorModel { Id = 4, Key = "REL_GREATER_THAN", Description = "Greater Than" });
                    operators.Add(new PrimaryOperatorModel { Id = 5, Key = "REL_LESS_THAN", Description = "Less Than" });
                }
                return operators;
            }
        }

        public int SelectedOperatorIndex
        {
            get { return _selectedOperatorIndex; }
            set
            {
                _selectedOperatorIndex = value;
                if (value >= 0 && value < PrimaryOperators.Count)
                {
                    PrimaryOperator = PrimaryOperators[value];
                }
                RaisePropertyChanged(() => SelectedOperatorIndex);
            }
        }

        public PrimaryOperatorModel PrimaryOperator
        {
            get { return _primaryOperator; }
            set { _primaryOperator = value; RaisePropertyChanged(() => PrimaryOperator); }
        }

        public uint PrimaryValue
        {
            get { return _primaryValue; }
            set { _primaryValue = value; RaisePropertyChanged(() => PrimaryValue); }
        }

        /// <summary>
        /// The value is picked from a list for every input that does not carry a number or a CAN value.
        /// </summary>
        public bool IsInputValueSelectionVisible
        {
            get { return Input != SirenInputs.UNDEFINED && !IsNumericInput && !IsCANEventValueSelectionVisible; }
        }

        /// <summary>
        /// The value is typed for the inputs that carry a number.
        /// </summary>
        public bool IsDependencyTextValueVisible
        {
            get { return IsNumericInput && !IsCANEventValueSelectionVisible; }
        }

        public bool IsCANEventValueSelectionVisible
        {
            get { return _isCANEventValueSelectionVisible; }
            set
            {
                _isCANEventValueSelectionVisible = value;
                RaisePropertyChanged(() => IsCANEventValueSelectionVisible);
                RaisePropertyChanged(() => IsInputValueSelectionVisible);
                RaisePropertyChanged(() => IsDependencyTextValueVisible);
            }
        }

        /// <summary>
        /// The off/on values of a listed input.
        /// </summary>
        public ObservableCollection<DependencyInputValuesModel> InputValueSelection { get; } = new ObservableCollection<DependencyInputValuesModel>
        {
            new DependencyInputValuesModel { Value = 0, Description = "OFF" },
            new DependencyInputValuesModel { Value = 1, Description = "ON" }
        };

        public DependencyInputValuesModel SelectedInputValueItem
        {
            get { return _selectedInputValueItem; }
            set
            {
                _selectedInputValueItem = value;
                if (value != null)
                {
                    PrimaryValue = (uint)value.Value;
                }
                RaisePropertyChanged(() => SelectedInputValueItem);
            }
        }

        public string DependencyTextValue
        {
            get { return _dependencyTextValue; }
            set { _dependencyTextValue = value; RaisePropertyChanged(() => DependencyTextValue); }
        }

        public ObservableCollection<CANEventValues> CanEventValueSelection
        {
            get { return _canEventValueSelection; }
            set { _canEventValueSelection = value; RaisePropertyChanged(() => CanEventValueSelection); }
        }

        public CANEventValues SelectedCANEventValue
        {
            get { return _selectedCANEventValue; }
            set
            {
                _selectedCANEventValue = value;
                if (value != null)
                {
                    PrimaryValue = (uint)value.Value;
                }
                RaisePropertyChanged(() => SelectedCANEventValue);
            }
        }
    }
}
