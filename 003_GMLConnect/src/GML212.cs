/*
 * Writes MicroStation elements as GML 2.1.2 geometry and validates such text against the GML 2.1.2
 * and XLink schemas. GetGML dispatches on element type. Each point goes out as " x,y" or " x,y,z"
 * with three decimals. The segment/patch flag tells a method that it is nested. Open elements then
 * write only coordinates into the coordinates element the caller opened. Closed elements write
 * only their boundary into the caller's open Polygon. Cells named "" or "Associative Region"
 * become a MultiPolygon of their closed children, other top-level cells a Point at their origin.
 * Several element types produce no output.
 */
using Bentley.Interop.MicroStationDGN;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace GML.Connect
{
    public class GML212 : Converter
    {
        public GML212(Application app, double tolerance, string epsg, bool is3d) : base(app, tolerance, epsg, is3d)
        {
        }

        public override string Validete(string gml)
        {
            // The first '>' ends the root start tag, because the writer emits no XML declaration;
            // for "<gml:LineString>" the namespace declarations land just before it, giving
            // "<gml:LineString xmlns:gml=...>". If gml has no '>', for example the empty output of
            // a Text element, IndexOf returns -1 and Insert throws before the try block is
            // reached.
            int insert = gml.IndexOf('>');

            gml = gml.Insert(insert, " xmlns:gml=\"http://www.opengis.net/gml\" xmlns:xlink=\"http://www.w3.org/1999/xlink\"");
            
            XmlSchemaSet xmlSchema = new XmlSchemaSet();
            xmlSchema.XmlResolver = new UrlResolver(app);
            // Add and Compile sit outside the try, so a schema that cannot be fetched or compiled
            // throws to the caller instead of appearing in the returned text.
            xmlSchema.Add("http://www.opengis.net/gml", "http://schemas.opengis.net/gml/2.1.2/feature.xsd");
            xmlSchema.Add("http://www.w3.org/1999/xlink", "http://schemas.opengis.net/xlink/1.0.0/xlinks.xsd");
            xmlSchema.Compile();

            //Create the settings for the XmlReader.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas = xmlSchema;
            settings.ValidationType = ValidationType.Schema;
            // With a handler attached, schema violations are reported through it instead of
            // thrown, so every error and warning is gathered into one string.
            settings.ValidationEventHandler += settings_ValidationEventHandler;

            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(gml));

            // A fresh writer per call keeps earlier messages out of this result; it must exist
            // before Load, because the handler writes into it while reading.
            error = new StringWriter();

            XmlReader reader = XmlReader.Create(stream, settings);
            XmlDocument document = new XmlDocument();
            // Malformed XML stops loading with an exception whose message is appended after any
            // validation messages already collected; an empty return string means no errors or
            // warnings were reported.
            try
            {
                document.Load(reader);
            }
            catch (Exception e)
            {
                error.WriteLine(e.Message);
            }

            return error.ToString();
        }

        /// <summary>
        /// segment is false for the element passed in by ElementToGML and true when a complex
        /// shape, complex string or region cell recurses into its children. Dimension, Surface,
        /// Text, TextNode and unlisted types write nothing, and Curve, MultiLine and PointString
        /// have empty bodies, so those elements also yield empty output.
        /// </summary>
        public override void GetGML(Element ele, bool segment = false)
        {
            switch (ele.Type)
            {
                case MsdElementType.Arc:
                    Arc(ele, segment);
                    break;
                case MsdElementType.BsplineCurve:
                    BsplineCurve(ele, segment);
                    break;
                case MsdElementType.CellHeader:
                    CellHeader(ele,segment);
                    break;
                case MsdElementType.ComplexShape:
                    ComplexShape(ele, segment);
                    break;
                case MsdElementType.ComplexString:
                    ComplexString(ele, segment);
                    break;
                case MsdElementType.Curve:
                    Curve(ele);
                    break;
                case MsdElementType.Dimension:
                    break;
                case MsdElementType.Ellipse:
                    Ellipse(ele,segment);
                    break;
                case MsdElementType.Line:
                    Line(ele, segment);
                    break;
                // Line strings share the Line path, which writes every vertex rather than just two
                // end points.
                case MsdElementType.LineString:
                    Line(ele, segment);
                    break;
                case MsdElementType.MultiLine:
                    MultiLine(ele);
                    break;
                case MsdElementType.PointString:
                    PointString(ele);
                    break;
                case MsdElementType.Shape:
                    Shape(ele,segment);
                    break;
                case MsdElementType.SharedCell:
                    SharedCell(ele,segment);
                    break;
                case MsdElementType.Surface:
                    break;
                case MsdElementType.Text:
                    break;
                case MsdElementType.TextNode:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The arc is approximated by the vertex list built at the tolerance given to the
        /// constructor. When nested, its points join the coordinates element opened by the
        /// enclosing complex string or shape.
        /// </summary>
        private void Arc(Element ele, bool subElement)
        {
            ArcElement arc = ele.AsArcElement();
            if (!subElement)
            {
                xmltextWriter.WriteStartElement("gml:LineString");
                xmltextWriter.WriteStartElement("gml:coordinates");
            }
            // Each tuple starts with a space so points from successive segments stay separated
            // when concatenated; in 2D the point (1.5, 2, 0.25) becomes " 1.500,2.000", and the Z
            // value is dropped.
            foreach (Point3d point in arc.ConstructVertexList(tolerance))
            {
                if (this.is3d)
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi) + "," + point.Z.ToString("F3", nfi));
                else
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi));
            }
            if (!subElement)
            {
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
            }
        }

        private void BsplineCurve(Element ele, bool subElement)
        {
            BsplineCurveElement bspline = ele.AsBsplineCurveElement();
            if (!subElement)
            {
                xmltextWriter.WriteStartElement("gml:LineString");
                xmltextWriter.WriteStartElement("gml:coordinates");
            }
            // The curve reaches GML as straight segments through vertices generated at tolerance.
            foreach (Point3d point in bspline.ConstructVertexList(tolerance))
            {
                if (this.is3d)
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi) + "," + point.Z.ToString("F3", nfi));
                else
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi));
            }
            if (!subElement)
            {
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Cell headers and shared cells take the same path through Cell.
        /// </summary>
        private void CellHeader(Element ele, bool patch)
        {
            Cell(ele, patch);
        }

        /// <summary>
        /// Called with patch true from a region cell, it writes only a boundary into that cell's
        /// Polygon. At top level it opens its own Polygon, which carries no srsName, unlike the
        /// MultiPolygon written by Cell.
        /// </summary>
        private void ComplexShape(Element ele, bool patch)
        {
            ComplexShapeElement complexShape = ele.AsComplexShapeElement();
            if (!patch) xmltextWriter.WriteStartElement("gml:Polygon");

            // A hole becomes an inner boundary, and Reverse runs before the children are read so
            // its points come out in reversed order. A hole shape at top level yields a Polygon
            // with only an inner boundary.
            if (complexShape.IsHole)
            {
                xmltextWriter.WriteStartElement("gml:innerBoundaryIs");
                complexShape.Reverse();
            }
            else
            {
                xmltextWriter.WriteStartElement("gml:outerBoundaryIs");
            }

            xmltextWriter.WriteStartElement("gml:LinearRing");
            xmltextWriter.WriteStartElement("gml:coordinates");
            // Each child segment is passed with segment true, so all their points go into this one
            // coordinates element in child order, forming a single ring.
            foreach (Element subelement in complexShape.GetSubElements().BuildArrayFromContents())
            {
                GetGML(subelement, true);
            }
            // These three closes match coordinates, LinearRing and the boundary element, in
            // reverse order of opening.
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();

            if (!patch) xmltextWriter.WriteEndElement();
        }

        private void ComplexString(Element ele, bool segment)
        {
            // Children are passed with segment true, so at top level all their points form one
            // LineString; when nested in a complex shape, they are appended to the shape's open
            // ring.
            Element[] subelements = ele.AsComplexStringElement().GetSubElements().BuildArrayFromContents();
            if (!segment)
            {
                xmltextWriter.WriteStartElement("gml:LineString");
                xmltextWriter.WriteStartElement("gml:coordinates");
            }
            foreach (Element subelement in subelements)
            {
                GetGML(subelement, true);
            }
            if (!segment)
            {
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
            }
        }

        private void Curve(Element ele)
        {

        }

        /// <summary>
        /// The ellipse ring is built at tolerance, so its point count grows as tolerance shrinks;
        /// holes are handled as in ComplexShape.
        /// </summary>
        private void Ellipse(Element ele, bool segment)
        {
            EllipseElement ellipse = ele.AsEllipseElement();
            if (!segment) xmltextWriter.WriteStartElement("gml:Polygon");

            if (ellipse.IsHole)
            {
                xmltextWriter.WriteStartElement("gml:innerBoundaryIs");
                ellipse.Reverse();
            }
            else
            {
                xmltextWriter.WriteStartElement("gml:outerBoundaryIs");
            }

            xmltextWriter.WriteStartElement("gml:LinearRing");
            xmltextWriter.WriteStartElement("gml:coordinates");
            foreach (Point3d point in ellipse.ConstructVertexList(tolerance))
            {
                if (this.is3d)
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi) + "," + point.Z.ToString("F3", nfi));
                else
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi));
            }
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();
            if (!segment) xmltextWriter.WriteEndElement();
        }

        private void Line(Element ele, bool segment)
        {
            // Exact stored vertices are written without any tolerance.
            LineElement line = ele.AsLineElement();
            if (!segment)
            {
                xmltextWriter.WriteStartElement("gml:LineString");
                xmltextWriter.WriteStartElement("gml:coordinates");
            }
            foreach (Point3d point in line.GetVertices())
            {
                if (this.is3d)
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi) + "," + point.Z.ToString("F3", nfi));
                else
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi));
            }
            if (!segment)
            {
                xmltextWriter.WriteEndElement();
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
        /// Same boundary layout as ComplexShape, but the ring comes straight from the shape's
        /// stored vertices.
        /// </summary>
        private void Shape(Element ele, bool segment)
        {
            ShapeElement shape = ele.AsShapeElement();
            if (!segment) xmltextWriter.WriteStartElement("gml:Polygon");

            if (shape.IsHole)
            {
                xmltextWriter.WriteStartElement("gml:innerBoundaryIs");
                shape.Reverse();
            }
            else
            {
                xmltextWriter.WriteStartElement("gml:outerBoundaryIs");
            }
            xmltextWriter.WriteStartElement("gml:LinearRing");
            xmltextWriter.WriteStartElement("gml:coordinates");
            foreach (Point3d point in shape.GetVertices())
            {
                if (this.is3d)
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi) + "," + point.Z.ToString("F3", nfi));
                else
                    xmltextWriter.WriteString(" " + point.X.ToString("F3", nfi) + "," + point.Y.ToString("F3", nfi));
            }
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();
            xmltextWriter.WriteEndElement();

            if (!segment) xmltextWriter.WriteEndElement();
        }

        private void SharedCell(Element ele, bool patch)
        {
            Cell(ele, patch);
        }

        private void Cell(Element ele, bool patch)
        {
            CellElement cell = ele.AsCellElement();
            // Only these two exact names are treated as regions; any other named cell is written
            // as a point.
            if (cell.Name == "" || cell.Name == "Associative Region")
            {
                if (!patch)
                {
                    xmltextWriter.WriteStartElement("gml:MultiPolygon");
                    // The EPSG code is appended verbatim, so with epsg "4326" the attribute ends
                    // in "#4326"; nested region cells (patch true) skip this wrapper and add their
                    // boundaries to the outer Polygon.
                    xmltextWriter.WriteAttributeString("srsName", "http://www.opengis.net/gml/srs/epsg.xml#" + epsg);
                    xmltextWriter.WriteStartElement("gml:polygonMember");
                    xmltextWriter.WriteStartElement("gml:Polygon");
                }
                // Each closed child or nested cell writes its own boundary into the one open
                // Polygon; open elements have no ring and are skipped. This is why
                // ComplexShape, Shape and Ellipse skip their Polygon tag when segment is true.
                foreach (Element subelement in cell.GetSubElements().BuildArrayFromContents())
                {
                    // Only closed elements and nested cells are kept, because only these write a
                    // boundary; lines, arcs and strings inside a region are dropped.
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
                // within the open Polygon. Its coordinates have no leading space.
                xmltextWriter.WriteStartElement("gml:Point");
                xmltextWriter.WriteStartElement("gml:coordinates");
                if (this.is3d)
                    xmltextWriter.WriteString(cell.Origin.X.ToString("F3", nfi) + "," + cell.Origin.Y.ToString("F3", nfi) + "," + cell.Origin.Z.ToString("F3", nfi));
                else
                    xmltextWriter.WriteString(cell.Origin.X.ToString("F3", nfi) + "," + cell.Origin.Y.ToString("F3", nfi));
                xmltextWriter.WriteEndElement();
                xmltextWriter.WriteEndElement();
            }
        }
    }
}
