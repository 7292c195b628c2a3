using System.AddIn;
using System.AddIn.Pipeline;
using System.Windows;
using Map.AddIn.LodsEjerListe.Models;
using Map.AddIn.LodsEjerListe.ViewModels;

namespace Map.AddIn.LodsEjerListe
{
    /// <summary>
    /// Loaded in the host's own AppDomain. The view models reach the add-in, its host and its WFS
    /// layer through ViewModelBase.AddIn.
    /// </summary>
    [AddIn("LodsEjerListe", Version = "1.0.0.0")]
    [QualificationData("Isolation", "CurrentAppDomain")]
    [QualificationData("GUID", "5d0f6c1e-7b0a-4d55-9a3e-2f64c1b8e9d7")]
    public class AddIn : IAddIn
    {
        /// <summary>
        /// Set in Initialize, so GetUI must not run before it.
        /// </summary>
        public static AddIn Instance;

        public IHost Host { get; private set; }

        /// <summary>
        /// The WFS layer that shows a query's properties on the map.
        /// </summary>
        public WfsFeature WfsFeature { get; private set; }

        public void Initialize(IHost host)
        {
            Host = host;
            WfsFeature = new WfsFeature(host, Properties.Settings.Default.WfsUrl, Properties.Settings.Default.WfsFeatureType);
            Instance = this;
        }

        public FrameworkElement GetUI()
        {
            return new Views.UI { DataContext = new UIViewModel() };
        }

        public void Dispose()
        {
            WfsFeature.DeleteElements();
            Properties.Settings.Default.Save();
        }
    }
}
