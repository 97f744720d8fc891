/*
 * Holds the vehicle picker state: it loads the active vehicles, tracks the chosen one by index,
 * and for that vehicle rebuilds its active events plus one CAN configuration row per configured
 * signal. Event and primary-value choices are written straight into the PropertiesConfiguration
 * object reached through MainViewModel's ButtonConfig. Loading starts in the constructor through
 * BindVehicleType, and each later change of SelectedVehicleIndex rebuilds the event and CAN lists.
 */
namespace RENRELIO
{
    using RENRELIO.Business;
    using RENRELIO.Business.DatabaseEntities;
    using RENRELIO.Business.Tasks;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class VehicleViewModel : ExtendedViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Construction runs BindVehicleType, so resolving this view model immediately queries the
        /// vehicle task for vehicles and events.
        /// </summary>
        public VehicleViewModel()
        {
            BindVehicleType();
        }

        #endregion

        #region Properties

        public string SelectedCANSignal = string.Empty;

        private int? _primaryEventValue;
        /// <summary>
        /// Primary Event Value
        /// </summary>
        public int? PrimaryEventValue
        {
            get { return _primaryEventValue; }
            set
            {
                _primaryEventValue = value;
                RaisePropertyChanged("PrimaryEventValue");
                // Every set, null included, is copied on to PrimaryValue of the properties
                // configuration reached through MainViewModel.
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.PrimaryValue = _primaryEventValue;
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; the index setter and BindVehicleType
        /// set it, and BindVehicleEventList reads its Id.
        /// </summary>
        public Vehicle SelectedVehicle { get; set; }

        private ObservableCollection<Vehicle> _vehicleList;
        /// <summary>
        /// Vehicle List
        /// </summary>
        public ObservableCollection<Vehicle> VehicleList
        {
            get { return _vehicleList; }
            set
            {
                _vehicleList = value;
                RaisePropertyChanged("VehicleList");
            }
        }

        private int _selectedVehicleIndex;
        /// <summary>
        /// Selected Vehicle from list
        /// </summary>
        public int SelectedVehicleIndex
        {
            get { return _selectedVehicleIndex; }
            set
            {
                _selectedVehicleIndex = value;
                RaisePropertyChanged("SelectedVehicleIndex");

                // A value of -1 (no selection) only updates the index; any other value must be a
                // valid index into VehicleList, or the indexer throws, and it replaces
                // SelectedVehicle and rebuilds both event lists.
                if (_selectedVehicleIndex > -1)
                {
                    SelectedVehicle = VehicleList[_selectedVehicleIndex];
                    Logger.WriteLine("Bind Vehicle Event Start");
                    BindVehicleEventList();
                    Logger.WriteLine("Bind Vehicle Event End");
                }
            }
        }

        private ObservableCollection<VehicleEvents> _vehicleEventList;
        /// <summary>
        /// Vehicle Event List
        /// </summary>
        public ObservableCollection<VehicleEvents> VehicleEventList
        {
            get { return _vehicleEventList; }
            set
            {
                _vehicleEventList = value;
                RaisePropertyChanged("VehicleEventList");
            }
        }

        /// <summary>
        /// Sets Vehicle Event
        /// </summary>
        /// <param name="SelectedVehicleEvent"></param>
        public void SetVehicleEvent(VehicleEvents SelectedVehicleEvent)
        {
            if (SelectedVehicleEvent != null)
            {
                // The label is the event title followed by a colon, e.g. Title "Brake" gives
                // "Brake : "; a null title gives " : ".
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.SelectedCANSignal = Convert.ToString(SelectedVehicleEvent.Title) + " : ";

                ObservableCollection<CANEventValues> CanValues = BindVehicleEventValuesList(SelectedVehicleEvent.Id);
                if (CanValues != null && CanValues.Count > 0)
                {
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.CanEventValueSelection = CanValues;
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsCANEventValueSelectionVisible = true;
                }
                else
                {
                    // With no values for this event the selector is hidden, but
                    // CanEventValueSelection keeps whatever collection was set before.
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsCANEventValueSelectionVisible = false;
                }
            }
        }

        /// <summary>
        /// Bind Vehicle Event Value List
        /// </summary>
        /// <param name="eventid"></param>
        private ObservableCollection<CANEventValues> BindVehicleEventValuesList(int eventid)
        {
            // The vehicle Id comes from SelectedVehicleIndex, not from SelectedVehicle, so this
            // needs a valid index into VehicleList.
            return new ObservableCollection<CANEventValues>(LazyInstance<VehicleTask>.Instance.GetVehicleEventValues(eventid, VehicleList[SelectedVehicleIndex].Id));
        }

        private ObservableCollection<VehicleCANConfig> _vehicleCANConfigList;
        /// <summary>
        /// Vehicle Configuration List
        /// </summary>
        public ObservableCollection<VehicleCANConfig> VehicleCANConfigList
        {
            get { return _vehicleCANConfigList; }
            set
            {
                _vehicleCANConfigList = value;
                RaisePropertyChanged("VehicleCANConfigList");
            }
        }

        /// <summary>
        /// Bind Vehicle Type
        /// </summary>
        public void BindVehicleType()
        {
            try
            {
                // Vehicles are loaded only when the list is absent or empty, so later calls reuse
                // the loaded list and only reset the selection.
                if (VehicleList == null || !VehicleList.Any())
                {
                    VehicleList = new ObservableCollection<Vehicle>(LazyInstance<VehicleTask>.Instance.GetActiveVehicleList());
                    if (VehicleList == null)
                    {
                        VehicleList = new ObservableCollection<Vehicle>();
                    }
                }
                              
                // Setting the index to 0 already selects the first vehicle and rebuilds the lists
                // through the setter, and the next two lines do the same again. With an empty list
                // the setter's VehicleList[0] throws, the catch below logs it, and SelectedVehicle
                // and both lists stay as they were.
                this.SelectedVehicleIndex = 0;
                SelectedVehicle = VehicleList.FirstOrDefault();
                BindVehicleEventList();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Bind Event List
        /// </summary>
        public void BindVehicleEventList()
        {
            // Needs SelectedVehicle to be set; with a null vehicle this throws.
            VehicleEventList = new ObservableCollection<VehicleEvents>(LazyInstance<VehicleTask>.Instance.GetActiveVehicleEventList(SelectedVehicle.Id));
            // A new collection replaces the old one, so rebinding for another vehicle does not
            // append rows to the previous set.
            VehicleCANConfigList = new ObservableCollection<VehicleCANConfig>();

            // The CAN signal list is fetched without a vehicle Id, so every vehicle gets the same
            // rows; only the event choices offered in each row depend on the selected vehicle.
            List<VehicleEvents> lstCanConfig = new List<VehicleEvents>(LazyInstance<VehicleTask>.Instance.GetVehicleCANConfigList());
            if (lstCanConfig != null)
            {
                int index = 0;
                foreach (var item in lstCanConfig.ToList())
                {
                    // RowIndex counts from 1: three configured signals give rows 1, 2 and 3.
                    index++;
                    VehicleCANConfigList.Add(new VehicleCANConfig()
                    {
                        RowIndex = index,
                        EventValues = VehicleEventList.ToObservableCollection<VehicleEvents>(),
                        Id = item.Id,
                        Name = item.Title,
                        DeleteToolTip = "Click to remove " + Convert.ToString(item.Title) + " selection"
                    });
                }
            }
        }

        #endregion

    }
}
