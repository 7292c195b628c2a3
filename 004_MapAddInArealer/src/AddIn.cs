using System;
using System.AddIn;
using System.AddIn.Pipeline;
using Map.AddIn.Arealer.Views;
using Map.AddIn.Arealer.ViewModels;
using System.Windows;
using System.Windows.Controls;


namespace Map.AddIn.Arealer
{
    // this string designates the version. use four digits for minor revisions to
    // ensure proper compatibilty checks between host and add-in
    [System.AddIn.AddIn("Arealer", Version = "1.0.0.0")]
    // QualificationData provide additional information to the host during discovery; this can be performed without
    // loading the AddIn assembly separately in a temporary domain
    [QualificationData("Isolation", "CurrentAppDomain")]
    // Guid needs to be unique for each AddIn.
    [QualificationData("GUID", "c063e33e-26bb-427a-baf7-7d30d283e054")]
    public class AddIn : IAddIn
    {

        /// <summary>
        /// Set once in Initialize; every view model reads the host through this static, so GetUI
        /// must not run before Initialize.
        /// </summary>
        public static IHost Host;

        public void Initialize(IHost host)
        {
            AddIn.Host = host;
        }

        public FrameworkElement GetUI()
        {

            // Each call builds a new control with its own UiViewModel, which reloads the style
            // configuration file.
            UI UserControl = new UI();

            UserControl.DataContext = new UiViewModel();
            return UserControl;
        }

        public void Dispose()
        {
        }
    }
}
