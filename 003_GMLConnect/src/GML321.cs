/*
 * Converts MicroStation DGN elements into GML 3.2 geometry markup and checks finished GML text
 * against the GML 3.2.1 and XLink schemas. GetGML is both the entry point and the recursion point:
 * it switches on the element type, and the container handlers for complex strings, complex shapes
 * and cells call it again for each sub-element with the flag set to true. The child then writes
 * only its inner part into the wrapper the parent has already opened. All output goes to the
 * inherited xmltextWriter, so each handler must close exactly the elements it opened, and
 * coordinates are written as X and Y only, formatted with nfi.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Bentley.Interop.MicroStationDGN;
// ReSharper disable All
#pragma warning disable 168

namespace GML.Connect
{
    public class GML321 : Converter
    {
        public GML321(Application app, double tolerance, string epsg, bool is3d) : base(app, tolerance, epsg, is3d)
        {
        }

        /// <summary>
        /// Returns the schema validation messages for the given GML fragment. The gml and xlink
        /// prefixes are declared by inserting namespace attributes, so the fragment itself need not
        /// declare them.
        /// </summary>
        public override string Validete(string gml)
        {
            //Schema erzeugen
            var idx = gml.IndexOf('>');
            // IndexOf finds the first '>', so the attributes land at the end of the first tag,
            // e.g. "<gml:Point>" becomes "<gml:Point xmlns:gml=... xmlns:xlink=...>". Text with no
            // '>' gives idx -1, and Insert then throws ArgumentOutOfRangeException.
            gml = gml.Insert(idx,
                " xmlns:gml=\"http://www.opengis.net/gml/3.2\" xmlns:xlink=\"http://www.w3.org/1999/xlink\"");
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            // The resolver maps both schema locations, and every include or import inside them, to
            // files in a local cache, downloading any that are not yet cached.
            schemaSet.XmlResolver = new UrlResolver(app);
            schemaSet.Add("http://www.opengis.net/gml/3.2", "http://schemas.opengis.net/gml/3.2.1/gml.xsd");
            schemaSet.Add("http://www.w3.org/1999/xlink", "http://schemas.opengis.net/xlink/1.0.0/xlinks.xsd");
            schemaSet.Compile();

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas = schemaSet;
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationEventHandler += settings_ValidationEventHandler;

            //Stream erzeugen und Schema überprüfen
            var byteArray = Encoding.UTF8.GetBytes(gml);
            var stream = new MemoryStream(byteArray);
            // A fresh writer is made on each call, so messages from an earlier validation do not
            // carry into this result.
            error = new StringWriter();
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                XmlDocument document = new XmlDocument();
                // Loading pulls every node through the validating reader, which is what runs the
                // validation; the loaded document itself is discarded.
                document.Load(reader);
            }
            return error.ToString();
        }

        /// <summary>
        /// segment is true when a parent has already opened the surrounding container (gml:segments
        /// or a PolygonPatch); then Arc, Line and the closed shapes emit only their inner part.
        /// Element types not listed in the switch write nothing.
        /// </summary>
        public override void GetGML(Element ele, bool segment)
        {
            switch (ele.Type)
            {
                case MsdElementType.Arc:
                    // A standalone arc gets its own Curve/segments pair, because gml:Arc is a
                    // curve segment and cannot stand on its own.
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
                case MsdElementType.CellHeader:
                    CellHeader(ele, segment);
                    break;
                case MsdElementType.ComplexShape:
                    ComplexShape(ele, segment);
                    break;
                case MsdElementType.ComplexString:
                    ComplexString(ele);
                    break;
                case MsdElementType.Curve:
                    Curve(ele);
                    break;
                case MsdElementType.Ellipse:
                    Ellipse(ele, segment);
                    break;
                case MsdElementType.Line:
                    Line(ele, segment);
                    break;
                case MsdElementType.LineString:
                    Line(ele, segment);
                    break;
                case MsdElementType.PointString:
                    PointString(ele);
                    break;
                case MsdElementType.Shape:
                    Shape(ele, segment);
                    break;
                case MsdElementType.BsplineCurve:
                    BsplineCurve(ele);
                    break;
                case MsdElementType.MultiLine:
                    MultiLine(ele);
                    break;
                case MsdElementType.SharedCell:
                    SharedCell(ele, segment);
                    break;
            }
        }

        /// <summary>
        /// Writes a gml:Arc through three points: the start, a point halfway along the sweep, and
        /// the end.
        /// </summary>
        private void Arc(Element ele)
        {
            var arc = ele.AsArcElement();
            var startPoint = arc.StartPoint;
            var centerPoint = arc.CenterPoint;
            var diff = app.Point3dSubtract(ref startPoint, ref centerPoint);
            // The middle point comes from rotating the start-to-center vector by half the sweep in
            // the XY plane and adding the center back. For example, center (0,0), start (2,0) and
            // a sweep of a quarter turn give a rotation of an eighth turn and m near (1.414,
            // 1.414).
            var mid = app.Point3dRotateXY(ref diff, arc.SweepAngle / 2.0);
            var m = app.Point3dAdd(ref mid, ref centerPoint);
            var matrix = app.Matrix3dIdentity();
            // m lies on a circle of the start radius, which can miss the element when the arc is
            // elliptical or tilted, so it is projected onto the arc to get the point that is
            // actually written.
            var midPoint = arc.ProjectPointOnPerpendicular2(ref m, ref matrix);

            xmltextWriter.WriteStartElement("gml:Arc");
            xmltextWriter.WriteStartElement("gml:pos");
            xmltextWriter.WriteString(arc.StartPoint.X.ToString(nfi) + " " + arc.StartPoint.Y.ToString(nfi));
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteStartElement("gml:pos");
            xmltextWriter.WriteString(midPoint.X.ToString(nfi) + " " + midPoint.Y.ToString(nfi));
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteStartElement("gml:pos");
            xmltextWriter.WriteString(arc.EndPoint.X.ToString(nfi) + " " + arc.EndPoint.Y.ToString(nfi));
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();
        }


        private void BsplineCurve(Element ele)
        {
        }

        private void CellHeader(Element ele, bool patch)
        {
            Cell(ele, patch);
        }


        /// <summary>
        /// Writes a complex shape as one ring whose boundary is a single Curve built from the
        /// component segments; outside a patch it is wrapped in its own Surface and planar
        /// PolygonPatch.
        /// </summary>
        private void ComplexShape(Element ele, bool patch)
        {
            var complex = ele.AsComplexShapeElement();
            if (!patch)
            {
                xmltextWriter.WriteStartElement("gml:Surface");
                xmltextWriter.WriteStartElement("gml:patches");
                xmltextWriter.WriteStartElement("gml:PolygonPatch");
                xmltextWriter.WriteAttributeString("interpolation", "planar");
            }
            // A hole becomes an interior ring of the enclosing patch; otherwise the ring is the
            // exterior.
            if (complex.IsHole)
            {
                xmltextWriter.WriteStartElement("gml:interior");
            }
            else
            {
                xmltextWriter.WriteStartElement("gml:exterior");
            }
            xmltextWriter.WriteStartElement("gml:Ring");
            var subElements = complex.GetSubElements().BuildArrayFromContents();
            xmltextWriter.WriteStartElement("gml:curveMember");
            xmltextWriter.WriteStartElement("gml:Curve");
            xmltextWriter.WriteStartElement("gml:segments");
            // Each component is written with segment set to true, so arcs and lines appear as
            // gml:Arc and gml:LineStringSegment inside this one segments element.
            foreach (var subElement in subElements)
            {
                GetGML(subElement, true);
            }
            // These five closes match segments, Curve, curveMember, Ring and interior/exterior;
            // the three below match the Surface wrapper opened at the top.
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();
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

        /// <summary>
        /// Writes an open chain of arcs and lines as one gml:Curve. GetGML passes no flag here, so
        /// the Curve and segments wrappers are written in every context.
        /// </summary>
        private void ComplexString(Element ele)
        {
            var complexString = ele.AsComplexStringElement();
            var subElements = complexString.GetSubElements().BuildArrayFromContents();
            xmltextWriter.WriteStartElement("gml:Curve");
            xmltextWriter.WriteStartElement("gml:segments");
            foreach (var subElement in subElements)
            {
                GetGML(subElement, true);
            }
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();
        }

        private void Curve(Element ele)
        {
        }


        /// <summary>
        /// Writes an ellipse through the four ends of its axes: at top level as a circular curve,
        /// inside a patch as a closed ring of two half arcs.
        /// </summary>
        private void Ellipse(Element ele, bool patch)
        {
            var ellipse = ele.AsEllipseElement();
            var center = ellipse.CenterPoint;
            var primary = new Point3d
            {
                X = ellipse.PrimaryRadius,
                Y = 0,
                Z = 0
            };
            var secondary = new Point3d
            {
                X = 0,
                Y = ellipse.SecondaryRadius,
                Z = 0
            };
            var primary2 = new Point3d
            {
                X = -ellipse.PrimaryRadius,
                Y = 0,
                Z = 0
            };
            var secondary2 = new Point3d
            {
                X = 0,
                Y = -ellipse.SecondaryRadius,
                Z = 0
            };
            // Each axis end is built in the ellipse's own frame, rotated by its rotation matrix
            // and then offset by the center. For example, center (10,5), radii 3 and 2 and no
            // rotation give p11 (13,5), p22 (10,7), p33 (7,5) and p44 (10,3).
            var matrix = ellipse.Rotation;
            var p1 = app.Point3dFromMatrix3dTimesPoint3d(ref matrix, ref primary);
            var p2 = app.Point3dFromMatrix3dTimesPoint3d(ref matrix, ref secondary);
            var p3 = app.Point3dFromMatrix3dTimesPoint3d(ref matrix, ref primary2);
            var p4 = app.Point3dFromMatrix3dTimesPoint3d(ref matrix, ref secondary2);
            var p11 = app.Point3dAdd(ref center, ref p1);
            var p22 = app.Point3dAdd(ref center, ref p2);
            var p33 = app.Point3dAdd(ref center, ref p3);
            var p44 = app.Point3dAdd(ref center, ref p4);
            // At top level, only the first three points are written as a gml:Circle, the one
            // segment of a gml:Curve. Three points fix a circle, so the SecondaryRadius of a true
            // ellipse is not represented.
            if (!patch)
            {
                xmltextWriter.WriteStartElement("gml:Curve");
                xmltextWriter.WriteStartElement("gml:segments");
                xmltextWriter.WriteStartElement("gml:Circle");
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p11.X.ToString(nfi) + " " + p11.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p22.X.ToString(nfi) + " " + p22.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p33.X.ToString(nfi) + " " + p33.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
            }
            else
            {
                // Inside a patch the ellipse adds a Ring to the patch its caller opened, as an
                // interior ring when it is a hole.
                if (ellipse.IsHole)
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
                // The first arc runs from p11 through p22 to p33 and the second from p33 through
                // p44 back to p11, so together they close the ring.
                xmltextWriter.WriteStartElement("gml:Arc");
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p11.X.ToString(nfi) + " " + p11.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p22.X.ToString(nfi) + " " + p22.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p33.X.ToString(nfi) + " " + p33.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteStartElement("gml:Arc");
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p33.X.ToString(nfi) + " " + p33.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p44.X.ToString(nfi) + " " + p44.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(p11.X.ToString(nfi) + " " + p11.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                // Closes the second Arc and then segments, Curve, curveMember, Ring and
                // interior/exterior.
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
            }
        }


        /// <summary>
        /// Writes the vertices as a gml:LineStringSegment when inside a Curve's segments, or
        /// otherwise as a standalone gml:LineString.
        /// </summary>
        private void Line(Element ele, bool segment)
        {
            var line = ele.AsLineElement();
            if (segment)
            {
                xmltextWriter.WriteStartElement("gml:LineStringSegment");
                xmltextWriter.WriteAttributeString("interpolation", "linear");
                var points = line.GetVertices();
                foreach (var point3d in points)
                {
                    xmltextWriter.WriteStartElement("gml:pos");
                    xmltextWriter.WriteString(point3d.X.ToString(nfi) + " " + point3d.Y.ToString(nfi));
                    xmltextWriter.WriteEndElement();
                }
                xmltextWriter.WriteEndElement();
            }
            else
            {
                xmltextWriter.WriteStartElement("gml:LineString");
                var points = line.GetVertices();
                foreach (var point3d in points)
                {
                    xmltextWriter.WriteStartElement("gml:pos");
                    xmltextWriter.WriteString(point3d.X.ToString(nfi) + " " + point3d.Y.ToString(nfi));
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


        /// <summary>
        /// Writes a shape as a LinearRing, either as a complete gml:Polygon or, inside a patch, as
        /// just the boundary element added to the patch the caller opened.
        /// </summary>
        private void Shape(Element ele, bool patch)
        {
            var shape = ele.AsShapeElement();
            if (!patch)
            {
                xmltextWriter.WriteStartElement("gml:Polygon");
            }
            if (shape.IsHole)
            {
                xmltextWriter.WriteStartElement("gml:interior");
                // For a hole the vertex order is reversed before GetVertices is read, so the ring
                // is written in the reverse of its stored order.
                shape.Reverse();
            }
            else
            {
                xmltextWriter.WriteStartElement("gml:exterior");
            }
            // LinearRing takes positions directly, unlike the Ring/curveMember form used for
            // complex shapes and ellipses.
            xmltextWriter.WriteStartElement("gml:LinearRing");
            var points = shape.GetVertices();
            foreach (var point3d in points)
            {
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(point3d.X.ToString(nfi) + " " + point3d.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
            }
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();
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
        /// Serves both normal and shared cells. A cell with no name, or one named "Associative
        /// Region", is treated as a region whose boundary elements share one PolygonPatch; any
        /// other cell becomes a point at its origin.
        /// </summary>
        private void Cell(Element ele, bool patch)
        {
            var cell = ele.AsCellElement();
            if (cell.Name == "" || cell.Name == "Associative Region")
            {
                if (!patch)
                {
                    xmltextWriter.WriteStartElement("gml:Surface");
                    xmltextWriter.WriteStartElement("gml:patches");
                    xmltextWriter.WriteStartElement("gml:PolygonPatch");
                    xmltextWriter.WriteAttributeString("interpolation", "planar");
                }
                var subelements = cell.GetSubElements().BuildArrayFromContents();
                foreach (var subelement in subelements)
                {
                    // Only types that write an exterior or interior boundary are forwarded, and
                    // other sub-elements such as lines or arcs are skipped. Nested cells recurse
                    // with patch set, so they add their boundaries to this same patch rather than
                    // opening another.
                    if (subelement.Type == MsdElementType.Shape || subelement.Type == MsdElementType.ComplexShape || subelement.Type == MsdElementType.Ellipse || subelement.Type == MsdElementType.CellHeader || subelement.Type == MsdElementType.SharedCell)
                        GetGML(subelement, true);
                }
                if (!patch)
                {
                    xmltextWriter.WriteEndElement();
                    xmltextWriter.WriteEndElement();
                    xmltextWriter.WriteEndElement();
                }
            }
            else if (!patch)
            {
                // A point cell nested inside a region writes nothing, since a Point cannot sit
                // within the open patch.
                xmltextWriter.WriteStartElement("gml:Point");
                xmltextWriter.WriteStartElement("gml:pos");
                xmltextWriter.WriteString(cell.Origin.X.ToString(nfi) + " " + cell.Origin.Y.ToString(nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
            }
        }
    }
}
