/*
 * Backs one bindable CAN input row: its id, name, the events it can take and the chosen event,
 * with PropertyChanged keeping bound views current. Choosing a non-null event shows that input's
 * CAN buttons on the PA640 view model and hands the event to the vehicle view model. The delete
 * command clears the chosen event on the row with the same Id in the vehicle view model's list and
 * on this row, then hides the buttons.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.DatabaseEntities;

namespace RENRELIO
{
    public class VehicleCANConfig : System.ComponentModel.INotifyPropertyChanged
    {

        private VehicleEvents _selectedVehicleEvent;

        #region els/Warning_Siren/Lighting_Properties

        public int RowIndex { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public ObservableCollection<VehicleEvents> EventValues { get; set; }
        public string DeleteToolTip { get; set; }

        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }

        }

        public VehicleEvents SelectedVehicleEvent
        {
            get => _selectedVehicleEvent;
            set
            {
                _selectedVehicleEvent = value;
                // Setting null skips both view-model calls, so only the delete path hides the
                // buttons.
                if (_selectedVehicleEvent != null)
                {
                    // The cast is unchecked, so an Id of 3 becomes (SirenInputs)3 whether or not
                    // that value is defined.
                    SirenInputs input = (SirenInputs)Id;
                    ViewModelLocator.Instance.PA640ViewModelInstance.CANButtonsVisibility(input, true);
                    ViewModelLocator.Instance.VehicleViewModelInstance.SetVehicleEvent(_selectedVehicleEvent);
                }

                NotifyPropertyChanged("SelectedVehicleEvent");
            }
        }


        private RelayCommand<object> _canDeleteBtnClickCommand;

        /// <summary>
        /// Created on first read, then the same command is returned on every later read.
        /// </summary>
        public RelayCommand<object> CanDeleteBtnClickCommand =>
             _canDeleteBtnClickCommand ??
            (_canDeleteBtnClickCommand =
                 new RelayCommand<object>((object obj) =>
                 {
                     CanDeleteBtnClickEvent(obj);
                 }));

        private void CanDeleteBtnClickEvent(object parameter)
        {
            int ButtonIndex = Id;
            ObservableCollection<VehicleCANConfig> vehicleCanConfig = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleCANConfigList;
            if (vehicleCanConfig != null && vehicleCanConfig.Count > 0)
            {
                // Matched by Id, not by reference, so the found row may be this same object,
                // already cleared before the check below.
                VehicleCANConfig selCanConfig = vehicleCanConfig.Where(x => x.Id == ButtonIndex).FirstOrDefault();
                if (selCanConfig != null && selCanConfig.SelectedVehicleEvent != null)
                {
                    selCanConfig.SelectedVehicleEvent = null;
                }
            }

            if (SelectedVehicleEvent != null)
            {
                SelectedVehicleEvent = null;
            }

            // Raised even when nothing changed, so bindings refresh after every delete.
            NotifyPropertyChanged("SelectedVehicleEvent");

            // Ids of zero or below clear the selection but leave button visibility as it was.
            if (ButtonIndex > 0)
            {
                SirenInputs input = (SirenInputs)ButtonIndex;
                ViewModelLocator.Instance.PA640ViewModelInstance.CANButtonsVisibility(input, false);

            }
        }

    }
}
