/*
 * Base for the siren-function popups. The constructor wires SaveCommand and CancelCommand to the
 * virtual SaveCommandExecute and CancelCommandExecute, so subclasses change behaviour by
 * overriding them. The default save does nothing, and the default cancel closes the popup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Common;

namespace RENRELIO.ViewModel.PopupViewModel
{
    public class PopupBaseViewModel : ViewModelBase
    {
        #region "Properties"
        private string _popupTitle;
        /// <summary>
        /// Public field without change notification; popup view models read it together with
        /// PopupTitle to learn which function they edit.
        /// </summary>
        public int PopupId;

        public PopupBaseViewModel()
        {
            //Initialize commands with execute methods
            SaveCommand = new RelayCommand<object>(this.SaveCommandExecute);
            CancelCommand = new RelayCommand(this.CancelCommandExecute);
        }
      
        public string PopupTitle
        {
            get { return _popupTitle; }
            set
            {
                _popupTitle = value;
                RaisePropertyChanged("PopupTitle");
            }
        }

        //To handle Save Buttton click
        public RelayCommand<object> SaveCommand { get; set; }

        //To handle Cancel Button Click
        public RelayCommand CancelCommand { get; set; }
      
        #endregion
        #region "Methods"
        public virtual void SaveCommandExecute(object objItem)
        {}
        public virtual void CancelCommandExecute()
        {
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
        }
        #endregion
    }
}
