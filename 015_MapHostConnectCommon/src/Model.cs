/*
 * Wraps one named model of the active MicroStation design file as an IModel. It turns the
 * program's geometry objects (points, lines, curves, polygons, shapes, annotations) into styled
 * DGN elements, and reads selected, fenced or scanned elements back into geometry objects with
 * their tags, XML user data or database links. Spatial selection converts elements to
 * NetTopologySuite geometries and tests them with topological predicates. Coordinate system,
 * annotation-scale flag and scale factor are mirrored in fields that raise change events, and a
 * change-track handler registered in Initialize keeps the coordinate system and the
 * Guid/element-ID caches in step with edits. Both constructors set App, Name and parentHost before
 * Initialize, because HostModel looks the model up by Name on every access.
 */
namespace Map.Host.Connect.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using GML.Connect;

    public partial class Model : IModel
    {
        /// <summary>
        /// Key under which SetUserData and UpdateUserData store the XML user data, GetXml reads it
        /// back and GetScanCriteria filters on it. These uses must share one value or stored XML
        /// can no longer be found by the readers.
        /// </summary>
        private const int UserAttributeId = 22352;

        /// <summary>
        /// Looked up again on every access by Name in the active design file's model collection.
        /// Changing Name, or switching the active design file, changes which model every method in
        /// this class works on.
        /// </summary>
        public Bentley.Interop.MicroStationDGN.ModelReference HostModel
        {
            get
            {
                return App.ActiveDesignFile.Models[Name];
            }
        }

        /// <summary>
        /// Maps a geometry's Guid to its DGN element ID. cacheElement holds the inverse map, and
        /// RemoveGeometry deletes from both so the two stay consistent. Both start empty in
        /// Initialize.
        /// </summary>
        public Dictionary<Guid, long> cacheGeometry { get; set; }

        /// <summary>
        /// Inverse of cacheGeometry: element ID to geometry Guid. RemoveGeometry enters through
        /// this map, because the change tracker reports deletions by element, not by Guid.
        /// </summary>
        public Dictionary<long, Guid> cacheElement { get; set; }

        /// <summary>
        /// Backing field for CurrentCoordinateSystem. Initialize and ChangeCoordinateSystem write
        /// it directly and skip the property setter, so neither sends a geocoordinate command back
        /// to MicroStation.
        /// </summary>
        private ICoordinateSystem currentCoordinateSystem;

        public Bentley.Interop.MicroStationDGN.Application App { get; set; }

        /// <summary>
        /// The owning host. It supplies the active view, the list of known coordinate systems,
        /// colour and line-style conversion, transient geometry handling, and the WriteMessage sink
        /// used by most catch blocks here.
        /// </summary>
        protected Host parentHost;

        /// <summary>
        /// Buffer width passed to NetTopologySuite once the located line arrives in le_LineLocated.
        /// Each CreateBufferFromElement call overwrites it; the default is 2.
        /// </summary>
        private double bufferDistance = 2;

        private NetTopologySuite.Operation.Buffer.EndCapStyle bufferStyle = NetTopologySuite.Operation.Buffer.EndCapStyle.Round;

        /// <summary>
        /// Level name that SelectByFence compares each fence element's level name against. It
        /// starts as an empty string.
        /// </summary>
        private string selectLevel = "";

        public string FileName { get; set; }

        /// <summary>
        /// Elements highlighted most recently. ClearHighLight unhighlights each one and then
        /// empties the list.
        /// </summary>
        private List<Bentley.Interop.MicroStationDGN.Element> lastHighLight = new List<Bentley.Interop.MicroStationDGN.Element>();

        private int bufferCount = 0;

        /// <summary>
        /// Wraps an existing model. Name must be copied before Initialize, because Initialize reads
        /// HostModel, and HostModel resolves the model by that name.
        /// </summary>
        public Model(Bentley.Interop.MicroStationDGN.ModelReference model, Host host)
        {
            this.App = host.App;
            this.Name = model.Name;
            this.FileName = this.App.ActiveDesignFile.FullName;
            this.parentHost = host;
            this.Initialize();
        }

        /// <summary>
        /// Creates a new model called name in the active design file, passing the active model
        /// reference and its 2D/3D flag to Models.Add, and then initializes. If any step throws,
        /// the error goes to the host and the constructor returns normally without running
        /// Initialize, so the caches stay null.
        /// </summary>
        public Model(string name, Host host)
        {
            try
            {
                this.App = host.App;

                this.Name = name;
                this.FileName = this.App.ActiveDesignFile.FullName;

                this.App.ActiveDesignFile.Models.Add(this.App.ActiveModelReference, name, "", Bentley.Interop.MicroStationDGN.MsdModelType.msdModelTypeDefault, this.App.ActiveModelReference.Is3D);
                this.parentHost = host;

                this.Initialize();
            }
            catch (Exception ex)
            {
                host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        /// <summary>
        /// Prepares the model for use. It subscribes to element change tracking, reads the
        /// annotation-scale flag and scale factor from the model, maps the model's geographic
        /// coordinate system to a host entry, and creates empty caches. Every value goes straight
        /// into a backing field, so no change events fire during setup.
        /// </summary>
        public void Initialize()
        {
            // Each call registers a new handler with the application. Calling Initialize a second
            // time on the same model would therefore deliver every change notification twice.
            ChangeTrackEventHandler changeTrackEventHandler = new ChangeTrackEventHandler();
            changeTrackEventHandler.ElementChangedEvent += new Action<ChangeTrackEventHandler.ElementChangedEventArgs>(changeTrackEventHandler_ElementChangedEvent);
            this.App.AddChangeTrackEventsHandler(changeTrackEventHandler);

            // The model's annotation-scale flag is read into the backing field. This bypasses the
            // UseAnnotationScale setter, so nothing is written back to the model.
            this.useAnnotationScale = MDL.GetAnnotationScale(this.HostModel.MdlModelRefP());

            // The scale goes into its backing field too, so ScaleChanged is not raised and
            // PropagateAnnotationScale is not called during setup.
            this.scale = this.HostModel.GetSheetDefinition().AnnotationScaleFactor;

            // ReadCoordinateSystem reads parentHost.CoordinateSystems. Both constructors set
            // parentHost before they call Initialize.
            this.currentCoordinateSystem = ReadCoordinateSystem();

            this.cacheElement = new Dictionary<long, Guid>();
            this.cacheGeometry = new Dictionary<Guid, long>();
        }

        #region changes

        /// <summary>
        /// Handles change-track notifications. A deletion removes the element from the Guid/ID
        /// caches. An added application element is checked for coordinate system data. Any other
        /// action, such as a modification, is ignored.
        /// </summary>
        public virtual void changeTrackEventHandler_ElementChangedEvent(ChangeTrackEventHandler.ElementChangedEventArgs obj)
        {
            switch (obj.Action)
            {
                case Bentley.Interop.MicroStationDGN.MsdChangeTrackAction.msdChangeTrackActionDelete:
                    // The element as it was before deletion supplies the ID that the caches are
                    // keyed by.
                    RemoveGeometry(obj.BeforeChange);
                    break;

                case Bentley.Interop.MicroStationDGN.MsdChangeTrackAction.msdChangeTrackActionAdd:
                    // Only MicroStation-type elements with the application-element subtype go on
                    // to ChangeCoordinateSystem. Every other added element passes through
                    // untouched.
                    if (obj.AfterChange.Type == Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeMicroStation &&
                    obj.AfterChange.Subtype == Bentley.Interop.MicroStationDGN.MsdElementSubtype.msdElementSubtypeApplicationElement)
                    {
                        Bentley.Interop.MicroStationDGN.ApplicationElement element = obj.AfterChange.AsApplicationElement();
                        ChangeCoordinateSystem(element);
                    }
                    break;
            }
        }
        /// <summary>
        /// Acts only on application elements whose ApplicationID equals 182. It reads their payload
        /// as a coordinate system name, matches it against the host's list and raises
        /// CoordinateSystemChanged. The backing field is written directly, so unlike the
        /// CurrentCoordinateSystem setter no geocoordinate command is sent.
        /// </summary>
        protected void ChangeCoordinateSystem(Bentley.Interop.MicroStationDGN.ApplicationElement element)
        {
            if (element.ApplicationID == 182)
            {
                currentCoordinateSystem = ReadCoordinateSystemBlock(element);

                HCoordinateSystemChangedEventArgs e = new HCoordinateSystemChangedEventArgs(currentCoordinateSystem);
                DoCoordinatesystemChanged(e);
            }
        }

        #endregion changes

        #region BufferFromElement

        /// <summary>
        /// The buffer settings are stored in fields because the located line arrives later, in
        /// le_LineLocated. The host enum is converted to the NetTopologySuite enum by member name, so both
        /// enums must keep matching names.
        /// </summary>
        public void CreateBufferFromElement(double distance, EndCapStyle endCapStyle)
        {
            this.bufferDistance = distance;
            this.bufferStyle = (NetTopologySuite.Operation.Buffer.EndCapStyle)Enum.Parse(typeof(NetTopologySuite.Operation.Buffer.EndCapStyle), endCapStyle.ToString());
            // LocateLine drives an interactive locate. This method returns at once; the buffering
            // happens later in le_LineLocated, when the user picks a line.
            LocateLine le = new LocateLine(App);
            le.LineLocated += new LocateLine.LineLocatedEventHandler(le_LineLocated);
            App.CommandState.StartLocate(le);
        }

        /// <summary>
        /// Buffers the located line by bufferDistance with bufferStyle and draws the buffer outline
        /// as a half-transparent shape. That shape then becomes a fence, with overlap on and clip
        /// off. Every element inside the fence, except the shape and the source line, is added to
        /// the selection. Finally the fence is placed and the default command is restored.
        /// </summary>
        private void le_LineLocated(object sender, LocateLine.LineLocatedEventArgs e)
        {
            Bentley.Interop.MicroStationDGN.LineElement line = e.Data;

            List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

            foreach (Bentley.Interop.MicroStationDGN.Point3d point in line.GetVertices())
            {
                // Z is kept, but NetTopologySuite buffers in the XY plane, which is why the buffer
                // output carries no Z.
                coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
            }

            // Example: a straight line from (0,0) to (10,0), with distance 2 and Round caps, gives
            // a stadium-shaped polygon 4 units wide that reaches 2 units past each end.
            var buffer = new NetTopologySuite.Geometries.LineString(coordinates.ToArray()).Buffer(bufferDistance, bufferStyle);

            List<Bentley.Interop.MicroStationDGN.Point3d> pointsFromBuffer = new List<Bentley.Interop.MicroStationDGN.Point3d>();
            foreach (var item in buffer.Coordinates)
            {
                // Buffer output from NetTopologySuite carries no Z (NaN). It becomes 0 in the
                // MicroStation points.
                pointsFromBuffer.Add(this.App.Point3dFromXYZ(item.X, item.Y, double.IsNaN(item.Z) ? 0 : item.Z));
            }

            Bentley.Interop.MicroStationDGN.Point3d[] points = pointsFromBuffer.ToArray();

            // The located line is passed as the template for the new shape. Outlined fill,
            // together with 0.5 transparency, keeps the elements underneath visible.
            var shape = this.App.CreateShapeElement1(line, ref points, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined);
            shape.Transparency = 0.5;

            this.HostModel.AddElement(shape);

            // With FenceClip off and FenceOverlap on, the fence content includes elements that
            // cross the boundary as well as those fully inside, and none of them is cut.
            this.App.ActiveSettings.FenceClip = false;
            this.App.ActiveSettings.FenceOverlap = true;
            // The fence is defined in the host's active view, so which elements it holds depends
            // on that view.
            App.ActiveDesignFile.Fence.DefineFromElement(parentHost.ActiveView, shape);

            foreach (var item in App.ActiveDesignFile.Fence.GetContents(false, false).BuildArrayFromContents())
            {
                // The new buffer shape and the located line lie inside the fence themselves, so
                // they are skipped by ID to keep them out of the selection.
                if (item.ID != shape.ID && item.ID != line.ID)
                {
                    this.HostModel.SelectElement(item, true);
                }
            }
            // The fence key-in runs after the selection is built. The default command is then
            // restored so the locate tool does not stay active.
            this.App.CadInputQueue.SendKeyin("Place Fence");

            this.App.CommandState.StartDefaultCommand();
        }

        #endregion BufferFromElement

        #region SelectByElement

        /// <summary>
        /// Converts a line or line-string element into a NetTopologySuite LineString, one
        /// coordinate per vertex, with Z kept. Only SelectedElementsByGeometryOperation uses it,
        /// for the query geometry; SelectByElement does not use it for candidates.
        /// </summary>
        private NetTopologySuite.Geometries.LineString LineStringFromLineElement(Bentley.Interop.MicroStationDGN.Element element)
        {
            var line = element.AsLineElement();

            List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

            foreach (Bentley.Interop.MicroStationDGN.Point3d point in line.GetVertices())
            {
                coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
            }

            return new NetTopologySuite.Geometries.LineString(coordinates.ToArray());
        }

        /// <summary>
        /// Builds a single-ring polygon from a shape's vertices, used exactly as returned. A
        /// LinearRing requires its first and last coordinates to be equal, so this relies on
        /// GetVertices returning a closed vertex list.
        /// </summary>
        private NetTopologySuite.Geometries.Polygon PolygonFromShapeElement(Bentley.Interop.MicroStationDGN.Element element)
        {
            var shape = element.AsShapeElement();

            List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

            foreach (Bentley.Interop.MicroStationDGN.Point3d point in shape.GetVertices())
            {
                coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
            }

            return new NetTopologySuite.Geometries.Polygon(new NetTopologySuite.Geometries.LinearRing(coordinates.ToArray()));
        }

        /// <summary>
        /// Flattens a complex shape into one ring. In component order it appends the vertices of
        /// line components, the poles of B-spline components, the vertices of curve components, and
        /// arcs turned into vertex lists with 0.1 as the argument. Poles are control points, so a
        /// B-spline edge is represented by its control polygon rather than the curve itself.
        /// </summary>
        private NetTopologySuite.Geometries.Polygon PolygonFromComplexShapeElement(Bentley.Interop.MicroStationDGN.Element element)
        {
            var complexShapeElement = element.AsComplexShapeElement();
            var subElements = complexShapeElement.GetSubElements();

            List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

            // Components are appended one after another, so components that share an end point add
            // that coordinate twice at each joint.
            foreach (Bentley.Interop.MicroStationDGN.Element subElement in subElements.BuildArrayFromContents())
            {
                if (subElement.IsLineElement())
                {
                    foreach (Bentley.Interop.MicroStationDGN.Point3d point in subElement.AsLineElement().GetVertices())
                    {
                        coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
                    }
                }
                else if (subElement.IsBsplineCurveElement())
                {
                    foreach (Bentley.Interop.MicroStationDGN.Point3d point in subElement.AsBsplineCurveElement().ExtractBsplineCurve().GetPoles())
                    {
                        coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
                    }
                }
                else if (subElement.IsCurveElement())
                {
                    foreach (Bentley.Interop.MicroStationDGN.Point3d point in subElement.AsCurveElement().GetVertices())
                    {
                        coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
                    }
                }
                else if (subElement.IsArcElement())
                {
                    foreach (Bentley.Interop.MicroStationDGN.Point3d point in subElement.AsArcElement().ConstructVertexList(0.1))
                    {
                        coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
                    }
                }
                else
                {
                    // Components of any other type add no coordinates to the ring.
                    subElement.ToString();
                }
            }

            // At least two collected points are needed; with 0 or 1 the method returns null and
            // callers skip the element. If the first and last points differ in X or Y, the first
            // point is appended to close the ring. Example: (0,0),(4,0),(4,3) becomes
            // (0,0),(4,0),(4,3),(0,0). Z is ignored in this comparison.
            if (coordinates.Count > 1)
            {
                var firstPoint = coordinates[0];
                var lastPoint = coordinates[coordinates.Count - 1];
                if (firstPoint.X != lastPoint.X || firstPoint.Y != lastPoint.Y)
                {
                    coordinates.Add(firstPoint);
                }

                return new NetTopologySuite.Geometries.Polygon(new NetTopologySuite.Geometries.LinearRing(coordinates.ToArray()));
            }
            return null;
        }

        /// <summary>
        /// Builds one polygon from a cell's shape and complex-shape components. Components flagged
        /// IsHole become holes; any other becomes the shell, and a later non-hole component
        /// replaces an earlier shell. Complex-shape components contribute only the vertices of
        /// their line components. Components of other types are ignored.
        /// </summary>
        private NetTopologySuite.Geometries.Polygon PolygonFromCellElement(Bentley.Interop.MicroStationDGN.Element element)
        {
            var cellElement = element.AsCellElement();
            var subElements = cellElement.GetSubElements();

            var holes = new List<NetTopologySuite.Geometries.LinearRing>();
            NetTopologySuite.Geometries.LinearRing shell = null;

            foreach (Bentley.Interop.MicroStationDGN.Element subElement in subElements.BuildArrayFromContents())
            {
                if (subElement.IsShapeElement())
                {
                    var shapeElement = subElement.AsShapeElement();

                    List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

                    foreach (Bentley.Interop.MicroStationDGN.Point3d point in shapeElement.GetVertices())
                    {
                        coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
                    }

                    if (shapeElement.IsHole)
                    {
                        holes.Add(new NetTopologySuite.Geometries.LinearRing(coordinates.ToArray()));
                    }
                    else
                    {
                        shell = new NetTopologySuite.Geometries.LinearRing(coordinates.ToArray());
                    }
                }
                else if (subElement.IsComplexShapeElement())
                {
                    var shapeElement = subElement.AsComplexShapeElement();
                    var complexSubElements = shapeElement.GetSubElements();

                    List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

                    foreach (Bentley.Interop.MicroStationDGN.Element complexSubElement in complexSubElements.BuildArrayFromContents())
                    {
                        if (complexSubElement.IsLineElement())
                        {
                            foreach (Bentley.Interop.MicroStationDGN.Point3d point in complexSubElement.AsLineElement().GetVertices())
                            {
                                coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
                            }
                        }
                    }

                    if (shapeElement.IsHole)
                    {
                        holes.Add(new NetTopologySuite.Geometries.LinearRing(coordinates.ToArray()));
                    }
                    else
                    {
                        shell = new NetTopologySuite.Geometries.LinearRing(coordinates.ToArray());
                    }
                }
            }

            return new NetTopologySuite.Geometries.Polygon(shell, holes.ToArray());
        }

        /// <summary>
        /// Collects elements of one attachment that lie on the named level within range. The level
        /// is looked up in the attachment's own level table; if the attachment has no level of that
        /// name, the result is an empty list.
        /// </summary>
        private List<Bentley.Interop.MicroStationDGN.Element> Find(string level, Bentley.Interop.MicroStationDGN.Attachment attachment, Bentley.Interop.MicroStationDGN.Range3d range)
        {
            List<Bentley.Interop.MicroStationDGN.Element> elements = new List<Bentley.Interop.MicroStationDGN.Element>();

            Bentley.Interop.MicroStationDGN.Level lev = attachment.Levels.Find(level, null);
            if (lev != null)
            {
                var myCrit = new Bentley.Interop.MicroStationDGN.ElementScanCriteriaClass();
                myCrit.ExcludeAllLevels();
                myCrit.IncludeLevel(lev);
                // The range restriction narrows the scan so that only nearby candidates reach the
                // exact topological test in SelectByElement.
                myCrit.IncludeOnlyWithinRange(ref range);
                var eles = attachment.Scan(myCrit).BuildArrayFromContents();
                elements.AddRange(eles);
            }

            return elements;
        }

        /// <summary>
        /// Selects elements on selectLevel, in the active model and in each of its attachments,
        /// whose polygon satisfies geometryOperation with geometry as the subject; for Contains,
        /// that means candidates that geometry contains. Candidates are first narrowed by
        /// geometry's XY bounding box and then converted to polygons. Elements that are not shapes,
        /// complex shapes or cells, and those whose conversion returns null, are skipped.
        /// </summary>
        private void SelectByElement(string selectLevel, GeometryOperation geometryOperation, NetTopologySuite.Geometries.Geometry geometry)
        {
            Bentley.Interop.MicroStationDGN.Range3d rng = new Bentley.Interop.MicroStationDGN.Range3d();

            // EnvelopeInternal is the XY bounding box, and Point3dFromXY sets Z to 0. Example: a
            // geometry spanning x 2..8 and y 1..5 gives the range low (2,1,0), high (8,5,0).
            var e = geometry.EnvelopeInternal;

            rng.Low = this.App.Point3dFromXY(e.MinX, e.MinY);
            rng.High = this.App.Point3dFromXY(e.MaxX, e.MaxY);

            List<Bentley.Interop.MicroStationDGN.Element> elementsToTest = new List<Bentley.Interop.MicroStationDGN.Element>();

            // The level is looked up once in the active design file's table for the active model,
            // and again per attachment inside Find. A level that exists only in a reference file
            // is therefore still searched there.
            Bentley.Interop.MicroStationDGN.Level lev = App.ActiveDesignFile.Levels.Find(selectLevel, null);
            if (lev != null)
            {
                var myCrit = new Bentley.Interop.MicroStationDGN.ElementScanCriteriaClass();
                myCrit.ExcludeAllLevels();
                myCrit.IncludeLevel(lev);
                myCrit.IncludeOnlyWithinRange(ref rng);
                var eles = this.App.ActiveModelReference.Scan(myCrit).BuildArrayFromContents();
                elementsToTest.AddRange(eles);
            }

            // Every attachment of the active model is searched with the same range, and each one
            // resolves selectLevel in its own level table.
            foreach (Bentley.Interop.MicroStationDGN.Attachment at in this.App.ActiveModelReference.Attachments)
            {
                elementsToTest.AddRange(Find(selectLevel, at, rng));
            }

            for (int i = 0; i < elementsToTest.Count; i++)
            {
                Bentley.Interop.MicroStationDGN.Element item = elementsToTest[i];

                // Shows progress for each candidate as text such as "Test for intersection 3 /
                // 40", counting from one.
                this.parentHost.WriteMessage("Test for intersection " + (i + 1).ToString() + " / " + elementsToTest.Count.ToString(), "", MessagePriority.None);

                NetTopologySuite.Geometries.Polygon polygon = null;

                // Candidates use the same conversion helpers as the query geometry, but line
                // elements are never candidates.
                if (item.IsShapeElement())
                {
                    polygon = PolygonFromShapeElement(item);
                }
                else if (item.IsComplexShapeElement())
                {
                    polygon = PolygonFromComplexShapeElement(item);
                }
                else if (item.IsCellElement())
                {
                    polygon = PolygonFromCellElement(item);
                }

                if (polygon != null)
                {
                    // Each predicate is evaluated with the query geometry as subject and the
                    // candidate polygon as argument. Disjoint can match candidates that lie inside
                    // the bounding box yet never touch the geometry.
                    switch (geometryOperation)
                    {
                        case GeometryOperation.Contains:
                            if (geometry.Contains(polygon)) HostModel.SelectElement(item, false);
                            break;

                        case GeometryOperation.CoveredBy:
                            if (geometry.CoveredBy(polygon)) HostModel.SelectElement(item, false);
                            break;

                        case GeometryOperation.Covers:
                            if (geometry.Covers(polygon)) HostModel.SelectElement(item, false);
                            break;

                        case GeometryOperation.Crosses:
                            if (geometry.Crosses(polygon)) HostModel.SelectElement(item, false);
                            break;

                        case GeometryOperation.Disjoint:
                            if (geometry.Disjoint(polygon)) HostModel.SelectElement(item, false);
                            break;

                        case GeometryOperation.Intersects:
                            if (geometry.Intersects(polygon)) HostModel.SelectElement(item, false);
                            break;

                        case GeometryOperation.Overlaps:
                            if (geometry.Overlaps(polygon)) HostModel.SelectElement(item, false);
                            break;

                        case GeometryOperation.Touches:
                            if (geometry.Touches(polygon)) HostModel.SelectElement(item, false);
                            break;

                        case GeometryOperation.Within:
                            if (geometry.Within(polygon)) HostModel.SelectElement(item, false);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses each currently selected line, shape, complex shape or cell as a query geometry, and
        /// replaces the selection with the elements on selectLevel that satisfy geometryOperation
        /// against it. The inputs are captured before UnselectAllGeometries, so clearing the
        /// selection does not lose them, and results from several inputs add up. Any exception is
        /// reported and ends the run.
        /// </summary>
        public void SelectedElementsByGeometryOperation(string selectLevel, string resultLevel, GeometryOperation geometryOperation)
        {
            try
            {
                var elementsToTest = this.HostModel.GetSelectedElements().BuildArrayFromContents();
                // With nothing selected, the current selection is left as it is.
                if (elementsToTest.Count() > 0)
                {
                    UnselectAllGeometries();
                    foreach (Bentley.Interop.MicroStationDGN.Element element in elementsToTest)
                    {
                        // Elements of any other type leave polygon null and are not used as a
                        // query.
                        NetTopologySuite.Geometries.Geometry polygon = null;
                        if (element.IsLineElement())
                        {
                            polygon = LineStringFromLineElement(element);
                        }
                        else if (element.IsShapeElement())
                        {
                            polygon = PolygonFromShapeElement(element);
                        }
                        else if (element.IsComplexShapeElement())
                        {
                            polygon = PolygonFromComplexShapeElement(element);
                        }
                        else if (element.IsCellElement())
                        {
                            polygon = PolygonFromCellElement(element);
                        }

                        if (polygon != null) SelectByElement(selectLevel, geometryOperation, polygon);
                    }
                }
            }
            catch (Exception ex)
            {
                parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        #endregion SelectByElement

        #region GetXml

        /// <summary>
        /// Reads the first user-data block stored under UserAttributeId, decodes it as UTF-8 XML
        /// and turns the root element into a DataItem tree. Returns null when the element has no
        /// such block. Setting XmlResolver to null stops the parser from fetching external DTDs or
        /// entities.
        /// </summary>
        private IDataItem GetXml(Bentley.Interop.MicroStationDGN.Element element)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Bentley.Interop.MicroStationDGN.DataBlock[] userdata = element.GetUserAttributeData(UserAttributeId);
            if (userdata.Length > 0)
            {
                Byte[] byteData = new byte[userdata[0].Size];
                userdata[0].CopyByteArray(ref byteData, false);
                string xmlData = encoding.GetString(byteData);

                XmlDocument dd = new XmlDocument();
                dd.XmlResolver = null;
                dd.LoadXml(xmlData);

                return ReadXml(dd.DocumentElement);
            }
            return null;
        }

        /// <summary>
        /// Builds a DataItem named after node, with one child item per child element. Any
        /// non-element child (text, CDATA, comment) sets Content, and the last such child wins.
        /// Example: &lt;Root&gt;&lt;A&gt;1&lt;/A&gt;&lt;B&gt;x&lt;/B&gt;&lt;/Root&gt; gives Root
        /// with children A (Content "1") and B (Content "x"), while Root's own Content stays empty.
        /// </summary>
        private IDataItem ReadXml(XmlNode node)
        {
            IDataItem item = new DataItem(node.Name, "", DataItemType.Data);

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    item.Data.Add(ReadXml(child));
                }
                else
                {
                    item.Content = child.Value;
                }
            }

            return item;
        }

        #endregion GetXml

        /// <summary>
        /// Evaluates one predicate with final as subject and polygon as argument, returning true
        /// when it holds. An operation outside the listed cases returns false. The mapping matches
        /// the switch in SelectByElement.
        /// </summary>
        private bool TestForGeometryOperation(NetTopologySuite.Geometries.Geometry final, NetTopologySuite.Geometries.Polygon polygon, GeometryOperation geometryOperation)
        {
            switch (geometryOperation)
            {
                case GeometryOperation.Contains:
                    if (final.Contains(polygon)) return true;
                    break;

                case GeometryOperation.CoveredBy:
                    if (final.CoveredBy(polygon)) return true;
                    break;

                case GeometryOperation.Covers:
                    if (final.Covers(polygon)) return true;
                    break;

                case GeometryOperation.Crosses:
                    if (final.Crosses(polygon)) return true;
                    break;

                case GeometryOperation.Disjoint:
                    if (final.Disjoint(polygon)) return true;
                    break;

                case GeometryOperation.Intersects:
                    if (final.Intersects(polygon)) return true;
                    break;

                case GeometryOperation.Overlaps:
                    if (final.Overlaps(polygon)) return true;
                    break;

                case GeometryOperation.Touches:
                    if (final.Touches(polygon)) return true;
                    break;

                case GeometryOperation.Within:
                    if (final.Within(polygon)) return true;
                    break;
            }
            return false;
        }

        #region SelectByFence

        /// <summary>
        /// Adds element to the model, turns it into the fence, and selects the fence contents whose
        /// level name equals selectLevel. A cell is judged by the level of its first component, not
        /// by its own level. A null element does nothing.
        /// </summary>
        private void SelectByFence(Bentley.Interop.MicroStationDGN.Element element)
        {
            if (element != null)
            {
                this.HostModel.AddElement(element);

                this.App.ActiveDesignFile.Fence.DefineFromElement(parentHost.ActiveView, element);

                foreach (Bentley.Interop.MicroStationDGN.Element item in this.App.ActiveDesignFile.Fence.GetContents(false, false).BuildArrayFromContents())
                {
                    if (item.IsCellElement())
                    {
                        var cellElement = item.AsCellElement();
                        var subElements = cellElement.GetSubElements();

                        Bentley.Interop.MicroStationDGN.Element[] list = subElements.BuildArrayFromContents();

                        // An empty cell has no component to test, so it is never selected.
                        if (list.Length > 0)
                        {
                            if (list[0].Level != null && list[0].Level.Name == this.selectLevel)
                            {
                                this.HostModel.SelectElement(item, true);
                            }
                        }
                    }
                    else
                    {
                        if (item.Level != null && item.Level.Name == this.selectLevel)
                        {
                            this.HostModel.SelectElement(item, true);
                        }
                    }
                }
            }
        }

        #endregion SelectByFence

        #region Polygon

        /// <summary>
        /// Converts an NTS polygon into a DGN element on level. The exterior ring becomes a shape.
        /// If there are interior rings, each one becomes a shape passed to MDL.SetSolidHole with
        /// MDL.Hole, and all of them, shell first, are grouped into a cell with a null name at
        /// point (0,0). The result gets level, by-level colour and 0.5 transparency.
        /// </summary>
        private Bentley.Interop.MicroStationDGN.Element NewPolygon(NetTopologySuite.Geometries.Polygon polygon, Bentley.Interop.MicroStationDGN.Level level)
        {
            Bentley.Interop.MicroStationDGN.Element ele = CreatePolygon(polygon.ExteriorRing);

            if (ele != null && polygon.NumInteriorRings > 0)
            {
                List<Bentley.Interop.MicroStationDGN.Element> eles = new List<Bentley.Interop.MicroStationDGN.Element>();
                eles.Add(ele);
                foreach (NetTopologySuite.Geometries.LineString ring in polygon.InteriorRings)
                {
                    Bentley.Interop.MicroStationDGN.Element hole = CreatePolygon(ring);

                    if (ele != null)
                    {
                        ele.Level = level;
                        ele.Color = App.ByLevelColor();
                        ele.Transparency = 0.5;

                        int solidHole = MDL.Hole;
                        MDL.SetSolidHole(ref hole, ref solidHole);

                        eles.Add(hole);
                    }
                }

                Bentley.Interop.MicroStationDGN.Element[] elements = eles.ToArray();
                Bentley.Interop.MicroStationDGN.Point3d point = App.Point3dFromXY(0, 0);

                ele = App.CreateCellElement1(null, ref elements, ref point, false);
            }

            if (ele != null)
            {
                ele.Level = level;
                ele.Color = App.ByLevelColor();
                ele.Transparency = 0.5;
            }

            return ele;
        }

        /// <summary>
        /// Turns a ring or line string into an outlined DGN shape with by-level fill colour. Above
        /// 5000 coordinates, the ring is split into line strings of up to 5000 points, chained into
        /// a complex shape; shorter rings become a plain shape. NaN Z values, which
        /// NetTopologySuite results carry, become 0.
        /// </summary>
        private Bentley.Interop.MicroStationDGN.Element CreatePolygon(NetTopologySuite.Geometries.LineString geometry)
        {
            Bentley.Interop.MicroStationDGN.Element ele = null;

            List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();

            if (geometry.Coordinates.Count() > 5000)
            {
                List<Bentley.Interop.MicroStationDGN.ChainableElement> elements = new List<Bentley.Interop.MicroStationDGN.ChainableElement>();

                // Starting i at 1 and decrementing it at the top of each pass makes every chunk
                // begin at the previous chunk's last vertex, so the chained pieces join. Example
                // with 12000 coordinates: the chunks cover indices 0-4999, 4999-9998 and
                // 9998-11999, that is 5000, 5000 and 2002 points. With 5001 coordinates the second
                // chunk holds only indices 4999 and 5000.
                int i = 1;
                while (i < geometry.Coordinates.Count())
                {
                    i--;
                    int count = 0;
                    List<Bentley.Interop.MicroStationDGN.Point3d> partPoints = new List<Bentley.Interop.MicroStationDGN.Point3d>();
                    while (count < 5000 && i < geometry.Coordinates.Count())
                    {
                        NetTopologySuite.Geometries.Coordinate point = geometry.Coordinates[i];
                        partPoints.Add(App.Point3dFromXYZ(point.X, point.Y, double.IsNaN(point.Z) ? 0 : point.Z));
                        i++;
                        count++;
                    }

                    Bentley.Interop.MicroStationDGN.Point3d[] inputPoints = partPoints.ToArray();

                    // create the linestring element
                    Bentley.Interop.MicroStationDGN.LineElement lineString = null;
                    lineString = App.CreateLineElement1(null, ref inputPoints);

                    elements.Add(lineString.AsChainableElement());
                }

                Bentley.Interop.MicroStationDGN.ChainableElement[] chains = elements.ToArray();
                Bentley.Interop.MicroStationDGN.ComplexShapeElement shape = App.CreateComplexShapeElement1(ref chains, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined);
                shape.FillMode = Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined;
                shape.FillColor = App.ByLevelColor();
                ele = shape;
            }
            else
            {
                foreach (NetTopologySuite.Geometries.Coordinate point in geometry.Coordinates)
                {
                    points.Add(App.Point3dFromXYZ(point.X, point.Y, double.IsNaN(point.Z) ? 0 : point.Z));
                }

                Bentley.Interop.MicroStationDGN.Point3d[] inputPoints = points.ToArray();

                Bentley.Interop.MicroStationDGN.ShapeElement shape = App.CreateShapeElement1(null, ref inputPoints, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined);
                shape.FillMode = Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined;
                shape.FillColor = App.ByLevelColor();
                ele = shape;
            }
            return ele;
        }

        #endregion Polygon

        #region ReferenceHandling

        /// <summary>
        /// Detaches the reference whose logical name equals name. An unknown name changes nothing,
        /// and errors are reported rather than thrown.
        /// </summary>
        public void RemoveReference(string name)
        {
            try
            {
                var attachment = App.ActiveModelReference.Attachments.FindByLogicalName(name);
                if (attachment != null)
                {
                    App.ActiveModelReference.Attachments.Remove(attachment);
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        /// <summary>
        /// Attaches fileName, or one model of it, coincident with the active model, unless a
        /// reference with the same logical name already exists. The logical name is the file name
        /// without its directory when modelName is empty, and modelName otherwise; for example, a
        /// path ending in roads.dgn gives roads.dgn. A new attachment gets update order 0 and is
        /// switched to geo-reprojected attachment by a key-in, and application settings are then
        /// saved.
        /// </summary>
        public void AddReference(string fileName, string modelName, string description)
        {
            try
            {
                if (string.IsNullOrEmpty(modelName))
                {
                    string logicalName = System.IO.Path.GetFileName(fileName);

                    // Attaching is skipped whenever the logical name is already taken, even if
                    // that reference points to a different file.
                    if (this.App.ActiveModelReference.Attachments.FindByLogicalName(logicalName) == null)
                    {
                        var attachment = this.App.ActiveModelReference.Attachments.AddCoincident(fileName, modelName, logicalName, description, false);
                        attachment.UpdateOrder = 0;
                        // The key-in finds the attachment by logical name, so it must use the same
                        // name that was given to AddCoincident.
                        App.CadInputQueue.SendKeyin("reference set attachmethod=georeprojected " + logicalName);
                    }
                }
                else
                {
                    if (this.App.ActiveModelReference.Attachments.FindByLogicalName(modelName) == null)
                    {
                        var attachment = this.App.ActiveModelReference.Attachments.AddCoincident(fileName, modelName, modelName, description, false);
                        attachment.UpdateOrder = 0;
                        App.CadInputQueue.SendKeyin("reference set attachmethod=georeprojected " + modelName);
                    }
                }
                // Settings are saved even when no attachment was made.
                this.App.SaveSettings();
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        #endregion ReferenceHandling

        #region CoordinateSystem

        /// <summary>
        /// Raises CoordinateSystemChanged when anyone has subscribed. Both the property setter and
        /// ChangeCoordinateSystem use it.
        /// </summary>
        private void DoCoordinatesystemChanged(HCoordinateSystemChangedEventArgs e)
        {
            if (CoordinateSystemChanged != null)
            {
                CoordinateSystemChanged(this, e);
            }
        }

        /// <summary>
        /// Setting a different system first raises CoordinateSystemChanged and then applies the
        /// change to the model. An EPSG value of "None" deletes the model's geographic coordinate
        /// system; any other value sends a "geocoordinate assign" command with the system's Name.
        /// The check is reference inequality, so a distinct object describing the same system still
        /// runs both steps.
        /// </summary>
        public ICoordinateSystem CurrentCoordinateSystem
        {
            get
            {
                return currentCoordinateSystem;
            }
            set
            {
                if (currentCoordinateSystem != value)
                {
                    currentCoordinateSystem = value;

                    HCoordinateSystemChangedEventArgs e = new HCoordinateSystemChangedEventArgs(value);
                    DoCoordinatesystemChanged(e);

                    if (currentCoordinateSystem.EPSG == "None")
                    {
                        this.HostModel.DeleteGCS(true);
                    }
                    else
                    {
                        parentHost.App.CadInputQueue.SendCommand("geocoordinate assign " + currentCoordinateSystem.Name, true);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the model's geographic coordinate system to an entry in the host's list by
        /// case-insensitive name. If the model has a system that matches no entry, has none at all,
        /// or the read throws, the first entry of the list is returned. The host list therefore
        /// needs at least one entry.
        /// </summary>
        public ICoordinateSystem ReadCoordinateSystem()
        {
            try
            {
                Bentley.Interop.MicroStationDGN.GeographicCoordinateSystem gcs = HostModel.GetGCS(true);

                if (gcs != null)
                {
                    foreach (ICoordinateSystem item in this.parentHost.CoordinateSystems)
                    {
                        if (item.Name.ToLower() == gcs.Name.ToLower())
                        {
                            return item;
                        }
                    }

                    return this.parentHost.CoordinateSystems[0];
                }
            }
            catch (Exception ex)
            {
                parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
            return this.parentHost.CoordinateSystems[0];
        }

        /// <summary>
        /// Reads a 24-byte ASCII name that starts at offset 194 of the element's application data,
        /// trims NUL padding from both ends, and matches it case-insensitively against the host's
        /// systems, falling back to the first entry. Example: "ABC" followed by 21 NUL bytes trims
        /// to "ABC".
        /// </summary>
        private ICoordinateSystem ReadCoordinateSystemBlock(Bentley.Interop.MicroStationDGN.ApplicationElement element)
        {
            char[] trimChars = new char[] { '\0' };

            var enc = new System.Text.ASCIIEncoding();
            var bDesc = element.GetApplicationData();
            bDesc.Offset = 194;
            var vdata = new byte[24];
            bDesc.CopyByteArray(ref vdata, false);
            string desc = enc.GetString(vdata).Trim(trimChars);

            foreach (ICoordinateSystem item in this.parentHost.CoordinateSystems)
            {
                if (item.Name.ToLower() == desc.ToLower())
                {
                    return item;
                }
            }

            return this.parentHost.CoordinateSystems[0];
        }

        #endregion CoordinateSystem

        public Host ParentHost
        {
            get { return parentHost; }
        }

        public string Name { get; set; }

        #region PublicEvents

        /// <summary>
        /// Error and the three Geometry events are raised through onError and the On* helpers
        /// below, which check for subscribers first.
        /// </summary>
        public event System.EventHandler<CoordinateSystemChangedEventArgs> CoordinateSystemChanged;

        public event System.EventHandler<GeometryEventArgs> GeometryAdded;

        public event System.EventHandler<GeometryEventArgs> GeometryModified;

        public event System.EventHandler<GeometryEventArgs> GeometryRemoved;

        public event System.EventHandler<ModelErrorEventArgs> Error;

        #endregion PublicEvents

        /// <summary>
        /// Writes ex to the host and raises Error for geometry, but only when Error has
        /// subscribers. With none, nothing is written either.
        /// </summary>
        public void onError(Exception ex, IGeometry geometry, string message)
        {
            if (Error != null)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                Error(this, new HModelErrorEventArgs(geometry, message, MessagePriority.High));
            }
        }

        /// <summary>
        /// Raises GeometryAdded only when a handler is attached; OnGeometryModified and
        /// OnGeometryRemoved follow the same pattern.
        /// </summary>
        public void OnGeometryAdded(HGeometryEventArgs eventArgs)
        {
            if (GeometryAdded != null)
            {
                GeometryAdded(this, eventArgs);
            }
        }

        public void OnGeometryModified(HGeometryEventArgs eventArgs)
        {
            if (GeometryModified != null)
            {
                GeometryModified(this, eventArgs);
            }
        }

        public void OnGeometryRemoved(HGeometryEventArgs eventArgs)
        {
            if (GeometryRemoved != null)
            {
                GeometryRemoved(this, eventArgs);
            }
        }

        #region AddGeometry

        /// <summary>
        /// Tilføjer en ny Geometry til modellen
        /// </summary>
        /// <param name="geometry"></param>
        public virtual void AddGeometry(IGeometry geometry)
        {
            // The theme feature takes precedence over the geometry's own feature. With neither,
            // feature stays null, and the single-element Add methods in this class then create no
            // element.
            Feature feature = null;

            Bentley.Interop.MicroStationDGN.Element element = null;
            if (geometry.UseTheme)
            {
                feature = geometry.ThemeFeature as Feature;
            }
            else if (geometry.HasFeature)
            {
                feature = geometry.GeometryFeature as Feature;
            }

            // MultiLine and MultiPolygon go to their own methods without setting element, so
            // element stays null for them, and for any unlisted type, when it reaches the
            // transient-or-save step.
            switch (geometry.Type)
            {
                case GeometryType.Point:
                    element = AddPoint(geometry, feature);
                    break;

                case GeometryType.Line:
                    element = AddLine(geometry, feature);
                    break;

                case GeometryType.MultiLine:
                    this.AddMultiLine(geometry, feature);
                    break;

                case GeometryType.Polygon:
                    element = AddPolygon(geometry, feature);
                    break;

                case GeometryType.MultiPolygon:
                    this.AddMultiPolygon(geometry, feature);
                    break;

                case GeometryType.Curve:
                    element = AddCurve(geometry, feature);
                    break;

                case GeometryType.Shape:
                    element = CreateShape(geometry as IShape, feature);
                    break;

                case GeometryType.Annotation:
                    var anno = geometry as IAnnotation;
                    // Rotation arrives in degrees and is converted to radians before
                    // AddAnnotation. Example: 90 becomes π/2, about 1.5708.
                    anno.Rotation = (Math.PI * 2) * (anno.Rotation / 360);
                    element = AddAnnotation(anno, feature);
                    break;
            }

            // A transient geometry is handed to the host, keyed by its ID, instead of being saved,
            // so SetData-style persistence is skipped for it here.
            if (geometry.IsTransient)
            {
                parentHost.AddTransientGeometry(element, geometry.ID);
            }
            else
            {
                SaveElement(geometry, element, feature);
            }
        }

        /// <summary>
        /// Attaches geometry.Data to element according to its DataType. A TagSet becomes tags from
        /// the feature's schema, a DatabaseLink becomes one Informix database linkage, and any
        /// other type is stored as XML user data. Null Data leaves the element unchanged.
        /// </summary>
        public void SetData(Bentley.Interop.MicroStationDGN.Element element, IGeometry geometry, Feature feature)
        {
            if (geometry.Data != null)
            {
                switch (geometry.Data.DataType)
                {
                    case DataItemType.TagSet:
                        // The element is rewritten before the tags are added; AddTags then
                        // rewrites each tag element itself.
                        element.Rewrite();
                        AddTags(element, geometry.Data, feature);
                        break;

                    case DataItemType.DatabaseLink:
                        // Name and Content must both parse as integers, for example "12" and
                        // "3405". They become the first and second arguments of
                        // CreateDatabaseLink, in that order. If either fails to parse, no link is
                        // added and nothing is reported.
                        int col = 0;
                        int row = 0;
                        if (int.TryParse(geometry.Data.Name, out col) && int.TryParse(geometry.Data.Content, out row))
                        {
                            try
                            {
                                Bentley.Interop.MicroStationDGN.DatabaseLink databaseLinkage = App.CreateDatabaseLink(col, row, Bentley.Interop.MicroStationDGN.MsdDatabaseLinkage.msdDatabaseLinkageInformix, true, 1);
                                element.AddDatabaseLink(databaseLinkage);
                                element.Rewrite();
                            }
                            catch (Exception ex)
                            {
                                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                            }
                        }
                        break;

                    default:
                        this.SetUserData(element, geometry.Data);
                        break;
                }
            }
        }

        /// <summary>
        /// Serializes a DataItem tree to an XML string for SetUserData and UpdateUserData. No XML
        /// declaration is written, because WriteStartDocument is not called.
        /// </summary>
        public string CreateXml(IDataItem data)
        {
            StringWriterUTF8 textWriter = new StringWriterUTF8(Encoding.UTF8);
            XmlTextWriter xmltextWriter = new XmlTextWriter(textWriter);

            CreateXml(xmltextWriter, data);

            return textWriter.ToString();
        }

        /// <summary>
        /// Writes one element per item. An item with children recurses and its own Content is
        /// dropped; a leaf writes its Content as escaped text. Example: Root with leaves A="1" and
        /// B="x" gives &lt;Root&gt;&lt;A&gt;1&lt;/A&gt;&lt;B&gt;x&lt;/B&gt;&lt;/Root&gt;, and
        /// ReadXml turns that back into the same tree.
        /// </summary>
        private void CreateXml(XmlTextWriter xmltextWriter, IDataItem data)
        {
            xmltextWriter.WriteStartElement(data.Name);

            if (data.Data.Count > 0)
            {
                foreach (IDataItem item in data.Data)
                {
                    CreateXml(xmltextWriter, item);
                }
            }
            else
            {
                xmltextWriter.WriteString(data.Content);
            }

            xmltextWriter.WriteEndElement();
        }

        /// <summary>
        /// Stores the XML form of data as user data under UserAttributeId and rewrites the element.
        /// An empty XML string adds nothing. Errors are reported, not thrown.
        /// </summary>
        public void SetUserData(Bentley.Interop.MicroStationDGN.Element element, IDataItem data)
        {
            try
            {
                string xml = CreateXml(data);

                if (xml != "")
                {
                    Bentley.Interop.MicroStationDGN.DataBlock initData = new Bentley.Interop.MicroStationDGN.DataBlock();

                    var conv = new UTF8Encoding();
                    byte[] byteData = conv.GetBytes(xml);

                    // Passing true copies the bytes into the data block; GetXml passes false to
                    // copy them out.
                    initData.CopyByteArray(ref byteData, true);

                    element.AddUserAttributeData(UserAttributeId, initData);
                    element.Rewrite();
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        /// <summary>
        /// Replaces the XML user data on geometry.HostElement by deleting the existing block,
        /// adding the new one and rewriting the element. shape_DataChanged calls it, so a
        /// DataChanged event from a geometry returned by GetSelectedElements or GetElementsByFence
        /// is written straight back to the element.
        /// </summary>
        public void UpdateUserData(Geometry geometry)
        {
            try
            {
                string xml = CreateXml(geometry.Data);

                if (xml != "")
                {
                    Bentley.Interop.MicroStationDGN.DataBlock initData = new Bentley.Interop.MicroStationDGN.DataBlock();

                    var conv = new UTF8Encoding();
                    byte[] byteData = conv.GetBytes(xml);

                    initData.CopyByteArray(ref byteData, true);

                    int attr = UserAttributeId;

                    // Deleting first leaves a single block under the ID; index 0 selects the first
                    // stored block.
                    geometry.HostElement.DeleteUserAttributeData(attr, 0);
                    geometry.HostElement.AddUserAttributeData(attr, initData);
                    geometry.HostElement.Rewrite();
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        #endregion AddGeometry

        /// <summary>
        /// Places the child annotations of geometry. Text annotations become separate text
        /// elements, each saved with its own feature. Tag annotations are attached to element using
        /// the tag definitions of geometry's own feature schema. Annotations whose feature (theme
        /// or own) is null are skipped, and tags are skipped when element is null.
        /// </summary>
        public virtual void CreateAnnotations(IGeometry geometry, Bentley.Interop.MicroStationDGN.Element element)
        {
            foreach (IAnnotation annotation in geometry.Geometries)
            {
                Feature feature = null;
                if (annotation.UseTheme)
                {
                    feature = annotation.ThemeFeature as Feature;
                }
                else
                {
                    feature = annotation.GeometryFeature as Feature;
                }

                if (feature != null)
                {
                    switch (annotation.AnnotationType)
                    {
                        case AnnotationContractType.Text:

                            var ele = AddAnnotation(annotation, feature);
                            if (ele != null)
                            {
                                SaveElement(annotation, ele, feature);
                            }
                            break;

                        case AnnotationContractType.Tag:
                            if (element != null)
                            {
                                var geofeature = geometry.GeometryFeature as Feature;
                                // The tag definitions come from the parent geometry's
                                // GeometryFeature schema, not from the annotation's feature.
                                this.CreateTag(geofeature.Schema.TagDefinitions, element, annotation as IAnnotation, true);
                            }
                            break;
                    }
                }
            }
        }

        #region Point

        /// <summary>
        /// Creates a cell for a point when its feature names a cell other than "&lt;None&gt;". With
        /// no feature, or with "&lt;None&gt;", it only sets annotation origins and returns null.
        /// How the cell is scaled, and whether it is flagged as an annotation, depends on
        /// useAnnotationScale.
        /// </summary>
        public virtual Bentley.Interop.MicroStationDGN.Element AddPoint(IGeometry geometry, Feature f)
        {
            try
            {
                var point = geometry as IPoint;

                foreach (IAnnotation annotation in point.Geometries)
                {
                    // Only annotations with no origin are placed at the point, and only those have
                    // their rotation converted from degrees to radians; annotations that already
                    // have an origin keep their rotation as it is.
                    if (annotation.Origin == null)
                    {
                        annotation.Origin = new Point(point.X, point.Y);
                        annotation.Rotation = (Math.PI * 2) * (annotation.Rotation / 360);
                    }
                }

                if (f != null && f.CellName != "<None>")
                {
                    var origin = this.NativePoint(point);
                    Bentley.Interop.MicroStationDGN.Point3d scale;
                    Bentley.Interop.MicroStationDGN.Matrix3d rMatrix = this.App.Matrix3dIdentity();

                    Bentley.Interop.MicroStationDGN.CellElement cell = null;

                    // Extra scale factor for the non-annotation branch: UORs per master unit
                    // divided by 1000. Example: 10000 UORs per master unit gives res 10, so
                    // CellScale 1 and Scale 2 produce a cell scale of 20.
                    var res = this.HostModel.UORsPerMasterUnit / 1000.0;

                    try
                    {
                        // With annotation scale on, the cell is scaled only by the feature's cell
                        // scale and the model scale, added to the model at once, and then flagged
                        // IsAnnotation through a property handler. In the other branch the cell is
                        // created but not added to the model here.
                        if (this.useAnnotationScale)
                        {
                            scale = this.App.Point3dFromXY(f.CellScale * this.Scale, f.CellScale * this.Scale);
                            cell = this.App.CreateCellElement2(f.CellName, ref origin, ref scale, false, ref rMatrix);
                            this.HostModel.AddElement(cell);
                            var pph = this.App.CreatePropertyHandler(cell);
                            pph.SelectByAccessString("IsAnnotation");
                            object obj = true;
                            pph.SetValue(ref obj);
                        }
                        else
                        {
                            scale = this.App.Point3dFromXY(f.CellScale * this.Scale * res, f.CellScale * this.Scale * res);
                            cell = this.App.CreateCellElement2(f.CellName, ref origin, ref scale, false, ref rMatrix);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (Error != null)
                        {
                            this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                            this.Error(this, new HModelErrorEventArgs(geometry, "Error creating cell: '" + f.CellName + "'", MessagePriority.High));
                            return null;
                        }
                    }

                    // Colour, line style and weight are each either by-level or taken from the
                    // feature. Transparency and display priority are always taken from the
                    // feature. The other builders in this class follow the same pattern.
                    if (f.ByLevelStrokeColor)
                    {
                        cell.Color = App.ByLevelColor();
                    }
                    else
                    {
                        cell.Color = f.ElementStrokeColor;
                    }

                    if (f.ByLevelStrokeStyle)
                    {
                        cell.LineStyle = App.ByLevelLineStyle();
                    }
                    else
                    {
                        cell.LineStyle = f.LineStyle;
                    }

                    if (f.ByLevelStrokeWeight)
                    {
                        cell.LineWeight = App.ByLevelLineWeight();
                    }
                    else
                    {
                        cell.LineWeight = f.StrokeWeight;
                    }

                    cell.Transparency = f.Transparency;
                    cell.DisplayPriority = f.DisplayPriority;

                    // Assigning a level the file does not yet have throws. The feature then
                    // creates its level and the assignment is tried once more; a second failure
                    // reaches the outer catch.
                    try
                    {
                        cell.Level = f.Level;
                    }
                    catch
                    {
                        f.CreateLevel();
                        cell.Level = f.Level;
                    }

                    return cell;
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                if (Error != null)
                {
                    this.Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.High));
                }
            }
            return null;
        }

        #endregion Point

        #region Curve

        /// <summary>
        /// Builds a curve element through the geometry's points with the feature's symbology, after
        /// first placing any child annotations at the middle of the path. Returns null when the
        /// feature is null or on error.
        /// </summary>
        public Bentley.Interop.MicroStationDGN.Element AddCurve(IGeometry geometry, Feature f)
        {
            try
            {
                if (f != null)
                {
                    var line = geometry as ICurve;

                    if (line.Geometries.Count() > 0)
                    {
                        double d = 0;
                        double dt = 0;

                        // Målet er her finde den linje i linjestykket der er i midten.
                        // Først udregnes den samlede længde. Dernæst findes den linje der overlapper denne.

                        for (int n = 0; n < line.Points.Count - 1; n++)
                        {
                            IPoint p1 = line.Points[n];
                            IPoint p2 = line.Points[n + 1];
                            // dt is the total length in the XY plane; Z is ignored.
                            dt += Math.Sqrt(Math.Pow((p1.X - p2.X), 2) + Math.Pow((p1.Y - p2.Y), 2));
                        }

                        // Walks the segments until the running length d reaches half of dt.
                        // Example: points (0,0),(10,0),(10,10) give dt 20; the first segment
                        // already brings d to 10, which equals dt/2, so P1 is (0,0) and P2 is
                        // (10,0).
                        int i = 0;
                        IPoint P1, P2;
                        do
                        {
                            P1 = line.Points[i];
                            P2 = line.Points[i + 1];
                            d += Math.Sqrt(Math.Pow((P1.X - P2.X), 2) + Math.Pow((P1.Y - P2.Y), 2));
                            i++;
                        } while (d < (dt / 2));

                        // The label goes at the midpoint of the segment that crosses half the
                        // length, not at the exact half-length point; in the example above, (5,0).
                        // Angles outside ±π/2 are turned by π so text does not read upside down: a
                        // segment from (10,0) to (0,0) has angle π, which becomes 2π, the same
                        // direction as 0.
                        Point p = new Point(((P1.X - P2.X) / 2) + P2.X, ((P1.Y - P2.Y) / 2) + P2.Y);
                        double angle = Math.Atan2(P2.Y - P1.Y, P2.X - P1.X);
                        double max = Math.PI / 2;
                        if (-max > angle || angle > max)
                        {
                            angle = angle + Math.PI;
                        }

                        // All child annotations share one origin and one angle. The angle is
                        // already in radians, so no degree conversion happens here.
                        foreach (IAnnotation annotation in geometry.Geometries)
                        {
                            annotation.Origin = p;
                            annotation.Rotation = angle;
                        }
                    }

                    List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();

                    foreach (IPoint point in line.Points)
                    {
                        points.Add(NativePoint(point));
                    }

                    Bentley.Interop.MicroStationDGN.Point3d[] inputPoints = points.ToArray();

                    Bentley.Interop.MicroStationDGN.CurveElement Curve = null;
                    Curve = App.CreateCurveElement1(null, ref inputPoints);

                    if (f.ByLevelStrokeColor)
                    {
                        Curve.Color = App.ByLevelColor();
                    }
                    else
                    {
                        Curve.Color = f.ElementStrokeColor;
                    }

                    if (f.ByLevelStrokeStyle)
                    {
                        Curve.LineStyle = App.ByLevelLineStyle();
                    }
                    else
                    {
                        Curve.LineStyle = f.LineStyle;
                    }

                    if (f.ByLevelStrokeWeight)
                    {
                        Curve.LineWeight = App.ByLevelLineWeight();
                    }
                    else
                    {
                        Curve.LineWeight = f.StrokeWeight;
                    }

                    Curve.Transparency = f.Transparency;
                    Curve.DisplayPriority = f.DisplayPriority;
                    Curve.Level = f.Level;

                    return Curve;
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                if (Error != null)
                {
                    this.Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.High));
                }
            }
            return null;
        }

        #endregion Curve

        #region Line

        /// <summary>
        /// Places child annotations at the middle of the path, as AddCurve does, and then builds a
        /// line string, or a complex string above 5000 points, with the feature's symbology.
        /// Annotation placement runs even when the feature is null, but an element is created only
        /// when it is not.
        /// </summary>
        public virtual Bentley.Interop.MicroStationDGN.Element AddLine(IGeometry geometry, Feature f)
        {
            try
            {
                var line = geometry as ILine;

                if (line.Geometries.Count() > 0)
                {
                    double d = 0;
                    double dt = 0;

                    // Målet er her finde den linje i linjestykket der er i midten.
                    // Først udregnes den samlede længde. Dernæst findes den linje der overlapper denne.

                    for (int n = 0; n < line.Points.Count - 1; n++)
                    {
                        IPoint p1 = line.Points[n];
                        IPoint p2 = line.Points[n + 1];
                        dt += Math.Sqrt(Math.Pow((p1.X - p2.X), 2) + Math.Pow((p1.Y - p2.Y), 2));
                    }

                    int i = 0;
                    IPoint P1, P2;
                    do
                    {
                        P1 = line.Points[i];
                        P2 = line.Points[i + 1];
                        d += Math.Sqrt(Math.Pow((P1.X - P2.X), 2) + Math.Pow((P1.Y - P2.Y), 2));
                        i++;
                    } while (d < (dt / 2));

                    Point p = new Point(((P1.X - P2.X) / 2) + P2.X, ((P1.Y - P2.Y) / 2) + P2.Y);
                    double angle = Math.Atan2(P2.Y - P1.Y, P2.X - P1.X);
                    double max = Math.PI / 2;
                    if (-max > angle || angle > max)
                    {
                        angle = angle + Math.PI;
                    }

                    foreach (IAnnotation annotation in geometry.Geometries)
                    {
                        annotation.Origin = p;
                        annotation.Rotation = angle;
                    }
                }

                if (f != null)
                {
                    // Same chunking as CreatePolygon: line strings of up to 5000 points share
                    // their boundary vertex and are chained into a complex string. Example: 7000
                    // points give chunks 0-4999 and 4999-6999.
                    if (line.Points.Count > 5000)
                    {
                        List<Bentley.Interop.MicroStationDGN.ChainableElement> elements = new List<Bentley.Interop.MicroStationDGN.ChainableElement>();

                        int i = 1;
                        while (i < line.Points.Count)
                        {
                            i--;
                            int count = 0;
                            List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();
                            while (count < 5000 && i < line.Points.Count)
                            {
                                points.Add(NativePoint(line.Points[i]));
                                i++;
                                count++;
                            }

                            Bentley.Interop.MicroStationDGN.Point3d[] inputPoints = points.ToArray();

                            // create the linestring element
                            Bentley.Interop.MicroStationDGN.LineElement lineString = App.CreateLineElement1(null, ref inputPoints);

                            elements.Add(lineString.AsChainableElement());
                        }

                        Bentley.Interop.MicroStationDGN.ChainableElement[] chains = elements.ToArray();

                        // The braces below only group the styling statements; they add no
                        // condition.
                        Bentley.Interop.MicroStationDGN.ComplexStringElement convertedPackage = App.CreateComplexStringElement1(ref chains);
                        {
                            if (f.ByLevelStrokeColor)
                            {
                                convertedPackage.Color = App.ByLevelColor();
                            }
                            else
                            {
                                convertedPackage.Color = f.ElementStrokeColor;
                            }

                            if (f.ByLevelStrokeStyle)
                            {
                                convertedPackage.LineStyle = App.ByLevelLineStyle();
                            }
                            else
                            {
                                convertedPackage.LineStyle = f.LineStyle;
                            }

                            if (f.ByLevelStrokeWeight)
                            {
                                convertedPackage.LineWeight = App.ByLevelLineWeight();
                            }
                            else
                            {
                                convertedPackage.LineWeight = f.StrokeWeight;
                            }

                            convertedPackage.Transparency = f.Transparency;
                            convertedPackage.DisplayPriority = f.DisplayPriority;

                            try
                            {
                                convertedPackage.Level = f.Level;
                            }
                            catch
                            {
                                f.CreateLevel();
                                convertedPackage.Level = f.Level;
                            }
                        }

                        return convertedPackage;
                    }
                    else
                    {
                        List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();

                        foreach (IPoint point in line.Points)
                        {
                            points.Add(NativePoint(point));
                        }

                        Bentley.Interop.MicroStationDGN.Point3d[] inputPoints = points.ToArray();

                        // create the linestring element
                        Bentley.Interop.MicroStationDGN.LineElement l = null;
                        try
                        {
                            l = App.CreateLineElement1(null, ref inputPoints);
                        }
                        catch (Exception ex)
                        {
                            if (Error != null)
                            {
                                this.Error(this, new HModelErrorEventArgs(geometry, "Error creating line", MessagePriority.High));
                                parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                                return null;
                            }
                        }

                        if (f.ByLevelStrokeColor)
                        {
                            l.Color = App.ByLevelColor();
                        }
                        else
                        {
                            l.Color = f.ElementStrokeColor;
                        }

                        if (f.ByLevelStrokeStyle)
                        {
                            l.LineStyle = App.ByLevelLineStyle();
                        }
                        else
                        {
                            l.LineStyle = f.LineStyle;
                        }

                        if (f.ByLevelStrokeWeight)
                        {
                            l.LineWeight = App.ByLevelLineWeight();
                        }
                        else
                        {
                            l.LineWeight = f.StrokeWeight;
                        }

                        l.Transparency = f.Transparency;
                        l.DisplayPriority = f.DisplayPriority;

                        try
                        {
                            l.Level = f.Level;
                        }
                        catch
                        {
                            f.CreateLevel();
                            l.Level = f.Level;
                        }

                        return l;
                    }
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                if (Error != null)
                {
                    this.Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.High));
                }
            }
            return null;
        }

        #endregion Line

        #region Polygon

        /// <summary>
        /// Area-weighted centroid of the first shape, using shoelace sums. f is the cross product
        /// of consecutive vertices, and area accumulates 3f, which totals six times the signed
        /// area, the divisor the centroid formula needs. Example: the unit square
        /// (0,0),(1,0),(1,1),(0,1) gives x=-3, y=-3, area=-6, so the centroid is (0.5,0.5); the
        /// sign cancels for either winding. A ring with zero area falls back to its first point.
        /// </summary>
        private Cell getCentroidCell(IPolygon polygon)
        {
            double area = 0, x = 0, y = 0;
            var points = polygon.Shapes[0].Points;
            int i, j, len = points.Count;

            for (i = 0, j = len - 1; i < len; j = i++)
            {
                var a = points[i];
                var b = points[j];
                var f = a.X * b.Y - b.X * a.Y;
                x += (a.X + b.X) * f;
                y += (a.Y + b.Y) * f;
                area += f * 3;
            }

            if (area == 0) return new Cell(points[0].X, points[0].Y, 0, polygon);
            return new Cell(x / area, y / area, 0, polygon);
        }

        /// <summary>
        /// Finds a label point inside the polygon by quadtree refinement. The first shape's
        /// bounding box is tiled with square cells, and the best of centroid and box centre seeds
        /// the search. Cells come from a TinyQueue; any cell with a larger d becomes the best, and
        /// a cell is split into four only while its max exceeds the best d by more than precision,
        /// 1.0, in the polygon's coordinate units.
        /// </summary>
        public Cell polylabel(IPolygon polygon)
        {
            double precision = 1.0;
            double minX = 0.0;
            double minY = 0.0;
            double maxX = 0.0;
            double maxY = 0.0;
            double width = 0.0;
            double height = 0.0;
            double size = 0.0;
            double h = 0.0;
            TinyQueue cellQueue;
            Cell bestCell;
            Cell bboxCell;
            int numProbes;
            int i;

            IPoint point;

            // find the bounding box of the outer ring
            for (i = 0; i < polygon.Shapes[0].Points.Count; i++)
            {
                point = polygon.Shapes[0].Points[i];

                if (i == 0 || point.X < minX) minX = point.X;
                if (i == 0 || point.Y < minY) minY = point.Y;
                if (i == 0 || point.X > maxX) maxX = point.X;
                if (i == 0 || point.Y > maxY) maxY = point.Y;
            }

            // Tiles are squares with the smaller side of the box. Example: a 10 x 4 box at the
            // origin gives size 4 and h 2; x takes 0, 4 and 8 while y takes only 0, so three cells
            // are centred at (2,2), (6,2) and (10,2), the last one partly outside the box.
            width = maxX - minX;
            height = maxY - minY;
            size = Math.Min(width, height);
            h = size / 2;

            // A box with zero width or height returns its min corner with d 0 and no polygon, and
            // skips the search.
            if (size == 0) return new Cell(minX, minY, 0, null) { d = 0 };

            // a priority queue of cells in order of their "potential" (max distance to polygon)
            cellQueue = new TinyQueue();

            // cover polygon with initial cells
            for (double x = minX; x < maxX; x += size)
            {
                for (double y = minY; y < maxY; y += size)
                {
                    cellQueue.push(new Cell(x + h, y + h, h, polygon));
                }
            }

            // take centroid as the first best guess
            bestCell = this.getCentroidCell(polygon);

            // special case for rectangular polygons
            bboxCell = new Cell(minX + width / 2, minY + height / 2, 0, polygon);
            // Whichever of the centroid cell and the box-centre cell has the larger d becomes the
            // starting best. The box centre wins only when its d is strictly larger.
            if (bboxCell.d > bestCell.d)
                bestCell = bboxCell;

            numProbes = cellQueue.length;

            while (cellQueue.length > 0)
            {
                // pick the most promising cell from the queue
                Cell cell = cellQueue.pop();

                // update the best cell if we found a better one
                if (cell.d > bestCell.d)
                {
                    bestCell = cell;
                }

                // do not drill down further if there's no chance of a better solution
                if ((cell.max - bestCell.d) <= precision) continue;

                // split the cell into four cells
                h = cell.h / 2;
                // Each child is centred h away from the parent centre in X and Y, halving the cell
                // each time. Example: a cell at (6,2) with h 2 yields cells at (5,1), (7,1), (5,3)
                // and (7,3), each with h 1.
                cellQueue.push(new Cell(cell.x - h, cell.y - h, h, polygon));
                cellQueue.push(new Cell(cell.x + h, cell.y - h, h, polygon));
                cellQueue.push(new Cell(cell.x - h, cell.y + h, h, polygon));
                cellQueue.push(new Cell(cell.x + h, cell.y + h, h, polygon));
                numProbes += 4;
            }

            return bestCell;
        }

        /// <summary>
        /// Creates a polygon through the DgnPlatformNET API, adds it to the model and returns the
        /// matching interop element; child annotations are then moved to the polygon's centroid. A
        /// single shape becomes a plain or complex shape; several shapes become a grouped hole
        /// element whose outer-boundary shape is the solid and whose other shapes are holes.
        /// Returns null when the feature is null or on error.
        /// </summary>
        public virtual Bentley.Interop.MicroStationDGN.Element AddPolygon(IGeometry geometry, Feature f)
        {
            try
            {
                if (f != null)
                {
                    // The native model handle comes from the interop model's MdlModelRefP, and
                    // UorPerMeter from its model info converts between stored UORs and the
                    // program's coordinates.
                    Bentley.DgnPlatformNET.DgnModel dgnModel = Bentley.DgnPlatformNET.DgnModel.GetDgnModel((System.IntPtr)this.HostModel.MdlModelRefP());
                    var modelInfo = dgnModel.GetModelInfo();

                    Bentley.DgnPlatformNET.FileLevelCache levelCache = dgnModel.GetFileLevelCache();
                    // The level is looked up by the code of the feature's level. If the file has
                    // no such level, the feature creates it and the lookup is repeated.
                    var level = levelCache.GetLevelByCode((Bentley.DgnPlatformNET.LevelCode)f.Level.Code, false);
                    if (level.Status == Bentley.DgnPlatformNET.LevelCacheErrorCode.CannotFindLevel)
                    {
                        f.CreateLevel();
                        level = levelCache.GetLevelByCode((Bentley.DgnPlatformNET.LevelCode)f.Level.Code, false);
                    }

                    // One properties setter collects level, priority, transparency, fill colour
                    // and the by-level or explicit colour, style and weight. It is applied to the
                    // grouped element here, while each shape already received the same settings
                    // inside CreateShapeNative.
                    Bentley.DgnPlatformNET.ElementPropertiesSetter name = new Bentley.DgnPlatformNET.ElementPropertiesSetter();
                    name.SetLevel(level.LevelId);
                    name.SetDisplayPriority(f.DisplayPriority);
                    name.SetTransparency(f.Transparency);
                    name.SetFillColor((uint)f.ElementFillColor);

                    if (f.ByLevelStrokeColor)
                    {
                        name.SetColor(level.GetByLevelColor().Color);
                    }
                    else
                    {
                        name.SetColor((uint)f.ElementStrokeColor);
                    }

                    if (f.ByLevelStrokeStyle)
                    {
                        name.SetLinestyle(level.GetByLevelLineStyle().Style, null);
                    }
                    else
                    {
                        name.SetLinestyle(f.LineStyle.Number, null);
                    }

                    if (f.ByLevelStrokeWeight)
                    {
                        name.SetWeight(level.ByLevelWeight);
                    }
                    else
                    {
                        name.SetWeight((uint)f.StrokeWeight);
                    }

                    IPolygon polygon = geometry as IPolygon;
                    Bentley.DgnPlatformNET.Elements.Element ele = null;
                    Bentley.DgnPlatformNET.ElementAgenda elements = new Bentley.DgnPlatformNET.ElementAgenda();
                    Bentley.Interop.MicroStationDGN.Element el = null;
                    Bentley.Interop.MicroStationDGN.Point3d pnt = this.App.Point3dZero();

                    // With several shapes, the shape flagged IsOuterBoundary becomes the solid and
                    // every other shape goes into the hole agenda. If several shapes are flagged,
                    // the last one wins.
                    if (polygon.Shapes.Count > 1)
                    {
                        foreach (IShape shape in polygon.Shapes)
                        {
                            Bentley.DgnPlatformNET.Elements.Element tempEle = CreateShapeNative(shape, f);
                            if (shape.IsOuterBoundary)
                            {
                                ele = tempEle;
                            }
                            else
                            {
                                elements.Insert(tempEle, true);
                            }
                        }
                        var ss = new Bentley.DgnPlatformNET.Elements.GroupedHoleElement(dgnModel, ele, elements);

                        name.Apply(ss);

                        // Both Filled and OutLined modes add a solid fill in the feature's fill
                        // colour; any other mode leaves the group unfilled.
                        if (f.FillMode == FillModeEnum.Filled || f.FillMode == FillModeEnum.OutLined)
                        {
                            ss.AddSolidFill((uint)f.ElementFillColor, false);
                        }

                        ss.AddToModel();
                        // The native element's ID fetches the equivalent interop element, which is
                        // the type this method returns.
                        long id = (long)ss.ElementId;
                        el = this.HostModel.GetElementByID(ref id);

                        var curveVector = Bentley.DgnPlatformNET.Elements.CurvePathQuery.GetAsCurvePathQuery(ss).GetCurveVector();

                        Bentley.GeometryNET.DPoint3d centroidPoint;
                        Bentley.GeometryNET.DVector3d vec;
                        double area = 0;
                        // CentroidNormalArea works in UORs, so the centroid is divided by
                        // UorPerMeter to undo the scaling applied when the shapes were built.
                        // Example: at 10000 UORs per meter, an X of 5,000,000 becomes 500.
                        curveVector.CentroidNormalArea(out centroidPoint, out vec, out area);

                        pnt = App.Point3dFromXY(centroidPoint.X / modelInfo.UorPerMeter, centroidPoint.Y / modelInfo.UorPerMeter);
                    }
                    else
                    {
                        ele = CreateShapeNative(polygon.Shapes[0], f);

                        ele.AddToModel();

                        long id = (long)ele.ElementId;
                        el = this.HostModel.GetElementByID(ref id);

                        var fence = el.AsClosedElement();

                        try
                        {
                            // Centroid of the closed element. If it throws, the centre of the
                            // geometry's bounding box is used instead; for example, box
                            // (0,0)-(10,4) gives (5,2,0).
                            pnt = fence.Centroid();
                        }
                        catch
                        {
                            pnt = new Bentley.Interop.MicroStationDGN.Point3d() { X = (geometry.BoundingBox.High.X + geometry.BoundingBox.Low.X) / 2, Y = (geometry.BoundingBox.High.Y + geometry.BoundingBox.Low.Y) / 2, Z = 0 };
                        }
                    }

                    // Every child annotation gets the same centroid origin, and its rotation is
                    // converted from degrees to radians.
                    foreach (IAnnotation annotation in polygon.Geometries)
                    {
                        var centroid = new Point(pnt.X, pnt.Y);
                        annotation.Origin = centroid;
                        annotation.Rotation = (Math.PI * 2) * (annotation.Rotation / 360);
                    }
                    return el;
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                if (Error != null)
                {
                    this.Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.High));
                }
            }
            return null;
        }

        /// <summary>
        /// Marks the first solids components of a cell as solid and the rest as not solid. For each
        /// non-solid component, transparency is toggled: 0 becomes 1, and any other value becomes
        /// 0. Example: solids 1 with three components leaves component 0 solid and makes components
        /// 1 and 2 non-solid. A solids value of 0 or less changes nothing.
        /// </summary>
        public void SetSolidsAndHoles(Bentley.Interop.MicroStationDGN.Element Ele, int solids)
        {
            try
            {
                if (solids > 0)
                {
                    List<Bentley.Interop.MicroStationDGN.Element> elements = new List<Bentley.Interop.MicroStationDGN.Element>(Ele.AsCellElement().GetSubElements().BuildArrayFromContents());

                    for (int i = 0; i < solids; i++)
                    {
                        var ph1 = this.App.CreatePropertyHandler(elements[i]);
                        ph1.SelectByAccessString("Solid");
                        object obj = true;
                        ph1.SetValue(ref obj);
                    }

                    for (int i = solids; i < elements.Count; i++)
                    {
                        var ph2 = this.App.CreatePropertyHandler(elements[i]);
                        ph2.SelectByAccessString("Solid");
                        object obj = false;
                        ph2.SetValue(ref obj);
                        ph2.SelectByAccessString("Transparency");
                        if (elements[i].Transparency == 0)
                        {
                            obj = 1;
                        }
                        else
                        {
                            obj = 0;
                        }
                        ph2.SetValue(ref obj);
                    }
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        /// <summary>
        /// Drops the cache entries for a deleted element by looking up its Guid by element ID and
        /// removing both directions. Unknown IDs are ignored, and a Guid missing from cacheGeometry
        /// does not stop the ID entry from being removed.
        /// </summary>
        public void RemoveGeometry(Bentley.Interop.MicroStationDGN.Element element)
        {
            if (this.cacheElement.ContainsKey(element.ID))
            {
                Guid id = this.cacheElement[element.ID];

                if (this.cacheGeometry.ContainsKey(id))
                {
                    this.cacheGeometry.Remove(id);
                }

                this.cacheElement.Remove(element.ID);
            }
        }

        public void RemoveTransientGeometry(Guid id)
        {
            parentHost.RemoveTransientGeometry(id);
        }

        /// <summary>
        /// X, Y and Z pass through unchanged. Interop coordinates are in master units, so no
        /// UorPerMeter scaling is applied, unlike in the DgnPlatformNET builders.
        /// </summary>
        public Bentley.Interop.MicroStationDGN.Point3d NativePoint(IPoint point)
        {
            return this.App.Point3dFromXYZ(point.X, point.Y, point.Z);
        }

        /// <summary>
        /// Adds one hidden tag for each child of data whose Name matches a tag definition in the
        /// feature's schema, with the child's Content as value and the feature's level. Children
        /// without a matching definition are skipped. Any failure stops the loop and is reported.
        /// </summary>
        public void AddTags(Bentley.Interop.MicroStationDGN.Element element, IDataItem data, Feature feature)
        {
            try
            {
                Bentley.Interop.MicroStationDGN.TagDefinitions tagDefinitions = feature.Schema.TagDefinitions;

                foreach (IDataItem item in data.Data)
                {
                    Bentley.Interop.MicroStationDGN.TagDefinition tagDefinition = tagDefinitions.Find(item.Name, null);
                    if (tagDefinition != null)
                    {
                        Bentley.Interop.MicroStationDGN.TagElement tagElement = element.AddTag(tagDefinition);
                        tagElement.Value = item.Content;
                        tagElement.IsHidden = true;

                        try
                        {
                            tagElement.Level = feature.Level;
                        }
                        catch
                        {
                            feature.CreateLevel();
                            tagElement.Level = feature.Level;
                        }

                        tagElement.Rewrite();
                    }
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        /// <summary>
        /// Attaches a tag for annotation to element, hidden unless the annotation is visible.
        /// Height, width and offset are multiplied by Scale. The tag is moved by the feature offset
        /// and then rotated about its pre-move origin. With annotation scale on, the tag is also
        /// flagged IsAnnotation.
        /// </summary>
        public void CreateTag(Bentley.Interop.MicroStationDGN.TagDefinitions TagDefs, Bentley.Interop.MicroStationDGN.Element element, IAnnotation annotation, bool native)
        {
            Bentley.Interop.MicroStationDGN.TagElement tEle = null;
            Feature feature;

            if (annotation.UseTheme)
            {
                feature = annotation.ThemeFeature as Feature;
            }
            else
            {
                feature = annotation.GeometryFeature as Feature;
            }

            // TagDefs is indexed by the annotation's Name, so a definition with that name must
            // exist in the schema.
            Bentley.Interop.MicroStationDGN.TagDefinition tagDef = TagDefs[annotation.Name];
            tEle = element.AddTag(tagDef);
            tEle.Value = annotation.Content;
            tEle.IsHidden = !annotation.Visible;

            tEle.Level = feature.Level;
            tEle.Height = feature.Height * this.Scale;
            tEle.Width = feature.Width * this.Scale;
            tEle.Color = feature.ElementStrokeColor;
            tEle.Font = feature.TextFont;
            tEle.Justification = feature.TextJustification;
            var p = this.App.Point3dFromXY(feature.OffsetX * this.Scale, feature.OffsetY * this.Scale);
            // origin is captured before Move, so the rotation pivots on the pre-move origin rather
            // than the moved one. Example: offset (1,0) at Scale 100 moves the tag 100 units in X
            // and then rotates it about the point it started from.
            Bentley.Interop.MicroStationDGN.Point3d origin = tEle.Origin;
            tEle.Move(ref p);
            tEle.RotateAboutZ(ref origin, annotation.Rotation);
            tEle.Transparency = feature.Transparency;
            tEle.DisplayPriority = feature.DisplayPriority;
            tEle.Rewrite();

            if (useAnnotationScale)
            {
                var ph = App.CreatePropertyHandler(tEle);
                ph.SelectByAccessString("IsAnnotation");
                object obh = true;
                ph.SetValue(ref obh);
            }
        }

        /// <summary>
        /// Creates a text element through DgnPlatformNET from the annotation's content, origin and
        /// rotation in radians. It uses the feature's text style if one is set, otherwise a system
        /// font sized from Height and Width. Positions and sizes are multiplied by UorPerMeter, and
        /// sizes also by Scale. The element is styled, added to the model and returned as its
        /// interop counterpart. Returns null when feature is null or on error; Error is not raised.
        /// </summary>
        public virtual Bentley.Interop.MicroStationDGN.Element AddAnnotation(IGeometry geometry, Feature feature)
        {
            try
            {
                if (feature != null)
                {
                    IAnnotation annotation = geometry as IAnnotation;

                    Bentley.DgnPlatformNET.DgnModel dgnModel = Bentley.DgnPlatformNET.DgnModel.GetDgnModel((System.IntPtr)this.HostModel.MdlModelRefP());
                    var modelInfo = dgnModel.GetModelInfo();

                    Bentley.DgnPlatformNET.TextBlockProperties txtProps = new Bentley.DgnPlatformNET.TextBlockProperties(dgnModel);
                    Bentley.DgnPlatformNET.ParagraphProperties pgProps = new Bentley.DgnPlatformNET.ParagraphProperties(dgnModel);
                    Bentley.DgnPlatformNET.RunProperties runProps;

                    Bentley.DgnPlatformNET.DgnFile dgnFile = Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnFile();

                    if (feature.TextStyle != null)
                    {
                        runProps = new Bentley.DgnPlatformNET.RunProperties(feature.TextStyle, dgnModel);
                    }
                    else
                    {
                        // Text size in UORs, height first. Example: Height 2.5, UorPerMeter 10000
                        // and Scale 1 give 25000.
                        Bentley.GeometryNET.DPoint2d textSize = new Bentley.GeometryNET.DPoint2d(feature.Height * modelInfo.UorPerMeter * this.Scale, feature.Width * modelInfo.UorPerMeter * this.Scale);
                        Bentley.DgnPlatformNET.DgnFont font = Bentley.DgnPlatformNET.DgnFontManager.FindSystemFont(feature.Font, Bentley.DgnPlatformNET.DgnFontFilterFlags.All);
                        // If the font name is not found among system fonts, the file's default
                        // text style settings are used with only the size overridden.
                        if (font == null)
                        {
                            runProps = new Bentley.DgnPlatformNET.RunProperties(Bentley.DgnPlatformNET.DgnTextStyle.GetSettings(dgnFile), dgnModel);
                            runProps.FontSize = textSize;
                        }
                        else
                        {
                            runProps = new Bentley.DgnPlatformNET.RunProperties(font, textSize, dgnModel);
                        }
                    }

                    // The feature's justification value is cast directly, so its numbering must
                    // line up with TextElementJustification.
                    pgProps.Justification = (Bentley.DgnPlatformNET.TextElementJustification)feature.TextJustification;

                    // The model scale is written into the text block only while the annotation
                    // scale lock is on.
                    if (Bentley.MstnPlatformNET.Locks.AnnotationScaleLockEnabled)
                    {
                        txtProps.AnnotationScale = Scale;
                    }

                    Bentley.DgnPlatformNET.TextBlock txt = new Bentley.DgnPlatformNET.TextBlock(txtProps, pgProps, runProps, dgnModel);
                    txt.AppendText(annotation.Content);
                    // Origin in UORs, with Z 0 because only X and Y are given.
                    var origin = new Bentley.GeometryNET.DPoint3d(annotation.Origin.X * modelInfo.UorPerMeter, annotation.Origin.Y * modelInfo.UorPerMeter);
                    txt.SetUserOrigin(origin);

                    // Rotation about Z by the annotation's angle in radians.
                    var matrix = Bentley.GeometryNET.DMatrix3d.XYRotation(Bentley.GeometryNET.Angle.FromRadians(annotation.Rotation));
                    txt.SetOrientation(matrix);

                    var ele = Bentley.DgnPlatformNET.Elements.TextHandlerBase.CreateElement(null, txt);

                    Bentley.DgnPlatformNET.FileLevelCache levelCache = dgnModel.GetFileLevelCache();
                    var level = levelCache.GetLevelByCode((Bentley.DgnPlatformNET.LevelCode)feature.Level.Code, false);
                    if (level.Status == Bentley.DgnPlatformNET.LevelCacheErrorCode.CannotFindLevel)
                    {
                        feature.CreateLevel();
                        level = levelCache.GetLevelByCode((Bentley.DgnPlatformNET.LevelCode)feature.Level.Code, false);
                    }

                    Bentley.DgnPlatformNET.ElementPropertiesSetter name = new Bentley.DgnPlatformNET.ElementPropertiesSetter();
                    name.SetLevel(level.LevelId);
                    name.SetDisplayPriority(feature.DisplayPriority);
                    name.SetTransparency(feature.Transparency);
                    name.SetColor((uint)feature.ElementStrokeColor);

                    // Properties are applied before AddToModel, so the element is stored with
                    // them.
                    name.Apply(ele);
                    ele.AddToModel();
                    long id = (long)ele.ElementId;
                    var el = this.HostModel.GetElementByID(ref id);
                    return el;
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
            return null;
        }

        /// <summary>
        /// Builds a native shape for one ring in UORs, with the feature's level, symbology,
        /// optional solid fill and optional pattern, but does not add it to the model. Rings above
        /// 5000 points become a complex shape of overlapping 5000-point line strings. Rings that
        /// are not outer boundaries are marked as holes through SetAreaType. Callers add the result
        /// to the model themselves or group it, as AddPolygon does.
        /// </summary>
        public virtual Bentley.DgnPlatformNET.Elements.Element CreateShapeNative(IShape shape, Feature f)
        {
            try
            {
                if (f != null)
                {
                    Bentley.DgnPlatformNET.DgnModel dgnModel = Bentley.DgnPlatformNET.DgnModel.GetDgnModel((System.IntPtr)this.HostModel.MdlModelRefP());
                    var modelInfo = dgnModel.GetModelInfo();

                    Bentley.DgnPlatformNET.FileLevelCache levelCache = dgnModel.GetFileLevelCache();
                    var level = levelCache.GetLevelByCode((Bentley.DgnPlatformNET.LevelCode)f.Level.Code, false);
                    if (level.Status == Bentley.DgnPlatformNET.LevelCacheErrorCode.CannotFindLevel)
                    {
                        f.CreateLevel();
                        level = levelCache.GetLevelByCode((Bentley.DgnPlatformNET.LevelCode)f.Level.Code, false);
                    }

                    Bentley.DgnPlatformNET.ElementPropertiesSetter name = new Bentley.DgnPlatformNET.ElementPropertiesSetter();
                    name.SetLevel(level.LevelId);
                    name.SetDisplayPriority(f.DisplayPriority);
                    name.SetTransparency(f.Transparency);
                    name.SetFillColor((uint)f.ElementFillColor);

                    if (f.ByLevelStrokeColor)
                    {
                        name.SetColor(level.GetByLevelColor().Color);
                    }
                    else
                    {
                        name.SetColor((uint)f.ElementStrokeColor);
                    }

                    if (f.ByLevelStrokeStyle)
                    {
                        name.SetLinestyle(level.GetByLevelLineStyle().Style, null);
                    }
                    else
                    {
                        name.SetLinestyle(f.LineStyle.Number, null);
                    }

                    if (f.ByLevelStrokeWeight)
                    {
                        name.SetWeight(level.ByLevelWeight);
                    }
                    else
                    {
                        name.SetWeight((uint)f.StrokeWeight);
                    }

                    if (shape.Points.Count > 5000)
                    {
                        Bentley.DgnPlatformNET.Elements.ComplexShapeElement complexShapeElement = new Bentley.DgnPlatformNET.Elements.ComplexShapeElement(dgnModel, null);

                        int i = 1;
                        while (i < shape.Points.Count)
                        {
                            i--;
                            int count = 0;
                            List<Bentley.GeometryNET.DPoint3d> points = new List<Bentley.GeometryNET.DPoint3d>();
                            while (count < 5000 && i < shape.Points.Count)
                            {
                                points.Add(new Bentley.GeometryNET.DPoint3d(shape.Points[i].X * modelInfo.UorPerMeter, shape.Points[i].Y * modelInfo.UorPerMeter, shape.Points[i].Z * modelInfo.UorPerMeter));
                                i++;
                                count++;
                            }

                            Bentley.DgnPlatformNET.Elements.LineStringElement lineString = new Bentley.DgnPlatformNET.Elements.LineStringElement(dgnModel, null, points.ToArray());

                            complexShapeElement.AddComponentElement(lineString);
                        }

                        // Ends the component list of the complex shape; it follows the last
                        // AddComponentElement call.
                        complexShapeElement.AddComponentComplete();

                        name.Apply(complexShapeElement);

                        if (f.FillMode == FillModeEnum.Filled || f.FillMode == FillModeEnum.OutLined)
                        {
                            complexShapeElement.AddSolidFill((uint)f.ElementFillColor, false);
                        }

                        // Cell patterns apply only when a real cell name is set; Hatch uses one
                        // angle and spacing, Crosshatch two. Angles are converted from degrees to
                        // radians (45 gives π/4), and spacings are multiplied by UorPerMeter.
                        if (f.PatternMode == PatternModeEnum.Cell && f.CellName != "<None>")
                        {
                            Bentley.DgnPlatformNET.PatternParams patternParams = new Bentley.DgnPlatformNET.PatternParams();
                            patternParams.Offset = new Bentley.GeometryNET.DPoint3d(f.OffsetX * modelInfo.UorPerMeter, f.OffsetY * modelInfo.UorPerMeter, 0);
                            patternParams.Color = (uint)f.ElementStrokeColor;
                            patternParams.Weight = (uint)f.StrokeWeight;
                            patternParams.Style = (uint)f.LineStyle.Number;
                            complexShapeElement.AddPattern(patternParams, null, 0);
                        }
                        else if (f.PatternMode == PatternModeEnum.Hatch)
                        {
                            Bentley.DgnPlatformNET.PatternParams patternParams = new Bentley.DgnPlatformNET.PatternParams();
                            patternParams.PrimaryAngle = f.Angle * Math.PI / 180;
                            patternParams.PrimarySpacing = f.Spacing * modelInfo.UorPerMeter;
                            patternParams.Color = (uint)f.ElementStrokeColor;
                            patternParams.Weight = (uint)f.StrokeWeight;
                            patternParams.Style = (uint)f.LineStyle.Number;
                            complexShapeElement.AddPattern(patternParams, null, 0);
                        }
                        else if (f.PatternMode == PatternModeEnum.Crosshatch)
                        {
                            Bentley.DgnPlatformNET.PatternParams patternParams = new Bentley.DgnPlatformNET.PatternParams();
                            patternParams.PrimaryAngle = f.Angle * Math.PI / 180;
                            patternParams.PrimarySpacing = f.Spacing * modelInfo.UorPerMeter;
                            patternParams.SecondaryAngle = f.Angle2 * Math.PI / 180;
                            patternParams.SecondarySpacing = f.Spacing2 * modelInfo.UorPerMeter;
                            patternParams.Color = (uint)f.ElementStrokeColor;
                            patternParams.Weight = (uint)f.StrokeWeight;
                            patternParams.Style = (uint)f.LineStyle.Number;
                            complexShapeElement.AddPattern(patternParams, null, 0);
                        }

                        // SetAreaType(true) marks the element as a hole, so outer boundaries are
                        // solid and every other ring is a hole.
                        complexShapeElement.SetAreaType(shape.IsOuterBoundary == false);

                        return complexShapeElement;
                    }
                    else
                    {
                        List<Bentley.GeometryNET.DPoint3d> points = new List<Bentley.GeometryNET.DPoint3d>();

                        foreach (IPoint point in shape.Points)
                        {
                            // Every coordinate, Z included, is multiplied by UorPerMeter. Example:
                            // at 10000 UORs per meter, (12.5, 3, 0) becomes (125000, 30000, 0).
                            points.Add(new Bentley.GeometryNET.DPoint3d(point.X * modelInfo.UorPerMeter, point.Y * modelInfo.UorPerMeter, point.Z * modelInfo.UorPerMeter));
                        }

                        Bentley.DgnPlatformNET.Elements.ShapeElement shapeElement = new Bentley.DgnPlatformNET.Elements.ShapeElement(dgnModel, null, points.ToArray());

                        name.Apply(shapeElement);

                        if (f.FillMode == FillModeEnum.Filled || f.FillMode == FillModeEnum.OutLined)
                        {
                            shapeElement.AddSolidFill((uint)f.ElementFillColor, false);
                        }

                        if (f.PatternMode == PatternModeEnum.Cell && f.CellName != "<None>")
                        {
                            Bentley.DgnPlatformNET.PatternParams patternParams = new Bentley.DgnPlatformNET.PatternParams();
                            patternParams.Offset = new Bentley.GeometryNET.DPoint3d(f.OffsetX * modelInfo.UorPerMeter, f.OffsetY * modelInfo.UorPerMeter, 0);
                            patternParams.Color = (uint)f.ElementStrokeColor;
                            patternParams.Weight = (uint)f.StrokeWeight;
                            patternParams.Style = (uint)f.LineStyle.Number;
                            patternParams.CellName = f.CellName;
                            // Cell pattern scale is CellScale times UorPerMeter; for example, 0.5
                            // with 10000 gives 5000.
                            patternParams.Scale = f.CellScale * modelInfo.UorPerMeter;
                            shapeElement.AddPattern(patternParams, null, 0);
                        }
                        else if (f.PatternMode == PatternModeEnum.Hatch)
                        {
                            Bentley.DgnPlatformNET.PatternParams patternParams = new Bentley.DgnPlatformNET.PatternParams();
                            patternParams.PrimaryAngle = f.Angle * Math.PI / 180;
                            patternParams.PrimarySpacing = f.Spacing * modelInfo.UorPerMeter;
                            patternParams.Color = (uint)f.ElementStrokeColor;
                            patternParams.Weight = (uint)f.StrokeWeight;
                            patternParams.Style = (uint)f.LineStyle.Number;
                            shapeElement.AddPattern(patternParams, null, 0);
                        }
                        else if (f.PatternMode == PatternModeEnum.Crosshatch)
                        {
                            Bentley.DgnPlatformNET.PatternParams patternParams = new Bentley.DgnPlatformNET.PatternParams();
                            patternParams.PrimaryAngle = f.Angle * Math.PI / 180;
                            patternParams.PrimarySpacing = f.Spacing * modelInfo.UorPerMeter;
                            patternParams.SecondaryAngle = f.Angle2 * Math.PI / 180;
                            patternParams.SecondarySpacing = f.Spacing2 * modelInfo.UorPerMeter;
                            patternParams.Color = (uint)f.ElementStrokeColor;
                            patternParams.Weight = (uint)f.StrokeWeight;
                            patternParams.Style = (uint)f.LineStyle.Number;
                            shapeElement.AddPattern(patternParams, null, 0);
                        }

                        shapeElement.SetAreaType(shape.IsOuterBoundary == false);

                        return shapeElement;
                    }
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
            return null;
        }

        /// <summary>
        /// Interop counterpart of CreateShapeNative. It builds a shape, or above 5000 points a
        /// complex shape chained from overlapping line strings, in master units and styled from the
        /// feature, and applies the feature's interop pattern when PatternMode is not None. Rings
        /// that are not outer boundaries are passed to MDL.SetSolidHole with MDL.Hole. The element
        /// is not added to the model.
        /// </summary>
        public virtual Bentley.Interop.MicroStationDGN.Element CreateShape(IShape shape, Feature f)
        {
            try
            {
                if (f != null)
                {
                    if (shape.Points.Count > 5000)
                    {
                        List<Bentley.Interop.MicroStationDGN.ChainableElement> elements = new List<Bentley.Interop.MicroStationDGN.ChainableElement>();

                        int i = 1;
                        while (i < shape.Points.Count)
                        {
                            i--;
                            int count = 0;
                            List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();
                            while (count < 5000 && i < shape.Points.Count)
                            {
                                points.Add(NativePoint(shape.Points[i]));
                                i++;
                                count++;
                            }

                            Bentley.Interop.MicroStationDGN.Point3d[] inputPoints = points.ToArray();

                            // create the linestring element
                            Bentley.Interop.MicroStationDGN.LineElement lineString = null;
                            lineString = App.CreateLineElement1(null, ref inputPoints);

                            elements.Add(lineString.AsChainableElement());
                        }

                        Bentley.Interop.MicroStationDGN.ChainableElement[] chains = elements.ToArray();
                        Bentley.Interop.MicroStationDGN.ComplexShapeElement cpShape = null;
                        // The active fill mode given at creation is replaced at once by the
                        // feature's HostFillMode.
                        cpShape = App.CreateComplexShapeElement1(ref chains, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeUseActive);
                        cpShape.FillMode = f.HostFillMode;
                        cpShape.FillColor = f.ElementFillColor;

                        if (f.ByLevelStrokeColor)
                        {
                            cpShape.Color = App.ByLevelColor();
                        }
                        else
                        {
                            cpShape.Color = f.ElementStrokeColor;
                        }

                        if (f.ByLevelStrokeStyle)
                        {
                            cpShape.LineStyle = App.ByLevelLineStyle();
                        }
                        else
                        {
                            cpShape.LineStyle = f.LineStyle;
                        }

                        if (f.ByLevelStrokeWeight)
                        {
                            cpShape.LineWeight = App.ByLevelLineWeight();
                        }
                        else
                        {
                            cpShape.LineWeight = f.StrokeWeight;
                        }

                        if (f.PatternMode != PatternModeEnum.None)
                        {
                            Bentley.Interop.MicroStationDGN.Matrix3d matrix = App.Matrix3dIdentity();
                            cpShape.SetPattern(f.Pattern, ref matrix);
                        }
                        cpShape.Transparency = f.Transparency;
                        cpShape.DisplayPriority = f.DisplayPriority;
                        try
                        {
                            cpShape.Level = f.Level;
                        }
                        catch
                        {
                            f.CreateLevel();
                            cpShape.Level = f.Level;
                        }

                        Bentley.Interop.MicroStationDGN.Element ele = cpShape;
                        if (shape.IsOuterBoundary == false)
                        {
                            int solidHole = MDL.Hole;
                            MDL.SetSolidHole(ref ele, ref solidHole);
                        }

                        return ele;
                    }
                    else
                    {
                        List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();

                        foreach (IPoint point in shape.Points)
                        {
                            points.Add(NativePoint(point));
                        }

                        Bentley.Interop.MicroStationDGN.Point3d[] inputPoints = points.ToArray();

                        Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = null;
                        shapeElement = App.CreateShapeElement1(null, ref inputPoints, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeUseActive);
                        shapeElement.FillMode = f.HostFillMode;

                        if (f.ByLevelStrokeColor)
                        {
                            shapeElement.Color = App.ByLevelColor();
                        }
                        else
                        {
                            shapeElement.Color = f.ElementStrokeColor;
                        }

                        shapeElement.FillColor = f.ElementFillColor;

                        if (f.ByLevelStrokeStyle)
                        {
                            shapeElement.LineStyle = App.ByLevelLineStyle();
                        }
                        else
                        {
                            shapeElement.LineStyle = f.LineStyle;
                        }

                        if (f.ByLevelStrokeWeight)
                        {
                            shapeElement.LineWeight = App.ByLevelLineWeight();
                        }
                        else
                        {
                            shapeElement.LineWeight = f.StrokeWeight;
                        }

                        shapeElement.Transparency = f.Transparency;
                        shapeElement.DisplayPriority = f.DisplayPriority;
                        try
                        {
                            shapeElement.Level = f.Level;
                        }
                        catch
                        {
                            f.CreateLevel();
                            shapeElement.Level = f.Level;
                        }

                        if (f.PatternMode != PatternModeEnum.None)
                        {
                            Bentley.Interop.MicroStationDGN.Matrix3d matrix = App.Matrix3dIdentity();
                            shapeElement.SetPattern(f.Pattern, ref matrix);
                        }

                        Bentley.Interop.MicroStationDGN.Element ele2 = shapeElement;
                        if (shape.IsOuterBoundary == false)
                        {
                            int solidHole = MDL.Hole;
                            MDL.SetSolidHole(ref ele2, ref solidHole);
                        }

                        return ele2;
                    }
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
            return null;
        }

        #endregion Polygon

        #region Selection

        public void ClearHighLight()
        {
            try
            {
                // Any exception while unhighlighting is swallowed, so the list is always cleared
                // afterwards.
                foreach (Bentley.Interop.MicroStationDGN.Element element in this.lastHighLight)
                {
                    element.IsHighlighted = false;
                }
            }
            catch { }
            this.lastHighLight.Clear();
        }

        /// <summary>
        /// Converts the selected graphical elements into geometry objects. Tags resolve to their
        /// base element, and repeats are skipped by ID. Shapes become single-ring polygons, cells
        /// made only of shapes become polygons, and other cells become points at the cell origin;
        /// other element types are dropped. Each result carries a Feature built from the element's
        /// symbology, data from its tags, XML or database links, and a DataChanged handler. An
        /// exception ends the loop, and what was gathered so far is returned.
        /// </summary>
        public IList<IGeometry> GetSelectedElements()
        {
            List<IGeometry> list = new List<IGeometry>();

            try
            {
                List<long> ids = new List<long>();

                var elements = HostModel.GetSelectedElements().BuildArrayFromContents();

                int count = elements.Length / 100;
                int i = count;

                if (count == 0)
                {
                    count = 1;
                }

                for (int j = 0; j < elements.Length; j++)
                {
                    Geometry geo = null;

                    Bentley.Interop.MicroStationDGN.Element element = elements[j];
                    // Non-graphical elements are skipped entirely and never enter the ID list.
                    if (element.IsGraphical)
                    {
                        // Stroke values are read from the element as selected, before a tag is
                        // swapped for its base element, so a selected tag supplies its own colour,
                        // weight and style.
                        Feature f = new Feature(parentHost);
                        f.StrokeColor = parentHost.GetStringFromColor(element.Color);
                        f.StrokeWeight = element.LineWeight;
                        f.StrokeStyle = element.LineStyle.Name;
                        f.Transparency = element.Transparency;

                        if (element.IsTagElement())
                        {
                            element = element.AsTagElement().BaseElement;
                        }

                        // Several selected tags on one element resolve to the same base element,
                        // so an ID seen once is skipped after that.
                        if (!ids.Contains(element.ID))
                        {
                            ids.Add(element.ID);

                            if (element.IsShapeElement())
                            {
                                Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = element.AsShapeElement();
                                Shape shape = new Shape(parentHost);
                                foreach (Bentley.Interop.MicroStationDGN.Point3d p in shapeElement.GetVertices())
                                {
                                    Point point = new Point(p.X, p.Y, p.Z);
                                    shape.Points.Add(point);
                                }
                                shape.IsOuterBoundary = true;
                                shape.HostElement = shapeElement;

                                f.FillColor = parentHost.GetStringFromColor(shapeElement.FillColor);

                                // A plain shape is always treated as an outer boundary.
                                geo = new Polygon(parentHost) { Shapes = { shape } };
                            }
                            else if (element.IsCellElement())
                            {
                                Bentley.Interop.MicroStationDGN.CellElement cellelement = element.AsCellElement();

                                Bentley.Interop.MicroStationDGN.ElementEnumerator shapeElements = cellelement.GetSubElements();

                                IList<IShape> shapes = new List<IShape>();
                                bool isPolygon = true;
                                while (shapeElements.MoveNext())
                                {
                                    if (shapeElements.Current.IsShapeElement())
                                    {
                                        Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = shapeElements.Current.AsShapeElement();
                                        Shape shape = new Shape(parentHost);
                                        foreach (Bentley.Interop.MicroStationDGN.Point3d p in shapeElement.GetVertices())
                                        {
                                            Point point = new Point(p.X, p.Y, p.Z);
                                            shape.Points.Add(point);
                                        }

                                        shape.HostElement = shapeElement;
                                        shapes.Add(shape);

                                        // Hole shapes stay inner rings. The fill colour comes from
                                        // the non-hole shape, and the last such shape wins.
                                        if (shapeElement.IsHole == true)
                                        {
                                            shape.IsOuterBoundary = false;
                                        }
                                        else
                                        {
                                            shape.IsOuterBoundary = true;
                                            f.FillColor = parentHost.GetStringFromColor(shapeElement.FillColor);
                                        }
                                    }
                                    else
                                    {
                                        // One non-shape component is enough to make the whole cell
                                        // a point at its origin; the shapes already collected are
                                        // then not used.
                                        isPolygon = false;
                                    }
                                }

                                if (isPolygon)
                                {
                                    geo = new Polygon(parentHost) { Shapes = shapes };
                                }
                                else
                                {
                                    geo = new Point(parentHost, cellelement.Origin.X, cellelement.Origin.Y);
                                }
                            }

                            if (geo != null)
                            {
                                // HostElement is the resolved base element, so tags and data are
                                // read from it and later edits are written to it.
                                geo.HostElement = element;

                                if (element.HasAnyTags)
                                {
                                    foreach (Bentley.Interop.MicroStationDGN.TagElement tag in element.GetTags())
                                    {
                                        Annotation annotation = new Annotation() { AnnotationType = AnnotationContractType.Tag, Name = tag.TagDefinitionName };

                                        // Tag values are formatted by type. Null gives an empty
                                        // string; doubles use "." as the decimal separator
                                        // whatever the culture, so 1234.5 gives "1234.5"; anything
                                        // else uses ToString.
                                        if (tag.Value == null)
                                        {
                                            annotation.Content = "";
                                        }
                                        else if (tag.Value.GetType() == typeof(System.Double))
                                        {
                                            var ni = new System.Globalization.NumberFormatInfo();
                                            ni.NumberDecimalSeparator = ".";
                                            ni.NumberGroupSeparator = ",";
                                            annotation.Content = Convert.ToString(tag.Value, ni);
                                        }
                                        else
                                        {
                                            annotation.Content = tag.Value.ToString();
                                        }

                                        geo.Geometries.Add(annotation);
                                    }

                                    // Tags are read twice: once as annotations and once as a
                                    // TagSet that SetData can write back as tags.
                                    IDataItem item = new DataItem("Tags", "", DataItemType.TagSet);
                                    foreach (Bentley.Interop.MicroStationDGN.TagElement te in element.GetTags())
                                    {
                                        item.Data.Add(new DataItem(te));
                                    }
                                    geo.Data = item;
                                }
                                else
                                {
                                    // Without tags, the geometry's own GetXml is tried first, and
                                    // database links are read only if Data is still null
                                    // afterwards. Informational links become DatabaseLink items
                                    // and all others FeatureLink items, each with the entity
                                    // number as Name and the MSLINK as Content.
                                    geo.GetXml();

                                    if (geo.Data == null)
                                    {
                                        if (element.HasAnyDatabaseLinks(default(Bentley.Interop.MicroStationDGN.MsdDatabaseLinkage)))
                                        {
                                            var databaseLinkages = element.GetDatabaseLinks(default(Bentley.Interop.MicroStationDGN.MsdDatabaseLinkage));
                                            IDataItem item = new DataItem("Links", "", DataItemType.Data);
                                            foreach (Bentley.Interop.MicroStationDGN.DatabaseLink te in databaseLinkages)
                                            {
                                                if (te.IsInformation)
                                                {
                                                    item.Data.Add(new DataItem(te.EntityNumber.ToString(), te.Mslink.ToString(), DataItemType.DatabaseLink));
                                                }
                                                else
                                                {
                                                    item.Data.Add(new DataItem(te.EntityNumber.ToString(), te.Mslink.ToString(), DataItemType.FeatureLink));
                                                }
                                            }
                                            geo.Data = item;
                                        }
                                    }
                                }

                                // This subscription sends later DataChanged events from the
                                // returned geometry to UpdateUserData.
                                geo.DataChanged += new EventHandler<GeometryEventArgs>(this.shape_DataChanged);
                                geo.GeometryFeature = f;
                                list.Add(geo);
                            }
                        }
                        if (j == i)
                        {
                            i += count;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }

            return list;
        }

        /// <summary>
        /// Fence counterpart of GetSelectedElements with the same conversion rules, with three
        /// differences: every fence element is considered without an IsGraphical check, elements
        /// from other model references are fetched again through their own reference, and untagged
        /// elements try only XML data, with no database-link fallback. Returns an empty list when
        /// no fence is defined.
        /// </summary>
        public IList<IGeometry> GetElementsByFence()
        {
            List<IGeometry> list = new List<IGeometry>();

            List<long> ids = new List<long>();

            if (this.App.ActiveDesignFile.Fence.IsDefined)
            {
                var elements = App.ActiveDesignFile.Fence.GetContents(false, false).BuildArrayFromContents();

                int count = elements.Length / 100;
                int i = count;

                if (count == 0)
                {
                    count = 1;
                }

                for (int j = 0; j < elements.Length; j++)
                {
                    Geometry geo = null;

                    Bentley.Interop.MicroStationDGN.Element element = elements[j];

                    // Elements from other models and references are fetched again by ID through
                    // their own model reference.
                    if (!element.ModelReference.IsActive)
                    {
                        element = element.ModelReference.GetElementByID(element.ID);
                    }

                    Feature f = new Feature(parentHost);
                    f.StrokeColor = parentHost.GetStringFromColor(element.Color);
                    f.StrokeWeight = element.LineWeight;
                    f.StrokeStyle = element.LineStyle.Name;
                    f.Transparency = element.Transparency;

                    if (element.IsTagElement())
                    {
                        element = element.AsTagElement().BaseElement;
                    }

                    if (!ids.Contains(element.ID))
                    {
                        ids.Add(element.ID);

                        if (element.IsShapeElement())
                        {
                            Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = element.AsShapeElement();
                            Shape shape = new Shape(parentHost);
                            foreach (Bentley.Interop.MicroStationDGN.Point3d p in shapeElement.GetVertices())
                            {
                                Point point = new Point(p.X, p.Y, p.Z);
                                shape.Points.Add(point);
                            }
                            shape.IsOuterBoundary = true;
                            shape.HostElement = shapeElement;

                            f.FillColor = parentHost.GetStringFromColor(shapeElement.FillColor);

                            geo = new Polygon(parentHost) { Shapes = { shape } };
                        }
                        else if (element.IsCellElement())
                        {
                            Bentley.Interop.MicroStationDGN.CellElement cellelement = element.AsCellElement();

                            Bentley.Interop.MicroStationDGN.ElementEnumerator shapeElements = cellelement.GetSubElements();

                            IList<IShape> shapes = new List<IShape>();
                            bool isPolygon = true;
                            while (shapeElements.MoveNext())
                            {
                                if (shapeElements.Current.IsShapeElement())
                                {
                                    Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = shapeElements.Current.AsShapeElement();
                                    Shape shape = new Shape(parentHost);
                                    foreach (Bentley.Interop.MicroStationDGN.Point3d p in shapeElement.GetVertices())
                                    {
                                        Point point = new Point(p.X, p.Y, p.Z);
                                        shape.Points.Add(point);
                                    }

                                    shape.HostElement = shapeElement;
                                    shapes.Add(shape);

                                    if (shapeElement.IsHole == true)
                                    {
                                        shape.IsOuterBoundary = false;
                                    }
                                    else
                                    {
                                        shape.IsOuterBoundary = true;
                                        f.FillColor = parentHost.GetStringFromColor(shapeElement.FillColor);
                                    }
                                }
                                else
                                {
                                    isPolygon = false;
                                }
                            }

                            if (isPolygon)
                            {
                                geo = new Polygon(parentHost) { Shapes = shapes };
                            }
                            else
                            {
                                geo = new Point(parentHost, cellelement.Origin.X, cellelement.Origin.Y);
                            }
                        }

                        if (geo != null)
                        {
                            geo.HostElement = element;

                            if (element.HasAnyTags)
                            {
                                foreach (Bentley.Interop.MicroStationDGN.TagElement tag in element.GetTags())
                                {
                                    Annotation annotation = new Annotation() { AnnotationType = AnnotationContractType.Tag, Name = tag.TagDefinitionName };

                                    if (tag.Value == null)
                                    {
                                        annotation.Content = "";
                                    }
                                    else if (tag.Value.GetType() == typeof(System.Double))
                                    {
                                        var ni = new System.Globalization.NumberFormatInfo();
                                        ni.NumberDecimalSeparator = ".";
                                        ni.NumberGroupSeparator = ",";
                                        annotation.Content = Convert.ToString(tag.Value, ni);
                                    }
                                    else
                                    {
                                        annotation.Content = tag.Value.ToString();
                                    }

                                    geo.Geometries.Add(annotation);
                                }

                                IDataItem item = new DataItem("Tags", "", DataItemType.TagSet);
                                foreach (Bentley.Interop.MicroStationDGN.TagElement te in element.GetTags())
                                {
                                    item.Data.Add(new DataItem(te));
                                }
                                geo.Data = item;
                            }
                            else
                            {
                                geo.GetXml();
                            }

                            geo.DataChanged += new EventHandler<GeometryEventArgs>(this.shape_DataChanged);
                            geo.GeometryFeature = f;
                            list.Add(geo);
                        }
                    }
                    if (j == i)
                    {
                        i += count;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Writes a geometry's changed Data back as XML user data. The event's geometry must be a
        /// Geometry with a HostElement.
        /// </summary>
        public virtual void shape_DataChanged(object sender, GeometryEventArgs e)
        {
            var geometry = e.Geometry as Geometry;
            UpdateUserData(geometry);
        }

        public void UnselectAllGeometries()
        {
            this.HostModel.UnselectAllElements();
        }

        #endregion Selection

        /// <summary>
        /// Builds a named cell at the origin from the Shape geometries, each followed by its
        /// annotations as text elements. It scales the cell by Scale and starts an interactive
        /// Place command with it. Non-shape geometries are ignored. Annotation scale is switched
        /// off while the texts are created and switched back on afterwards, each time through the
        /// UseAnnotationScale setter and its event.
        /// </summary>
        public void PlaceGeometryCollection(string name, IList<IGeometry> geometries)
        {
            try
            {
                List<Bentley.Interop.MicroStationDGN.Element> elements = new List<Bentley.Interop.MicroStationDGN.Element>();

                foreach (IGeometry g in geometries)
                {
                    if (g.Type == GeometryType.Shape)
                    {
                        IShape shape = g as IShape;
                        List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();

                        foreach (IPoint point in shape.Points)
                        {
                            // Only X and Y are used, so the shape's points lie at Z 0.
                            points.Add(this.App.Point3dFromXY(point.X, point.Y));
                        }

                        Bentley.Interop.MicroStationDGN.Point3d[] inputPoints = points.ToArray();

                        Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = null;
                        shapeElement = App.CreateShapeElement1(null, ref inputPoints, parentHost.GetFillMode(g.GeometryFeature.FillMode));
                        shapeElement.FillMode = parentHost.GetFillMode(g.GeometryFeature.FillMode);
                        shapeElement.Color = parentHost.GetColorFromString(g.GeometryFeature.StrokeColor);
                        shapeElement.FillColor = parentHost.GetColorFromString(g.GeometryFeature.FillColor);
                        shapeElement.LineStyle = parentHost.GetLineStyle(g.GeometryFeature.StrokeStyle);
                        shapeElement.LineWeight = g.GeometryFeature.StrokeWeight;
                        shapeElement.Transparency = g.GeometryFeature.Transparency;

                        elements.Add(shapeElement);

                        // The previous flag is kept so that annotation scale is only switched back
                        // on if it was on before.
                        var tempUseAnnotationScale = this.useAnnotationScale;
                        if (tempUseAnnotationScale == true)
                        {
                            this.UseAnnotationScale = false;
                        }

                        foreach (IAnnotation annotation in shape.Geometries)
                        {
                            var f = annotation.GeometryFeature as Feature;
                            var textPoint = this.App.Point3dFromXY(annotation.Origin.X, annotation.Origin.Y);
                            double angle = annotation.Rotation;
                            // Rotation is taken as given, in radians, about axis 2, the Z axis.
                            Bentley.Interop.MicroStationDGN.Matrix3d rotation = this.App.Matrix3dFromAxisAndRotationAngle(2, angle);

                            // Without a feature text style, the application's active text settings
                            // are overwritten with the feature's values, and they stay changed
                            // after this method returns.
                            if (f.TextStyle == null)
                            {
                                this.App.ActiveSettings.TextStyle.Height = f.Height;
                                this.App.ActiveSettings.TextStyle.Width = f.Width;
                                this.App.ActiveSettings.TextStyle.Color = f.ElementStrokeColor;
                                this.App.ActiveSettings.TextStyle.Font = f.TextFont;
                                this.App.ActiveSettings.TextStyle.Justification = f.TextJustification;
                            }

                            Bentley.Interop.MicroStationDGN.TextElement temp = this.App.CreateTextElement1(null, annotation.Content, ref textPoint, ref rotation);

                            try
                            {
                                temp.Level = f.Level;
                            }
                            catch
                            {
                                f.CreateLevel();
                                temp.Level = f.Level;
                            }

                            temp.Transparency = f.Transparency;

                            elements.Add(temp);
                        }

                        if (tempUseAnnotationScale == true)
                        {
                            this.UseAnnotationScale = true;
                        }
                    }
                }

                Bentley.Interop.MicroStationDGN.Element[] reEle = elements.ToArray();
                Bentley.Interop.MicroStationDGN.Point3d rePoint = App.Point3dFromXY(0, 0);
                Bentley.Interop.MicroStationDGN.CellElement rePackage = App.CreateCellElement1(name, ref reEle, ref rePoint, false);

                // Uniform scaling about the origin; for example, Scale 500 turns a 1-unit square
                // into a 500-unit square.
                rePackage.ScaleUniform(ref rePoint, this.Scale);

                Place place = new Place(rePackage, this.parentHost);

                // The default command is started first, so any running command ends before Place
                // takes over.
                App.CommandState.StartDefaultCommand();
                App.CommandState.StartPrimitive(place, true);
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        #region Raster

        /// <summary>
        /// Builds a fresh list on every read. Each attached raster is wrapped with its full path
        /// and description, and its host raster is kept so RemoveRaster can select it directly.
        /// </summary>
        public IList<IRaster> Rasters
        {
            get
            {
                IList<IRaster> rasters = new List<IRaster>();
                foreach (Bentley.Interop.MicroStationDGN.Raster item in App.RasterManager.Rasters)
                {
                    var raster = new Raster(item.RasterInformation.FullName, item.ExtendedInformation.Description);
                    raster.HostRaster = item;
                    rasters.Add(raster);
                }
                return rasters;
            }
        }

        /// <summary>
        /// Compares full paths exactly and case-sensitively, so the same file reached by a
        /// differently spelled path counts as not attached. Errors are reported and treated as not
        /// found.
        /// </summary>
        private bool RasterExist(string file)
        {
            try
            {
                foreach (var item in App.RasterManager.Rasters)
                {
                    if (((Bentley.Interop.MicroStationDGN.Raster)item).RasterInformation.FullName == file)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
            return false;
        }

        /// <summary>
        /// Attaches raster once per path, read-only when requested, on the back display-priority
        /// plane. When inherit is true, GeotiffProjectionCS is set to -1; when clip is true and a
        /// fence exists, the fence becomes the clip boundary. The raster's element is then moved to
        /// a "Raster" level, created on first use. If raster is a Raster, its HostRaster is linked
        /// for RemoveRaster.
        /// </summary>
        public void AddRaster(IRaster raster, bool clip, bool inherit)
        {
            try
            {
                if (!this.RasterExist(raster.File))
                {
                    string Logical_Name = System.IO.Path.GetFileName(raster.File);

                    var fileAccessMode = Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeReadWrite;
                    if (raster.IsReadOnly == true)
                    {
                        fileAccessMode = Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeRead;
                    }

                    if (Logical_Name.Length > 23)
                    {
                        Logical_Name = Logical_Name.Substring(0, 23);
                    }

                    Bentley.Interop.MicroStationDGN.Raster item = this.App.RasterManager.Rasters.Attach(raster.File, (byte)255, Bentley.Interop.MicroStationDGN.MsdAttachMode.msdAttachModeHierarchical, fileAccessMode, null, raster.Description);

                    item.RenderingInformation.DisplayPriorityPlane = Bentley.Interop.MicroStationDGN.MsdRasterDisplayPriorityPlane.msdRasterDisplayPriorityPlaneBack;

                    if (inherit == true)
                    {
                        item.GeoReferenceInformation.GeotiffProjectionCS = -1;
                    }

                    // Clipping happens only when clip is true and a fence is defined; the boundary
                    // is given in view coordinates.
                    if (clip == true && this.App.ActiveDesignFile.Fence.IsDefined == true)
                    {
                        Bentley.Interop.MicroStationDGN.Element fenceA = this.App.ActiveDesignFile.Fence.CreateElement();

                        item.SetClipBoundary(fenceA, Bentley.Interop.MicroStationDGN.MsdReferenceSystem.msdReferenceSystemView);
                    }

                    if (raster is Raster)
                    {
                        (raster as Raster).HostRaster = item;
                    }

                    Bentley.Interop.MicroStationDGN.Element r = this.App.RasterManager.Rasters.GetElementFromRaster(item);

                    // The "Raster" level is created, and the level table rewritten, only when it
                    // is missing, so later attachments share it.
                    Bentley.Interop.MicroStationDGN.Level l = this.App.ActiveDesignFile.Levels.Find("Raster", null);
                    if (l == null)
                    {
                        l = this.App.ActiveDesignFile.AddNewLevel("Raster");
                        this.App.ActiveDesignFile.Levels.Rewrite();
                    }

                    r.Level = l;

                    r.Rewrite();
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        /// <summary>
        /// Same as the three-argument overload, but without clipping and without changing
        /// GeotiffProjectionCS.
        /// </summary>
        public void AddRaster(IRaster raster)
        {
            try
            {
                if (!this.RasterExist(raster.File))
                {
                    string Logical_Name = System.IO.Path.GetFileName(raster.File);

                    var fileAccessMode = Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeReadWrite;
                    if (raster.IsReadOnly == true)
                    {
                        fileAccessMode = Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeRead;
                    }

                    if (Logical_Name.Length > 23)
                    {
                        Logical_Name = Logical_Name.Substring(0, 23);
                    }

                    Bentley.Interop.MicroStationDGN.Raster item = this.App.RasterManager.Rasters.Attach(raster.File, (byte)255, Bentley.Interop.MicroStationDGN.MsdAttachMode.msdAttachModeHierarchical, fileAccessMode, null, raster.Description);

                    item.RenderingInformation.DisplayPriorityPlane = Bentley.Interop.MicroStationDGN.MsdRasterDisplayPriorityPlane.msdRasterDisplayPriorityPlaneBack;

                    if (raster is Raster)
                    {
                        (raster as Raster).HostRaster = item;
                    }

                    Bentley.Interop.MicroStationDGN.Element r = this.App.RasterManager.Rasters.GetElementFromRaster(item);

                    Bentley.Interop.MicroStationDGN.Level l = this.App.ActiveDesignFile.Levels.Find("Raster", null);
                    if (l == null)
                    {
                        l = this.App.ActiveDesignFile.AddNewLevel("Raster");
                        this.App.ActiveDesignFile.Levels.Rewrite();
                    }

                    r.Level = l;

                    r.Rewrite();
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        /// <summary>
        /// Detach acts on the selected rasters, so the target is made the only selected one first.
        /// Without a HostRaster link the selection is rebuilt by path, so only the matching raster is
        /// detached.
        /// </summary>
        public void RemoveRaster(IRaster raster)
        {
            try
            {
                if (raster is Raster)
                {
                    foreach (Bentley.Interop.MicroStationDGN.Raster item in App.RasterManager.Rasters)
                    {
                        item.ExtendedInformation.IsSelected = false;
                    }
                    (raster as Raster).HostRaster.ExtendedInformation.IsSelected = true;
                }
                else
                {
                    foreach (Bentley.Interop.MicroStationDGN.Raster item in App.RasterManager.Rasters)
                    {
                        if (item.RasterInformation.FullName == raster.File)
                        {
                            item.ExtendedInformation.IsSelected = true;
                        }
                        else
                        {
                            item.ExtendedInformation.IsSelected = false;
                        }
                    }
                }

                App.RasterManager.Rasters.Detach();
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        #endregion Raster

        /// <summary>
        /// Only point geometries are selected, through their HostElement; other types are ignored.
        /// </summary>
        public void SelectGeometry(IGeometry geometry)
        {
            if (geometry.Type == GeometryType.Point)
            {
                Point point = geometry as Point;
                HostModel.SelectElement(point.HostElement, true);
            }
        }

        /// <summary>
        /// Floods from point with no barriers, styles the resulting boundary shape or complex shape
        /// from feature, and adds it to the model. The returned Shape carries only the area and
        /// bounding box, not the vertices. Returns null when the boundary is neither type, or on
        /// error.
        /// </summary>
        public IShape Flood(IPoint point, IFeature feature)
        {
            try
            {
                Bentley.Interop.MicroStationDGN.Element[] Barriers = new Bentley.Interop.MicroStationDGN.Element[0];

                Bentley.Interop.MicroStationDGN.Point3d fpoint = App.Point3dFromXY(point.X, point.Y);
                Bentley.Interop.MicroStationDGN.Element ele = App.GetFloodBoundary(ref Barriers, null, ref fpoint, 1, false, -1, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeFilled);

                if (ele.IsComplexShapeElement())
                {
                    Bentley.Interop.MicroStationDGN.ComplexShapeElement complexShape = ele.AsComplexShapeElement();
                    Shape shape = new Shape(this.parentHost);
                    Feature f = feature as Feature;
                    shape.Area = complexShape.Area();
                    shape.BoundingBox = new Box(new Point(complexShape.Range.Low.X, complexShape.Range.Low.Y), new Point(complexShape.Range.High.X, complexShape.Range.High.Y));
                    complexShape.Color = f.ElementStrokeColor;
                    complexShape.FillColor = f.ElementFillColor;
                    complexShape.LineStyle = f.ElementLineStyle;
                    complexShape.LineWeight = f.StrokeWeight;
                    try
                    {
                        complexShape.Level = f.Level;
                    }
                    catch
                    {
                        f.CreateLevel();
                        complexShape.Level = f.Level;
                    }
                    complexShape.FillMode = f.HostFillMode;
                    this.HostModel.AddElement(complexShape);

                    return shape;
                }
                else if (ele.IsShapeElement())
                {
                    Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = ele.AsShapeElement();
                    Shape shape = new Shape(this.parentHost);
                    Feature f = feature as Feature;
                    shape.Area = shapeElement.Area();
                    shape.BoundingBox = new Box(new Point(shapeElement.Range.Low.X, shapeElement.Range.Low.Y), new Point(shapeElement.Range.High.X, shapeElement.Range.High.Y));
                    shapeElement.Color = f.ElementStrokeColor;
                    shapeElement.FillColor = f.ElementFillColor;
                    shapeElement.LineStyle = f.ElementLineStyle;
                    shapeElement.LineWeight = f.StrokeWeight;
                    try
                    {
                        shapeElement.Level = f.Level;
                    }
                    catch
                    {
                        f.CreateLevel();
                        shapeElement.Level = f.Level;
                    }

                    shapeElement.FillMode = f.HostFillMode;
                    this.HostModel.AddElement(shapeElement);

                    return shape;
                }
            }
            catch (Exception ex)
            {
                this.parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
            return null;
        }

        #region Scan

        public event EventHandler<ScanStepEventArgs> ScanStep;

        /// <summary>
        /// Raises ScanStep with a percentage from 0 to 100 when anyone is listening.
        /// </summary>
        public void ScanStepDone(double percent)
        {
            if (ScanStep != null)
            {
                HScanStepEventArgs args = new HScanStepEventArgs(percent);
                ScanStep(this, args);
            }
        }

        /// <summary>
        /// Scans the active model's graphical elements of the requested types on the given feature
        /// levels. A tag element resolves to its base element, and if that is a cell, one point at
        /// its origin, with the cell's tags as TagSet data, is added per cell. Text elements become
        /// text annotations at their origin. Other matches are not returned. Progress is reported
        /// through ScanStep.
        /// </summary>
        public IList<IGeometry> Scan(IList<GeometryType> scanCriteria, IList<IFeature> levels)
        {
            List<IGeometry> list = new List<IGeometry>();

            List<long> ids = new List<long>();

            try
            {
                Bentley.Interop.MicroStationDGN.ElementScanCriteria crit = this.GetScanCriteria(scanCriteria);

                // All levels are excluded first, so only the levels of the given features are
                // included in the scan.
                crit.ExcludeAllLevels();
                foreach (IFeature f in levels)
                {
                    Feature feature = f as Feature;
                    crit.IncludeLevel(feature.Level);
                }

                // GraphicalElementCache limits the scan to graphical elements of the active model
                // reference.
                var elements = this.App.ActiveModelReference.GraphicalElementCache.Scan(crit).BuildArrayFromContents();

                // Progress fires each time j reaches the next multiple of count. Example: 250
                // elements give count 2, so events fire at j = 2, 4, ..., 248 with percent
                // j/250*100, followed by a final 100. Below 100 elements count is 0, so only j = 0
                // fires (0%) before the final 100.
                int count = elements.Length / 100;
                int i = count;

                for (int j = 0; j < elements.Length; j++)
                {
                    Bentley.Interop.MicroStationDGN.Element element = elements[j];

                    if (element.IsTagElement())
                    {
                        Bentley.Interop.MicroStationDGN.Element bEle = element.AsTagElement().BaseElement;
                        if (!ids.Contains(bEle.ID))
                        {
                            IGeometry geo = null;

                            if (bEle.IsCellElement())
                            {
                                Bentley.Interop.MicroStationDGN.CellElement cell = bEle.AsCellElement();
                                // HostElement is the base cell, so later data edits go to the
                                // cell, not to the tag.
                                geo = new Point(parentHost, cell.Origin.X, cell.Origin.Y) { HostElement = bEle };
                            }

                            // The base ID is recorded even when the base is not a cell, so further
                            // tags of the same element are not examined again.
                            ids.Add(bEle.ID);

                            if (geo != null)
                            {
                                if (bEle.HasAnyTags)
                                {
                                    IDataItem item = new DataItem("Tags", "", DataItemType.TagSet);
                                    foreach (Bentley.Interop.MicroStationDGN.TagElement te in bEle.GetTags())
                                    {
                                        item.Data.Add(new DataItem(te));
                                    }
                                    geo.Data = item;
                                }

                                list.Add(geo);
                            }
                        }
                    }
                    else if (element.IsTextElement())
                    {
                        Bentley.Interop.MicroStationDGN.TextElement textElement = element.AsTextElement();
                        Annotation annotation = new Annotation();
                        annotation.Content = textElement.Text;
                        annotation.AnnotationType = AnnotationContractType.Text;
                        Bentley.Interop.MicroStationDGN.Point3d origin = textElement.Origin;
                        annotation.Origin = new Point(origin.X, origin.Y);
                        list.Add(annotation);
                    }

                    if (j == i)
                    {
                        i += count;
                        ScanStepDone((double)j / (double)elements.Length * 100);
                    }
                }

                // A final 100% is reported whenever the scan completes without an exception.
                ScanStepDone(100);
            }
            catch (Exception ex)
            {
                parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }

            return list;
        }

        /// <summary>
        /// Turns geometry types into an element scan filter. All types are excluded first, and then
        /// each requested type adds its element types; for example, Point adds cell headers and
        /// shared cells, and Polygon adds shared cells and shapes. Data restricts the scan to
        /// elements that carry user data under UserAttributeId. An empty list leaves every type
        /// excluded.
        /// </summary>
        private Bentley.Interop.MicroStationDGN.ElementScanCriteria GetScanCriteria(IList<GeometryType> scanCriteria)
        {
            Bentley.Interop.MicroStationDGN.ElementScanCriteria crit = new Bentley.Interop.MicroStationDGN.ElementScanCriteriaClass();

            crit.ExcludeAllTypes();
            foreach (GeometryType item in scanCriteria)
            {
                switch (item)
                {
                    case GeometryType.Line:
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeLine);
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeLineString);
                        break;

                    case GeometryType.MultiLine:
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeLine);
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeLineString);
                        break;

                    case GeometryType.Point:
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeCellHeader);
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeSharedCell);
                        break;

                    case GeometryType.Shape:
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeShape);
                        break;

                    case GeometryType.Polygon:
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeSharedCell);
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeShape);
                        break;

                    case GeometryType.MultiPolygon:
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeSharedCell);
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeShape);
                        break;

                    case GeometryType.Annotation:
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeText);
                        break;

                    case GeometryType.Tag:
                        crit.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeTag);
                        break;

                    case GeometryType.Data:
                        crit.IncludeOnlyUserAttribute(UserAttributeId);
                        break;
                }
            }
            return crit;
        }

        /// <summary>
        /// Like the level-filtered Scan, but with no level filter, and cells are also returned
        /// directly as points that keep Z, with their first informational database link as data and
        /// their tags as annotations.
        /// </summary>
        public IList<IGeometry> Scan(IList<GeometryType> scanCriteria)
        {
            var list = new List<IGeometry>();

            var ids = new List<long>();

            try
            {
                Bentley.Interop.MicroStationDGN.ElementScanCriteria crit = this.GetScanCriteria(scanCriteria);

                var elements = this.App.ActiveModelReference.GraphicalElementCache.Scan(crit).BuildArrayFromContents();

                int count = elements.Length / 100;
                int i = count;

                for (int j = 0; j < elements.Length; j++)
                {
                    Bentley.Interop.MicroStationDGN.Element element = elements[j];

                    if (element.IsTagElement())
                    {
                        Bentley.Interop.MicroStationDGN.Element bEle = element.AsTagElement().BaseElement;
                        if (!ids.Contains(bEle.ID))
                        {
                            IGeometry geo = null;

                            if (bEle.IsCellElement())
                            {
                                Bentley.Interop.MicroStationDGN.CellElement cell = bEle.AsCellElement();
                                geo = new Point(parentHost, cell.Origin.X, cell.Origin.Y) { HostElement = bEle };
                            }

                            ids.Add(bEle.ID);
                            if (geo != null)
                            {
                                if (bEle.HasAnyTags)
                                {
                                    IDataItem item = new DataItem("Tags", "", DataItemType.TagSet);
                                    foreach (Bentley.Interop.MicroStationDGN.TagElement te in bEle.GetTags())
                                    {
                                        item.Data.Add(new DataItem(te));
                                    }
                                    geo.Data = item;
                                }
                                list.Add(geo);
                            }
                        }
                    }
                    else if (element.IsCellElement())
                    {
                        Bentley.Interop.MicroStationDGN.CellElement cell = element.AsCellElement();
                        // Cells found directly keep their Z; cells reached through a tag get only
                        // X and Y.
                        Point point = new Point(parentHost, cell.Origin.X, cell.Origin.Y, cell.Origin.Z);

                        // Only the first informational link becomes Data; other links are ignored
                        // here.
                        if (cell.HasAnyDatabaseLinks(default(Bentley.Interop.MicroStationDGN.MsdDatabaseLinkage)))
                        {
                            foreach (Bentley.Interop.MicroStationDGN.DatabaseLink db in cell.GetDatabaseLinks(default(Bentley.Interop.MicroStationDGN.MsdDatabaseLinkage)))
                            {
                                if (db.IsInformation == true)
                                {
                                    // As in GetSelectedElements, the entity number goes into
                                    // Name and the MSLINK into Content.
                                    point.Data = new DataItem(db.EntityNumber.ToString(), db.Mslink.ToString(), DataItemType.DatabaseLink);
                                    break;
                                }
                            }
                        }

                        if (cell.HasAnyTags)
                        {
                            foreach (Bentley.Interop.MicroStationDGN.TagElement tag in cell.GetTags())
                            {
                                var annotation = new Annotation() { AnnotationType = AnnotationContractType.Tag, Name = tag.TagDefinitionName };
                                if (tag.Value == null)
                                {
                                    annotation.Content = "";
                                }
                                else if (tag.Value.GetType() == typeof(System.Double))
                                {
                                    var ni = new System.Globalization.NumberFormatInfo();
                                    ni.NumberDecimalSeparator = ".";
                                    ni.NumberGroupSeparator = ",";
                                    annotation.Content = Convert.ToString(tag.Value, ni);
                                }
                                else
                                {
                                    annotation.Content = tag.Value.ToString();
                                }

                                point.Geometries.Add(annotation);
                            }
                        }

                        list.Add(point);
                    }

                    if (j == i)
                    {
                        i += count;
                        ScanStepDone((double)j / (double)elements.Length * 100);
                    }
                }
                ScanStepDone(100);
            }
            catch (Exception ex)
            {
                parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }

            return list;
        }

        #endregion Scan

        /// <summary>
        /// Reloads the scale from the sheet definition and always raises ScaleChanged, even if the
        /// value did not change. Unlike the Scale setter, it writes nothing back to the model.
        /// </summary>
        public virtual void RefreshScale()
        {
            this.scale = this.HostModel.GetSheetDefinition().AnnotationScaleFactor;

            if (ScaleChanged != null)
            {
                HModelEventArgs e = new HModelEventArgs(this);
                ScaleChanged(this, e);
            }
        }

        /// <summary>
        /// Reloads the annotation-scale flag from the model and always raises
        /// UseAnnotationScaleChanged.
        /// </summary>
        public void RefreshUseAnnotation()
        {
            this.useAnnotationScale = MDL.GetAnnotationScale(this.HostModel.MdlModelRefP());

            if (UseAnnotationScaleChanged != null)
            {
                HModelEventArgs e = new HModelEventArgs(this);
                UseAnnotationScaleChanged(this, e);
            }
        }

        /// <summary>
        /// Annotation scale factor cached from the sheet definition. It sizes cells, tags, text and
        /// placed collections.
        /// </summary>
        private double scale;

        /// <summary>
        /// A different value is written to the sheet definition and propagated through the model
        /// before ScaleChanged is raised; the same value does nothing.
        /// </summary>
        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                if (this.scale != value)
                {
                    this.scale = value;
                    this.HostModel.GetSheetDefinition().AnnotationScaleFactor = value;
                    this.HostModel.PropagateAnnotationScale();

                    if (ScaleChanged != null)
                    {
                        HModelEventArgs e = new HModelEventArgs(this);
                        ScaleChanged(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// Whether the model uses annotation scale. It decides whether new cells and tags are
        /// flagged IsAnnotation, and how AddPoint scales cells.
        /// </summary>
        protected bool useAnnotationScale;

        /// <summary>
        /// A changed value is pushed to the model through MDL.SetAnnotationScale before
        /// UseAnnotationScaleChanged is raised. PlaceGeometryCollection toggles it through this
        /// setter.
        /// </summary>
        public bool UseAnnotationScale
        {
            get
            {
                return this.useAnnotationScale;
            }
            set
            {
                if (this.useAnnotationScale != value)
                {
                    this.useAnnotationScale = value;

                    MDL.SetAnnotationScale(this.HostModel.MdlModelRefP(), value);

                    if (UseAnnotationScaleChanged != null)
                    {
                        UseAnnotationScaleChanged(this, new HModelEventArgs(this));
                    }
                }
            }
        }

        public event EventHandler<ModelEventArgs> ScaleChanged;
        public event EventHandler<ModelEventArgs> UseAnnotationScaleChanged;
    }
}
