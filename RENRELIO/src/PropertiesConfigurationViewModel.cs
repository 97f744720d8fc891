/*
 * Holds the editable properties of the input that is open in the PA640 button configuration
 * screen. Most changes become configuration tree lines through
 * MainViewModel.Instance.FunctArrayIndex, each tagged with a TreeItem id. The type list and the
 * primary operator defaults are built lazily on first read from the PA640 view model's selection
 * flags, so those flags must be set before the view first binds. Picking a type cascades:
 * SelectedPropertyType sets Type, Type reshapes the step controls and the tree, and PropertyStep
 * sets NumberOfSteps, which rebuilds the siren steps. LED color and state defaults reach the panel
 * through ButtonGlobalSettingsSave, and the siren shutdown threshold is saved through
 * FunctionConfiguration.
 */
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.Common;
using RENRELIO.Business.DatabaseEntities;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Business.Tasks;
using RENRELIO.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
#pragma warning disable 1591

namespace RENRELIO
{
    //ViewModel class to manages Properties Configuration.
    public class PropertiesConfigurationViewModel : ExtendedViewModelBase
    {
        #region All Properties

        /// <summary>
        /// Threshold for the siren shutdown input. ClearCheckBox sets -1 to mark "no value", and
        /// SetSirenShutdownValue saves only values above -1, so 0 is a real value that does get
        /// saved.
        /// </summary>
        private double _sirenShutDownValue = 0;

        public double SirenShutDownValue
        {
            get
            {
                return _sirenShutDownValue;
            }
            set
            {
                _sirenShutDownValue = value;
                // Saves only when ButtonName already equals the Siren_Shutdown description, so
                // ButtonName must be assigned before the value; for other inputs the value is just
                // stored and announced. Saving also needs the OFF button status, which
                // SetSirenShutdownValue checks.
                if (!string.IsNullOrEmpty(ButtonName) && ButtonName == Convert.ToString(SirenInputs.Siren_Shutdown.GetDescription()))
                {
                    SetSirenShutdownValue();
                }
                RaisePropertyChanged(() => SirenShutDownValue);
            }
        }

        /// <summary>
        /// Picks which threshold editor the view shows from the PA640 detect flags. Battery-voltage
        /// detect shows the battery threshold; otherwise ignition detect shows the siren shutdown
        /// value; with neither flag both stay hidden. When both flags are true the battery branch
        /// wins. The PA640 view model must already exist in ViewModelLocator when this runs.
        /// </summary>
        public PropertiesConfigurationViewModel()
        {
            // Stores the enum member name as text, here "Set_State_as_ON"; ButtonState raises no
            // change notification.
            ButtonState = Convert.ToString(PA640ButtonStatus.Set_State_as_ON);
            if (ViewModelLocator.Instance.PA640ViewModelInstance.PA640BatteryVDetect)
            {
                BatteryThresholdVisibility = Visibility.Visible;
                SirenShutdownVisibility = Visibility.Collapsed;
            }
            else if (ViewModelLocator.Instance.PA640ViewModelInstance.PA640IgnitionDetect)
            {
                BatteryThresholdVisibility = Visibility.Collapsed;
                SirenShutdownVisibility = Visibility.Visible;
            }
            else
            {
                BatteryThresholdVisibility = Visibility.Collapsed;
                SirenShutdownVisibility = Visibility.Collapsed;
            }
        }

        // < summary>
        //This fiels tell about selection of manage type radio box is enable or disable.
        // </ summary>
        private bool _isEnableType;
        public bool IsEnableType
        {
            get
            {
                return _isEnableType;
            }
            set
            {
                _isEnableType = value;
                RaisePropertyChanged(() => IsEnableType);
            }
        }

        /// <summary>
        /// Panel index of the input. The ButtonName setter passes it to SetButtonContent, so the
        /// matching PA640 panel button is relabelled.
        /// </summary>
        private int _tag;
        public int Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
                RaisePropertyChanged(() => Tag);
            }
        }

        /// <summary>
        /// Most setters below assign _configId inline inside their FunctArrayIndex calls. This
        /// bypasses the ConfigId setter and raises no ConfigId change. After any such call the
        /// field holds the TreeItem id of the last tree line written, for example
        /// (int)TreeItem.Priority after a Priority change.
        /// </summary>
        private int _configId;
        public string ButtonState { get; set; }

        //Holds the button Id 
        public int ConfigId
        {
            get { return _configId; }
            set
            {
                _configId = value;
                RaisePropertyChanged(() => ConfigId);
            }
        }

        private string _buttonName;
        //Holds the name of selected Button
        public string ButtonName
        {
            get
            {
                return _buttonName;
            }
            set
            {
                _buttonName = value;
                RaisePropertyChanged(() => ButtonName);
                // The PA640 panel button of the open input shows its new name.
                var open = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig;
                // The panel refresh runs only when three things hold: this instance is the open
                // ButtonConfig's PropertiesConfiguration, that config already has an Id, and the
                // session device is PA640. Otherwise the name is only stored and announced.
                if (this == open.PropertiesConfiguration && open.Id.HasValue && Session.CurrentDevice == DeviceType.PA640)
                {
                    ViewModelLocator.Instance.PA640ViewModelInstance.SetButtonContent(Tag);
                }
            }
        }

        // < summary>
        //This collection store the different type of functionality that is possible on button like push buttons,steps etc
        // </ summary>
        private ObservableCollection<PropertyTypes> _propertyType;
        /// <summary>
        /// Built once per instance on first read and then cached; later changes to the PA640 flags
        /// rebuild nothing unless the setter replaces the list. The branches are tested in order,
        /// so an input that passes the first test gets only Momentary even if PA640HornRing is also
        /// set. For example, HornRing alone yields Push ON/OFF, Step and Momentary; PA640SS2 alone
        /// yields Momentary; no flag at all yields all three.
        /// </summary>
        public ObservableCollection<PropertyTypes> PropertyType
        {
            get
            {
                if (_propertyType == null)
                {
                    _propertyType = new ObservableCollection<PropertyTypes>();
                    var instance = ViewModelLocator.Instance.PA640ViewModelInstance;
                    if (instance.PA640WailSelected ||
                        instance.PA640YelpSelected ||
                        instance.PA640Tone1Selected ||
                        instance.PA640ManualSelected ||
                        instance.PA640RadioSelected ||
                        instance.PA640Tone2Selected ||
                        instance.PA640Tone3Selected ||
                        instance.PA640HFSelected ||
                        instance.PA640ParkDetect ||
                        instance.PA640PTTDetect ||
                        instance.PA640Input1Detect ||
                        instance.PA640Input2Detect ||
                        instance.PA640Input3Detect ||
                        instance.PA640Input4Detect ||
                        instance.PA640BatteryVDetect ||
                        instance.PA640IgnitionDetect ||
                        IsCanInputs(instance.Btn_Selected))
                    {
                        // In every branch TypeId 0, 1 and 2 go with the keys TOGGLE, STEP and
                        // MOMENTARY. The SelectedPropertyType setter maps entries by Key, not by
                        // TypeId.
                        _propertyType.Add(new PropertyTypes()
                        {
                            Description = "Momentary",
                            TypeId = 2,
                            Key = "MOMENTARY"
                        });
                    }
                    else if (instance.PA640HornRing)
                    {
                        _propertyType.Add(new PropertyTypes()
                        {
                            Description = "Push ON/OFF",
                            TypeId = 0,
                            Key = "TOGGLE"
                        });
                        _propertyType.Add(new PropertyTypes()
                        {
                            Description = "Step",
                            TypeId = 1,
                            Key = "STEP"
                        });
                        _propertyType.Add(new PropertyTypes()
                        {
                            Description = "Momentary",
                            TypeId = 2,
                            Key = "MOMENTARY"
                        });
                    }
                    else if (instance.PA640SS1 || instance.PA640SS2 || instance.PA640SS3)
                    {
                        _propertyType.Add(new PropertyTypes()
                        {
                            Description = "Momentary",
                            TypeId = 2,
                            Key = "MOMENTARY"
                        });
                    }
                    else
                    {
                        _propertyType.Add(new PropertyTypes()
                        {
                            Description = "Push ON/OFF",
                            TypeId = 0,
                            Key = "TOGGLE"
                        });
                        _propertyType.Add(new PropertyTypes()
                        {
                            Description = "Step",
                            TypeId = 1,
                            Key = "STEP"
                        });
                        _propertyType.Add(new PropertyTypes()
                        {
                            Description = "Momentary",
                            TypeId = 2,
                            Key = "MOMENTARY"
                        });
                    }

                    // Selects the first entry when nothing is selected yet. This runs the
                    // SelectedPropertyType and Type setters, so this get can write a Type line to
                    // the tree and save color states. Reading PropertyType again here does not
                    // rebuild the list, because the field is already assigned.
                    if (SelectedPropertyType == null)
                    {
                        SelectedPropertyType = PropertyType.FirstOrDefault();
                    }
                }
                return _propertyType;
            }
            set
            {
                _propertyType = value;
                RaisePropertyChanged(() => PropertyType);
            }
        }

        /// <summary>
        /// Enables the operator selector. DefaultPrimaryOperator sets it true only for
        /// battery-voltage and CAN inputs.
        /// </summary>
        private bool _IsPrimaryOperator;
        public bool IsPrimaryOperator
        {
            get { return _IsPrimaryOperator; }
            set
            {
                _IsPrimaryOperator = value;
                RaisePropertyChanged(() => IsPrimaryOperator);
            }
        }

        /// <summary>
        /// Enables the value editor. DefaultPrimaryOperator sets it true only for battery-voltage
        /// inputs.
        /// </summary>
        private bool _IsPrimaryValue;
        public bool IsPrimaryValue
        {
            get { return _IsPrimaryValue; }
            set
            {
                _IsPrimaryValue = value;
                RaisePropertyChanged(() => IsPrimaryValue);
            }
        }

        private string _defaultPrimaryOperator;
        public string DefaultPrimaryOperator
        {
            get
            {
                // Computed lazily while the backing field is null. As side effects it sets
                // PrimaryValue, PrimaryOperator and the two enable flags, and each of those writes
                // tree lines. Only the first two branches assign DefaultPrimaryOperator. For
                // battery, CAN and other inputs the field stays null, so every read repeats the
                // branch and its tree writes.
                if (_defaultPrimaryOperator == null)
                {
                    var PA640ViewModelInstance = ViewModelLocator.Instance.PA640ViewModelInstance;
                    if (PA640ViewModelInstance != null)
                    {
                        // Push-button inputs (horn ring and Btn_1 to Btn_9) get a fixed Bool
                        // operator with value 1, and both editors are locked. PrimaryValue is set
                        // before PrimaryOperator, so the tree receives the value line first.
                        // RelationOperators is expected to hold an entry described "Bool".
                        if (PA640ViewModelInstance.PA640HornRing ||
                            PA640ViewModelInstance.Btn_1_Selected ||
                            PA640ViewModelInstance.Btn_2_Selected ||
                            PA640ViewModelInstance.Btn_3_Selected ||
                            PA640ViewModelInstance.Btn_4_Selected ||
                            PA640ViewModelInstance.Btn_5_Selected ||
                            PA640ViewModelInstance.Btn_6_Selected ||
                            PA640ViewModelInstance.Btn_7_Selected ||
                            PA640ViewModelInstance.Btn_8_Selected ||
                            PA640ViewModelInstance.Btn_9_Selected)
                        {
                            PrimaryValue = 1;
                            PrimaryOperator = RelationOperators.Where(x => x.Description == "Bool").FirstOrDefault();
                            DefaultPrimaryOperator = PrimaryOperator.Description.ToString();
                            IsPrimaryOperator = false;
                            IsPrimaryValue = false;
                        }
                        else if (PA640ViewModelInstance.PA640WailSelected ||
                            PA640ViewModelInstance.PA640YelpSelected ||
                            PA640ViewModelInstance.PA640Tone1Selected ||
                            PA640ViewModelInstance.PA640ManualSelected ||
                            PA640ViewModelInstance.PA640RadioSelected ||
                            PA640ViewModelInstance.PA640Tone2Selected ||
                            PA640ViewModelInstance.PA640Tone3Selected ||
                            PA640ViewModelInstance.PA640HFSelected ||
                            PA640ViewModelInstance.PA640ParkDetect ||
                            PA640ViewModelInstance.PA640PTTDetect ||
                            PA640ViewModelInstance.PA640Input1Detect ||
                            PA640ViewModelInstance.PA640Input2Detect ||
                            PA640ViewModelInstance.PA640Input3Detect ||
                            PA640ViewModelInstance.PA640Input4Detect ||
                            PA640ViewModelInstance.PA640IgnitionDetect ||
                            PA640ViewModelInstance.PA640SS1 ||
                            PA640ViewModelInstance.PA640SS2 ||
                            PA640ViewModelInstance.PA640SS3)
                        {
                            // Siren tones, the detect inputs other than battery voltage, and SS1
                            // to SS3 are locked the same way, but with the Equal operator and
                            // value 1.
                            PrimaryValue = 1;
                            PrimaryOperator = RelationOperators.Where(x => x.Description == "Equal").FirstOrDefault();
                            DefaultPrimaryOperator = PrimaryOperator.Description.ToString();
                            IsPrimaryOperator = false;
                            IsPrimaryValue = false;
                        }
                        else if (PA640ViewModelInstance.PA640BatteryVDetect)
                        {
                            // Battery-voltage detect swaps in its own three-operator list for this
                            // instance, so later PrimaryOperator choices come only from Equal,
                            // Greater Than and Less Than. The default becomes Less Than with value
                            // 5, and both editors stay open to the user.
                            RelationOperators = new ObservableCollection<PrimaryOperatorModel>();
                            RelationOperators.Add(new PrimaryOperatorModel() { Id = 2, Key = "REL_EQUAL", Description = "Equal" });
                            RelationOperators.Add(new PrimaryOperatorModel() { Id = 4, Key = "REL_GREATER_THAN", Description = "Greater Than" });
                            RelationOperators.Add(new PrimaryOperatorModel() { Id = 5, Key = "REL_LESS_THAN", Description = "Less Than" });

                            PrimaryOperator = RelationOperators.Where(x => x.Description == "Less Than").FirstOrDefault();
                            IsPrimaryOperator = true;
                            IsPrimaryValue = true;
                            PrimaryValue = 5;
                        }
                        else if (IsCanInputs(PA640ViewModelInstance.Btn_Selected))
                        {
                            // CAN inputs (see IsCanInputs) may change the operator but not the
                            // value editor. PrimaryValue is left as it was, so it comes from the
                            // CAN event value controls.
                            IsPrimaryOperator = true;
                            IsPrimaryValue = false;
                            PrimaryOperator = RelationOperators.Where(x => x.Description == "Equal").FirstOrDefault();
                        }
                        else
                        {
                            // Any other input clears the value and the operator. A later read of
                            // PrimaryOperator still returns the first RelationOperators entry,
                            // because that getter refills a null field.
                            PrimaryValue = null;
                            PrimaryOperator = null;
                            IsPrimaryOperator = false;
                            IsPrimaryValue = false;
                        }
                    }
                    else
                    {
                        // Without a PA640 view model everything is cleared, including
                        // DefaultPrimaryOperator. It stays null, so the next read tries again.
                        PrimaryValue = null;
                        PrimaryOperator = null;
                        DefaultPrimaryOperator = null;
                        IsPrimaryOperator = false;
                        IsPrimaryValue = false;
                    }
                }
                return _defaultPrimaryOperator;
            }
            set
            {
                _defaultPrimaryOperator = value;
                RaisePropertyChanged(() => DefaultPrimaryOperator);
            }
        }

        /// <summary>
        /// Returns true only for the exact, case-sensitive strings "CAN1" to "CAN16". Null, empty,
        /// "can1" and "CAN17" all give false.
        /// </summary>
        private bool IsCanInputs(string CanInputsString)
        {
            bool IsCanInput = false;
            if (CanInputsString != null && !string.IsNullOrEmpty(CanInputsString))
            {
                switch (CanInputsString)
                {
                    case "CAN1":
                        IsCanInput = true;
                        break;
                    case "CAN2":
                        IsCanInput = true;
                        break;
                    case "CAN3":
                        IsCanInput = true;
                        break;
                    case "CAN4":
                        IsCanInput = true;
                        break;
                    case "CAN5":
                        IsCanInput = true;
                        break;
                    case "CAN6":
                        IsCanInput = true;
                        break;
                    case "CAN7":
                        IsCanInput = true;
                        break;
                    case "CAN8":
                        IsCanInput = true;
                        break;
                    case "CAN9":
                        IsCanInput = true;
                        break;
                    case "CAN10":
                        IsCanInput = true;
                        break;
                    case "CAN11":
                        IsCanInput = true;
                        break;
                    case "CAN12":
                        IsCanInput = true;
                        break;
                    case "CAN13":
                        IsCanInput = true;
                        break;
                    case "CAN14":
                        IsCanInput = true;
                        break;
                    case "CAN15":
                        IsCanInput = true;
                        break;
                    case "CAN16":
                        IsCanInput = true;
                        break;
                }
            }
            return IsCanInput;
        }

        private PropertyTypes _selectedPropertyType;
        public PropertyTypes SelectedPropertyType
        {
            get
            {
                return _selectedPropertyType;
            }
            set
            {
                _selectedPropertyType = value;
                RaisePropertyChanged(() => SelectedPropertyType);
                // A null selection leaves Type untouched. Any Key other than STEP or MOMENTARY,
                // TOGGLE included, maps to TOGGLE. Assigning Type runs its setter, so changing the
                // selection can rebuild the step controls, clean the tree and save color states.
                if (_selectedPropertyType != null)
                {
                    if (SelectedPropertyType.Key == "STEP")
                    {
                        Type = SirenPropertyType_t.STEP;
                    }
                    else if (SelectedPropertyType.Key == "MOMENTARY")
                    {
                        Type = SirenPropertyType_t.MOMENTARY;
                    }
                    else
                    {
                        Type = SirenPropertyType_t.TOGGLE;
                    }
                }
            }

        }

        private SirenPropertyType_t _type;
        //< summary>
        //This collection store the different type of functionality that is possible on button like push buttons,steps etc
        // </ summary>
        public SirenPropertyType_t Type
        {
            get
            {
                // The getter ignores what was last assigned and recomputes from
                // SelectedPropertyType on every read, writing the result back into _type. With no
                // selection it reports TOGGLE. Bindings that read Type therefore also refresh
                // _type, which the setter uses as the previous type.
                if (SelectedPropertyType != null)
                {
                    if (SelectedPropertyType.Key == "STEP")
                    {
                        _type = SirenPropertyType_t.STEP;
                    }
                    else if (SelectedPropertyType.Key == "MOMENTARY")
                    {
                        _type = SirenPropertyType_t.MOMENTARY;
                    }
                    else
                    {
                        _type = SirenPropertyType_t.TOGGLE;
                    }
                }
                else
                {
                    _type = SirenPropertyType_t.TOGGLE;
                }
                return _type;
            }
            set
            {
                // oldType is whatever _type held before this call, set either by an earlier setter
                // call or by the last getter read. It decides below whether the tree is cleaned.
                var oldType = _type;
                _type = value;
                // The rest of the setter runs only while a panel input is selected, that is while
                // Btn_Selected is non-empty. Otherwise the value is stored and only the change
                // notification follows.
                if (!string.IsNullOrEmpty(value.ToString()) && !string.IsNullOrEmpty(ViewModelLocator.Instance.PA640ViewModelInstance.Btn_Selected))
                {
                    // STEP shows the step count and double-press controls on this view model and
                    // on the PA640 view model, and hides the PA640 on/off button. It then selects
                    // the PropertySteps entry with ID 2; that PropertyStep setter sets
                    // NumberOfSteps to 2, which rebuilds the siren steps. Setting STEP therefore
                    // resets the count to 2.
                    if (_type.ToString() == Convert.ToString(SirenPropertyType_t.STEP))
                    {
                        ViewModelLocator.Instance.PA640ViewModelInstance.NumberOfStepVisibility = Visibility.Visible;
                        NumberOfStepVisibility = Visibility.Visible;
                        IsDoublePressVisibility = Visibility.Visible;
                        ViewModelLocator.Instance.PA640ViewModelInstance.PA640OnOffButtonVisibility = Visibility.Hidden;
                        PropertyStep = PropertySteps.Where(x => x.ID == 2).FirstOrDefault();
                    }
                    else
                    {
                        // Other types first drop the step state. RemoveStepFunctions clears double
                        // press and removes the step-count and step-off children from the tree.
                        // Then the step controls are collapsed and the on/off button is shown
                        // again.
                        RemoveStepFunctions();
                        ViewModelLocator.Instance.PA640ViewModelInstance.NumberOfStepVisibility = Visibility.Collapsed;
                        NumberOfStepVisibility = Visibility.Collapsed;
                        IsDoublePressVisibility = Visibility.Collapsed;
                        ViewModelLocator.Instance.PA640ViewModelInstance.PA640OnOffButtonVisibility = Visibility.Visible;
                    }

                    // Only a real change of type cleans the tree and rebinds the tabs. Setting the
                    // same type again keeps the existing functions but still rewrites the Type
                    // line and saves color states.
                    if (oldType != value)
                    {
                        //clesn up all tree
                        ViewModelLocator.Instance.MainViewModelInstance.CleanTreeandFunctions(value);
                        // The tabs drop the picks of the old type and show the state or step the panel shows.
                        ViewModelLocator.Instance.PA640ViewModelInstance.BindOpenInput(Session.ButtonStatus);
                    }
                    // The Type line uses the description when DescriptionToEnum returns one,
                    // otherwise the member name, such as "Type: MOMENTARY".
                    string descr = DescriptionToEnum.GetDescription(value);
                    if (!string.IsNullOrEmpty(descr))
                    {
                        // Writes "Type: ..." with ConfigId 3. The inline assignment also changes
                        // this instance's _configId field, as does every FunctArrayIndex call here
                        // that passes "_configId = ...".
                        MainViewModel.Instance.FunctArrayIndex(0, $"Type: {descr}", "", _configId = (int)TreeItem.Type, "");
                    }
                    else
                    {
                        MainViewModel.Instance.FunctArrayIndex(0, $"Type: {Convert.ToString(value)}", "", _configId = (int)TreeItem.Type, "");
                    }

                    // Pushes the LED color and state defaults again, because STEP writes them once
                    // per step while other types write one ON pair and one OFF pair.
                    ButtonGlobalSettingsSave();
                }
                RaisePropertyChanged(() => Type);
            }
        }

        private bool _isEnabled;
        //This fiels store value of combobox for enable or disable units.
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
                // Writes an Enabled or Disabled line on every assignment, even when the value has
                // not changed. The line starts with the current ButtonName, as in "<name> :
                // Enabled".
                if (value)
                    MainViewModel.Instance.FunctArrayIndex(0, $"{ButtonName} : Enabled", "", _configId = (int)TreeItem.IsEnabled, "");
                else
                    MainViewModel.Instance.FunctArrayIndex(0, $"{ButtonName} : Disabled", "", _configId = (int)TreeItem.IsEnabled, "");
            }
        }

        private int? _priority;
        //This properties store number of priority in integer value
        public int? Priority
        {
            get { return _priority; }
            set
            {
                _priority = value;
                RaisePropertyChanged(() => Priority);
                // Only non-null values reach the tree: 3 writes "Priority 3", while null is only
                // stored and announced.
                if (value.HasValue)
                    MainViewModel.Instance.FunctArrayIndex(0, $"Priority {value.Value}", "", _configId = (int)TreeItem.Priority, "");
            }
        }

        /// <summary>
        /// Defaults to 2, the same count the Type setter selects for STEP.
        /// </summary>
        private int? _numberOfSteps = 2;
        //This properties store number of steps in integer value
        public int? NumberOfSteps
        {
            get { return _numberOfSteps; }
            set
            {
                _numberOfSteps = value;
                RaisePropertyChanged(() => NumberOfSteps);
                if (value.HasValue)
                {
                    // Counts above 8 are rejected. A message is shown and the property is reset to
                    // null through this same setter, which announces the change again and does
                    // nothing more for null. For example, 9 shows the message and ends as null.
                    if (value.Value > 8)
                    {
                        MessageBox.Show("Please enter value less then 8.");
                        NumberOfSteps = null;
                        return;
                    }

                    // Order matters here. The siren step functions are rebuilt first, then the
                    // tabs rebind to the new step list, then color states are saved against it,
                    // and only after that are the tree lines written.
                    MainViewModel.Instance.AddPA640SirenFunctionSteps();
                    // The tabs show the picks of the step the rebuilt step list selects (STEP 1).
                    if (!string.IsNullOrEmpty(ViewModelLocator.Instance.PA640ViewModelInstance.Btn_Selected))
                    {
                        ViewModelLocator.Instance.PA640ViewModelInstance.BindOpenInput(Session.ButtonStatus);
                    }
                    ButtonGlobalSettingsSave();
                    // The step count lines are written only for the STEP type. Without double
                    // press an OFF-step count of 0 is written as well, though NumberOfOffSteps
                    // itself is not changed here.
                    if (Type == SirenPropertyType_t.STEP)
                    {
                        MainViewModel.Instance.FunctArrayIndex(0, $"Number of Steps {value.Value}", "", _configId = (int)TreeItem.NumberOfSteps, "");
                        if (!IsDoublePress)
                        {
                            MainViewModel.Instance.FunctArrayIndex(0, $"Number of OFF Steps {0}", "", _configId = (int)TreeItem.NumberOfOffSteps, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds 2 with double press and 0 without, as set by IsDoublePress. Assigning it directly
        /// writes no tree line.
        /// </summary>
        private int? _numberOfOffSteps;
        //This properties store number of off steps in integer value
        public int? NumberOfOffSteps
        {
            get { return _numberOfOffSteps; }
            set
            {
                _numberOfOffSteps = value;
                RaisePropertyChanged(() => NumberOfOffSteps);
            }
        }

        private bool _isDoublePress;
        public bool IsDoublePress
        {
            get { return _isDoublePress; }
            set
            {
                _isDoublePress = value;
                // Double press sets the OFF-step count to 2, otherwise 0. Every assignment writes
                // "Number of OFF Steps 2" or "Number of OFF Steps 0", before this property's own
                // change notification.
                if (_isDoublePress)
                {
                    NumberOfOffSteps = 2;
                }
                else
                {
                    NumberOfOffSteps = 0;
                }
                MainViewModel.Instance.FunctArrayIndex(0, $"Number of OFF Steps {NumberOfOffSteps}", "", _configId = (int)TreeItem.NumberOfOffSteps, "");
                RaisePropertyChanged(() => IsDoublePress);
            }
        }

        /// <summary>
        /// Duration in seconds. A non-null assignment writes a line such as "Beep Enabled 0.1
        /// Seconds"; null is only stored.
        /// </summary>
        private double? _beepEnabled = 0.00;
        public double? BeepEnabled
        {
            get { return _beepEnabled; }
            set
            {
                _beepEnabled = value;
                RaisePropertyChanged(() => BeepEnabled);
                if (value.HasValue)
                    MainViewModel.Instance.FunctArrayIndex(0, $"Beep Enabled {value} Seconds", "", _configId = (int)TreeItem.BeepEnabled, "");
            }
        }

        /// <summary>
        /// Follows the same pattern as BeepEnabled. IsBeepReminderEnabled sets 10 seconds when
        /// turned on, which writes "Beep reminder 10 Seconds".
        /// </summary>
        private double? _beepReminder = 0.00;
        public double? BeepReminder
        {
            get { return _beepReminder; }
            set
            {
                _beepReminder = value;
                RaisePropertyChanged(() => BeepReminder);
                if (value.HasValue)
                    MainViewModel.Instance.FunctArrayIndex(0, $"Beep reminder {value.Value} Seconds", "", _configId = (int)TreeItem.BeepReminder, "");
            }
        }

        /// <summary>
        /// IsDelayOnTimerEnabled sets 8 seconds when turned on and 0 when turned off. Each non-null
        /// value writes a Delay ON timer line.
        /// </summary>
        private double? _delayOnTimer = 0.00;
        public double? DelayOnTimer
        {
            get { return _delayOnTimer; }
            set
            {
                _delayOnTimer = value;
                RaisePropertyChanged(() => DelayOnTimer);
                if (value.HasValue)
                    MainViewModel.Instance.FunctArrayIndex(0, $"Delay ON timer {value.Value} Seconds", "", _configId = (int)TreeItem.DelayOnTimer, "");
            }
        }

        /// <summary>
        /// IsDelayOffTimerrEnabled sets 8 seconds when turned on and 0 when turned off. Each
        /// non-null value writes a Delay OFF timer line.
        /// </summary>
        private double? _delayOffTimer = 0.00;
        public double? DelayOffTimer
        {
            get { return _delayOffTimer; }
            set
            {
                _delayOffTimer = value;
                RaisePropertyChanged(() => DelayOffTimer);
                if (value.HasValue)
                    MainViewModel.Instance.FunctArrayIndex(0, $"Delay OFF timer {value.Value} Seconds", "", _configId = (int)TreeItem.DelayOffTimer, "");
            }
        }

        private ObservableCollection<PrimaryOperatorModel> _relationOperators;
        public ObservableCollection<PrimaryOperatorModel> RelationOperators
        {
            get
            {
                // Filled on first read from the open ButtonConfig's GetPrimaryOperators, so the
                // open config must exist by then. DefaultPrimaryOperator replaces the list for
                // battery-voltage inputs.
                if (_relationOperators == null)
                {
                    _relationOperators = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.GetPrimaryOperators();
                }
                return _relationOperators;
            }
            set
            {
                _relationOperators = value;
                RaisePropertyChanged(() => RelationOperators);
            }
        }

        private PrimaryOperatorModel _primaryOperator;
        public PrimaryOperatorModel PrimaryOperator
        {
            get
            {
                // A null operator is refilled on read with the first entry of RelationOperators.
                // This goes straight to the field, so it writes no tree line.
                if (_primaryOperator == null)
                {
                    _primaryOperator = RelationOperators.FirstOrDefault();
                }
                return _primaryOperator;
            }
            set
            {
                _primaryOperator = value;
                RaisePropertyChanged(() => PrimaryOperator);
                // Null writes nothing. Otherwise the line carries the description, or the object's
                // ToString when the description is empty.
                if (value != null)
                {
                    string desc = value.Description;
                    if (!string.IsNullOrEmpty(desc))
                    {
                        MainViewModel.Instance.FunctArrayIndex(0, $"Primary Operator : {desc}", "", _configId = (int)TreeItem.PrimaryOper, "");
                    }
                    else
                    {
                        MainViewModel.Instance.FunctArrayIndex(0, $"Primary Operator : {value.ToString()}", "", _configId = (int)TreeItem.PrimaryOper, "");
                    }
                }
            }
        }

        #region PropertySteps
        private ObservableCollection<PropertySteps> _propertySteps;
        public ObservableCollection<PropertySteps> PropertySteps
        {
            get
            {
                // Filled on first read from the open ButtonConfig's GetPropertySteps. The Type
                // setter looks up its entry with ID 2 in this list.
                if (_propertySteps == null)
                {
                    _propertySteps = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.GetPropertySteps();
                }
                return _propertySteps;
            }
            set
            {
                _propertySteps = value;
                RaisePropertyChanged(() => PropertySteps);
            }
        }

        private PropertySteps _propertyStep;
        /// <summary>
        /// Gets or sets the property step.
        /// </summary>
        /// <value>
        /// The property step.
        /// </value>
        public PropertySteps PropertyStep
        {
            get
            {
                return _propertyStep;
            }
            set
            {
                _propertyStep = value;
                RaisePropertyChanged(() => PropertyStep);
                // A step entry's ID doubles as the step count. Picking ID 4 sets NumberOfSteps to
                // 4, which rebuilds the steps and saves color states; the save below then runs
                // once more with PropertyStep already set. Null is only stored and announced.
                if (value != null)
                {
                    NumberOfSteps = value.ID;
                    ButtonGlobalSettingsSave();
                }
            }
        }
        #endregion

        #region CAN Event Values

        private string _canEventValueTextValue;
        /// <summary>
        /// Gets or sets the can event value text value.
        /// </summary>
        /// <value>
        /// The can event value text value.
        /// </value>
        public string CanEventValueTextValue
        {
            get
            {
                return _canEventValueTextValue;
            }
            set
            {
                _canEventValueTextValue = value;
                int primaryVal = 0;
                // Text that is empty or not a whole number becomes 0, because TryParse leaves the
                // out value at 0 on failure. "12" gives 12, while "abc" and "" give 0.
                // PrimaryValue is set first and writes its own line.
                if (!string.IsNullOrEmpty(_canEventValueTextValue))
                {
                    int.TryParse(_canEventValueTextValue, out primaryVal);
                }
                PrimaryValue = primaryVal;
                // With CAN properties visible, a second Primary Value line with the same TreeItem
                // id follows. It joins the signal and the raw text with no separator, so signal
                // "S" and text "12" give "Primary Value : S12".
                if (!string.IsNullOrEmpty(_canEventValueTextValue) && IsCANPropertiesVisible)
                {
                    MainViewModel.Instance.FunctArrayIndex(0, $"Primary Value : {SelectedCANSignal + _canEventValueTextValue}", "", _configId = (int)TreeItem.PrimaryValue, "");
                }
                RaisePropertyChanged(() => CanEventValueTextValue);
            }
        }

        /// <summary>
        /// Besides showing the CAN controls, this gates the extra Primary Value line written by
        /// CanEventValueTextValue.
        /// </summary>
        private bool _isCANPropertiesVisible;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is can properties visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is can properties visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsCANPropertiesVisible
        {
            get
            {
                return _isCANPropertiesVisible;
            }
            set
            {
                _isCANPropertiesVisible = value;
                RaisePropertyChanged(() => IsCANPropertiesVisible);
            }
        }

        private string _selectedCANSignal;
        /// <summary>
        /// Gets or sets the selected can signal.
        /// </summary>
        /// <value>
        /// The selected can signal.
        /// </value>
        public string SelectedCANSignal
        {
            get
            {
                return _selectedCANSignal;
            }
            set
            {
                _selectedCANSignal = value;
                RaisePropertyChanged(() => SelectedCANSignal);
            }
        }

        private CANEventValues _selectedVehicleEventValue;
        /// <summary>
        /// Gets or sets the selected vehicle event value.
        /// </summary>
        /// <value>
        /// The selected vehicle event value.
        /// </value>
        public CANEventValues SelectedVehicleEventValue
        {
            get
            {
                return _selectedVehicleEventValue;
            }
            set
            {
                _selectedVehicleEventValue = value;
                // The value goes to the PrimaryValue of the open ButtonConfig's
                // PropertiesConfiguration, which need not be this instance. The field is set
                // first, so when it is this instance the PrimaryValue setter already sees the new
                // description. Null leaves PrimaryValue unchanged.
                if (_selectedVehicleEventValue != null)
                {
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.PrimaryValue = _selectedVehicleEventValue.Value;
                }
                RaisePropertyChanged(() => SelectedVehicleEventValue);
            }
        }

        private bool _IsPA640BatteryVDetect;
        public bool IsPA640BatteryVDetect
        {
            get
            {
                // Each read copies the live PA640BatteryVDetect flag into the field, so a value
                // assigned through the setter lasts only until the next read.
                return _IsPA640BatteryVDetect = ViewModelLocator.Instance.PA640ViewModelInstance.PA640BatteryVDetect;
            }
            set
            {
                _IsPA640BatteryVDetect = value;
                RaisePropertyChanged(() => IsPA640BatteryVDetect);
            }
        }

        private PrimaryOperatorModel _selectedBatteryVoltagePrimaryValue;
        public PrimaryOperatorModel SelectedBatteryVoltagePrimaryValue
        {
            get
            {
                return _selectedBatteryVoltagePrimaryValue;
            }
            set
            {
                _selectedBatteryVoltagePrimaryValue = value;
                RaisePropertyChanged(() => SelectedBatteryVoltagePrimaryValue);

                if (_selectedBatteryVoltagePrimaryValue != null)
                {
                    // Key is parsed as an int for PrimaryValue, so the entries offered here need
                    // integer text keys. Convert.ToInt32 throws FormatException on text like
                    // "REL_EQUAL" and returns 0 for a null key. The field is set first, so the
                    // PrimaryValue setter can write this entry's description.
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.PrimaryValue = Convert.ToInt32(_selectedBatteryVoltagePrimaryValue.Key);
                }
            }
        }

        private bool _isCANEventValueSelectionVisible;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is can event value selection visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is can event value selection visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsCANEventValueSelectionVisible
        {
            get
            {
                return _isCANEventValueSelectionVisible;
            }
            set
            {
                _isCANEventValueSelectionVisible = value;
                RaisePropertyChanged(() => IsCANEventValueSelectionVisible);
            }
        }

        /// <summary>
        /// Choices for SelectedVehicleEventValue; the chosen entry's Value becomes PrimaryValue.
        /// </summary>
        private ObservableCollection<CANEventValues> _canEventValueSelection;
        /// <summary>
        /// Gets or sets the can event value selection.
        /// </summary>
        /// <value>
        /// The can event value selection.
        /// </value>
        public ObservableCollection<CANEventValues> CanEventValueSelection
        {
            get
            {
                return _canEventValueSelection;
            }
            set
            {
                _canEventValueSelection = value;
                RaisePropertyChanged(() => CanEventValueSelection);
            }
        }

        /// <summary>
        /// Choices for SelectedBatteryVoltagePrimaryValue; the chosen entry's Key text becomes
        /// PrimaryValue.
        /// </summary>
        private ObservableCollection<PrimaryOperatorModel> _BatteryVoltagePrimaryValue;
        public ObservableCollection<PrimaryOperatorModel> BatteryVoltagePrimaryValue
        {
            get
            {
                return _BatteryVoltagePrimaryValue;
            }
            set
            {
                _BatteryVoltagePrimaryValue = value;
                RaisePropertyChanged(() => BatteryVoltagePrimaryValue);
            }
        }
        #endregion

        private int? _primaryValue;
        public int? PrimaryValue
        {
            get
            {
                return _primaryValue;
            }
            set
            {
                _primaryValue = value;
                RaisePropertyChanged(() => PrimaryValue);
                // Null writes nothing. Otherwise the text is chosen in this order: the selected
                // battery-voltage description while battery detect is on, then the CAN signal
                // joined to the vehicle event description, and last the plain number, as in
                // "Primary Value : 5".
                if (value != null)
                {
                    if (ViewModelLocator.Instance.PA640ViewModelInstance.PA640BatteryVDetect && SelectedBatteryVoltagePrimaryValue != null && !string.IsNullOrEmpty(SelectedBatteryVoltagePrimaryValue.Description))
                    {
                        MainViewModel.Instance.FunctArrayIndex(0, $"Primary Value : {SelectedBatteryVoltagePrimaryValue.Description}", "", _configId = (int)TreeItem.PrimaryValue, "");
                    }
                    else if (SelectedVehicleEventValue != null && !string.IsNullOrEmpty(SelectedCANSignal))
                    {
                        MainViewModel.Instance.FunctArrayIndex(0, $"Primary Value : {SelectedCANSignal + SelectedVehicleEventValue.Description}", "", _configId = (int)TreeItem.PrimaryValue, "");
                    }
                    else
                    {
                        MainViewModel.Instance.FunctArrayIndex(0, $"Primary Value : {value.Value}", "", _configId = (int)TreeItem.PrimaryValue, "");
                    }
                }
            }
        }

        #region Beep Configration

        private bool _isBeepEnabled;
        public bool IsBeepEnabled
        {
            get { return _isBeepEnabled; }
            set
            {
                _isBeepEnabled = value;
                // Turning beep on sets a default of 0.10 seconds, and turning it off sets 0.00.
                // Any duration entered in between is replaced. BeepEnabled writes its tree line
                // before this property's own change notification.
                if (!_isBeepEnabled)
                {
                    BeepEnabled = 0.00;
                }
                else
                {
                    BeepEnabled = 0.10;
                }
                RaisePropertyChanged(() => IsBeepEnabled);
            }
        }

        private bool _isBeepReminderEnabled;
        public bool IsBeepReminderEnabled
        {
            get { return _isBeepReminderEnabled; }
            set
            {
                _isBeepReminderEnabled = value;
                // Turning the reminder on sets 10 seconds, and turning it off sets 0.
                if (!_isBeepReminderEnabled)
                {
                    BeepReminder = 0.00;
                }
                else
                {
                    BeepReminder = 10.00;
                }
                RaisePropertyChanged(() => IsBeepReminderEnabled);
            }
        }

        private bool _isDelayOnTimerEnabled;
        public bool IsDelayOnTimerEnabled
        {
            get { return _isDelayOnTimerEnabled; }
            set
            {
                _isDelayOnTimerEnabled = value;
                // Turning the delay on sets 8 seconds, and turning it off sets 0.
                if (!_isDelayOnTimerEnabled)
                {
                    DelayOnTimer = 0.00;
                }
                else
                {
                    DelayOnTimer = 8.00;
                }
                RaisePropertyChanged(() => IsDelayOnTimerEnabled);
            }
        }

        private bool _isDelayOffTimerrEnabled;
        public bool IsDelayOffTimerrEnabled
        {
            get { return _isDelayOffTimerrEnabled; }
            set
            {
                _isDelayOffTimerrEnabled = value;
                // Turning the OFF delay on sets 8 seconds, and turning it off sets 0.
                if (!_isDelayOffTimerrEnabled)
                {
                    DelayOffTimer = 0.00;
                }
                else
                {
                    DelayOffTimer = 8.00;
                }
                RaisePropertyChanged(() => IsDelayOffTimerrEnabled);
            }
        }

        // < summary>
        //This fields stores the visibility of colorstate part of Button.
        // </ summary>
        private bool _isColorStateVisible;
        /// <summary>
        /// Gates the color/state saves. ButtonGlobalSettingsSave and the four Default*Button*
        /// setters save only while this instance's flag is true. SetDefaultColorStateValues reads
        /// the flag from the open config's instance.
        /// </summary>
        public bool IsColorStateVisible
        {
            get
            {
                return _isColorStateVisible;
            }
            set
            {
                _isColorStateVisible = value;
                RaisePropertyChanged(() => IsColorStateVisible);
            }
        }

        // < summary>
        //This fields stores the visibility of set button state checkBox
        // </ summary>
        private bool _isButtonStateVisible;
        /// <summary>
        /// When color is hidden, ButtonGlobalSettingsSave falls back to the state-only path only
        /// while this is true.
        /// </summary>
        public bool IsButtonStateVisible
        {
            get
            {
                return _isButtonStateVisible;
            }
            set
            {
                _isButtonStateVisible = value;
                RaisePropertyChanged(() => IsButtonStateVisible);
            }
        }

        // < summary>
        //This fields stores the visibility of set button color checkBox
        // </ summary>
        private bool _isButtonColorVisible;
        public bool IsButtonColorVisible
        {
            get
            {
                // Reading also refreshes the checkbox label, so CheckBoxContent announces a change
                // on every read. True gives "Set Custom LED State and Color", and false gives "Set
                // Custom LED State".
                CheckBoxContent = "Set Custom LED State and Color";
                if (_isButtonColorVisible == false)
                {
                    CheckBoxContent = "Set Custom LED State";
                }
                return _isButtonColorVisible;
            }
            set
            {
                _isButtonColorVisible = value;
                // The setter sets the same label before notifying, so the label is right even if
                // the getter is never read.
                CheckBoxContent = "Set Custom LED State and Color";
                if (_isButtonColorVisible == false)
                {
                    CheckBoxContent = "Set Custom LED State";
                }
                RaisePropertyChanged(() => IsButtonColorVisible);
            }
        }

        #endregion

        private Visibility _sirenShutdownVisibility;
        public Visibility SirenShutdownVisibility
        {
            get
            {
                // The constructor sets this and BatteryThresholdVisibility from the PA640 detect
                // flags.
                return _sirenShutdownVisibility;
            }
            set
            {
                _sirenShutdownVisibility = value;
                RaisePropertyChanged(() => SirenShutdownVisibility);
            }
        }

        private Visibility _batteryThresholdVisibility;
        public Visibility BatteryThresholdVisibility
        {
            get
            {
                return _batteryThresholdVisibility;
            }
            set
            {
                _batteryThresholdVisibility = value;
                RaisePropertyChanged(() => BatteryThresholdVisibility);
            }
        }

        // < summary>
        //This fields stores the visibility of number of steps grid and input controller grid
        // </ summary>
        private Visibility _numberOfStepVisibility = Visibility.Collapsed;
        public Visibility NumberOfStepVisibility
        {
            get
            {
                // Starts collapsed. The Type setter shows it for STEP and collapses it otherwise,
                // in step with the same property on the PA640 view model.
                return _numberOfStepVisibility;
            }
            set
            {
                _numberOfStepVisibility = value;
                RaisePropertyChanged(() => NumberOfStepVisibility);
            }
        }

        // < summary>
        //This fields stores the visibility of number of steps grid
        // </ summary>
        private Visibility _isDoublePressVisibility = Visibility.Collapsed;
        public Visibility IsDoublePressVisibility
        {
            get
            {
                // Shown and collapsed together with NumberOfStepVisibility by the Type setter.
                return _isDoublePressVisibility;
            }
            set
            {
                _isDoublePressVisibility = value;
                RaisePropertyChanged(() => IsDoublePressVisibility);
            }
        }

        // < summary>
        //This fields stores the visibility of Momenttory type step option
        // </ summary>
        private Visibility _rbMomentoryVisibility;
        public Visibility RBMomentoryVisibility
        {
            get
            {
                return _rbMomentoryVisibility;
            }
            set
            {
                _rbMomentoryVisibility = value;
                RaisePropertyChanged(() => RBMomentoryVisibility);
            }
        }

        // < summary>
        //This fields stores the visibility of Timer
        // </ summary>
        private Visibility _timerVisiblity = Visibility.Collapsed;
        public Visibility TimerVisiblity
        {
            get
            {
                return _timerVisiblity;
            }
            set
            {
                _timerVisiblity = value;
                RaisePropertyChanged(() => TimerVisiblity);
            }
        }

        private RelayCommand<object> _buttonStatusConfigurationClickCommand;
        /// <summary>
        /// Gets the PropertyConfiguration command.
        /// </summary>
        /// <value>
        /// The PropertyConfiguration command.
        /// </value>
        public RelayCommand<object> ButtonStatusConfigurationClickCommand
        {
            get
            {
                // Created once on first read and cached. The click is passed, with its parameter,
                // to the PA640 view model's command of the same name.
                return _buttonStatusConfigurationClickCommand
                    ?? (_buttonStatusConfigurationClickCommand = new RelayCommand<object>((obj) =>
                    {
                        ViewModelLocator.Instance.PA640ViewModelInstance.ButtonStatusConfigurationClickCommand.Execute(obj);
                    }));
            }
        }

        private RelayCommand<object> _beepEnabledConfigurationClickCommand;
        /// <summary>
        /// Gets the BeepEnabledConfigutation command.
        /// </summary>
        /// <value>
        /// The BeepEnabledConfigutation command.
        /// </value>
        public RelayCommand<object> BeepEnabledConfigurationClickCommand
        {
            get
            {
                return _beepEnabledConfigurationClickCommand
                    ?? (_beepEnabledConfigurationClickCommand = new RelayCommand<object>((obj) =>
                    {
                        BeepEnabledConfiguration(obj);
                    }));
            }
        }

        private RelayCommand<object> _beepReminderConfigurationClickCommand;
        /// <summary>
        /// Gets the BeepReminderConfiguration command.
        /// </summary>
        /// <value>
        /// The BeepReminderConfiguration command.
        /// </value>
        public RelayCommand<object> BeepReminderConfigurationClickCommand
        {
            get
            {
                return _beepReminderConfigurationClickCommand
                    ?? (_beepReminderConfigurationClickCommand = new RelayCommand<object>((obj) =>
                    {
                        BeepReminderConfiguration(obj);
                    }));
            }
        }

        private RelayCommand<object> _buttonControlRadioSelectionChangedCommand;
        /// <summary>
        /// Gets the ButtonControlRadioSelectionChanged command.
        /// </summary>
        /// <value>
        /// The ButtonControlRadioSelectionChanged command.
        /// </value>
        public RelayCommand<object> ButtonControlRadioSelectionChangedCommand
        {
            get
            {
                return _buttonControlRadioSelectionChangedCommand
                    ?? (_buttonControlRadioSelectionChangedCommand = new RelayCommand<object>((obj) =>
                    {
                        // The command parameter is the description of a ButtonControlType member.
                        // It is turned back into the enum value before MainViewModel handles the
                        // change.
                        var value = DescriptionToEnum.GetValueFromDescription<ButtonControlType>(obj);
                        MainViewModel.Instance.ButtonControlRadioSelectionChangedCommand.Execute(value);
                    }));
            }
        }

        #endregion

        #region Command implementation

        /// <summary>
        /// Beepenabled configuration.
        /// </summary>
        /// <param name="objItem">The object item.</param> 
        private void BeepEnabledConfiguration(object objItem)
        {
        }
        /// <summary>
        /// Beepreminders configuration.
        /// </summary>
        /// <param name="objItem">The object item.</param> 
        private void BeepReminderConfiguration(object objItem)
        {
        }

        #endregion

        private void SetSirenShutdownValue()
        {
            // Saves only when the value is above -1, so the -1 set by ClearCheckBox is skipped,
            // and only while the session button status is OFF. A failed save shows the
            // FunctionConfiguration error message, but the value stays as set.
            if (SirenShutDownValue > -1 && Session.ButtonStatus == PA640ButtonStatus.Set_State_as_OFF)
            {
                if (!Save_SirenShutdown())
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
        }

        public bool Save_SirenShutdown()
        {
            // Existing siren shutdown entries under the Inputs function are cleared before the new
            // one is saved. The result is SaveFunction's success flag.
            FunctionConfiguration.Instance.ClearTreeItemsByMainSirenFunctionId((int)MainSirenFunctionId.Inputs, (int)FunctionBlockId.Siren_Shutdown);
            var function = GetSirenFunctions(MiscellaneousFunctions.Siren_Shutdown_Threshold);
            return FunctionConfiguration.Instance.SaveFunction(function.Item1, function.Item2, (int)FunctionBlockId.Siren_Shutdown, (int)MainSirenFunctionId.Inputs, true);
        }

        /// <summary>
        /// Builds the function and sub-item pair for a miscellaneous function. The function name
        /// comes from the enum member's Display attribute, and the sub-item is a checked
        /// Serial_Launch block whose ParentID is the enum value. Only Siren_Shutdown_Threshold gets
        /// a PID, a name and data; any other title returns a sub-item without them.
        /// </summary>
        public Tuple<SirenFunctions, SubItems> GetSirenFunctions(MiscellaneousFunctions title)
        {
            SirenFunctions function = new SirenFunctions();
            function.Name = title.GetAttributeOfType<DisplayAttribute>().Name;

            SubItems subItem = new SubItems();
            subItem.MID = (byte)Blocks.Serial_Launch;
            subItem.ParentID = (int)title;
            subItem.IsChecked = true;

            if (title == MiscellaneousFunctions.Siren_Shutdown_Threshold)
            {
                subItem.PID = 0xD6;
                // The value is shown as text with no decimals and stored in the data byte after
                // rounding, so 12.6 gives the name "13" and the data 13. Convert.ToByte throws
                // OverflowException for values that round outside 0 to 255.
                subItem.Name = Convert.ToDouble(SirenShutDownValue).ToString("N0");
                subItem.Data = Convert.ToByte(SirenShutDownValue);
            }

            return new Tuple<SirenFunctions, SubItems>(function, subItem);
        }

        private string _checkBoxContent;
        /// <summary>
        /// This properties store the content of CheckBox.
        /// </summary>
        public string CheckBoxContent
        {
            get
            {
                return _checkBoxContent;
            }
            set
            {
                _checkBoxContent = value;
                RaisePropertyChanged(() => CheckBoxContent);
            }
        }

        private bool _enableGlobalSettingChecked;
        /// <summary>
        /// This properties store value that stored enable and diable globalsetting is checked or not
        /// </summary>
        public bool EnableGlobalSettingChecked
        {
            get
            {
                return _enableGlobalSettingChecked;
            }
            set
            {
                _enableGlobalSettingChecked = value;
                RaisePropertyChanged(() => EnableGlobalSettingChecked);
            }
        }


        /// <summary>
        /// Set by LEDStateColorOptionChanged: true after a checked box passes validation, false
        /// when the box is unchecked.
        /// </summary>
        private bool _ledStateColorOptionEnabled;
        /// <summary>
        /// This properties stores the enable and disable value of LED state-color option controls
        /// </summary>
        public bool LEDStateColorOptionEnabled
        {
            get
            {
                return _ledStateColorOptionEnabled;
            }
            set
            {
                _ledStateColorOptionEnabled = value;
                RaisePropertyChanged(() => LEDStateColorOptionEnabled);
            }
        }


        #region SetLEDStateColorOptionChangedCommand
        private RelayCommand<object> _setLEDStateColorOptionChangedCommand;
        /// <summary>
        ///Gets the SetLEDStateColorOptionChanged command.
        /// </summary>
        /// <value>
        /// The SetLEDStateColorOptionChanged command.
        /// </value>
        public RelayCommand<object> SetLEDStateColorOptionChangedCommand
        {
            get
            {
                return _setLEDStateColorOptionChangedCommand
                    ?? (_setLEDStateColorOptionChangedCommand = new RelayCommand<object>((obj) =>
                    {
                        LEDStateColorOptionChanged(obj);
                    }));
            }
        }
        /// <summary>
        /// Set LED state-color option changed.
        /// </summary>
        /// <param name="clickedItem">The clicked item.</param>
        /// 
        private void LEDStateColorOptionChanged(object clickedItem)
        {
            try
            {
                // The parameter must be the CheckBox itself. Anything else, or an unchecked box,
                // takes the else branch and restores the global defaults.
                CheckBox chkBox = clickedItem as CheckBox;
                if (chkBox != null && Convert.ToBoolean(chkBox.IsChecked) == true)
                {
                    // Before custom LED state is enabled, the function count is checked. If the
                    // check fails, the error is shown and the box is unchecked again, so the UI
                    // matches the disabled option.
                    bool result = FunctionConfiguration.Instance.ValidateNumberOfFunction();
                    if (result == false)
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        chkBox.IsChecked = false;
                        return;
                    }
                    else
                    {
                        LEDStateColorOptionEnabled = true;
                        // On success the option is enabled, and the defaults are loaded from
                        // global settings and from existing function steps.
                        SetDefaultColorStateValues();
                    }
                }
                else
                {
                    LEDStateColorOptionEnabled = false;
                    RemovedButtonFunction();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown, so the option stays in whatever state
                // it had reached.
                Logger.Log(ex);
            }
        }
        #endregion

        #region DefaultButtonColorList
        private List<DefaultButtonColor> _defaultButtonColorList = null;
        /// <summary>
        /// Gets or sets the default button color list.
        /// </summary>
        /// <value>
        /// The default button color list.
        /// </value>
        public List<DefaultButtonColor> DefaultButtonColorList
        {
            get
            {
                // Built on first read from InputColorList with the "OFF Color" label. Assigning
                // null rebuilds the same list, so the getter never returns null.
                if (_defaultButtonColorList == null)
                {
                    _defaultButtonColorList = StaticDataProvider.DefaultColorList(StaticDataProvider.InputColorList(), "OFF Color");
                }

                return _defaultButtonColorList;
            }
            set
            {
                _defaultButtonColorList = value;
                if (_defaultButtonColorList == null)
                {
                    _defaultButtonColorList = StaticDataProvider.DefaultColorList(StaticDataProvider.InputColorList(), "OFF Color");
                }
                RaisePropertyChanged(() => DefaultButtonColorList);
            }
        }

        private DefaultButtonColor _defaultONButtonColor;
        /// <summary>
        /// Gets or sets the default on button color.
        /// </summary>
        /// <value>
        /// The default on button color.
        /// </value>
        public DefaultButtonColor DefaultONButtonColor
        {
            get
            {
                // Never null on read, because an empty DefaultButtonColor is created the first
                // time. As a result, the color null checks in ButtonGlobalSettingsSave pass for
                // any read through this getter.
                if (_defaultONButtonColor == null)
                {
                    _defaultONButtonColor = new DefaultButtonColor();
                }
                return _defaultONButtonColor;
            }
            set
            {
                _defaultONButtonColor = value;
                // A new color pushes all color/state defaults to the panel at once, but only while
                // IsColorStateVisible is true.
                if (IsColorStateVisible == true)
                {
                    ButtonGlobalSettingsSave();
                }
                RaisePropertyChanged(() => DefaultONButtonColor);
            }
        }

        private DefaultButtonColor _defaultOFFButtonColor;
        /// <summary>
        /// Gets or sets the default off button color.
        /// </summary>
        /// <value>
        /// The default off button color.
        /// </value>
        public DefaultButtonColor DefaultOFFButtonColor
        {
            get
            {
                if (_defaultOFFButtonColor == null)
                {
                    _defaultOFFButtonColor = new DefaultButtonColor();
                }
                return _defaultOFFButtonColor;

            }
            set
            {
                _defaultOFFButtonColor = value;
                if (IsColorStateVisible == true)
                {
                    ButtonGlobalSettingsSave();
                }
                RaisePropertyChanged(() => DefaultOFFButtonColor);
            }
        }
        #endregion
        #region DefaultButtonStateList
        private List<DefaultButtonState> _defaultButtonStateList = null;
        /// <summary>
        /// Gets or sets the default button state list.
        /// </summary>
        /// <value>
        /// The default button state list.
        /// </value>
        public List<DefaultButtonState> DefaultButtonStateList
        {
            get
            {
                if (_defaultButtonStateList == null)
                {
                    // The first read builds the list with the "OFF State" label. Assigning null
                    // rebuilds it from ButtonStateList with the "ON State" label.
                    _defaultButtonStateList = StaticDataProvider.DefaultStateList(StaticDataProvider.ButtonStateList(), "OFF State");
                }

                return _defaultButtonStateList;
            }
            set
            {
                _defaultButtonStateList = value;
                if (_defaultButtonStateList == null)
                {
                    _defaultButtonStateList = StaticDataProvider.DefaultStateList(StaticDataProvider.ButtonStateList(), "ON State");
                }
                RaisePropertyChanged(() => DefaultButtonStateList);
            }
        }
        private DefaultButtonState _defaultONButtonState;
        /// <summary>
        /// Gets or sets the default on button state.
        /// </summary>
        /// <value>
        /// The default on button state.
        /// </value>
        public DefaultButtonState DefaultONButtonState
        {
            get
            {
                // Unlike the color properties, the state can read as null, which skips its saves
                // in ButtonGlobalSettingsSave.
                return _defaultONButtonState;
            }
            set
            {
                _defaultONButtonState = value;
                // Like the color setters, a new state saves all defaults to the panel only while
                // IsColorStateVisible is true.
                if (IsColorStateVisible == true)
                {
                    ButtonGlobalSettingsSave();
                }
                RaisePropertyChanged(() => DefaultONButtonState);
            }
        }

        private DefaultButtonState _defaultOFFButtonState;
        /// <summary>
        /// Gets or sets the default off button state.
        /// </summary>
        /// <value>
        /// The default off button state.
        /// </value>
        public DefaultButtonState DefaultOFFButtonState
        {
            get
            {
                return _defaultOFFButtonState;
            }
            set
            {
                _defaultOFFButtonState = value;
                if (IsColorStateVisible == true)
                {
                    ButtonGlobalSettingsSave();
                }
                RaisePropertyChanged(() => DefaultOFFButtonState);
            }
        }
        #endregion

        /// <summary>
        /// Sets the default color state values.
        /// </summary>
        public void SetDefaultColorStateValues()
        {
            // Works on the open ButtonConfig's PropertiesConfiguration, which may be a different
            // instance. It does nothing unless that model shows the color/state section.
            PropertiesConfigurationViewModel model = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration;

            if (model.IsColorStateVisible == true)
            {
                var settings = LazyInstance<GlobalSettingsTask>.Instance.GetGlobalSettings();

                // The values come from three sources in turn: these literals, then the global
                // settings below, then any matching existing function steps. Each later source
                // overwrites the earlier one.
                string buttonColorON = "blue";
                string buttonColorOFF = "red";
                string buttonStateON = "on";
                string buttonStateOFF = "off";

                foreach (GlobalSettings s in settings)
                {
                    if (s.Key == Convert.ToString(GlobalSettingType.Button_Color_ON))
                    {
                        // Global setting descriptions are lowercased to match the lowercase
                        // lookups at the end.
                        buttonColorON = s.Description.ToLower();
                    }
                    else if (s.Key == Convert.ToString(GlobalSettingType.Button_Color_OFF))
                    {
                        buttonColorOFF = s.Description.ToLower();
                    }
                    else if (s.Key == Convert.ToString(GlobalSettingType.Button_State_ON))
                    {
                        buttonStateON = s.Description.ToLower();
                    }
                    else if (s.Key == Convert.ToString(GlobalSettingType.Button_State_OFF))
                    {
                        buttonStateOFF = s.Description.ToLower();
                    }
                }
                var list = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.ToList();

                string ojbParentTitle = "Color and State";
                // Only steps under the section for the current mode are read: "Color and State"
                // when color is shown, "Button State" otherwise.
                if (model.IsButtonColorVisible == false)
                {
                    ojbParentTitle = "Button State";
                }
                list = list.Where(x => x.ParentTitle == ojbParentTitle).ToList();
                if (list != null && list.Count > 0)
                {
                    foreach (CommonModel item in list)
                    {

                        // FunctData is written in binary and left-padded to eight characters, most
                        // significant bit first; only the first eight characters are read. For
                        // example, 5 becomes "101" and then "00000101", giving state bits 0,0 and
                        // color bits 0,0,0,1,0,1.
                        string binary = Convert.ToString(item.FunctData, 2);
                        if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                        {
                            if (binary.Length == 1)
                                binary = "0000000" + binary;

                            if (binary.Length == 2)
                                binary = "000000" + binary;

                            if (binary.Length == 3)
                                binary = "00000" + binary;

                            if (binary.Length == 4)
                                binary = "0000" + binary;

                            if (binary.Length == 5)
                                binary = "000" + binary;

                            if (binary.Length == 6)
                                binary = "00" + binary;

                            if (binary.Length == 7)
                                binary = "0" + binary;

                            // The two highest bits are compared with the DAT of each
                            // ButtonStateList entry, and the remaining six with the DAT of each
                            // InputColorList entry. The first exact match wins.
                            List<InputState> inputstate = StaticDataProvider.ButtonStateList();
                            byte[] DAT_1to2 = new byte[2];
                            if (Convert.ToString(binary[0]) == "1")
                            {
                                DAT_1to2[0] = 1;
                            }
                            if (Convert.ToString(binary[1]) == "1")
                            {
                                DAT_1to2[1] = 1;
                            }

                            List<InputColor> inputcolor = StaticDataProvider.InputColorList();
                            byte[] DAT_3to8 = new byte[6];
                            if (Convert.ToString(binary[2]) == "1")
                            {
                                DAT_3to8[0] = 1;
                            }
                            if (Convert.ToString(binary[3]) == "1")
                            {
                                DAT_3to8[1] = 1;
                            }
                            if (Convert.ToString(binary[4]) == "1")
                            {
                                DAT_3to8[2] = 1;
                            }
                            if (Convert.ToString(binary[5]) == "1")
                            {
                                DAT_3to8[3] = 1;
                            }
                            if (Convert.ToString(binary[6]) == "1")
                            {
                                DAT_3to8[4] = 1;
                            }
                            if (Convert.ToString(binary[7]) == "1")
                            {
                                DAT_3to8[5] = 1;
                            }

                            // OFF and STEP OFF rows set the OFF defaults, and ON and STEP 1 rows
                            // set the ON defaults; other steps are ignored. When several rows
                            // match, the last one read wins. Colors are read only while color is
                            // shown.
                            if (item.Step == "OFF" || item.Step == "STEP OFF")
                            {
                                foreach (InputState state in inputstate)
                                {
                                    if (CommonHelpers.ByteArrayCompare(state.DAT, DAT_1to2))
                                    {
                                        buttonStateOFF = state.Title;
                                        break;
                                    }
                                }
                                if (model.IsButtonColorVisible == true)
                                {
                                    foreach (InputColor color in inputcolor)
                                    {
                                        if (CommonHelpers.ByteArrayCompare(color.DAT, DAT_3to8))
                                        {
                                            buttonColorOFF = color.ColorText;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (item.Step == "ON" || item.Step == "STEP 1")
                            {
                                foreach (InputState state in inputstate)
                                {
                                    if (CommonHelpers.ByteArrayCompare(state.DAT, DAT_1to2))
                                    {
                                        buttonStateON = state.Title;
                                        break;
                                    }
                                }

                                if (model.IsButtonColorVisible == true)
                                {
                                    foreach (InputColor color in inputcolor)
                                    {
                                        if (CommonHelpers.ByteArrayCompare(color.DAT, DAT_3to8))
                                        {
                                            buttonColorON = color.ColorText;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Each of these assignments saves to the panel, since the model's
                // IsColorStateVisible is true here. The panel is therefore written four times, and
                // only the last write has all four values in place.
                model.DefaultOFFButtonColor = StaticDataProvider.GetSelectedColorItem(DefaultButtonColorList, buttonColorOFF.ToLower());
                model.DefaultONButtonColor = StaticDataProvider.GetSelectedColorItem(model.DefaultButtonColorList, buttonColorON.ToLower());
                model.DefaultONButtonState = StaticDataProvider.GetSelectedStateItem(DefaultButtonStateList, buttonStateON.ToLower());
                model.DefaultOFFButtonState = StaticDataProvider.GetSelectedStateItem(DefaultButtonStateList, buttonStateOFF.ToLower());

            }
        }

        /// <summary>
        /// 
        /// Removesthe Function Step when CheckBox is Unchecked.
        /// <summary>
        private void RemovedButtonFunction()
        {
            // Runs only when a panel position is selected (Session.ArrayPosition 0 or more). The
            // global ON and OFF color/state pairs are passed, ON first, to
            // SetColorStateGlobalSettings for the current button status.
            if (Session.ArrayPosition >= 0)
            {
                var model = ViewModelLocator.Instance.GlobalSettingsViewModelInstance;
                List<Tuple<DefaultButtonColor, DefaultButtonState>> ButtonColorStatelist = new List<Tuple<DefaultButtonColor, DefaultButtonState>>();
                ButtonColorStatelist.Add(new Tuple<DefaultButtonColor, DefaultButtonState>(model.DefaultOnButtonColor, model.DefaultOnButtonState));
                ButtonColorStatelist.Add(new Tuple<DefaultButtonColor, DefaultButtonState>(model.DefaultOffButtonColor, model.DefaultOffButtonState));
                ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateGlobalSettings(ButtonColorStatelist, Session.ButtonStatus);
            }
        }

        /// <summary>
        /// Saves the selected ComboBox Item
        /// </summary>
        private void ButtonGlobalSettingsSave()
        {
            // Gated by this instance's IsColorStateVisible, but every value is read from the open
            // ButtonConfig's PropertiesConfiguration. Nothing is saved without a selected panel
            // position.
            if (IsColorStateVisible)
            {
                var model1 = ViewModelLocator.Instance.GlobalSettingsViewModelInstance;

                #region Button
                PropertiesConfigurationViewModel propertyConfig = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration;

                if (Session.ArrayPosition >= 0)
                {
                    if (propertyConfig.IsButtonColorVisible == true)
                    {
                        // Non-step types write one ON pair and one OFF pair with step index -1. On
                        // the color path both the state and the color must be present.
                        if (Type != SirenPropertyType_t.STEP)
                        {
                            if (propertyConfig.DefaultONButtonState != null && propertyConfig.DefaultONButtonColor != null)
                                ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateProperty(propertyConfig.DefaultONButtonColor, propertyConfig.DefaultONButtonState, PA640ButtonStatus.Set_State_as_ON, -1);

                            if (propertyConfig.DefaultOFFButtonState != null && propertyConfig.DefaultOFFButtonColor != null)
                                ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateProperty(propertyConfig.DefaultOFFButtonColor, propertyConfig.DefaultOFFButtonState, PA640ButtonStatus.Set_State_as_OFF, -1);
                        }

                        else if (Type == SirenPropertyType_t.STEP)
                        {
                            // STEP writes one pair for each step from 1 to PropertyStep.ID. The
                            // step equal to NumberOfSteps gets the OFF pair, and the others get
                            // the ON pair. With ID 3 and NumberOfSteps 3, steps 1 and 2 get ON and
                            // step 3 gets OFF; if NumberOfSteps is null, no step gets OFF.
                            if (propertyConfig.PropertyStep != null && propertyConfig.PropertyStep.ID > 0)
                            {
                                for (int i = 1; i <= propertyConfig.PropertyStep.ID; i++)
                                {
                                    if (i == propertyConfig.NumberOfSteps && propertyConfig.DefaultOFFButtonState != null && propertyConfig.DefaultOFFButtonColor != null)
                                    {
                                        ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateProperty(propertyConfig.DefaultOFFButtonColor, propertyConfig.DefaultOFFButtonState, PA640ButtonStatus.Set_State_as_OFF, i);
                                    }
                                    else
                                    {
                                        if (propertyConfig.DefaultONButtonState != null && propertyConfig.DefaultONButtonColor != null)
                                        {
                                            ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateProperty(propertyConfig.DefaultONButtonColor, propertyConfig.DefaultONButtonState, PA640ButtonStatus.Set_State_as_ON, i);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    else if (propertyConfig.IsButtonStateVisible == true)
                    {
                        // The state-only path needs just the state. The color passed along is
                        // whatever the color getter returns.
                        if (Type != SirenPropertyType_t.STEP)
                        {
                            if (propertyConfig.DefaultONButtonState != null)
                                ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateProperty(propertyConfig.DefaultONButtonColor, propertyConfig.DefaultONButtonState, PA640ButtonStatus.Set_State_as_ON, -1);

                            if (propertyConfig.DefaultOFFButtonState != null)
                                ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateProperty(propertyConfig.DefaultOFFButtonColor, propertyConfig.DefaultOFFButtonState, PA640ButtonStatus.Set_State_as_OFF, -1);
                        }
                        else if (Type == SirenPropertyType_t.STEP)
                        {
                            if (propertyConfig.PropertyStep != null && propertyConfig.PropertyStep.ID > 0)
                            {
                                for (int i = 1; i <= propertyConfig.PropertyStep.ID; i++)
                                {
                                    if (i == propertyConfig.NumberOfSteps && DefaultOFFButtonState != null)
                                        ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateProperty(propertyConfig.DefaultOFFButtonColor, propertyConfig.DefaultOFFButtonState, PA640ButtonStatus.Set_State_as_OFF, i);
                                    else
                                    {
                                        if (DefaultONButtonState != null)
                                            ViewModelLocator.Instance.PA640ViewModelInstance.SetColorStateProperty(propertyConfig.DefaultONButtonColor, propertyConfig.DefaultONButtonState, PA640ButtonStatus.Set_State_as_ON, i);
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Bind Existing  values from Function Text File in UI.
        /// </summary>
        public void BindExistingItem()
        {
            var instance = ViewModelLocator.Instance.PA640ViewModelInstance;
            // ClearCheckBox first resets the threshold to -1, a value that is never saved, so an
            // input without a stored value shows none.
            ClearCheckBox();
            // The filtered entries are copied with ToList, so the loop runs over a snapshot even
            // if FunctionStepList changes during it.
            foreach (var item in ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Siren && x.CommonMainFunctionId == (int)MainSirenFunctionId.Inputs).ToList())
            {
                // Reads the siren shutdown value from the entry Save_SirenShutdown stores (ParentId
                // Siren_Shutdown_Threshold, Id the current button status), for non-step types only.
                if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.STEP && item.Id == (int)Session.ButtonStatus && item.ParentId == (int)MiscellaneousFunctions.Siren_Shutdown_Threshold)
                {
                    SirenShutDownValue = Convert.ToDouble(item.Title);
                }

                // Entries of other button statuses are added back to the tree at the siren tree
                // index with id -1, keeping their step and parent title. Entries of the current
                // status are skipped.
                if (!string.IsNullOrEmpty(item.Title) && !string.IsNullOrEmpty(item.ParentTitle) && item.Id != (int)Session.ButtonStatus)
                {
                    ViewModelLocator.Instance.MainViewModelInstance.FunctArrayIndex(
                        ViewModelLocator.Instance.PA640SirenViewModelInstance.SirenTreeIndex,
                        item.Title,
                        "",
                        -1,
                        item.Step,
                        item.ParentTitle);
                }
            }
        }

        public void ClearCheckBox()
        {
            // -1 is the "no value" marker, which SetSirenShutdownValue does not save.
            SirenShutDownValue = -1;
        }

        /// <summary>
        /// binds Miscellaneous functions. 
        /// <summary>
        /// <param name="title">The title</param> 
        /// <param name="model">The model</param>
        private void BindMiscellaneousFunctions(MiscellaneousFunctions title, CommonModel model)
        {
            // Only the siren shutdown threshold is handled, and the model's Title must be numeric
            // text; other titles are ignored.
            if (title == MiscellaneousFunctions.Siren_Shutdown_Threshold)
            {
                SirenShutDownValue = Convert.ToDouble(model.Title);
            }
        }

        private void RemoveStepFunctions()
        {
            // Clearing double press writes a "Number of OFF Steps 0" line before the step children
            // are removed. Both removals look among the children of TreeItemsList[0], so that root
            // must exist; a child that is not found is skipped.
            IsDoublePress = false;
            var viewModel = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
            var stepOffFunction = viewModel.TreeItemsList[0].Children.Where(x => x.Id == (int)TreeItemPositions.TYPE_Child_StepOFFS).FirstOrDefault();
            if (stepOffFunction != null)
            {
                viewModel.TreeItemsList[0].Children.Remove(stepOffFunction);
            }
            var stepCountFunction = viewModel.TreeItemsList[0].Children.Where(x => x.Id == (int)TreeItemPositions.TYPE_Child_StepCount).FirstOrDefault();
            if (stepCountFunction != null)
            {
                viewModel.TreeItemsList[0].Children.Remove(stepCountFunction);
            }
        }
    }
}
