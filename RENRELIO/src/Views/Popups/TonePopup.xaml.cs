using System.Windows.Controls;

namespace RENRELIO.Views.Popups
{
    /// <summary>
    /// Interaction logic for TonePopup.xaml: tone play mode, tone files per channel, phase, repeat delay and force play timer of the selected step.
    /// </summary>
    public partial class TonePopup : UserControl
    {
        /// <summary>
        /// Takes a new view model from the locator; ContentPopupViewModel creates this view after
        /// setting PopupTitle and PopupId, which the view model may read.
        /// </summary>
        public TonePopup()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.TonesPopupViewModelInstance;
        }
    }
}
