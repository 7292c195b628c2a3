/*
 * Shows information about a data item the user picks on the map. The button asks the host to start
 * locating. The host's GeometryLocated event delivers the item, whose tree is written as XML,
 * transformed with an XSLT file, and shown as HTML in the embedded browser. Links clicked there
 * open outside the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using System.Xml.XPath;

namespace Map.AddIn.WFSInformation
{
  public partial class UI : UserControl
  {
      string xsltGetInformation = "";
    public UI()
    {
        InitializeComponent();

        // The stylesheet path comes from a host variable. If it is unset or empty, a fixed file
        // under the common application data folder is used.
        xsltGetInformation = AddIn.Host.ReadVariable("ADDINDK_WFS_GETINFORMATION");
        if (string.IsNullOrEmpty(xsltGetInformation))
        {
            xsltGetInformation = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                "\\Velvilio\\GetInformation.xslt";
        }

        AddIn.Host.GeometryLocated += new EventHandler<GeometryEventArgs>(Host_GeometryLocated);
    }

    void Host_GeometryLocated(object sender, GeometryEventArgs e)
    {
      // The event may arrive on another thread. The call is posted to the UI thread, where this
      // method runs again and takes the else branch.
      if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
      {
        this.Dispatcher.BeginInvoke((Action<object, GeometryEventArgs>)Host_GeometryLocated, sender, e);
      }
      else
      {
          try
          {

              string xmlString = CreateXml(e.Geometry.Data);
              System.Xml.XPath.XPathDocument xPathDoc =
                  new System.Xml.XPath.XPathDocument(new System.IO.StringReader(xmlString));

              // Create a new XslCompiledTransform.
              XslCompiledTransform xslt = new XslCompiledTransform();

              XsltSettings xsltSettings = new XsltSettings();
              xsltSettings.EnableScript = true;
              // The stylesheet is loaded and compiled again for every located geometry, so changes
              // to the file apply on the next pick.
              xslt.Load(xsltGetInformation, xsltSettings, new XmlUrlResolver());

              // Create an XsltArgumentList.
              XsltArgumentList xslArg = new XsltArgumentList();

              // Transform the file.
              MemoryStream dest = new MemoryStream();
              xslt.Transform(xPathDoc, xslArg, dest);

              // Rewind before reading. Otherwise ReadToEnd starts after the written output and
              // returns an empty string.
              dest.Position = 0;
              string xmlFormat = new System.IO.StreamReader(dest).ReadToEnd(); 

              webBrowser1.NavigateToString(xmlFormat);
          }
          catch (Exception ex)
          {
              // Any failure, such as a missing stylesheet, is reported to the host instead of
              // being thrown.
              AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Medium);
          }
      }
    }

    private void button1_Click(object sender, RoutedEventArgs e)
    {
        AddIn.Host.StartLocate(DataItemType.Data);
    }

    /// <summary>
    /// Create xml from IDataItem
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public string CreateXml(IDataItem data)
    {
        StringWriterUTF8 sw = new StringWriterUTF8(System.Text.Encoding.UTF8);
        XmlTextWriter xmltextWriter = new XmlTextWriter(sw);
        
        xmltextWriter.Formatting = Formatting.Indented;
        xmltextWriter.WriteStartDocument();

        CreateXml(xmltextWriter, data);

        xmltextWriter.WriteEndDocument();
        return sw.ToString();
    }

    /// <summary>
    /// Create xml from IDataItem recursively
    /// </summary>
    /// <param name="xmltextWriter"></param>
    /// <param name="data"></param>
    private void CreateXml(XmlTextWriter xmltextWriter, IDataItem data)
    {
        // Each item becomes an element with its own name. Items with children hold only child
        // elements, and leaves hold only their Content text. For example, item A with children B
        // and C yields A containing B and C, each with its text.
        xmltextWriter.WriteStartElement(data.Name);
        if (data.Data.Count > 0)
        {
            foreach (IDataItem id in data.Data)
            {
                CreateXml(xmltextWriter, id);
            }
        }
        else
        {
            xmltextWriter.WriteString(data.Content);
        }

        xmltextWriter.WriteEndElement();
    }

    private void WebBrowser1_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
    {
        try
        {
            // Navigations with no Uri go ahead. All others are cancelled, and only absolute http,
            // https or mailto links are passed to the system to open.
            if (e.Uri != null)
            {
                e.Cancel = true;
                if (IsWebLink(e.Uri))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = e.Uri.AbsoluteUri });
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private static bool IsWebLink(Uri uri)
    {
        if (!uri.IsAbsoluteUri)
        {
            return false;
        }
        string scheme = uri.Scheme;
        return scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps || scheme == Uri.UriSchemeMailto;
    }

  }
}
