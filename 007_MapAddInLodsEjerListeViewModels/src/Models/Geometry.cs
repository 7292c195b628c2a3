using System;
using System.Collections.Generic;

namespace Map.AddIn.LodsEjerListe.Models
{
    /// <summary>
    /// A geometry made by the add-in for the host to add. Its members are kept as set; HasFeature
    /// becomes true once GeometryFeature is set, which is what the host reads to draw it.
    /// </summary>
    public class Geometry : IGeometry
    {
        /// <summary>
        /// Hands on the geometry given to the constructor.
        /// </summary>
        private class GeometryEventArgs : Map.GeometryEventArgs
        {
            private readonly IGeometry geometry;

            public GeometryEventArgs(IGeometry geometry)
            {
                this.geometry = geometry;
            }

            public override IGeometry Geometry
            {
                get { return geometry; }
            }
        }

        private IDataItem data;
        private IFeature geometryFeature;
        private IFeature themeFeature;

        public event EventHandler<Map.GeometryEventArgs> ThemeChanged;
        public event EventHandler<Map.GeometryEventArgs> DataChanged;

        public IList<IGeometry> Geometries { get; set; } = new List<IGeometry>();

        public IDataItem Data
        {
            get { return data; }
            set
            {
                data = value;
                UpdateData();
            }
        }

        public IFeature GeometryFeature
        {
            get { return geometryFeature; }
            set
            {
                geometryFeature = value;
                HasFeature = value != null;
            }
        }

        public IFeature ThemeFeature
        {
            get { return themeFeature; }
            set
            {
                themeFeature = value;
                ThemeChanged?.Invoke(this, new GeometryEventArgs(this));
            }
        }

        public virtual GeometryType Type
        {
            get { return GeometryType.Geometry; }
        }

        public bool IsSelected { get; set; }
        public bool UseTheme { get; set; }
        public IBox BoundingBox { get; set; }
        public Guid ID { get; set; } = Guid.NewGuid();
        public bool Visible { get; set; } = true;
        public bool HasFeature { get; private set; }
        public ILayer Layer { get; set; }
        public bool IsTransient { get; set; }
        public string NativeID { get; set; }

        public void ClearTheme()
        {
            ThemeFeature = null;
        }

        public void UpdateData()
        {
            DataChanged?.Invoke(this, new GeometryEventArgs(this));
        }

        /// <summary>
        /// GML is written by the host from the element it made; the add-in's geometry has none.
        /// </summary>
        public string GetGML(GMLversion version, double tolerance)
        {
            throw new NotSupportedException("Only geometries read from the host have GML");
        }

        public IDataItem GetData()
        {
            return data;
        }
    }
}
