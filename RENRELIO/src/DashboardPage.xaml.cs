/*
 * Code-behind for a WPF page; its constructor only loads the XAML-defined content through
 * InitializeComponent, and it holds no state or logic.
 */
using System.Windows.Controls;
using RENRELIO.Business;
using System.Windows;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using RENRELIO.Business.Tasks;
using RENRELIO.Business.DatabaseEntities;
using RENRELIO.Business.Common;

namespace RENRELIO
{
    /// <summary>
    /// Interaction logic for DashboardPage
    /// </summary>
    public partial class DashboardPage : Page
    {
        public DashboardPage()
        {
            InitializeComponent();
        }
    }
}
