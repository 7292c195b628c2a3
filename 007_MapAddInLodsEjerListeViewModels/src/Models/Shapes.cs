/*
 * Geometry for map features: points, closed rings and polygons made of an outer ring minus holes,
 * with plane areas computed from the coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Map.AddIn.LodsEjerListe.Models
{
    /// <summary>
    /// A point of a feature's boundary.
    /// </summary>
    public class Point : Geometry, IPoint
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
        /// <summary>
        /// The constructor never sets Z, so it stays 0.
        /// </summary>
        public double Z { get; set; }

        public override GeometryType Type
        {
            get { return GeometryType.Point; }
        }
    }

    /// <summary>
    /// A closed ring: a feature's outer boundary or one of its holes.
    /// </summary>
    public class Shape : Geometry, IShape
    {
        public Shape(IEnumerable<IPoint> points, bool isOuterBoundary)
        {
            // The points are copied into a new list, so later changes to the source do not reach
            // the ring.
            Points = points.ToList();
            IsOuterBoundary = isOuterBoundary;
        }

        public IList<IPoint> Points { get; }
        public bool IsOuterBoundary { get; }

        public double Area
        {
            get
            {
                // Shoelace formula, where the modulo joins the last point to the first. For the
                // unit square (0,0),(1,0),(1,1),(0,1) the terms are 0+1+1+0=2, giving an area of
                // 1. Abs makes either winding direction positive, and a ring with no points gives
                // 0.
                double a = 0;
                for (int i = 0; i < Points.Count; i++)
                {
                    var p = Points[i];
                    var q = Points[(i + 1) % Points.Count];
                    a += p.X * q.Y - q.X * p.Y;
                }
                return Math.Abs(a) / 2;
            }
        }

        public override GeometryType Type
        {
            get { return GeometryType.Shape; }
        }
    }

    /// <summary>
    /// A feature's area: its outer boundary and holes.
    /// </summary>
    public class Polygon : Geometry, IPolygon
    {
        public IList<IShape> Shapes { get; } = new List<IShape>();

        public double Area
        {
            // Holes subtract, so an outer ring of 100 with a hole of 10 gives 90.
            get { return Shapes.Sum(s => s.IsOuterBoundary ? s.Area : -s.Area); }
        }

        public override GeometryType Type
        {
            get { return GeometryType.Polygon; }
        }
    }
}
