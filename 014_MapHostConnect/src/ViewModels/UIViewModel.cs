/*
 * An empty MVVM view model with only a parameterless constructor.
 */
using Map.Host.Connect.Views;
using Map.Host.Connect.Common.Models;
using Bentley.UI.Mvvm;
using Bentley.MstnPlatformNET;
using MicroStationDGN = Bentley.Interop.MicroStationDGN;
using Map.Host.Connect.Common.ViewModels;

namespace  Map.Host.Connect.ViewModels
{
    public class UIViewModel : Bentley.UI.Mvvm.ViewModelBase
    {
        public UIViewModel()
        {
        }
    }
}
