using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Windows;
using System.Windows.Controls;
using Map.AddIn.AWS.Views;

namespace Map.AddIn.AWS.Models
{
    /// <summary>
    /// The address search add-in. Loaded in the host's own AppDomain, so the static Host and
    /// Transformation below are the same instances the view models and the view read. It stands in
    /// Models because the view models import the namespace Map.AddIn by the name AddIn.
    /// </summary>
    [AddIn("AWS", Version = "1.0.0.0")]
    [QualificationData("Isolation", "CurrentAppDomain")]
    [QualificationData("GUID", "0282cf41-d7b8-484e-8fd2-0b16365ca72f")]
    public class AddIn : IAddIn
    {
        /// <summary>
        /// Set in Initialize; the UI constructor reads it, so Initialize must run before GetUI.
        /// </summary>
        public static IHost Host;
        public static ITransformation Transformation;

        public void Initialize(IHost host)
        {
            
            Host = host;
            SetTransformation();
            host.ActiveModel.CoordinateSystemChanged += new EventHandler<CoordinateSystemChangedEventArgs>(Model_CoordinateSystemChanged);
            host.ModelChanged += new EventHandler<ModelEventArgs>(host_ModelChanged);
          
        }

        void host_ModelChanged(object sender, ModelEventArgs e)
        {
            // Subscribe on each newly active model so its coordinate-system changes also refresh
            // Transformation.
            e.Model.CoordinateSystemChanged += new EventHandler<CoordinateSystemChangedEventArgs>(Model_CoordinateSystemChanged);
            SetTransformation();
        }

        void Model_CoordinateSystemChanged(object sender, CoordinateSystemChangedEventArgs e)
        {
            SetTransformation();
        }

        /// <summary>
        /// Picks a transformation from EPSG:25832 (or the current system if the host lists no
        /// EPSG:25832) to the current map system. If none matches, Transformation keeps its
        /// previous value.
        /// </summary>
        private void SetTransformation()
        {
            ICoordinateSystem from = Host.ActiveModel.CurrentCoordinateSystem;
            foreach (ICoordinateSystem system in Host.CoordinateSystems)
            {
                if (system.EPSG == "EPSG:25832")
                {
                    from = system;
                }
            }
            foreach (ITransformation transformation in Host.Transformations)
            {
                if (transformation.FeatureCoordinateSystem.EPSG == from.EPSG && transformation.MapCoordinateSystem.EPSG == Host.ActiveModel.CurrentCoordinateSystem.EPSG)
                {
                    Transformation = transformation;
                    // The first matching transformation wins.
                    break;
                }
            }
        }

        /// <summary>
        /// Each call builds a new view, and each view starts its own municipality download.
        /// </summary>
        public System.Windows.FrameworkElement GetUI()
        {
            return new UI4();
        }

        public void Dispose()
        {
        }
    }

}
