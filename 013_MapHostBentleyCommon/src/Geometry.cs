/*
 * Wraps one MicroStation element as an IGeometry, holding the element and its ID, a data item, a
 * feature and a theme. The Data setter can write data to the element as XData. Data can be read
 * back from XData, from a user attribute block holding XML, or through the host's ReadData.
 * Selection state, GML and GetData look the element up again by the stored ID in the active design
 * file, so HostElement must be set first. Changes to Data and ThemeFeature are announced through
 * DataChanged and ThemeChanged.
 */
#region Using System Directives
using System;
using System.Xml;
using System.Collections.Generic;
using System.Text;

using Bentley.Interop.MicroStationDGN;
using System.Data;


using System.Windows.Media.Media3D;
#endregion

namespace Map.Host.Bentley.Common
{

    public class Geometry : IGeometry
    {
        #region Member variables

        /// <summary>
        /// User attribute ID under which GetXml looks for the XML block.
        /// </summary>
        protected const int UserAttributeId = 22352;        

        #endregion

        #region Private variables
        protected IDataItem data;
        protected IFeature geometryFeature;
        protected IFeature temaFeature;
        protected Element hostElement;
        protected Boolean hasFeature;
        protected Host host;
        protected Boolean isTransient;
        /// <summary>
        /// ID of hostElement, copied when HostElement is set and used to fetch the element again
        /// from the active design file.
        /// </summary>
        protected long id;

        protected IList<IGeometry> geometries = new List<IGeometry>();

        protected Boolean visible = true;
        #endregion

        #region Constructors

        public Geometry()
        {
        }

        public Geometry(Host host)
        {
            this.host = host;
        }
        #endregion
        /// <summary>
        /// Represents the objectId in the backing store for this geometry instance
        /// </summary>
        public long HostElementId
        {
            get
            {
                return id;
            }
        }

        #region IGeometry Members
        /// <summary>
        /// Fired when the Geometry.GeometryTheme changes
        /// </summary>
        public event EventHandler<GeometryEventArgs> ThemeChanged;
        /// <summary>
        /// Fired when the Geometry.Data changes
        /// </summary>
        public event EventHandler<GeometryEventArgs> DataChanged;
        #endregion
        /// <summary>
        /// Reference to the host design
        /// </summary>
        public Host Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Get the MicroStation-specific host element associated with this geometry
        /// </summary>
        public Element HostElement
        {
            get
            {
                return this.hostElement;
            }
            set
            {
                this.hostElement = value;
                // Caches the element ID so later lookups do not need the element reference.
                this.id = hostElement.ID;
            }
        }

        #region IGeometry Members

        /// <summary>
        /// Get or set the object data associated with this element
        /// </summary>
        public IDataItem Data
        {
            get { return this.data; }
            set 
            {
                // Assigning the same reference as the current item does nothing and fires no
                // event.
                if (data != value)
                {                    
                    data = value;
                    // Only XData items are written to the element; items of other types are just
                    // stored.
                    if (data.DataType == DataItemType.XData)
                    {
                        // Any existing XData under the item name is removed first, so the new
                        // block replaces it rather than being added to it.
                        if (hostElement.HasXData(data.Name))
                        {
                            hostElement.DeleteXData(data.Name);
                        }
                        // The XData is written as an opening control string "{", then the content
                        // string, then a closing "}"; it is then stored and the element is
                        // rewritten to the file.
                        XDataObject xdata = hostElement.GetXData1(data.Name);
                        xdata.AppendXDatum(MsdXDatumType.msdXDatumTypeControlString, "{");
                        xdata.AppendXDatum(MsdXDatumType.msdXDatumTypeString, data.Content);
                        xdata.AppendXDatum(MsdXDatumType.msdXDatumTypeControlString, "}");
                        this.hostElement.SetXData1(data.Name, xdata);
                        this.hostElement.Rewrite();
                    }

                    // Fired for every accepted change, whatever the data type.
                    if (this.DataChanged != null)
                    {
                        // Fire event
                        this.DataChanged(this, new HGeometryEventArgs(this));
                    }

                }
            }
        }

        public IFeature GeometryFeature
        {
            get { return this.geometryFeature; }
            set 
            {
                geometryFeature = value;
                // hasFeature stays true once any value, even null, has been assigned.
                hasFeature = true;
            }
        }

        /// <summary>
        /// Represents the IFeature theme for this instance
        /// </summary>
        public IFeature ThemeFeature
        {
            get { return this.temaFeature; }
            set
            {
                this.temaFeature = value;
                if (this.ThemeChanged != null)
                {
                    // Fire event
                    this.ThemeChanged(this, new HGeometryEventArgs(this));
                }
            }
        }
        /// <summary>
        /// Get or set the selected state of this geometry instance
        /// </summary>
        public Boolean IsSelected
        {
            get
            {
                // Reads and writes highlighting on the element fetched by the stored ID, not on
                // hostElement.
                DesignFile df = host.App.ActiveDesignFile;
                long elementId = id;
                Element el = df.GetElementByID(ref elementId);
                return el.IsHighlighted;
            }
            set
            {
                DesignFile df = host.App.ActiveDesignFile;
                long elementId = id;
                Element el = df.GetElementByID(ref elementId);
                el.IsHighlighted = value;
            }
        }
        /// <summary>
        /// Gets the Geometry BoundingBox
        /// </summary>
        public IBox BoundingBox { get; set; }

        public ILayer Layer { get; set; }

        public virtual GeometryType Type
        {
            get
            {
                return GeometryType.Geometry;
            }
        }

        /// <summary>
        /// Clear the geometry theme
        /// </summary>
        public void ClearTheme()
        {
            // Goes through the setter, so ThemeChanged fires.
            this.ThemeFeature = null;
        }
        /// <summary>
        /// Gets and sets a Boolean value representing whether the geometry should display an instance
        /// of ITheme or AFeatureBase.GeometryFeature instance
        /// </summary>
        public Boolean UseTheme { get; set; }

        public Guid ID { get; set; }

        /// <summary>
        /// Placeholder in case we use this later
        /// </summary>
        public System.Collections.Generic.IList<IGeometry> Geometries
        {
            get
            {
                return this.geometries;
            }
            set
            {
                this.geometries = value;
            }

        }

        /// <summary>
        /// Represents visibility state of the geometry
        /// </summary>
        public Boolean Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                this.visible = value;
            }
        }

        /// <summary>
        /// Returns whether the geometry has an associated geometry feature (e.g. LinePoint, PolygonPoint)
        /// </summary>
        public Boolean HasFeature
        {
            get { return this.hasFeature; }
        }




        /// <summary>
        /// Update the data associated with this geometry instance
        /// </summary>
        public void UpdateData()
        {
            // Lets callers announce a change made inside the current data item, which the Data
            // setter cannot detect.
            if (this.DataChanged != null)
            {
                // Fire event
                this.DataChanged(this, new HGeometryEventArgs(this));
            }
        }

        public void GetXData()
        {
            // Only the first XData application name is read; from its datums, the first gives the
            // item name and the third gives its content.
            if (hostElement.HasAnyXData())
            {
                string[] xDataApps = hostElement.GetXDataApplicationNames();
                XDatum[] xDatums = hostElement.GetXData(xDataApps[0]);
                data = new DataItem(xDatums[0].Value.ToString(), xDatums[2].Value.ToString(), DataItemType.XData);

            }
        }
        public virtual void GetXml()
        {
            try
            {
                System.Text.UTF8Encoding encoding = new UTF8Encoding();
                // Only the first data block under UserAttributeId is used; its bytes are decoded
                // as UTF-8 XML and the root element is converted by ReadXml. Any failure, such as
                // a missing block or bad XML, leaves data as it was.
                DataBlock[] db = hostElement.GetUserAttributeData(UserAttributeId);
                Byte[] data = new byte[db[0].Size];
                db[0].CopyByteArray(ref data, false);
                String xml = encoding.GetString(data);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);

                this.data = ReadXml(doc.DocumentElement);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns an XML element into a data item named after the element. Child elements become
        /// nested items, recursively, and the value of any other child, such as text, becomes the
        /// content, with the last one winning. For &lt;a&gt;x&lt;b&gt;y&lt;/b&gt;&lt;/a&gt; the
        /// result is item a with content "x" and one child b with content "y".
        /// </summary>
        public IDataItem ReadXml(XmlNode node)
        {
            IDataItem result = new DataItem(node.Name, "",DataItemType.Data);
            // read the rest of the data
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    result.Data.Add(this.ReadXml(child));
                }
                else
                {
                    result.Content = child.Value;
                }
            }
            return result;
        }
        public bool IsTransient
        {
            get
            {
                return isTransient;
            }
            set
            {
                isTransient = value;
            }
        }
        public string GetGML(GMLversion version,double tolerance)
        {
            // The host produces the GML from the element fetched by the stored ID, using the given
            // version and tolerance.
            DesignFile df = host.App.ActiveDesignFile;
            long elementId = id;
            Element el = df.GetElementByID(ref elementId);
            return host.GetGML(version ,el, tolerance);
        }

        public string NativeID { get; set; }

        public IDataItem GetData()
        {
            DesignFile df = host.App.ActiveDesignFile;
            long elementId = id;
            Element el = df.GetElementByID(ref elementId);
            // Replaces the cached data with what the host reads from the element as it is now in
            // the file.
            data = host.ReadData(el);
            return data;
        }
        #endregion
    }
}
