/*
 * Connects the map manager to a host program. Initialize stores the host in a static field,
 * creates one view model and subscribes to the host's model-change and coordinate-system events.
 * Either event refreshes the checked layers. Initialize must run before the other members, which
 * all read Host and uiViewModel.
 */
using System;
using System.Runtime.CompilerServices;
using Map.AddIn.MapManager.Models;
using Map.AddIn.MapManager.ViewModels;
using System.Windows;
using Map.AddIn.MapManager.Properties;

namespace Map.AddIn.MapManager
{
    [System.AddIn.AddIn("Map Manager", Version = "1.0.0.3")]
    [System.AddIn.Pipeline.QualificationData("Isolation", "CurrentAppDomain")]
    [System.AddIn.Pipeline.QualificationData("GUID", "f988e515-9d46-462b-beae-a119430e74f5")]
    public class AddIn : IAddIn
    {
        #region member variable

        /// <summary>
        /// Set by Initialize; static, so it is shared by all instances of this class.
        /// </summary>
        public static IHost Host;

        private UiViewModel uiViewModel;
        #endregion


        #region IAddIn member

        public void Initialize(IHost host)
        {
            Host = host;
            uiViewModel = new UiViewModel();
            Host.ActiveModel.CoordinateSystemChanged += Host_CoordinateSystemChanged;
            Host.ModelChanged += Host_ModelChanged;
        }



        private void Host_CoordinateSystemChanged(object sender, CoordinateSystemChangedEventArgs e)
        {
            foreach (var mapLayer in uiViewModel.Layers)
            {
                // Only checked layers are refreshed; unchecked ones are left alone.
                if (mapLayer.Checked.Value) { mapLayer.Refresh(); }
            }
        }

        private void Host_ModelChanged(object sender, ModelEventArgs e)
        {
            // A new active model has its own event, so the handler is attached to it before
            // refreshing.
            Host.ActiveModel.CoordinateSystemChanged += Host_CoordinateSystemChanged;
            foreach (var mapLayer in uiViewModel.Layers)
            {
                if (mapLayer.Checked.Value) { mapLayer.Refresh(); }
            }
        }

        public FrameworkElement GetUI()
        {
            // Each call builds a new view bound to the same view model.
            return new Views.UI { DataContext = uiViewModel };
        }

        public void Dispose()
        {
            Settings.Default.Save();
            //反注册事件
            Host.ModelChanged -= Host_ModelChanged;
            // This unsubscribes only from the model that is active at this point.
            Host.ActiveModel.CoordinateSystemChanged -= Host_CoordinateSystemChanged;
            //清空内存
            foreach (var layer in uiViewModel.Layers)
            {
                layer.Features.Clear();
            }
            uiViewModel.Layers.Clear();
            GC.Collect();
        }

        #endregion
    }
}
