// Stand-in for MicroStation (a CAD system, not rebuilt here): the elements of its COM object model.
// An element keeps its geometry, level, symbology, tags, user attribute data, XData and database
// links as they are set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bentley.Interop.MicroStationDGN
{
	public class Element
	{
		internal Application App;
		internal readonly List<Point3d> Points = new List<Point3d>();
		internal readonly List<Element> Children = new List<Element>();
		internal readonly List<TagElement> Tags = new List<TagElement>();
		readonly Dictionary<int, List<DataBlock>> userData = new Dictionary<int, List<DataBlock>>();
		readonly Dictionary<string, XDataObject> xdata = new Dictionary<string, XDataObject>();
		readonly List<DatabaseLink> links = new List<DatabaseLink>();
		static readonly Dictionary<long, Element> descriptors = new Dictionary<long, Element>();
		static long nextDescriptor;
		long descriptor;

		internal Element(MsdElementType type, IEnumerable<Point3d> points = null)
		{
			Type = type;
			if (points != null) Points.AddRange(points);
		}

		public long ID { get; internal set; }
		public MsdElementType Type { get; internal set; }
		public MsdElementSubtype Subtype { get; internal set; }
		public ModelReference ModelReference { get; internal set; }
		public bool IsGraphical => Type != MsdElementType.MicroStation;
		public Level Level { get; set; }
		public int Color { get; set; }
		public LineStyle LineStyle { get; set; }
		public int LineWeight { get; set; }
		public double Transparency { get; set; }
		public int DisplayPriority { get; set; }
		public bool IsHighlighted { get; set; }
		internal bool IsAnnotation { get; set; }
		/// <summary>
		/// MicroStation writes an element's changed properties back to the design file only when
		/// Rewrite is called. In this stub the setters change the stored element at once, and
		/// Rewrite does nothing.
		/// </summary>
		public void Rewrite() { }

		public virtual Range3d Range
		{
			get
			{
				var all = AllPoints().ToList();
				if (all.Count == 0) return new Range3d();
				return new Range3d
				{
					Low = new Point3d { X = all.Min(p => p.X), Y = all.Min(p => p.Y), Z = all.Min(p => p.Z) },
					High = new Point3d { X = all.Max(p => p.X), Y = all.Max(p => p.Y), Z = all.Max(p => p.Z) },
				};
			}
		}

		internal virtual IEnumerable<Point3d> AllPoints() { return Points.Concat(Children.SelectMany(c => c.AllPoints())); }

		internal static bool Overlaps(Range3d a, Range3d b)
		{
			return a.Low.X <= b.High.X && b.Low.X <= a.High.X && a.Low.Y <= b.High.Y && b.Low.Y <= a.High.Y;
		}

		#region Kinds
		public bool IsLineElement() { return this is LineElement; }
		public bool IsShapeElement() { return this is ShapeElement; }
		public bool IsComplexShapeElement() { return this is ComplexShapeElement; }
		public bool IsClosedElement() { return this is ClosedElement; }
		public bool IsCellElement() { return this is CellElement; }
		public bool IsTagElement() { return this is TagElement; }
		public bool IsTextElement() { return this is TextElement; }
		public bool IsCurveElement() { return this is CurveElement; }
		public bool IsArcElement() { return this is ArcElement; }
		public bool IsBsplineCurveElement() { return this is BsplineCurveElement; }

		T As<T>() where T : Element { return this as T ?? throw new InvalidCastException(Type + " element is not a " + typeof(T).Name); }
		public LineElement AsLineElement() { return As<LineElement>(); }
		public ShapeElement AsShapeElement() { return As<ShapeElement>(); }
		public ComplexShapeElement AsComplexShapeElement() { return As<ComplexShapeElement>(); }
		public ComplexStringElement AsComplexStringElement() { return As<ComplexStringElement>(); }
		public ClosedElement AsClosedElement() { return As<ClosedElement>(); }
		public CellElement AsCellElement() { return As<CellElement>(); }
		public TagElement AsTagElement() { return As<TagElement>(); }
		public TextElement AsTextElement() { return As<TextElement>(); }
		public CurveElement AsCurveElement() { return As<CurveElement>(); }
		public ArcElement AsArcElement() { return As<ArcElement>(); }
		public EllipseElement AsEllipseElement() { return As<EllipseElement>(); }
		public BsplineCurveElement AsBsplineCurveElement() { return As<BsplineCurveElement>(); }
		public ApplicationElement AsApplicationElement() { return As<ApplicationElement>(); }
		public ChainableElement AsChainableElement() { return As<ChainableElement>(); }
		#endregion

		#region Transforms
		public virtual void Move(ref Point3d offset)
		{
			var o = offset;
			Transform(p => new Point3d { X = p.X + o.X, Y = p.Y + o.Y, Z = p.Z + o.Z });
		}

		public void RotateAboutZ(ref Point3d pivot, double angle)
		{
			var c = pivot;
			double cos = Math.Cos(angle), sin = Math.Sin(angle);
			Transform(p => new Point3d { X = c.X + (p.X - c.X) * cos - (p.Y - c.Y) * sin, Y = c.Y + (p.X - c.X) * sin + (p.Y - c.Y) * cos, Z = p.Z });
		}

		public void ScaleUniform(ref Point3d pivot, double scale)
		{
			var c = pivot;
			Transform(p => new Point3d { X = c.X + (p.X - c.X) * scale, Y = c.Y + (p.Y - c.Y) * scale, Z = c.Z + (p.Z - c.Z) * scale });
		}

		internal virtual void Transform(Func<Point3d, Point3d> f)
		{
			for (int i = 0; i < Points.Count; i++) Points[i] = f(Points[i]);
			foreach (var child in Children) child.Transform(f);
		}

		/// <summary>
		/// This stub draws nothing, whereas MicroStation redraws the element in its views in the
		/// given mode.
		/// </summary>
		public void Redraw(MsdDrawingMode mode = MsdDrawingMode.Normal) { }
		#endregion

		#region Tags, data, XData and links
		public bool HasAnyTags => Tags.Count > 0;
		public TagElement[] GetTags() { return Tags.ToArray(); }

		public TagElement AddTag(TagDefinition definition)
		{
			var tag = new TagElement(this, definition) { App = App, Level = Level };
			Tags.Add(tag);
			ModelReference?.AddElement(tag);
			return tag;
		}

		public DataBlock[] GetUserAttributeData(int attributeId)
		{
			return userData.TryGetValue(attributeId, out var blocks) ? blocks.ToArray() : new DataBlock[0];
		}

		public void AddUserAttributeData(int attributeId, DataBlock data)
		{
			if (!userData.TryGetValue(attributeId, out var blocks)) userData[attributeId] = blocks = new List<DataBlock>();
			blocks.Add(data);
		}

		public void DeleteUserAttributeData(int attributeId, int index)
		{
			if (userData.TryGetValue(attributeId, out var blocks) && index < blocks.Count) blocks.RemoveAt(index);
		}

		public bool HasAnyXData() { return xdata.Count > 0; }
		public bool HasXData(string applicationName) { return xdata.ContainsKey(applicationName); }
		public void DeleteXData(string applicationName) { xdata.Remove(applicationName); }
		public string[] GetXDataApplicationNames() { return xdata.Keys.ToArray(); }
		public XDataObject GetXData1(string applicationName) { return xdata.TryGetValue(applicationName, out var x) ? x : new XDataObject(applicationName); }
		public void SetXData1(string applicationName, XDataObject data) { xdata[applicationName] = data; }
		public XDatum[] GetXData(string applicationName) { return GetXData1(applicationName).Data.ToArray(); }

		/// <summary>
		/// This stub ignores the linkage and entity arguments, so any link counts; MicroStation
		/// filters the links by them.
		/// </summary>
		public bool HasAnyDatabaseLinks(MsdDatabaseLinkage linkage = 0, int entity = 0) { return links.Count > 0; }
		public DatabaseLink[] GetDatabaseLinks(MsdDatabaseLinkage linkage = 0, int entity = 0) { return links.ToArray(); }
		public void AddDatabaseLink(DatabaseLink link) { links.Add(link); }
		#endregion

		#region Native handles
		/// <summary>A handle that the native MicroStation functions take for this element.</summary>
		public long MdlElementDescrP(bool copy = false)
		{
			// The handle is a number from a counter, looked up in descriptors, not a native
			// descriptor pointer as in MicroStation. The copy argument is ignored, and an element
			// keeps the same number on every call.
			if (descriptor == 0)
				lock (descriptors) { descriptor = ++nextDescriptor; descriptors[descriptor] = this; }
			Native.Listen();
			return descriptor;
		}

		public int MdlElementRef() { return (int)MdlElementDescrP(); }

		internal static Element FromDescriptor(long descriptor)
		{
			lock (descriptors) return descriptors.TryGetValue(descriptor, out var e) ? e : null;
		}
		#endregion
	}

	/// <summary>An element that can be joined with others into a complex chain.</summary>
	public class ChainableElement : Element
	{
		internal ChainableElement(MsdElementType type, IEnumerable<Point3d> points) : base(type, points) { }
		public Point3d[] GetVertices() { return Points.ToArray(); }
	}

	public class LineElement : ChainableElement
	{
		internal LineElement(IEnumerable<Point3d> vertices) : base(MsdElementType.LineString, vertices)
		{
			if (Points.Count == 2) Type = MsdElementType.Line;
		}
	}

	public class CurveElement : ChainableElement
	{
		internal CurveElement(IEnumerable<Point3d> vertices) : base(MsdElementType.Curve, vertices) { }
	}

	public class BsplineCurve
	{
		readonly Point3d[] poles;
		internal BsplineCurve(Point3d[] poles) { this.poles = poles; }
		public Point3d[] GetPoles() { return poles; }
	}

	/// <summary>A B-spline given by its poles.</summary>
	public class BsplineCurveElement : ChainableElement
	{
		internal BsplineCurveElement(IEnumerable<Point3d> poles) : base(MsdElementType.BsplineCurve, poles) { }
		public BsplineCurve ExtractBsplineCurve() { return new BsplineCurve(Points.ToArray()); }
		/// <summary>
		/// This stub ignores the tolerance and returns the poles unchanged. MicroStation strokes
		/// points along the curve itself, which in general does not pass through its poles.
		/// </summary>
		public Point3d[] ConstructVertexList(double tolerance) { return Points.ToArray(); }
	}

	/// <summary>A circular arc about CenterPoint, from StartPoint through SweepAngle (radians,
	/// counter-clockwise).</summary>
	public class ArcElement : ChainableElement
	{
		public ArcElement(Point3d center, Point3d start, double sweepAngle) : base(MsdElementType.Arc, null)
		{
			CenterPoint = center;
			StartPoint = start;
			SweepAngle = sweepAngle;
		}

		public Point3d CenterPoint { get; private set; }
		public Point3d StartPoint { get; private set; }
		public double SweepAngle { get; }
		double Radius => Math.Sqrt(Math.Pow(StartPoint.X - CenterPoint.X, 2) + Math.Pow(StartPoint.Y - CenterPoint.Y, 2));
		double StartAngle => Math.Atan2(StartPoint.Y - CenterPoint.Y, StartPoint.X - CenterPoint.X);
		Point3d At(double angle) { return new Point3d { X = CenterPoint.X + Radius * Math.Cos(angle), Y = CenterPoint.Y + Radius * Math.Sin(angle), Z = CenterPoint.Z }; }
		public Point3d EndPoint => At(StartAngle + SweepAngle);

		/// <summary>The point of the arc's circle nearest to the given point.</summary>
		public Point3d ProjectPointOnPerpendicular2(ref Point3d point, ref Matrix3d view)
		{
			return At(Math.Atan2(point.Y - CenterPoint.Y, point.X - CenterPoint.X));
		}

		/// <summary>Vertices along the arc, no further apart than the chord tolerance allows.</summary>
		public Point3d[] ConstructVertexList(double tolerance)
		{
			double step = Radius > tolerance ? 2 * Math.Acos(1 - tolerance / Radius) : Math.Abs(SweepAngle);
			int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(SweepAngle) / Math.Max(step, 1e-6)));
			return Enumerable.Range(0, n + 1).Select(i => At(StartAngle + SweepAngle * i / n)).ToArray();
		}

		internal override IEnumerable<Point3d> AllPoints() { return ConstructVertexList(Radius / 100); }

		internal override void Transform(Func<Point3d, Point3d> f)
		{
			CenterPoint = f(CenterPoint);
			StartPoint = f(StartPoint);
		}
	}

	/// <summary>A closed element: it may be a hole, be filled and carry a pattern.</summary>
	public class ClosedElement : Element
	{
		internal ClosedElement(MsdElementType type, IEnumerable<Point3d> points) : base(type, points) { }

		/// <summary>Also set through the native mdlElmdscr_setProperties on the element's handle.</summary>
		public bool IsHole { get; set; }

		public MsdFillMode FillMode { get; set; }
		public int FillColor { get; set; }
		public Pattern Pattern { get; private set; }
		/// <summary>
		/// This stub ignores the rotation argument; MicroStation uses it to orient the pattern.
		/// </summary>
		public void SetPattern(Pattern pattern, ref Matrix3d rotation) { Pattern = pattern; }

		/// <summary>The boundary as a closed ring of vertices.</summary>
		internal virtual IEnumerable<Point3d> Outline() { return Points; }

		/// <summary>Reverses the direction of the boundary.</summary>
		public virtual void Reverse() { Points.Reverse(); }

		public double Area()
		{
			var ring = Outline().ToList();
			double a = 0;
			for (int i = 0; i < ring.Count; i++)
			{
				var p = ring[i];
				var q = ring[(i + 1) % ring.Count];
				a += p.X * q.Y - q.X * p.Y;
			}
			return Math.Abs(a) / 2;
		}

		public Point3d Centroid()
		{
			var ring = Outline().ToList();
			double a = 0, cx = 0, cy = 0;
			for (int i = 0; i < ring.Count; i++)
			{
				var p = ring[i];
				var q = ring[(i + 1) % ring.Count];
				double cross = p.X * q.Y - q.X * p.Y;
				a += cross;
				cx += (p.X + q.X) * cross;
				cy += (p.Y + q.Y) * cross;
			}
			if (a == 0) throw new InvalidOperationException("The element has no area");
			return new Point3d { X = cx / (3 * a), Y = cy / (3 * a), Z = ring[0].Z };
		}

		internal bool Contains(Point3d point)
		{
			var ring = Outline().ToList();
			bool inside = false;
			for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
				if ((ring[i].Y > point.Y) != (ring[j].Y > point.Y) &&
					point.X < (ring[j].X - ring[i].X) * (point.Y - ring[i].Y) / (ring[j].Y - ring[i].Y) + ring[i].X)
					inside = !inside;
			return inside;
		}
	}

	public class ShapeElement : ClosedElement
	{
		internal ShapeElement(IEnumerable<Point3d> vertices) : base(MsdElementType.Shape, vertices) { }
		public Point3d[] GetVertices() { return Points.ToArray(); }
	}

	public class ComplexShapeElement : ClosedElement
	{
		internal ComplexShapeElement(IEnumerable<ChainableElement> chain) : base(MsdElementType.ComplexShape, null)
		{
			Children.AddRange(chain);
		}

		public ElementEnumerator GetSubElements() { return new ElementEnumerator(Children); }
		internal override IEnumerable<Point3d> Outline() { return Children.SelectMany(c => c.AllPoints()); }
		public override void Reverse()
		{
			Children.Reverse();
			foreach (var c in Children) c.Points.Reverse();
		}
	}

	/// <summary>An ellipse about CenterPoint with its primary axis turned by Rotation.</summary>
	public class EllipseElement : ClosedElement
	{
		public EllipseElement(Point3d center, double primaryRadius, double secondaryRadius, Matrix3d rotation) : base(MsdElementType.Ellipse, null)
		{
			CenterPoint = center;
			PrimaryRadius = primaryRadius;
			SecondaryRadius = secondaryRadius;
			Rotation = rotation;
		}

		public Point3d CenterPoint { get; private set; }
		public double PrimaryRadius { get; }
		public double SecondaryRadius { get; }
		public Matrix3d Rotation { get; }
		bool reversed;

		public Point3d[] ConstructVertexList(double tolerance)
		{
			int n = Math.Max(8, (int)Math.Ceiling(2 * Math.PI * Math.Max(PrimaryRadius, SecondaryRadius) / Math.Max(tolerance, 1e-6)));
			n = Math.Min(n, 3600);
			var m = Rotation;
			var points = Enumerable.Range(0, n + 1).Select(i =>
			{
				double t = 2 * Math.PI * i / n * (reversed ? -1 : 1);
				var local = new Point3d { X = PrimaryRadius * Math.Cos(t), Y = SecondaryRadius * Math.Sin(t) };
				var p = new Point3d
				{
					X = m.RowX.X * local.X + m.RowX.Y * local.Y,
					Y = m.RowY.X * local.X + m.RowY.Y * local.Y,
				};
				return new Point3d { X = CenterPoint.X + p.X, Y = CenterPoint.Y + p.Y, Z = CenterPoint.Z };
			}).ToArray();
			return points;
		}

		internal override IEnumerable<Point3d> Outline() { return ConstructVertexList(Math.Max(PrimaryRadius, SecondaryRadius) / 100); }
		internal override IEnumerable<Point3d> AllPoints() { return Outline(); }
		public override void Reverse() { reversed = !reversed; }
		internal override void Transform(Func<Point3d, Point3d> f) { CenterPoint = f(CenterPoint); }
	}

	public class ComplexStringElement : Element
	{
		internal ComplexStringElement(IEnumerable<ChainableElement> chain) : base(MsdElementType.ComplexString, null)
		{
			Children.AddRange(chain);
		}

		public ElementEnumerator GetSubElements() { return new ElementEnumerator(Children); }
	}

	/// <summary>A named group of elements placed at an origin.</summary>
	public class CellElement : Element
	{
		internal CellElement(string name, IEnumerable<Element> elements, Point3d origin) : base(MsdElementType.CellHeader, null)
		{
			Name = name;
			Origin = origin;
			Children.AddRange(elements);
		}

		public string Name { get; }
		public Point3d Origin { get; private set; }
		public Point3d Scale { get; internal set; } = new Point3d { X = 1, Y = 1, Z = 1 };
		public ElementEnumerator GetSubElements() { return new ElementEnumerator(Children); }
		internal override IEnumerable<Point3d> AllPoints() { return Children.Count == 0 ? new[] { Origin } : base.AllPoints(); }
		internal override void Transform(Func<Point3d, Point3d> f) { Origin = f(Origin); base.Transform(f); }
	}

	public class TextElement : Element
	{
		internal TextElement(string text, Point3d origin, Matrix3d rotation) : base(MsdElementType.Text, null)
		{
			Text = text;
			Origin = origin;
			Rotation = rotation;
		}

		public string Text { get; }
		public Point3d Origin { get; private set; }
		public Matrix3d Rotation { get; }
		public TextStyle TextStyle { get; set; }
		internal override IEnumerable<Point3d> AllPoints() { return new[] { Origin }; }
		internal override void Transform(Func<Point3d, Point3d> f) { Origin = f(Origin); }
	}

	/// <summary>A tag: a value of a tag definition, attached to a base element.</summary>
	public class TagElement : Element
	{
		internal TagElement(Element baseElement, TagDefinition definition) : base(MsdElementType.Tag, null)
		{
			BaseElement = baseElement;
			TagDefinitionName = definition.Name;
			IsHidden = definition.IsHidden;
			var r = baseElement.Range;
			Origin = r.Low;
		}

		public Element BaseElement { get; }
		public string TagDefinitionName { get; }
		public object Value { get; set; }
		public bool IsHidden { get; set; }
		public double Height { get; set; }
		public double Width { get; set; }
		public Font Font { get; set; }
		public MsdTextJustification Justification { get; set; }
		public Point3d Origin { get; private set; }
		internal override IEnumerable<Point3d> AllPoints() { return new[] { Origin }; }
		internal override void Transform(Func<Point3d, Point3d> f) { Origin = f(Origin); }
	}

	/// <summary>A non-graphical element that holds an application's data.</summary>
	public class ApplicationElement : Element
	{
		public ApplicationElement(int applicationId, DataBlock data = null) : base(MsdElementType.msdElementTypeMicroStation, null)
		{
			ApplicationID = applicationId;
			Subtype = MsdElementSubtype.msdElementSubtypeApplicationElement;
			this.data = data ?? new DataBlock();
		}

		readonly DataBlock data;
		public int ApplicationID { get; }
		public DataBlock GetApplicationData() { return data; }
	}

	/// <summary>A block of bytes read and written from Offset on.</summary>
	public class DataBlock
	{
		byte[] bytes = new byte[0];
		public int Size => bytes.Length;
		public int Offset { get; set; }

		/// <summary>Copies the array into the block (toDataBlock) or the block into the array, from
		/// Offset on.</summary>
		public void CopyByteArray(ref byte[] data, bool toDataBlock)
		{
			if (toDataBlock)
			{
				if (Offset + data.Length > bytes.Length) Array.Resize(ref bytes, Offset + data.Length);
				Array.Copy(data, 0, bytes, Offset, data.Length);
			}
			else
			{
				Array.Copy(bytes, Offset, data, 0, Math.Min(data.Length, bytes.Length - Offset));
			}
		}
	}

	public class XDatum
	{
		internal XDatum(MsdXDatumType type, object value) { Type = type; Value = value; }
		public MsdXDatumType Type { get; }
		public object Value { get; }
	}

	/// <summary>A new object starts with its application's name, the datum the hosts read as the
	/// item's name.</summary>
	public class XDataObject
	{
		internal readonly List<XDatum> Data = new List<XDatum>();
		internal XDataObject(string applicationName) { AppendXDatum(MsdXDatumType.msdXDatumTypeString, applicationName); }
		public void AppendXDatum(MsdXDatumType type, object value) { Data.Add(new XDatum(type, value)); }
	}
}
