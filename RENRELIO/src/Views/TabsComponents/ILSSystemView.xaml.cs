using System.Windows;
using System.Windows.Controls;
using static RENRELIO.Business.Enums;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// ILS system tab: the PA640 shows the ILS tabs of ILSSystemTabViewModel, the other control
    /// heads the ILS options of ILSSystemViewModel.
    /// </summary>
    public partial class ILSSystemView : UserControl
    {
        public ILSSystemView()
        {
            InitializeComponent();
            bool isPA640 = Session.CurrentDevice == DeviceType.PA640;
            ILSTabs.Visibility = isPA640 ? Visibility.Visible : Visibility.Collapsed;
            ILSPanel.Visibility = isPA640 ? Visibility.Collapsed : Visibility.Visible;
            // The three ILS tab views are built once by ILSSystemTabViewModel, but every device load
            // builds a new ILSSystemView: a view still held by an earlier one is released first.
            foreach (var tab in ViewModelLocator.Instance.ILSSystemTabViewModelInstance.Tabs)
            {
                var host = tab.ContentView.Parent as ContentControl;
                if (host != null)
                {
                    host.Content = null;
                }
            }
        }
    }
}
