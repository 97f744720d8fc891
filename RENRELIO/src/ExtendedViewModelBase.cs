/*
 * Shared view-model base that holds timer options for binding: a list of durations, an enabled
 * flag, a visibility and a selected index. Each setter stores the value and then raises
 * PropertyChanged with the property's name.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace RENRELIO
{
    public class ExtendedViewModelBase : GalaSoft.MvvmLight.ViewModelBase
    {
        public ObservableCollection<String> TimerList
        {
            get { return _timerList; }
            set { _timerList = value; RaisePropertyChanged("TimerList"); }
        }

        bool _ddTimerEnabled;
        public bool DDTimerEnabled
        {
            get { return _ddTimerEnabled; }
            set { _ddTimerEnabled = value; RaisePropertyChanged("DDTimerEnabled"); }
        }
        Visibility _cbTimerVisibility;
        public Visibility CBTimerVisibility
        {
            get { return _cbTimerVisibility; }
            set { _cbTimerVisibility = value; RaisePropertyChanged("CBTimerVisibility"); }
        }
        int _selectedTimerIndex;
        public int SelectedTimerIndex
        {
            get { return _selectedTimerIndex; }
            // There is no equality check, so every assignment, even of an unchanged index,
            // notifies bindings and then passes the index to the shared MainViewModel instance.
            set { _selectedTimerIndex = value; RaisePropertyChanged("SelectedTimerIndex");  MainViewModel.Instance.AddRemoveTimerInTreeView(value); }
        }

        /// <summary>
        /// The field initializer fills the list before any constructor runs, so TimerList starts
        /// non-null; index 2 selects "12 Seconds".
        /// </summary>
        public ObservableCollection<String> _timerList = new ObservableCollection<string>() { "4 Seconds", "8 Seconds", "12 Seconds", "16 Seconds", "20 Seconds" };
    }
}
