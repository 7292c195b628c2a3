/*
 * Computes a signed distance from a point to a polygon and keeps it with the point and a size
 * value h. The constructor calls pointToPolygonDist, which visits every edge of every ring. It
 * uses getSegDistSq for the nearest squared distance and a crossing count to decide inside or
 * outside.
 */
using System;
using System.Linq;

namespace Map.Host.Connect.Common
{
    public class Cell
    {
        public double x;

        public double y;

        public double h;

        public double d;

        public double max;

        public IPolygon polygon;

        public Cell(double x, double y, double h, IPolygon polygon)
        {
            this.x = x;
            this.y = y;
            this.h = h;
            this.d = this.pointToPolygonDist(x, y, polygon);
            // max is d plus h·√2; for d = 3 and h = 2 it is about 5.83.
            this.max = this.d + this.h * Math.Sqrt(2);
        }

        public double pointToPolygonDist(double x, double y, IPolygon polygon)
        {
            if (polygon == null)
                return 0;
            var inside = false;
            var minDistSq = double.PositiveInfinity;
            for (int k = 0; k < polygon.Shapes.Count; k++)
            {
                var ring = polygon.Shapes[k];

                // Starting j at len - 1 pairs the last point with the first, so the closing edge
                // of each ring is also checked.
                for (int i = 0, len = ring.Points.Count, j = len - 1; i < len; j = i++)
                {
                    var a = ring.Points[i];
                    var b = ring.Points[j];

                    // The division runs only when the edge straddles y, so b.Y - a.Y is never zero
                    // there; each crossing to the right of x flips inside (even-odd rule).
                    if (a.Y > y != b.Y > y && x < (b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X)
                        inside = !inside;

                    minDistSq = Math.Min(minDistSq, this.getSegDistSq(x, y, a, b));
                }
            }

            // Positive inside, negative outside, 0 on the boundary; a polygon with no rings gives
            // negative infinity.
            return minDistSq == 0 ? 0 : (inside ? 1 : -1) * Math.Sqrt(minDistSq);
        }

        public double getSegDistSq(double px, double py, IPoint a, IPoint b)
        {

            var x = a.X;
            var y = a.Y;
            var dx = b.X - x;
            var dy = b.Y - y;

            if (dx != 0 || dy != 0)
            {


                // t is the projection of p onto ab as a fraction of its length: t ≤ 0 keeps a, and
                // t > 1 takes b; p = (2,3), a = (0,0), b = (4,0) gives t = 0.5, the point (2,0)
                // and the result 9.
                var t = ((px - x) * dx + (py - y) * dy) / (dx * dx + dy * dy);

                if (t > 1)
                {
                    x = b.X;
                    y = b.Y;

                }
                else if (t > 0)
                {
                    x += dx * t;
                    y += dy * t;
                }

            }

            dx = px - x;
            dy = py - y;

            return dx * dx + dy * dy;
        }
    }
}
