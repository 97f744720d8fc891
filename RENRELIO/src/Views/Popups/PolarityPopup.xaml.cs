using System.Windows.Controls;

namespace RENRELIO.Views.Popups
{
    /// <summary>
    /// Interaction logic for PolarityPopup.xaml: one check box per polarity option of the selected main siren function; each is saved when clicked.
    /// </summary>
    public partial class PolarityPopup : UserControl
    {
        /// <summary>
        /// Takes a new view model from the locator; ContentPopupViewModel creates this view after
        /// setting PopupTitle and PopupId, which the view model may read.
        /// </summary>
        public PolarityPopup()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.PolarityPopupViewModelInstance;
        }
    }
}
