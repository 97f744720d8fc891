using System.Windows.Controls;

namespace RENRELIO.Views
{
    /// <summary>
    /// Vehicle integration of VehicleViewModel: the vehicle, the event of each CAN input and the
    /// primary event value.
    /// </summary>
    public partial class VehicleIntegrationView : UserControl
    {
        /// <summary>
        /// The view binds itself to the shared VehicleViewModel (in the markup).
        /// </summary>
        public VehicleIntegrationView()
        {
            InitializeComponent();
        }
    }
}
