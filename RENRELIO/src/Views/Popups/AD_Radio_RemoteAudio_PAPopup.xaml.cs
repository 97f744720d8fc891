using System.Windows.Controls;

namespace RENRELIO.Views.Popups
{
    /// <summary>
    /// Interaction logic for AD_Radio_RemoteAudio_PAPopup.xaml: ON or OFF and the channels of the AD, radio, remote audio or PA function.
    /// </summary>
    public partial class AD_Radio_RemoteAudio_PAPopup : UserControl
    {
        /// <summary>
        /// Takes a new view model from the locator; ContentPopupViewModel creates this view after
        /// setting PopupTitle and PopupId, which the view model may read.
        /// </summary>
        public AD_Radio_RemoteAudio_PAPopup()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.AD_Radio_RA_PAPopupViewModelInstance;
        }
    }
}
