/*
 * Supplies the host's concrete event arguments and a Point geometry with X, Y and Z coordinates.
 * Each event argument takes its value in the constructor and returns it through the base class's
 * abstract property, and no member changes it afterwards.
 */
using System;
using System.Windows.Forms;

namespace Map.Host.Connect.Common
{
    /// <summary>
    /// Reports a problem with one geometry; the geometry, message and priority are passed through
    /// as given, null included.
    /// </summary>
    public class HModelErrorEventArgs : ModelErrorEventArgs
    {
        IGeometry geometry;
        string message;
        MessagePriority priority;

        public HModelErrorEventArgs(IGeometry geometry, string message, MessagePriority priority)
        {
            this.geometry = geometry;
            this.message = message;
            this.priority = priority;
        }

        public override IGeometry Geometry
        {
            get { return geometry; }
        }

        public override string Message
        {
            get { return message; }
        }

        public override MessagePriority Priority
        {
            get { return priority; }
        }
    }
    public class HGeometryEventArgs : GeometryEventArgs
    {
        private IGeometry geometry;

        public HGeometryEventArgs(IGeometry geometry)
        {
            this.geometry = geometry;
        }

        public override IGeometry Geometry
        {
            get { return geometry; }
        }
    }

    /// <summary>
    /// Percent is returned exactly as passed, with no range check or clamping.
    /// </summary>
    public class HScanStepEventArgs : ScanStepEventArgs
    {
        private double percent;

        public HScanStepEventArgs(double percent)
        {
            this.percent = percent;
        }

        public override double Percent
        {
            get { return percent; }
        }
    }
    public class HModelEventArgs : ModelEventArgs
    {
        IModel model;

        public override IModel Model
        {
            get { return model; }
        }

        public HModelEventArgs(IModel model)
        {
            this.model = model;
        }
    }

    public class HCoordinateSystemChangedEventArgs : CoordinateSystemChangedEventArgs
    {
        private ICoordinateSystem cs;

        public HCoordinateSystemChangedEventArgs(ICoordinateSystem cs)
        {
            this.cs = cs;
        }

        public override ICoordinateSystem CoordinateSystem
        {
            get { return cs; }
        }
    }

    public class HRefreshedEventArgs : RefreshedEventArgs
    {
        IHost host;

        public HRefreshedEventArgs(IHost host)
        {
            this.host = host;
        }

        public override IHost Host
        {
            get { return host; }
        }
    }

    /// <summary>
    /// Type is always GeometryType.Point, and all three coordinates can still be changed through
    /// their setters after construction.
    /// </summary>
    public class Point : Geometry, IPoint
    {
        private double x;
        private double y;
        double z;

        /// <summary>
        /// Without a host, the base is built through its parameterless constructor and Z starts at
        /// 0, so Point(3, 4) holds the same coordinates as Point(3, 4, 0).
        /// </summary>
        public Point(Double x, Double y)
        {
            this.x = x;
            this.y = y;
            this.z = 0;
        }
        public Point(Double x, Double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// A point of the drawing: IsSelected, GetGML and GetData find its element through the host.
        /// </summary>
        public Point(Host host, Double x, Double y, double z = 0)
            : base(host)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }


        #region IPoint Members

        /// <summary>
        /// The X, Y and Z setters only store the new value; nothing else on the point is
        /// recomputed.
        /// </summary>
        public double X
        {
            get
            {
                return x;
            }
            set
            {
                this.x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {

                this.y = value;
            }
        }

        #endregion

        #region IGeometry Members

        public override GeometryType Type
        {
            get
            {
                return GeometryType.Point;
            }
        }

        #endregion

        #region IPoint Members

        public double Z
        {
            get
            {
                return z;
            }
            set
            {

                this.z = value;
            }
        }


        #endregion
    }
}
