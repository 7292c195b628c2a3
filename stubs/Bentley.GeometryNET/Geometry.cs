// Stand-in for MicroStation CONNECT (a CAD system, not rebuilt here): the geometry value types
// the CONNECT host uses.
using System;

namespace Bentley.GeometryNET
{
	public struct DPoint3d
	{
		public double X, Y, Z;
		public DPoint3d(double x, double y) { X = x; Y = y; Z = 0; }
		public DPoint3d(double x, double y, double z) { X = x; Y = y; Z = z; }
	}

	public struct DPoint2d
	{
		public double X, Y;
		public DPoint2d(double x, double y) { X = x; Y = y; }
	}

	public struct DVector3d
	{
		public double X, Y, Z;
	}

	public struct Angle
	{
		public double Radians { get; private set; }
		public static Angle FromRadians(double radians) { return new Angle { Radians = radians }; }
	}

	/// <summary>A rotation about the Z axis.</summary>
	public struct DMatrix3d
	{
		public Angle Rotation { get; private set; }
		public static DMatrix3d XYRotation(Angle angle) { return new DMatrix3d { Rotation = angle }; }
	}
}

namespace Bentley.GeometryNET
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>A region: an outer ring and the holes in it.</summary>
	public class CurveVector
	{
		readonly List<DPoint3d[]> rings;
		internal CurveVector(IEnumerable<DPoint3d[]> rings) { this.rings = rings.ToList(); }

		/// <summary>The centroid and area of the region: the outer ring less the holes.</summary>
		public bool CentroidNormalArea(out DPoint3d centroid, out DVector3d normal, out double area)
		{
			double a = 0, cx = 0, cy = 0;
			for (int r = 0; r < rings.Count; r++)
			{
				var ring = rings[r];
				double ra = 0, rx = 0, ry = 0;
				for (int i = 0; i < ring.Length; i++)
				{
					var p = ring[i];
					var q = ring[(i + 1) % ring.Length];
					double cross = p.X * q.Y - q.X * p.Y;
					ra += cross;
					rx += (p.X + q.X) * cross;
					ry += (p.Y + q.Y) * cross;
				}
				double sign = (r == 0) == (ra >= 0) ? 1 : -1;
				a += sign * ra;
				cx += sign * rx;
				cy += sign * ry;
			}
			normal = new DVector3d { Z = 1 };
			area = Math.Abs(a / 2);
			centroid = a == 0 ? new DPoint3d() : new DPoint3d(cx / (3 * a), cy / (3 * a));
			return a != 0;
		}
	}
}
