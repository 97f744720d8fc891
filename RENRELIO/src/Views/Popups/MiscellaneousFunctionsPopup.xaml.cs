using System.Windows.Controls;

namespace RENRELIO.Views.Popups
{
    /// <summary>
    /// Interaction logic for MiscellaneousFunctionsPopup.xaml: battery threshold, factory reset, shutdown, reset, mute tone and beep on init.
    /// </summary>
    public partial class MiscellaneousFunctionsPopup : UserControl
    {
        /// <summary>
        /// Takes a new view model from the locator; ContentPopupViewModel creates this view after
        /// setting PopupTitle and PopupId, which the view model may read.
        /// </summary>
        public MiscellaneousFunctionsPopup()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.MiscellaneousPopupViewModelInstance;
        }
    }
}
