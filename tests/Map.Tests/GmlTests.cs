/*
 * Checks the GML 2.1.2, 3.1.1 and 3.2.1 converters by passing them elements built with the
 * MicroStation Application and parsing the string each returns. The output declares no gml prefix,
 * so Read wraps it in a root that binds the namespace before parsing. Single walks a
 * slash-separated path of gml names and asserts exactly one match at each step. Each theory runs
 * once per version, with the expected element names and coordinate formats as inline data.
 */
using System.Linq;
using System.Xml.Linq;
using Bentley.Interop.MicroStationDGN;
using GML.Connect;
using Xunit;

namespace Map.Tests
{
	/// <summary>003's converters writing elements made with the MicroStation stand-in.</summary>
	public class GmlTests
	{
		static readonly XNamespace Gml = "http://www.opengis.net/gml";
		readonly Application app = new Application();

		Converter Make(string version)
		{
			// Any version other than 2.1.2 and 3.1.1, including 3.2.1, falls through to GML321.
			switch (version)
			{
				case "2.1.2": return new GML212(app, 0.1, "25832", false);
				case "3.1.1": return new GML311(app, 0.1, "25832", false);
				default: return new GML321(app, 0.1, "25832", false);
			}
		}

		/// <summary>The writer declares no namespace; the hosts' validation adds it the same way.</summary>
		static XElement Read(string gml)
		{
			return XElement.Parse("<root xmlns:gml=\"http://www.opengis.net/gml\">" + gml + "</root>");
		}

		/// <summary>The one element at the end of a path of gml names, each step holding exactly one.</summary>
		static XElement Single(XElement root, string path)
		{
			// Aggregate starts at root and moves to the single gml child with the next name. For
			// "Curve/segments" it returns the one segments element under the one Curve, and fails
			// if any step finds zero or several.
			return path.Split('/').Aggregate(root, (e, name) => Assert.Single(e.Elements(Gml + name)));
		}

		ShapeElement Shape(bool hole, params double[] xy)
		{
			// Same alternating x, y layout as the helpers in the host tests, but the shape is not
			// added to any model.
			var points = Enumerable.Range(0, xy.Length / 2).Select(i => app.Point3dFromXY(xy[2 * i], xy[2 * i + 1])).ToArray();
			var shape = app.CreateShapeElement1(null, ref points, MsdFillMode.msdFillModeNotFilled);
			shape.IsHole = hole;
			return shape;
		}

		[Theory]
		[InlineData("2.1.2", "LineString/coordinates", " 1.500,2.000 3.000,4.250")]
		[InlineData("3.1.1", "LineString/pos", "1.5 2|3 4.25")]
		[InlineData("3.2.1", "LineString/pos", "1.5 2|3 4.25")]
		public void LineIsOneLineString(string version, string path, string coordinates)
		{
			// Version 2.1.2 writes a single coordinates element with comma-joined three-decimal
			// pairs and a leading space. Version 3.x writes one pos element per point, which are
			// joined here with '|' for comparison.
			var points = new[] { app.Point3dFromXY(1.5, 2), app.Point3dFromXY(3, 4.25) };

			var root = Read(Make(version).ElementToGML(app.CreateLineElement1(null, ref points)));

			var line = Assert.Single(root.Elements());
			Assert.Equal(Gml + "LineString", line.Name);
			var parts = path.Split('/');
			// Only the second path part is used, because the first is already checked by the
			// LineString assertion.
			Assert.Equal(coordinates, string.Join("|", line.Elements(Gml + parts[1]).Select(e => e.Value)));
		}

		[Theory]
		[InlineData("2.1.2", "MultiPolygon/polygonMember/Polygon", "outerBoundaryIs", "innerBoundaryIs")]
		[InlineData("3.1.1", "Surface/patches/PolygonPatch", "exterior", "interior")]
		[InlineData("3.2.1", "Surface/patches/PolygonPatch", "exterior", "interior")]
		public void ShapeWithHoleIsOnePolygonWithTwoRings(string version, string path, string outer, string inner)
		{
			// An outer 10 by 10 square and a triangle hole, with IsHole marking the second ring as
			// the inner one.
			Element[] rings = { Shape(false, 0, 0, 10, 0, 10, 10, 0, 10, 0, 0), Shape(true, 2, 2, 4, 2, 4, 4, 2, 2) };
			var origin = app.Point3dZero();
			// An unnamed cell with the last flag false wraps the rings. Compare
			// NamedCellIsPointAtOrigin, where a named cell with the flag true becomes a Point.
			var cell = app.CreateCellElement1("", ref rings, ref origin, false);

			var polygon = Single(Read(Make(version).ElementToGML(cell)), path);

			Assert.Equal(new[] { outer, inner }, polygon.Elements().Select(e => e.Name.LocalName));
			// Joins the text of the leaf elements under the inner ring. For 2.1.2 the value
			// "2.000,2.000 4.000,4.000 …" becomes "2 2 4 4 …" after the two Replace calls. The
			// expected order 2 2, 4 4, 4 2, 2 2 is the input 2 2, 4 2, 4 4, 2 2 reversed, so the
			// hole is written with its vertices reversed.
			var hole = string.Join(" ", polygon.Elements().Last().Descendants().Where(e => !e.HasElements).Select(e => e.Value.Trim()));
			Assert.Equal("2 2 4 4 4 2 2 2", hole.Replace(".000", "").Replace(",", " "));
		}

		[Theory]
		[InlineData("2.1.2", "MultiPolygon/polygonMember/Polygon", "outerBoundaryIs")]
		[InlineData("3.1.1", "Surface/patches/PolygonPatch", "exterior")]
		[InlineData("3.2.1", "Surface/patches/PolygonPatch", "exterior")]
		public void RegionCellWritesOnlyTheRingsOfItsClosedChildren(string version, string path, string outer)
		{
			var ends = new[] { app.Point3dFromXY(0, 0), app.Point3dFromXY(5, 5) };
			Element[] none = { };
			var origin = app.Point3dFromXY(1, 1);
			// Only the closed shape among the children yields a ring. The open line and the nested
			// named cell are left out, so the polygon holds a single exterior.
			Element[] children = { Shape(false, 0, 0, 10, 0, 10, 10, 0, 0), app.CreateLineElement1(null, ref ends), app.CreateCellElement1("TREE", ref none, ref origin, true) };
			origin = app.Point3dZero();
			var cell = app.CreateCellElement1("", ref children, ref origin, false);

			var polygon = Single(Read(Make(version).ElementToGML(cell)), path);

			// Nodes() rather than Elements(), so any stray text would also fail the single-node
			// check.
			Assert.Equal(Gml + outer, Assert.IsType<XElement>(Assert.Single(polygon.Nodes())).Name);
		}

		[Theory]
		[InlineData("3.1.1")]
		[InlineData("3.2.1")]
		public void ArcsAreCurveSegmentsAndTheExportDrawsNothing(string version)
		{
			var ends = new[] { app.Point3dFromXY(0, 0), app.Point3dFromXY(10, 0) };
			ChainableElement[] chain = { app.CreateLineElement1(null, ref ends), new ArcElement(app.Point3dFromXY(10, 10), app.Point3dFromXY(10, 0), System.Math.PI / 2) };
			Element[] rings = { new EllipseElement(app.Point3dZero(), 5, 5, app.Matrix3dIdentity()) };
			var origin = app.Point3dZero();

			// A line followed by an arc becomes one Curve with a LineStringSegment and then an
			// Arc.
			var curve = Read(Make(version).ElementToGML(app.CreateComplexStringElement1(ref chain)));
			var patch = Read(Make(version).ElementToGML(app.CreateCellElement1("", ref rings, ref origin, false)));

			var segments = Single(curve, "Curve/segments");
			Assert.Equal(new[] { "LineStringSegment", "Arc" }, segments.Elements().Select(e => e.Name.LocalName));
			var ring = Single(patch, "Surface/patches/PolygonPatch/exterior/Ring/curveMember/Curve/segments");
			// A full ellipse used as a ring becomes two Arc segments, while the same ellipse on
			// its own becomes a Circle.
			Assert.Equal(new[] { "Arc", "Arc" }, ring.Elements().Select(e => e.Name.LocalName));
			Single(Read(Make(version).ElementToGML(new EllipseElement(app.Point3dZero(), 5, 5, app.Matrix3dIdentity()))), "Curve/segments/Circle");
			// The elements were created but never added to the model, and the export must not have
			// added any.
			Assert.Empty(app.ActiveModelReference.Scan(null).BuildArrayFromContents());
		}

		[Theory]
		[InlineData("2.1.2", "12.000,34.000")]
		[InlineData("3.1.1", "12 34")]
		[InlineData("3.2.1", "12 34")]
		public void NamedCellIsPointAtOrigin(string version, string position)
		{
			Element[] none = { };
			var origin = app.Point3dFromXY(12, 34);
			var cell = app.CreateCellElement1("TREE", ref none, ref origin, true);

			// 2.1.2 writes the origin as comma-separated three-decimal values, and 3.x as
			// space-separated plain numbers.
			var point = Assert.Single(Read(Make(version).ElementToGML(cell)).Elements(Gml + "Point"));

			Assert.Equal(position, point.Value);
		}

		[Theory]
		[InlineData("2.1.2")]
		[InlineData("3.1.1")]
		[InlineData("3.2.1")]
		public void TextWritesNothing(string version)
		{
			var origin = app.Point3dZero();
			var rotation = app.Matrix3dIdentity();

			// A text element converts to an empty string rather than to a GML element.
			Assert.Equal("", Make(version).ElementToGML(app.CreateTextElement1(null, "label", ref origin, ref rotation)));
		}
	}
}
