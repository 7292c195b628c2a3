/*
 * Links a map geometry to a MicroStation design-file element and moves its attribute data to and
 * from that element. Setting HostElement caches the element's ID, and selection, GML export and
 * GetData look the element up again by that ID in the active design file. Attribute data can be
 * written to the element as XData through the Data setter, or read back from XData, from an XML
 * user-attribute block, or through the host. Listeners learn of changes through DataChanged and
 * ThemeChanged.
 */
using System;
using System.Text;
using System.Xml;
using System.Security.Policy;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;

namespace Map.Host.Connect.Common
{
    public class Geometry : IGeometry
    {
        /// <summary>
        /// Key passed to GetUserAttributeData when GetXml reads the element's XML block.
        /// </summary>
        protected const int UserAttributeId = 22352;
        protected IDataItem data;
        protected IFeature geometryFeature = null;
        protected IFeature temaFeature = null;
        protected Element hostElement = null;
        protected bool hasFeature;
        protected Host host;
        protected bool isTransient;
        /// <summary>
        /// ID of the host element, set only by the HostElement setter and used to find the element
        /// again in the active design file.
        /// </summary>
        protected long id = 0;
        protected IList<IGeometry> geometries = new List<IGeometry>();
        protected bool visible = true;

        public Geometry() { }

        public Geometry(Host host)
        {
            this.host = host;
        }

        #region IGeometry Members
        public long HostElementId
        {
            get { return id; }
        }

        public event EventHandler<GeometryEventArgs> ThemeChanged;
        public event EventHandler<GeometryEventArgs> DataChanged;

        public Host Host
        {
            get { return host; }
        }

        public Element HostElement
        {
            get
            {
                return hostElement;
            }
            // Set this before assigning XData-typed Data, because the Data setter writes to
            // hostElement.
            set
            {
                hostElement = value;
                id = hostElement.ID;
            }
        }

        public IDataItem Data
        {
            get
            {
                return data;
            }
            // Only a value that differs from the current one does anything. For XData items, any
            // existing XData under the item's name is deleted first, so the new block replaces the
            // old one instead of adding to it. The content is written between "{" and "}" control
            // strings, and Rewrite saves the change to the design file. DataChanged is raised for
            // every changed value, whether or not it is XData.
            set
            {
                if (data != value)
                {
                    data = value;
                    if (data.DataType == DataItemType.XData)
                    {
                        if (hostElement.HasXData(data.Name))
                        {
                            hostElement.DeleteXData(data.Name);
                        }
                        XDataObject xObj = hostElement.GetXData1(data.Name);
                        xObj.AppendXDatum(MsdXDatumType.msdXDatumTypeControlString, "{");
                        xObj.AppendXDatum(MsdXDatumType.msdXDatumTypeString, data.Content);
                        xObj.AppendXDatum(MsdXDatumType.msdXDatumTypeControlString, "}");
                        hostElement.SetXData1(data.Name, xObj);
                        hostElement.Rewrite();
                    }
                    if (DataChanged != null)
                    {
                        DataChanged(this, new HGeometryEventArgs(this));
                    }
                }
            }
        }

        public IFeature GeometryFeature
        {
            get
            {
                return geometryFeature;
            }
            // Any assignment sets hasFeature to true, including null, and nothing in this class
            // sets it back to false.
            set
            {
                geometryFeature = value;
                hasFeature = true;
            }
        }

        public IFeature ThemeFeature
        {
            get 
            {
                return temaFeature; 

            }
            // ThemeChanged is raised on every assignment, even if the value is unchanged.
            set 
            {
                temaFeature = value; 
                if (ThemeChanged != null)
                {
                    ThemeChanged(this, new HGeometryEventArgs(this));
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                // Reads the highlight state of the element found by the cached ID, not of the
                // hostElement reference.
                return host.App.ActiveDesignFile.GetElementByID(id).IsHighlighted;
            }
            set
            {
                host.App.ActiveDesignFile.GetElementByID(id).IsHighlighted = value;
            }
        }

        public IBox BoundingBox
        {
            get;
            set;
        }

        public virtual GeometryType Type
        {
            get { return GeometryType.Geometry; }
        }

        public void ClearTheme()
        {
            // Goes through the ThemeFeature setter so that ThemeChanged listeners are told the
            // theme was cleared.
            ThemeFeature = null;
        }

        public bool UseTheme
        {
            get;
            set;
        }

        public Guid ID
        {
            get;
            set;
        }

        public IList<IGeometry> Geometries
        {
            get
            {
                return geometries;
            }
            set
            {
                geometries = value;
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public bool HasFeature
        {
            get
            {
                return hasFeature;
            }
        }

        /// <summary>
        /// Lets callers raise DataChanged after changing the data item in place, which the Data
        /// setter would not detect.
        /// </summary>
        public void UpdateData()
        {
            if (DataChanged != null)
            {
                DataChanged(this, new HGeometryEventArgs(this));
            }
        }

        /// <summary>
        /// Reads only the first XData application name and builds the item from the first and third
        /// datum values. Nothing happens if the element has no XData.
        /// </summary>
        public void GetXData()
        {
            if (hostElement.HasAnyXData())
            {
                string[] names = hostElement.GetXDataApplicationNames();
                XDatum[] xDatums = hostElement.GetXData(names[0]);
                this.data = new DataItem(xDatums[0].Value.ToString(), xDatums[2].Value.ToString(), DataItemType.XData);
            }
        }

        /// <summary>
        /// Decodes the first user-attribute block as UTF-8 XML and turns it into a data tree. Any
        /// exception, such as a missing block or malformed XML, is swallowed, and data then keeps
        /// its earlier value.
        /// </summary>
        public virtual void GetXml()
        {
            try
            {
                UTF8Encoding encoding = new UTF8Encoding();
                DataBlock[] data = hostElement.GetUserAttributeData(Geometry.UserAttributeId);
                byte[] buffer = new byte[data[0].Size];
                data[0].CopyByteArray(ref buffer, false);
                string txt = encoding.GetString(buffer);
                XmlDocument xml = new XmlDocument();
                xml.LoadXml(txt);
                IDataItem dataTree = ReadXml(xml.DocumentElement);
                this.data = dataTree;
            }
            catch { }
        }

        /// <summary>
        /// Builds one item per element, recursing into child elements. Attributes are not read, and
        /// each non-element child overwrites Content. For example, &lt;a&gt;x&lt;b/&gt;y&lt;/a&gt;
        /// gives item "a" with Content "y" and one child "b".
        /// </summary>
        public IDataItem ReadXml(XmlNode node)
        {
            IDataItem item = new DataItem(node.Name, "", DataItemType.Data);
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.NodeType == XmlNodeType.Element)
                {
                    item.Data.Add(ReadXml(n));
                }
                else
                {
                    item.Content = n.Value;

                }
            }
            return item;
        }

        public ILayer Layer { get; set; }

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

        public string GetGML(GMLversion version, double tolerance)
        {
            Element hostEl = host.App.ActiveDesignFile.GetElementByID(id);
            return host.GetGML(version, hostEl, tolerance);
        }

        public string NativeID
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Replaces the cached data with whatever the host reads from the element found by ID, and
        /// returns it.
        /// </summary>
        public IDataItem GetData()
        {
            Element hostEl = host.App.ActiveDesignFile.GetElementByID(id);
            data = host.ReadData(hostEl);
            return data;
        }
    }
}
