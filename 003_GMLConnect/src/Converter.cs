/*
 * Converts a MicroStation element into a GML text fragment and checks GML text against schemas.
 * ElementToGML creates a fresh string and XML writer for each call, then hands the element to the
 * subclass's GetGML, which writes into the shared xmltextWriter field. nfi fixes '.' as the
 * decimal separator, so coordinates never follow the machine's culture. The validation handler
 * appends to the error field, which stays null until a subclass assigns it before validating.
 */
using Bentley.Interop.MicroStationDGN;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace GML.Connect
{
    public abstract class Converter
    {
        protected StringWriter stringWriter; 
        protected XmlTextWriter xmltextWriter;
        protected NumberFormatInfo nfi;
        protected Application app;
        protected double tolerance;
        protected string epsg;
        protected bool is3d;
        protected StringWriter error;

        public Converter(Application app, double tolerance, string epsg, bool is3d)
        {
            this.app = app;
            this.tolerance = tolerance;
            this.epsg = epsg;
            this.is3d = is3d;
            this.nfi = new NumberFormatInfo();
            this.nfi.NumberDecimalSeparator = ".";
            this.nfi.NumberGroupSeparator = ",";
        }

        public string ElementToGML(Element ele)
        {
            // New writers on every call mean earlier output never carries over, but calls on one
            // instance must not overlap, since GetGML reaches the writer only through these
            // fields.
            stringWriter = new StringWriterUTF8(Encoding.UTF8);
            xmltextWriter = new XmlTextWriter(stringWriter);
            xmltextWriter.Formatting = Formatting.Indented;
            GetGML(ele);
            return stringWriter.ToString();
        }

        public abstract string Validete(string gml);

        public abstract void GetGML(Element ele, bool segment = false);

        /// <summary>
        /// Only the Error and Warning severities are handled; messages are appended to error, not
        /// thrown, so validation continues past the first problem.
        /// </summary>
        public void settings_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            switch (e.Severity)
            {
                case System.Xml.Schema.XmlSeverityType.Error:
                    this.error.WriteLine("Error: {0}", e.Message);
                    break;
                case System.Xml.Schema.XmlSeverityType.Warning:
                    this.error.WriteLine("Warning {0}", e.Message);
                    break;
            }
        }
    }
}
