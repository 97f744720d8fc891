/*
 * Backs a button configuration screen whose dependency conditions live in two six-row tables.
 * DependencyList holds each row's input, operator and value, while DependencyCANConfigList holds
 * display state for each row's CAN event value picker. The UI passes list positions, not enum
 * values, and each method turns an input position into a SirenInputs value through
 * LoadInputEnumValues. SetDependencySelection writes a row's input, operator and parsed value.
 * DisplayCANSelections asks the vehicle view model and VehicleTask for CAN values to decide
 * whether a row's picker appears. Both tables are created on first read, and the add command
 * cancels a grid's new row once the main view model's button config holds six dependencies.
 */
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.Common;
using RENRELIO.Business.DatabaseEntities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using RENRELIO.Business.Entities;
using RENRELIO.Business.Tasks;
using Telerik.Windows.Controls.GridView;

namespace RENRELIO
{
    /// <summary>
    /// ButtonConfigViewModel class
    /// </summary>
    public class ButtonConfigViewModel : ExtendedViewModelBase
    {
        /// <summary>
        /// Starts as a fresh instance, so bindings to PropertiesConfiguration have an object before
        /// anything is assigned.
        /// </summary>
        private PropertiesConfigurationViewModel _propertiesConfiguration = new PropertiesConfigurationViewModel();
        public ButtonConfigViewModel()
        {
            // Starts empty rather than null, so callers can add steps without a null check.
            FunctionStepList = new List<CommonModel>();
        }
          
        public PropertiesConfigurationViewModel PropertiesConfiguration
        {
            get { return _propertiesConfiguration; }
            set
            {
                _propertiesConfiguration = value;
                // Notifies bound views so they pick up the new configuration object; the string
                // must match the property name.
                RaisePropertyChanged("PropertiesConfiguration");
            }
        }
        public int? Id { get; set; }
        public List<CommonModel> FunctionStepList { get; set; }

        private RelayCommand<object> _addNewDependencyCommand;
            
        /// <summary>
        /// AddNewDependencyCommand
        /// </summary>
        public RelayCommand<object> AddNewDependencyCommand
        {
            get
            {
                // Built on first read and then reused, so every binding gets the same command,
                // which forwards the grid's event arguments to AddNewDependency.
                return _addNewDependencyCommand
                    ?? (_addNewDependencyCommand = new RelayCommand<object>(
                          obj =>
                          {
                              AddNewDependency(obj);
                          },
                          false));
            }
        }

        #region Public Properties
        private ObservableCollection<DependencyCANConfig> dependencyCANConfigList;
        /// <summary>
        /// Gets or sets DependencyCANConfigList
        /// </summary>
        public ObservableCollection<DependencyCANConfig> DependencyCANConfigList
        {
            get
            {
                if (dependencyCANConfigList == null)
                {
                    // Created on first read, which is how DisplayCANSelections and
                    // DisplayDependencySelections get the six default rows.
                    dependencyCANConfigList = LoadCANConfigEventList();
                }
                return dependencyCANConfigList;
            }
            // The setter discards the assigned value, so the list only ever comes from the load in
            // the getter.
            set{
            }
        }
        private ObservableCollection<DependencyInput> dependencyList;
        /// <summary>
        /// Gets the dependency list
        /// </summary>
        public ObservableCollection<DependencyInput> DependencyList
        {
            get
            {
                if (dependencyList == null)
                {
                    // LoadDefaultDependency also assigns this field, so calling it later swaps the
                    // list this getter returns.
                    dependencyList = LoadDefaultDependency();
                }
                return dependencyList;
            }            
        }
        #endregion

        #region Methods

        /// <summary>
        /// Decides whether the display row whose RowIndex matches shows a CAN event value picker; a
        /// SelectedInputIndex of -1 leaves every row untouched. The picker shows only when the
        /// vehicle CAN config has an entry for the input with a selected vehicle event, VehicleTask
        /// returns at least one value for that event and the selected vehicle, and the input is one
        /// of the vehicle signals listed below. Otherwise the row's picker is hidden and its values
        /// cleared.
        /// </summary>
        public void DisplayCANSelections(int RowIndex, int SelectedInputIndex)
        {
            // Maps the UI position to its enum value, with -1 becoming UNDEFINED.
            var _sirentInput = SelectedInputIndex > -1 ? (SirenInputs)LoadInputEnumValues()[SelectedInputIndex].Value : SirenInputs.UNDEFINED;
            ObservableCollection<CANEventValues> _canvalueList = null;
            if (SelectedInputIndex > -1)
            {
                bool Show = false;
                // Read from the vehicle view model, so its list and selected vehicle must already
                // be set; a null or empty list leaves Show false.
                var vehicleTypeCANConfigList = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleCANConfigList;
                if (vehicleTypeCANConfigList!=null &&  vehicleTypeCANConfigList.Count > 0)
                {
                    // SelectedVehicleIndex must point into VehicleList here, or the indexer
                    // throws.
                    var selectedVehicleId = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleList[ViewModelLocator.Instance.VehicleViewModelInstance.SelectedVehicleIndex].Id;
                    // Entries are matched by comparing their Id with the input's numeric enum
                    // value.
                    var canconfig = vehicleTypeCANConfigList.Where(x => x.Id == (int)_sirentInput).FirstOrDefault();
                    if (canconfig!=null && canconfig.SelectedVehicleEvent != null)
                    { 
                        _canvalueList = new ObservableCollection<CANEventValues>(LazyInstance<VehicleTask>.Instance.GetVehicleEventValues(canconfig.SelectedVehicleEvent.Id,selectedVehicleId));
                    if (_canvalueList != null && _canvalueList.Count > 0)
                    {
                                Show = true;                        
                    }
                }
                }
                if (DependencyCANConfigList != null && DependencyCANConfigList.Count > 0)
                {
                    // Rows are matched on their RowIndex property, not their position; if none
                    // matches, nothing changes.
                    DependencyCANConfig _canconfig = DependencyCANConfigList.Where(x => x.RowIndex == RowIndex).FirstOrDefault();
                    if ((_sirentInput == SirenInputs.IGNITION
                        || _sirentInput == SirenInputs.VEH_ENGINE_RUN
                    || _sirentInput == SirenInputs.CARBURATED_SPEED
                    || _sirentInput == SirenInputs.VEH_EMERGENCY_ON
                    || _sirentInput == SirenInputs.VEH_PARK_BRAKE
                    || _sirentInput == SirenInputs.VEH_RIGHT_TURN
                    || _sirentInput == SirenInputs.VEH_LEFT_TURN
                    || _sirentInput == SirenInputs.VEH_REVERSE
                    || _sirentInput == SirenInputs.VEH_TAIL_LIGHTS
                    || _sirentInput == SirenInputs.VEH_BRAKE_LIGHTS
                    || _sirentInput == SirenInputs.VEH_WORK_LIGHTS
                    || _sirentInput == SirenInputs.VEH_FOG_LIGHTS
                    || _sirentInput == SirenInputs.VEH_STEADY_BURN_LIGHTS
                    || _sirentInput == SirenInputs.VEH_MARKER_LIGHTS
                    || _sirentInput == SirenInputs.VEH_AMBER_LIGHTS)
                    && Show)
                    {
                        if (_canconfig != null)
                        {
                            _canconfig.IsCANEventValueSelectionVisible = true;
                            _canconfig.CanEventValueSelection = _canvalueList;
                        }
                    }
                    else
                    {
                        if (_canconfig != null)
                        {
                            _canconfig.IsCANEventValueSelectionVisible = false;
                            _canconfig.CanEventValueSelection = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows each dependency row with the value picker DisplayCANSelections gives its input; a CAN
        /// value picker selects the row's stored value.
        /// </summary>
        public void DisplayDependencySelections()
        {
            try
            {
                foreach (DependencyCANConfig row in DependencyCANConfigList)
                {
                    DisplayCANSelections(row.RowIndex, row.SelectedInputIndex);
                    if (row.IsCANEventValueSelectionVisible)
                    {
                        // FirstOrDefault leaves SelectedCANEventValue null when no offered value
                        // equals the stored PrimaryValue.
                        row.SelectedCANEventValue = row.CanEventValueSelection.FirstOrDefault(x => x.Value == row.PrimaryValue);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any row is logged and swallowed, so the rows after it keep
                // their previous picker state.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// method to fetch the input value from UI and set it back to selected dependency
        /// </summary>
        /// <param name="RowIndex"></param>
        /// <param name="SelectedInputIndex"></param>
        public void SetDependencySelection(int RowIndex, int SelectedInputIndex, int SelectedOperatorIndex, string DependencyTextValue)
        {
            // With no input chosen (-1) the row keeps its input, operator and value.
            if (SelectedInputIndex > -1)
            {
              // RowIndex is a position in DependencyList, so with the default six rows it must be
              // 0 to 5 or the indexer throws.
              var selectedDependencyInput = DependencyList[RowIndex];
              selectedDependencyInput.Input = (SirenInputs)LoadInputEnumValues()[SelectedInputIndex].Value;
              if (selectedDependencyInput!=null)
              {
                if (SelectedOperatorIndex > -1)
                {
                    var selectedOperatorList = new ObservableCollection<PrimaryOperatorModel>();
                    // The test uses numeric enum order: inputs from VEH_EVENT_VALUE through
                    // CARBURATED_SPEED may be compared as equal, greater or less, and every other
                    // input only as equal. The Ids match those in GetPrimaryOperators.
                    if (selectedDependencyInput.Input >= SirenInputs.VEH_EVENT_VALUE && selectedDependencyInput.Input <= SirenInputs.CARBURATED_SPEED)
                    {
                      selectedOperatorList.Add(new PrimaryOperatorModel { Id = 2, Key = "REL_EQUAL", Description = "Equal" });
                      selectedOperatorList.Add(new PrimaryOperatorModel { Id = 4, Key = "REL_GREATER_THAN", Description = "Greater Than" });
                      selectedOperatorList.Add(new PrimaryOperatorModel { Id = 5, Key = "REL_LESS_THAN", Description = "Less Than" });
                    }
                    else
                    {
                        selectedOperatorList.Add(new PrimaryOperatorModel { Id = 2, Key = "REL_EQUAL", Description = "Equal" });
                    }

                    #region default value
                    // Equal is the fallback, then replaced by the operator at the UI position; for
                    // a ranged input, position 1 gives Id 4, greater than. A position past the
                    // offered list, such as 1 for a non-ranged input, makes ElementAt throw.
                    DependencyList[RowIndex].PrimaryOperator = 2; // REL_EQUAL
                    if (SelectedOperatorIndex >= 0)
                    {
                        DependencyList[RowIndex].PrimaryOperator = Convert.ToUInt32(selectedOperatorList.ElementAt(SelectedOperatorIndex).Id);
                    }
                    #endregion
                }

                if (selectedDependencyInput != null && !string.IsNullOrEmpty(DependencyTextValue))
                {
                    uint value = 0;
                    // TryParse leaves value at 0 when the text is not an unsigned number, so "12"
                    // stores 12 while "-3" or "abc" stores 0; empty text keeps the old value.
                    uint.TryParse(DependencyTextValue, out value);
                    DependencyList[RowIndex].PrimaryValue = value;
                }
              }
            }
        }


        /// <summary>
        /// Builds six display rows with RowIndex 0 to 5, all UNDEFINED and with hidden pickers. All
        /// rows share one operator object, so changing its fields shows on every row.
        /// </summary>
        public ObservableCollection<DependencyCANConfig> LoadCANConfigEventList()
        {
            var list = new ObservableCollection<DependencyCANConfig>();
            var primaryOperator = new PrimaryOperatorModel { Key = "REL_DEFAULT", Description = "Default" };
            list.Add(new DependencyCANConfig { RowIndex = 0, Input = SirenInputs.UNDEFINED, PrimaryOperator = primaryOperator, PrimaryValue = 0, IsCANEventValueSelectionVisible = false });
            list.Add(new DependencyCANConfig { RowIndex = 1, Input = SirenInputs.UNDEFINED, PrimaryOperator = primaryOperator, PrimaryValue = 0, IsCANEventValueSelectionVisible = false });
            list.Add(new DependencyCANConfig { RowIndex = 2, Input = SirenInputs.UNDEFINED, PrimaryOperator = primaryOperator, PrimaryValue = 0, IsCANEventValueSelectionVisible = false });
            list.Add(new DependencyCANConfig { RowIndex = 3, Input = SirenInputs.UNDEFINED, PrimaryOperator = primaryOperator, PrimaryValue = 0, IsCANEventValueSelectionVisible = false });
            list.Add(new DependencyCANConfig { RowIndex = 4, Input = SirenInputs.UNDEFINED, PrimaryOperator = primaryOperator, PrimaryValue = 0, IsCANEventValueSelectionVisible = false });
            list.Add(new DependencyCANConfig { RowIndex = 5, Input = SirenInputs.UNDEFINED, PrimaryOperator = primaryOperator, PrimaryValue = 0, IsCANEventValueSelectionVisible = false });
            return list;
        }

        /// <summary>
        /// Lists the selectable inputs with their Description attribute text, which maps UI
        /// positions to enum values. The loop treats the counter i itself as the enum value, from 0
        /// to the count minus one, and skips IND_1, VEH_GENERIC, CAN_DEPENDENCY,
        /// VEH_STEADY_BURN_LIGHTS, PRIORITY_INPUT and UNDEFINED. Each skipped value shifts later
        /// entries down, so a list position can differ from its enum value.
        /// </summary>
        public ObservableCollection<Business.Common.DependencyInputValuesModel> LoadInputEnumValues()
        {
            var modelList = new ObservableCollection<Business.Common.DependencyInputValuesModel>();
            // Distinct drops enum members that share a number, so Count is the number of distinct
            // values.
            var inputList = Enum.GetValues(typeof(SirenInputs)).Cast<int>().Distinct().ToList();
            if (inputList != null && inputList.Count > 0)
            {
                for (int i = 0; i < inputList.Count; i++)
                {
                    switch (i)
                    {
                        case (int)SirenInputs.IND_1:
                            break;
                        case (int)SirenInputs.VEH_GENERIC:
                            break;
                        default:
                            if (i != (int)SirenInputs.CAN_DEPENDENCY && i != (int)SirenInputs.VEH_STEADY_BURN_LIGHTS && i != (int)SirenInputs.PRIORITY_INPUT && i != (int)SirenInputs.UNDEFINED)
                            {
                                var description = ((SirenInputs)i).GetAttributeOfType<DescriptionAttribute>().Description;
                                modelList.Add(new Business.Common.DependencyInputValuesModel { Value = i, Description = description });
                            }
                            break;
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// Method to load default settings in dependency configuration
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<DependencyInput> LoadDefaultDependency()
        {
            // Six rows with operator 0, which GetPrimaryOperators names REL_DEFAULT, and value 0.
            dependencyList = new ObservableCollection<DependencyInput>();
            dependencyList.Add(new DependencyInput { Input = SirenInputs.UNDEFINED, PrimaryOperator = 0, PrimaryValue = 0 });
            dependencyList.Add(new DependencyInput { Input = SirenInputs.UNDEFINED, PrimaryOperator = 0, PrimaryValue = 0 });
            dependencyList.Add(new DependencyInput { Input = SirenInputs.UNDEFINED, PrimaryOperator = 0, PrimaryValue = 0 });
            dependencyList.Add(new DependencyInput { Input = SirenInputs.UNDEFINED, PrimaryOperator = 0, PrimaryValue = 0 });
            dependencyList.Add(new DependencyInput { Input = SirenInputs.UNDEFINED, PrimaryOperator = 0, PrimaryValue = 0 });
            dependencyList.Add(new DependencyInput { Input = SirenInputs.UNDEFINED, PrimaryOperator = 0, PrimaryValue = 0 });
            return dependencyList;
        }

        /// <summary>
        /// Returns a new collection on each call; these Ids are what SetDependencySelection stores
        /// as a row's PrimaryOperator.
        /// </summary>
        public ObservableCollection<PrimaryOperatorModel> GetPrimaryOperators()
        {
            return new ObservableCollection<PrimaryOperatorModel>
            {
                new PrimaryOperatorModel { Id = 0, Key="REL_DEFAULT", Description="Default" },
                new PrimaryOperatorModel { Id = 1, Key="REL_BOOL", Description="Bool" },
                new PrimaryOperatorModel { Id = 2, Key="REL_EQUAL", Description="Equal" },
                new PrimaryOperatorModel { Id = 3, Key="REL_NOT_EQUAL", Description="Not Equal" },
                new PrimaryOperatorModel { Id = 4, Key="REL_GREATER_THAN", Description="Greater Than" },
                new PrimaryOperatorModel { Id = 5, Key="REL_LESS_THAN", Description="Less Than" }};
        }

        /// <summary>
        /// method to get known property Steps
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<PropertySteps> GetPropertySteps()
        {
            // Offers steps 2 to 6 only, building a new collection on each call.
            return new ObservableCollection<PropertySteps>
            {
                new PropertySteps { ID = 2, Key="Step2", Description="Step 2" },
                new PropertySteps { ID = 3, Key="Step3", Description="Step 3" },
                new PropertySteps { ID = 4, Key="Step4", Description="Step 4" },
                new PropertySteps { ID = 5, Key="Step5", Description="Step 5" },
                new PropertySteps { ID = 6, Key="Step6", Description="Step 6" }};
        }

        #endregion

        /// <summary>
        /// Runs when the grid is about to add a row and checks the main view model's ButtonConfig,
        /// not necessarily this instance. At exactly six dependencies it cancels the add and shows
        /// a message; below six the grid adds the row. At the limit the parameter must be
        /// GridViewAddingNewEventArgs, or the cast gives null and setting Cancel throws.
        /// </summary>
        private void AddNewDependency(object parameter)
        {
            if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.DependencyList.Count == 6)
            {
                var args = parameter as GridViewAddingNewEventArgs;
                args.Cancel = true;
                var message = "A Maximum of 6 dependency allowed Per input.";
                const string caption = "Button Function Overload";
                MessageBox.Show(message, caption, MessageBoxButton.OK);
            }
        }
    }
}
