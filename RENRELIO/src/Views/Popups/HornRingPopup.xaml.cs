using System.Windows.Controls;

namespace RENRELIO.Views.Popups
{
    /// <summary>
    /// Interaction logic for HornRingPopup.xaml: horn ring ON or OFF for the selected step.
    /// </summary>
    public partial class HornRingPopup : UserControl
    {
        /// <summary>
        /// Takes a new view model from the locator; ContentPopupViewModel creates this view after
        /// setting PopupTitle and PopupId, which the view model may read.
        /// </summary>
        public HornRingPopup()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.HornRingPopupViewModelInstance;
        }
    }
}
