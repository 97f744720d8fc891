/*
 * Provides a settings view model on ExtendedViewModelBase whose constructor calls
 * GetDeviceOptionList; that method's body is empty, so building one loads nothing and sets no
 * state.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using RENRELIO.Business.Tasks;
using RENRELIO.Common;
using Telerik.Windows.Controls;
namespace RENRELIO.ViewModel
{
    public class SettingsViewModel : ExtendedViewModelBase
    {
        public SettingsViewModel()
            : base()
        {
            GetDeviceOptionList();
        }

        void GetDeviceOptionList()
        {
        }
    }
}
