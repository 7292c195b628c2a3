/*
 * Registers the add-in with the host. Initialize stores the host, GetUI builds the panel, and
 * Dispose clears the active model's highlight.
 */
using System;
using System.AddIn;
using System.Windows;

namespace Map.AddIn.WFSInformation
{
  [System.AddIn.AddIn("WFS Information", Version = "1.0.0.2")]
  [System.AddIn.Pipeline.QualificationData("Isolation", "CurrentAppDomain")]
  [System.AddIn.Pipeline.QualificationData("GUID", "4d8484ea-cb07-494f-bfc1-7fc3e8231598")]
  public class AddIn : IAddIn
  {
    /// <summary>
    /// Static field shared with UI. The UI constructor reads it, so Initialize must run before
    /// GetUI.
    /// </summary>
    public static IHost Host;

    #region IAddIn Members

    public void Initialize(IHost host)
    {
      Host = host;
    }
    
    public FrameworkElement GetUI()
    {
      return new UI();
    }

    public void Dispose()
    {
        Host.ActiveModel.ClearHighLight();
     }

    #endregion
  }
}
