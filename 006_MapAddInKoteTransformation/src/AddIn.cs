/*
 * Entry point the host loads as an add-in. Initialize stores the host in the static Host field,
 * which the view model reads, so it must run before GetUI builds a new UI on each call.
 */
using System;
using System.AddIn;
using System.Windows;
using Map.AddIn.KoteTransformation.Views;

namespace Map.AddIn.KoteTransformation
{
    [System.AddIn.AddIn("Kote Transformation", Version = "1.0.1.0")]
    [System.AddIn.Pipeline.QualificationData("Isolation", "CurrentAppDomain")]
    [System.AddIn.Pipeline.QualificationData("GUID", "1bc7a6cf-6d92-437b-9841-f0be08ffc428")]
    public class AddIn : IAddIn
    {
        public static IHost Host;
        public static ITransformation Transformation;
        public void Initialize(IHost host)
        {
            Host = host;
        }

        public FrameworkElement GetUI()
        {
            return new UI();
        }

        public void Dispose() { }
    }
}
