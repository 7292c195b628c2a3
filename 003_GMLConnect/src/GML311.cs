/*
 * Converts MicroStation elements into GML 3.1.1 XML through the inherited xmltextWriter, and
 * checks finished GML against the published GML and XLink schemas. GetGML picks a writer method by
 * element type. Container elements (complex shapes, complex strings, region cells) call GetGML
 * again for each child with the flag set to true, so each child writes only its inner part (a
 * curve segment or a ring) inside the wrapper the container opened. When the flag is false, a
 * method opens and closes its own outer element (Curve, Surface or Polygon) instead. Every
 * coordinate is written as "X Y" using nfi, and Z is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Bentley.Interop;
using Bentley.Interop.MicroStationDGN;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace GML.Connect
{
	/// <summary>
	/// Adds no state of its own; it uses app, nfi, xmltextWriter and error from Converter.
	/// </summary>
	public class GML311 : Converter //GML3.1.1
	{
		public GML311(Application app, double tolerance, string epsg, bool is3d) : base(app, tolerance, epsg, is3d)
		{
		}

		/// <summary>
		/// validate **microstation:**gml (errorlogger independent)
		/// </summary>
		/// <param name="gml"></param>
		/// <returns></returns>
		override public string Validete(string gml)
		{
			//https://schemas.opengis.net/gml/3.1.1/base/gml.xsd

			int root = gml.IndexOf('>');
			// Binds the gml and xlink prefixes by inserting the declarations just before the first
			// '>' in the text; without them, names such as gml:Curve fail to parse. If the text
			// has no '>', IndexOf returns -1 and Insert throws ArgumentOutOfRangeException.
			gml = gml.Insert(root, " xmlns:gml=\"http://www.opengis.net/gml\" xmlns:xlink=\"http://www.w3.org/1999/xlink\"");
			XmlSchemaSet schemaSet = new XmlSchemaSet();
			// Schema locations and the imports inside them are fetched through UrlResolver, which
			// is built from app.
			schemaSet.XmlResolver = new UrlResolver(app);
			schemaSet.Add("http://www.opengis.net/gml", "http://schemas.opengis.net/gml/3.1.1/base/gml.xsd");
			schemaSet.Add("http://www.w3.org/1999/xlink", "http://schemas.opengis.net/xlink/1.0.0/xlinks.xsd");
			// Compiling before the reader is created makes schema or import problems show up here
			// instead of during the load.
			schemaSet.Compile();

			XmlReaderSettings settings = new XmlReaderSettings();
			settings.Schemas = schemaSet;
			settings.ValidationType = ValidationType.Schema;
			settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(settings_ValidationEventHandler);

			MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(gml));

			// A fresh writer on each call keeps messages from earlier validations out of this
			// result.
			error = new StringWriter();
			XmlReader reader = XmlReader.Create(stream, settings);
			XmlDocument doc = new XmlDocument();
			// Validation runs while the document loads. Schema violations go to
			// settings_ValidationEventHandler and do not throw, but text that is not well-formed
			// XML throws XmlException.
			doc.Load(reader);
			return error.ToString();
		}

		/// <summary>
		/// ele with curve
		/// </summary>
		/// <param name="ele"></param>
		override public void GetGML(Element ele, bool segment)
		{
			// Element types not listed here write nothing. Line and LineString both go to Line,
			// and plain and shared cells both end up in Cell.
			switch (ele.Type)
			{
				case MsdElementType.CellHeader:
					CellHeader(ele, segment);
					break;
				case MsdElementType.Arc:
					// On its own, an arc is wrapped in Curve/segments. As a segment, the caller
					// has already opened that wrapper.
					if (!segment)
					{
						xmltextWriter.WriteStartElement("gml:Curve");
						xmltextWriter.WriteStartElement("gml:segments");
					}
					Arc(ele);
					if (!segment)
					{
						xmltextWriter.WriteEndElement();
						xmltextWriter.WriteEndElement();
					}
					break;
				case MsdElementType.Curve:
					Curve(ele);
					break;
				case MsdElementType.Line:
					Line(ele, segment);
					break;
				case MsdElementType.LineString:
					Line(ele, segment);
					break;
				case MsdElementType.Shape:
					Shape(ele, segment);
					break;
				case MsdElementType.ComplexString:
					ComplexString(ele);
					break;
				case MsdElementType.ComplexShape:
					ComplexShape(ele, segment);
					break;
				case MsdElementType.Ellipse:
					Ellipse(ele, segment);
					break;
				case MsdElementType.BsplineCurve:
					BsplineCurve(ele);
					break;
				case MsdElementType.SharedCell:
					SharedCell(ele, segment);
					break;
				case MsdElementType.MultiLine:
					MultiLine(ele);
					break;
				case MsdElementType.PointString:
					PointString(ele);
					break;
			}
		}

		private void Arc(Element ele)
		{
			ArcElement a = ele.AsArcElement();//https://communities.bentley.com/products/microstation/w/wiki/9211/managed-method---creating-an-arc-element-part-2 

			Point3d sp = a.StartPoint;
			Point3d centre = a.CenterPoint;

			// gml:Arc needs a third point between start and end. The start vector is turned about
			// the centre by half the sweep. For example, with centre (0,0), start (10,0) and sweep
			// π/2, it is turned by π/4 to about (7.07, 7.07), and then projected through the arc
			// element to give tp.
			Point3d op = app.Point3dSubtract(ref sp, ref centre);
			Point3d rp = app.Point3dRotateXY(ref op, a.SweepAngle / 2);
			Point3d ap = app.Point3dAdd(ref rp, ref centre);
			Matrix3d mp = app.Matrix3dIdentity();
			Point3d tp = a.ProjectPointOnPerpendicular2(ref ap, ref mp);

			xmltextWriter.WriteStartElement("gml:Arc");

			//arc outline, untested for full circles
			xmltextWriter.WriteStartElement("gml:pos");
			xmltextWriter.WriteString(a.StartPoint.X.ToString(nfi) + " " + a.StartPoint.Y.ToString(nfi));
			xmltextWriter.WriteEndElement();
			xmltextWriter.WriteStartElement("gml:pos");
			xmltextWriter.WriteString(tp.X.ToString(nfi) + " " + tp.Y.ToString(nfi));
			xmltextWriter.WriteEndElement();
			xmltextWriter.WriteStartElement("gml:pos");
			xmltextWriter.WriteString(a.EndPoint.X.ToString(nfi) + " " + a.EndPoint.Y.ToString(nfi));
			xmltextWriter.WriteEndElement();

			xmltextWriter.WriteEndElement();
		}

		private void BsplineCurve(Element ele)
		{
		}

		private void CellHeader(Element ele, bool patch)
		{
			// Plain cells and shared cells are written the same way by Cell.
			Cell(ele, patch);
		}

		private void ComplexShape(Element ele, bool patch)
		{
			ComplexShapeElement c = ele.AsComplexShapeElement();
			// As a top-level shape, it opens its own Surface with a single planar PolygonPatch. As
			// a patch, the caller's PolygonPatch receives only the ring.
			if (!patch)
			{
				xmltextWriter.WriteStartElement("gml:Surface");
				xmltextWriter.WriteStartElement("gml:patches");
				xmltextWriter.WriteStartElement("gml:PolygonPatch");

				xmltextWriter.WriteAttributeString("interpolation", "planar");
			}

			// The hole flag decides whether this boundary is written as the polygon's interior or
			// its exterior.
			if (c.IsHole)
			{
				xmltextWriter.WriteStartElement("gml:interior");
			}
			else
			{
				xmltextWriter.WriteStartElement("gml:exterior");
			}

			xmltextWriter.WriteStartElement("gml:Ring");
			
			// Each child is written as one segment of a single Curve. Together they form the
			// ring's only curveMember.
			Element[] el = c.GetSubElements().BuildArrayFromContents();

			xmltextWriter.WriteStartElement("gml:curveMember");
			{
				xmltextWriter.WriteStartElement("gml:Curve");
				xmltextWriter.WriteStartElement("gml:segments");
				foreach (Element e in el)
				{
					GetGML(e, true);
				}
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
			}
			// Closes curveMember, Ring and exterior or interior, in that order.
			xmltextWriter.WriteEndElement();
			xmltextWriter.WriteEndElement();
			xmltextWriter.WriteEndElement();

			if (!patch)
			{
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
			}
		}

		// = chain
		private void ComplexString(Element ele)
		{
			// Takes no flag, so a complex string always opens its own Curve, and its children
			// become that curve's segments.
			ComplexStringElement c = ele.AsComplexStringElement();
			Element[] el = c.GetSubElements().BuildArrayFromContents();

			xmltextWriter.WriteStartElement("gml:Curve");
			xmltextWriter.WriteStartElement("gml:segments");
			foreach (Element e in el)
			{
				GetGML(e, true);
			}
			xmltextWriter.WriteEndElement();
			xmltextWriter.WriteEndElement();
		}

		private void Curve(Element ele)
		{
		}

		private void Ellipse(Element ele, bool patch)
		{
			EllipseElement ell = ele.AsEllipseElement();

			Point3d cp = ell.CenterPoint;
			// Takes the four quadrant points in the ellipse's own frame, turns them with its
			// rotation and moves them to the centre. For example, with centre (5,5), radii 3 and 2
			// and no rotation, the points are x1 (8,5), x2 (5,7), x3 (2,5) and x4 (5,3).
			Point3d rp1; rp1.X = +ell.PrimaryRadius; rp1.Y = 0; rp1.Z = 0;
			Point3d rp2; rp2.X = 0; rp2.Y = ell.SecondaryRadius; rp2.Z = 0;
			Point3d rp3; rp3.X = -ell.PrimaryRadius; rp3.Y = 0; rp3.Z = 0;
			Point3d rp4; rp4.X = 0; rp4.Y = -ell.SecondaryRadius; rp4.Z = 0;

			Matrix3d rm = ell.Rotation;
			Point3d p1 = app.Point3dFromMatrix3dTimesPoint3d(ref rm, ref rp1);
			Point3d p2 = app.Point3dFromMatrix3dTimesPoint3d(ref rm, ref rp2);
			Point3d p3 = app.Point3dFromMatrix3dTimesPoint3d(ref rm, ref rp3);
			Point3d p4 = app.Point3dFromMatrix3dTimesPoint3d(ref rm, ref rp4);
			Point3d x1 = app.Point3dAdd(ref cp, ref p1);
			Point3d x2 = app.Point3dAdd(ref cp, ref p2);
			Point3d x3 = app.Point3dAdd(ref cp, ref p3);
			Point3d x4 = app.Point3dAdd(ref cp, ref p4);

			if (!patch)
			{
				// GML Circle is defined by three points on its circumference, so the fourth
				// quadrant point is not needed here. Like an Arc, it is a segment of a Curve.
				xmltextWriter.WriteStartElement("gml:Curve");
				xmltextWriter.WriteStartElement("gml:segments");
				xmltextWriter.WriteStartElement("gml:Circle");
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x1.X.ToString(nfi) + " " + x1.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x2.X.ToString(nfi) + " " + x2.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x3.X.ToString(nfi) + " " + x3.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
			}
			else
			{
				// As a ring, the ellipse is split into two arcs, x1-x2-x3 and x3-x4-x1. Each arc
				// ends where the next begins, so the ring closes at x1.
				if (ell.IsHole == true)
				{
					xmltextWriter.WriteStartElement("gml:interior");
				}
				else
				{
					xmltextWriter.WriteStartElement("gml:exterior");
				}

				xmltextWriter.WriteStartElement("gml:Ring");
				xmltextWriter.WriteStartElement("gml:curveMember");
				xmltextWriter.WriteStartElement("gml:Curve");
				xmltextWriter.WriteStartElement("gml:segments");
				xmltextWriter.WriteStartElement("gml:Arc");
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x1.X.ToString(nfi) + " " + x1.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x2.X.ToString(nfi) + " " + x2.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x3.X.ToString(nfi) + " " + x3.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteStartElement("gml:Arc");
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x3.X.ToString(nfi) + " " + x3.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x4.X.ToString(nfi) + " " + x4.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(x1.X.ToString(nfi) + " " + x1.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
			
				// Closes Arc, segments, Curve, curveMember, Ring and interior/exterior in reverse order of opening.
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
			}
		}

		private void Line(Element ele, bool segment)
		{
			LineElement l = ele.AsLineElement();
			
			// As a segment, the line is written as a LineStringSegment for the caller's segments
			// list. Standing alone, it is a LineString.
			if (segment)
			{
				xmltextWriter.WriteStartElement("gml:LineStringSegment");
				xmltextWriter.WriteAttributeString("interpolation", "linear");

				// A Line gives its two end points here, and a LineString gives all of its vertices
				// in order.
				foreach (Point3d o in l.GetVertices())
				{
					xmltextWriter.WriteStartElement("gml:pos");
					xmltextWriter.WriteString(o.X.ToString(nfi) + " " + o.Y.ToString(nfi));
					xmltextWriter.WriteEndElement();
				}

				xmltextWriter.WriteEndElement();
			}
			else
			{
				xmltextWriter.WriteStartElement("gml:LineString");

				foreach (Point3d o in l.GetVertices())
				{
					xmltextWriter.WriteStartElement("gml:pos");
					xmltextWriter.WriteString(o.X.ToString(nfi) + " " + o.Y.ToString(nfi));
					xmltextWriter.WriteEndElement();
				}
				xmltextWriter.WriteEndElement();
			}
		}

		private void MultiLine(Element ele)
		{
		}

		private void PointString(Element ele)
		{
		}

		private void Shape(Element ele, bool patch)
		{
			ShapeElement u = ele.AsShapeElement();

			// Only a standalone shape opens gml:Polygon. As a patch, the exterior or interior goes
			// straight into the caller's PolygonPatch.
			if (!patch)
			{
				xmltextWriter.WriteStartElement("gml:Polygon");
			}

			if (u.IsHole)
			{
				xmltextWriter.WriteStartElement("gml:interior");
				u.Reverse(); //to close outline of GIS polygon without lines between holes
			}
			else
			{
				xmltextWriter.WriteStartElement("gml:exterior");
			}

			// The shape's vertices are written in the order GetVertices returns them, after any
			// reversal made above.
			xmltextWriter.WriteStartElement("gml:LinearRing");
			{
				foreach (Point3d o in u.GetVertices())
				{
					xmltextWriter.WriteStartElement("gml:pos");
					xmltextWriter.WriteString(o.X.ToString(nfi) + " " + o.Y.ToString(nfi));
					xmltextWriter.WriteEndElement();
				}
			}
			xmltextWriter.WriteEndElement();

			xmltextWriter.WriteEndElement();

			// Closes the Polygon opened above. The ring and the boundary were closed just before.
			if (!patch)
			{
				xmltextWriter.WriteEndElement();
			}
		}

		private void SharedCell(Element ele, bool patch)
		{
			Cell(ele, patch);
		}

		/// <summary>
		/// either CellElement or SharedCellElement
		/// </summary>
		/// <param name="ele"></param>
		private void Cell(Element ele, bool patch)
		{
			CellElement c = ele.AsCellElement();
			// Unnamed cells and cells named "Associative Region" are treated as areas. Any other
			// cell is treated as a point.
			if (c.Name == "" || c.Name == "Associative Region")
			{
				if (!patch)
				{
					// A region that stands alone opens one Surface/patches/PolygonPatch, and every
					// closed child adds a ring to that patch.
					xmltextWriter.WriteStartElement("gml:Surface");
					xmltextWriter.WriteStartElement("gml:patches");
					xmltextWriter.WriteStartElement("gml:PolygonPatch");
					xmltextWriter.WriteAttributeString("interpolation", "planar");
				}

				Element[] el = c.GetSubElements().BuildArrayFromContents();
				foreach (Element ei in el)
				{
					// Closed children and nested cells are written as rings, so each one adds an
					// exterior or interior inside the shared patch; open elements have no ring and
					// are skipped.
					if (ei.Type == MsdElementType.Shape || ei.Type == MsdElementType.ComplexShape || ei.Type == MsdElementType.Ellipse || ei.Type == MsdElementType.CellHeader || ei.Type == MsdElementType.SharedCell)
						GetGML(ei, true);
				}

				if (!patch)
				{
					// Closes PolygonPatch, patches and Surface, in that order.
					xmltextWriter.WriteEndElement();
					xmltextWriter.WriteEndElement();
					xmltextWriter.WriteEndElement();
				}	
			}

			//point e.g. Cell Library Point
			else if (!patch) //DgnElementType.msdElementTypeCellHeader or SharedCell
			{
				// Only the cell origin is written; the cell's contents are not converted. Nested
				// inside a region it writes nothing, since a Point cannot sit within the patch.
				xmltextWriter.WriteStartElement("gml:Point");
				// Writes the cell origin as a single two-dimensional position.
				xmltextWriter.WriteStartElement("gml:pos");
				xmltextWriter.WriteString(c.Origin.X.ToString(nfi) + " " + c.Origin.Y.ToString(nfi));
				xmltextWriter.WriteEndElement();
				xmltextWriter.WriteEndElement();
			}
		}
	}
}
