/*
 * A geometry whose shape is the ordered list in Points, which starts empty and is filled by
 * PlaceGeometry; Type reports Line.
 */
using System.Collections.Generic;

namespace Map.Host.Connect.Common
{
    /// <summary>
    /// A line placed by the user (Host.PlaceLine).
    /// </summary>
    public class Line : Geometry, ILine
    {
        public Line(Host host)
            : base(host)
        {
        }

        public IList<IPoint> Points { get; } = new List<IPoint>();

        public override GeometryType Type
        {
            get
            {
                return GeometryType.Line;
            }
        }
    }
}
