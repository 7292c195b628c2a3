/*
 * A ring of points that forms one boundary of a polygon; IsOuterBoundary marks the ring that
 * Polygon recolors when its theme changes.
 */
using System;
using System.Collections.Generic;

namespace Map.Host.Connect.Common
{
    public class Shape : Geometry, IShape
    {
        IList<IPoint> points = new List<IPoint>();
         

        public Shape(Host host)
            :base(host)
        {

        }

        #region IShape Members

        public bool IsOuterBoundary
        {
            get;
            set;
        }

        /// <summary>
        /// There is no setter, so callers fill the list that is returned.
        /// </summary>
        public System.Collections.Generic.IList<IPoint> Points
        {
            get { return points; }
          
        }

        #endregion

        #region IGeometry Members

        public override GeometryType Type
        {
            get
            {
                return GeometryType.Shape;
            }
        }

        double area;
        public double Area {
            get { return area; }
            set {area=value; }
        }
        #endregion
    }
}
