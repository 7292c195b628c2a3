/*
 * Wraps one MicroStation model for the host. It turns host geometry objects into DGN elements
 * (points as cells, lines, curves, shapes, polygons, text and tags) and stores their attribute
 * data as XML user data, tags or database links. It also reads selected, fenced or scanned
 * elements back into geometry objects. Initialize must run after Name, App and parentHost are set:
 * it reads the model through HostModel, hooks change tracking and resets the two ID caches that
 * removal and highlighting depend on. Spatial selection converts elements to NetTopologySuite
 * geometries and tests relations between them, and most failures are caught and written to the
 * parent host's message log.
 */
namespace Map.Host.Bentley.Common
{
   using addindkutilities;
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Linq;
   using System.Runtime.InteropServices;
   using System.Text;
   using System.Xml;
   using GML.Connect;
   using Map.Host.Bentley.Common.Utilities.MicroStationNative;
   using Bentley = global::Bentley;
   using BufferEndCapStyle = NetTopologySuite.Operation.Buffer.EndCapStyle;
   
   /// <summary>
   /// This class is used both to interact with and to get information about a Microstation Model.
   /// Geometry can be added or removed from the model as well as selected and highlighted.
   /// </summary>
   public partial class Model : IModel
   {
      /// <summary>
      /// Key under which XML user data is written by SetUserData and UpdateUserData and read back
      /// by GetXml. GetScanCriteria also filters on it for GeometryType.Data, so all of these must
      /// share the same value for data to round-trip.
      /// </summary>
      private const int UserAttributeId = 22352;

      /// <summary>
      /// Microstation Modelreference
      /// </summary>
      public Bentley.Interop.MicroStationDGN.ModelReference HostModel
      {
         get
         {
            // Each access looks the model up again by Name in the active design file. Name must
            // therefore match an existing model there, and every use of HostModel is a fresh call
            // into MicroStation rather than a stored reference.
            return this.App.ActiveDesignFile.Models[this.Name];
         }
      }

      /// <summary>
      /// Dictionary with the UniqueId of a Geometry and its Microstation ElementId
      /// </summary>
      public Dictionary<Guid, long> cacheGeometry { get; set; }

      /// <summary>
      /// Dictionary with the Microstation ElementId and the UniqueId of a Geometry
      /// </summary>
      public Dictionary<long, Guid> cacheElement { get; set; }

      /// <summary>
      /// Microstation
      /// </summary>
      public Bentley.Interop.MicroStationDGN.Application App { get; set; }

      /// <summary>
      /// Active filename of the workspace
      /// </summary>
      public string FileName { get; set; }

      /// <summary>
      /// Buffer distance and end-cap style read by le_LineLocated; CreateBufferFromElement
      /// overwrites both before it hooks the locate callback that reads them.
      /// </summary>
      private double bufferDistance = 2.0;
      private BufferEndCapStyle bufferStyle = BufferEndCapStyle.Round;
      /// <summary>
      /// Level name that SelectByFence compares with each fenced element's level name (for a cell,
      /// the level of its first sub-element).
      /// </summary>
      private string selectLevel = "";
      /// <summary>
      /// Elements highlighted by the last Highlight call. ClearHighLight switches their highlight
      /// off and empties the list, so highlights do not pile up across calls.
      /// </summary>
      private List<Bentley.Interop.MicroStationDGN.Element> lastHighLight = new List<Bentley.Interop.MicroStationDGN.Element>();
     
      /// <summary>
      /// Wraps a model that already exists in the active design file. Only its name is kept, and
      /// HostModel later resolves the model through that name.
      /// </summary>
      public Model(Bentley.Interop.MicroStationDGN.ModelReference model, Host host)
      {
         App = host.App;
         Name = model.Name;
         FileName = App.ActiveDesignFile.FullName;
         // parentHost has to be assigned before Initialize, because ReadCoordinateSystem reads the
         // host's coordinate system list and writes errors through the host.
         parentHost = host;
         Initialize();
      }

      /// <summary>
      /// Creates a new model with the given name in the active design file and then initializes it.
      /// On any failure the message goes to the host and the object is left partly set up; for
      /// example, the caches stay null when Initialize did not finish.
      /// </summary>
      public Model(string name, Host host)
      {
         try
         {
            App = host.App;

            Name = name;

            FileName = App.ActiveDesignFile.FullName;

            // The active model reference is passed as the template for the new model, with an
            // empty description and the same 3D flag as the active model. The new model is found
            // afterwards only through Name.
            App.ActiveDesignFile.Models.Add(App.ActiveModelReference, name, "", Bentley.Interop.MicroStationDGN.MsdModelType.msdModelTypeDefault, App.ActiveModelReference.Is3D);

            parentHost = host;
            Initialize();
         }
         catch (Exception ex)
         {
            host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Initializes microstation model settings and events
      /// </summary>
      public void  Initialize()
      {
         // A new change-track handler is registered with the application on every call. Calling
         // Initialize twice on the same model therefore registers two handlers, and each change is
         // then handled twice.
         ChangeTrackEventHandler eventHandler = new ChangeTrackEventHandler();
         eventHandler.ElementChangedEvent += new Action<ChangeTrackEventHandler.ElementChangedEventArgs>(changeTrackEventHandler_ElementChangedEvent);
         this.App.AddChangeTrackEventsHandler(eventHandler);

         // Whether the model uses annotation scale is read through the native model pointer, and
         // the scale factor from the sheet definition. AddPoint, AddAnnotation, CreateTag and
         // PlaceGeometryCollection read these two values.
         this.useAnnotationScale = MDL.GetAnnotationScale(HostModel.MdlModelRefP());
         this.scale = HostModel.GetSheetDefinition().AnnotationScaleFactor;
         // ReadCoordinateSystem falls back to the host's first coordinate system when the model's
         // GCS has no match.
         this.currentCoordinateSystem = ReadCoordinateSystem();

         // Both caches are replaced with empty dictionaries, so any earlier mappings from geometry
         // IDs to element IDs are lost when Initialize runs again.
         this.cacheElement = new Dictionary<long, Guid>();
         this.cacheGeometry = new Dictionary<Guid, long>();

      }

      /// <summary>
      /// Triggers when an element in the model has been added, deleted or changed
      /// </summary>
      /// <param name="obj"></param>
      public virtual void changeTrackEventHandler_ElementChangedEvent(ChangeTrackEventHandler.ElementChangedEventArgs obj)
      {
         // Only deletions and modifications are handled; additions fall through the switch. A
         // deletion drops the element from both ID caches using its state before the change. A
         // modification is passed on only for MicroStation application elements, read from the
         // state after the change.
         switch (obj.Action)
         {
            case Bentley.Interop.MicroStationDGN.MsdChangeTrackAction.msdChangeTrackActionDelete:
               this.RemoveGeometry(obj.BeforeChange);
               break;
            case Bentley.Interop.MicroStationDGN.MsdChangeTrackAction.msdChangeTrackActionModify:
               if (obj.AfterChange.Type == Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeMicroStation && obj.AfterChange.Subtype == Bentley.Interop.MicroStationDGN.MsdElementSubtype.msdElementSubtypeApplicationElement)
               {

                  Bentley.Interop.MicroStationDGN.ApplicationElement element = obj.AfterChange.AsApplicationElement();
                  this.ChangeCoordinateSystem(element);
               }
               break;
         }
      }

      /// <summary>
      /// Changes the coordinate system
      /// </summary>
      /// <param name="element"></param>
      protected void ChangeCoordinateSystem(Bentley.Interop.MicroStationDGN.ApplicationElement element)
      {
         // Only application elements with ApplicationID 182 are read as coordinate system blocks;
         // any other application element is ignored. The field is set directly rather than through
         // CurrentCoordinateSystem, so no geocoordinate key-in or GCS deletion goes back to
         // MicroStation, but subscribers still receive CoordinateSystemChanged.
         if (element.ApplicationID == 182)
         {
            this.currentCoordinateSystem = this.ReadCoordinateSystemBlock(element);

            HCoordinateSystemChangedEventArgs eventArgs = new HCoordinateSystemChangedEventArgs(this.currentCoordinateSystem);
            DoCoordinatesystemChanged(eventArgs);
         }
      }

      /// <summary>
      /// Creates a polygon with an offset defined by the distance and the style from the selected element.
      /// The polygon is transparent with the same color as the selected element.
      /// A fence is placed around the created polygon and the geometries within the fence are selected.
      /// The fence is left for the user to deal with.
      /// </summary>
      /// <param name="distance"></param>
      /// <param name="endCapStyle"></param>
      public void CreateBufferFromElement(double distance, EndCapStyle endCapStyle)
      {
         // The distance and style are kept in fields because the locate below finishes later and
         // le_LineLocated reads them from there. They must be stored before StartLocate is called.
         this.bufferDistance = distance;
         // The conversion goes by enum member name, so the caller's EndCapStyle names must exist
         // in the NetTopologySuite end-cap style enum; otherwise Enum.Parse throws.
         this.bufferStyle = (BufferEndCapStyle)Enum.Parse(typeof(BufferEndCapStyle), endCapStyle.ToString());
       
         // le_LineLocated runs later, when LocateLine raises LineLocated for the picked line; this
         // method itself returns once the locate has started.
         LocateLine le = new LocateLine(this.App);
         le.LineLocated += new LocateLine.LineLocatedEventHandler(le_LineLocated);
         this.App.CommandState.StartLocate(le);
      }

      /// <summary>
      /// Event is triggered when a line element has been selected in Microstation
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void le_LineLocated(object sender, LocateLine.LineLocatedEventArgs e)
      {
         // Builds a NetTopologySuite line from the picked line's vertices, buffers it by the
         // stored distance and end-cap style, and turns the buffer outline back into host points.
         Bentley.Interop.MicroStationDGN.LineElement selectedLine = e.Data;
  
         List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

         foreach (var point in selectedLine.GetVertices())
         {
            coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
         }

         var coordinateArray = coordinates.ToArray();
         var lineString = new NetTopologySuite.Geometries.LineString(coordinateArray);

         // Example: a two-vertex line from (0,0) to (10,0) with distance 2 and round caps gives a
         // polygon 4 units wide whose rounded ends reach x = -2 and x = 12.
         var polygon = lineString.Buffer(this.bufferDistance, this.bufferStyle);

         List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();

         foreach (var c in polygon.Coordinates)
         {
            // Buffer output carries no Z (NaN). The host point needs a real number, so a missing
            // Z becomes 0.
            points.Add(this.App.Point3dFromXYZ(c.X, c.Y, Double.IsNaN(c.Z) ? 0 : c.Z));

         }
         var shapevertices = points.ToArray();
         // The picked line is passed as the template element, so the new shape takes its
         // symbology. The shape is drawn outlined, then made half transparent before it is added
         // to the model.
         var shapeElement = this.App.CreateShapeElement1(selectedLine, ref shapevertices, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined);
         shapeElement.Transparency = 0.5;
         this.HostModel.AddElement(shapeElement);

         // With clipping off and overlap on, the fence built from the shape also returns elements
         // that lie only partly inside it, not just those wholly within.
         this.App.ActiveSettings.FenceClip = false;
         this.App.ActiveSettings.FenceOverlap = true;
         // The fence is defined from the new shape in the host's active view, so it follows the
         // buffer outline rather than a rectangle.
         this.App.ActiveDesignFile.Fence.DefineFromElement(this.parentHost.ActiveView, shapeElement);

         var elements = this.App.ActiveDesignFile.Fence.GetContents(false, false);

         foreach (Bentley.Interop.MicroStationDGN.Element element in elements.BuildArrayFromContents())
         {
            // The new buffer shape and the picked line both lie inside the fence, so they are
            // skipped; every other fenced element is added to the selection.
            if (element.ID != shapeElement.ID && element.ID != selectedLine.ID)
            {
               this.HostModel.SelectElement(element, true);

            }
         }

         // The key-in and the return to the default command run after the selection is made; the
         // fence defined above stays in place.
         this.App.CadInputQueue.SendKeyin("Place Fence");

         this.App.CommandState.StartDefaultCommand();
      }

      /// <summary>
      /// Create a geometry LineString from an Microstation element
      /// </summary>
      /// <param name="element"></param>
      /// <returns></returns>
      private NetTopologySuite.Geometries.LineString LineStringFromLineElement(Bentley.Interop.MicroStationDGN.Element element)
      {
         // Z is kept from each vertex. NetTopologySuite rejects a LineString with exactly one
         // coordinate, so an element with a single vertex makes the constructor throw.
         Bentley.Interop.MicroStationDGN.LineElement lineelement = element.AsLineElement();
         List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();
         foreach (var point in lineelement.GetVertices())
         {
            coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
         }

         var coordinateArray = coordinates.ToArray();
         return new NetTopologySuite.Geometries.LineString(coordinateArray);
      }

      /// <summary>
      /// Create a geometry Polygon from an Microstation element
      /// </summary>
      /// <param name="element"></param>
      /// <returns></returns>
      private NetTopologySuite.Geometries.Polygon PolygonFromShapeElement(Bentley.Interop.MicroStationDGN.Element element)
      {
         // The vertices go straight into a LinearRing without a closing point being added, unlike
         // PolygonFromComplexShapeElement. A LinearRing needs equal first and last coordinates, so
         // the vertex list must already end where it starts.
         Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = element.AsShapeElement();

         List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

         foreach (var point in shapeElement.GetVertices())
         {
            coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
         }

         return new NetTopologySuite.Geometries.Polygon(new NetTopologySuite.Geometries.LinearRing(coordinates.ToArray()));
      }

      /// <summary>
      /// Create a geometry Polygon from an Microstation element
      /// </summary>
      /// <param name="element"></param>
      /// <returns></returns>
      private NetTopologySuite.Geometries.Polygon PolygonFromComplexShapeElement(Bentley.Interop.MicroStationDGN.Element element)
      {
         // Collects the points of every sub-element, in order, into one ring. These are line and
         // curve vertices, the poles of B-spline curves (their control points, not points on the
         // curve), and arcs stroked into vertices with a tolerance of 0.1. Sub-elements of any
         // other type add no points.
         Bentley.Interop.MicroStationDGN.ComplexShapeElement complexShapeElement = element.AsComplexShapeElement();

         List<NetTopologySuite.Geometries.Coordinate> coordinates = new List<NetTopologySuite.Geometries.Coordinate>();

         var subElements = complexShapeElement.GetSubElements();


         foreach (Bentley.Interop.MicroStationDGN.Element e in subElements.BuildArrayFromContents())
         {
            if (e.IsLineElement())
            {
               foreach (var point in e.AsLineElement().GetVertices())
               {
                  coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
               }
            }
            else if (e.IsBsplineCurveElement())
            {
               foreach (var point in e.AsBsplineCurveElement().ExtractBsplineCurve().GetPoles())
               {
                  coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
               }
            }
            else if (e.IsCurveElement())
            {
               foreach (var point in e.AsCurveElement().GetVertices())
               {
                  coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
               }
            }
            else if (e.IsArcElement())
            {
               foreach (var point in e.AsArcElement().ConstructVertexList(0.1))
               {
                  coordinates.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
               }
            }
            else
            {
               e.ToString();
            }
         }

         // With fewer than two points no polygon is built and null is returned. SelectByElement
         // and SelectedElementsByGeometryOperation treat null as a reason to skip the element.
         if (coordinates.Count > 1)
         {
            // If it doesnt already contain the first point -> Add firstpoint to shell.
            // Close it! 
            var first = coordinates[0];
            var last = coordinates[coordinates.Count - 1];
            // Only X and Y are compared, so a ring whose ends differ only in Z counts as closed.
            // Example: points (0,0), (5,0), (5,5) get (0,0) appended, giving the four coordinates
            // a LinearRing needs.
            if (first.X != last.X || first.Y != last.Y)
            {
               coordinates.Add(first);
            }
            return new NetTopologySuite.Geometries.Polygon(new NetTopologySuite.Geometries.LinearRing(coordinates.ToArray()));

         }

         return null;
      }

      /// <summary>
      /// Create a geometry Polygon from an Microstation element
      /// </summary>
      /// <param name="element"></param>
      /// <returns></returns>
      private NetTopologySuite.Geometries.Polygon PolygonFromCellElement(Bentley.Interop.MicroStationDGN.Element element)
      {
         // The last non-hole shape found becomes the shell, and each sub-element flagged IsHole
         // becomes an interior ring. For complex shapes inside the cell only line sub-elements
         // contribute points, unlike PolygonFromComplexShapeElement, and no closing point is
         // added. Sub-elements that are neither shapes nor complex shapes are ignored.
         Bentley.Interop.MicroStationDGN.CellElement cellElement = element.AsCellElement();

         List<NetTopologySuite.Geometries.LinearRing> holes = new List<NetTopologySuite.Geometries.LinearRing>();
         NetTopologySuite.Geometries.LinearRing shell = null;

         var subElements = cellElement.GetSubElements();

         foreach (Bentley.Interop.MicroStationDGN.Element subElement in subElements.BuildArrayFromContents())
         {
            if (subElement.IsShapeElement())
            {
               Bentley.Interop.MicroStationDGN.ShapeElement shapeElement = subElement.AsShapeElement();

               List<NetTopologySuite.Geometries.Coordinate> co = new List<NetTopologySuite.Geometries.Coordinate>();
               foreach (var point in shapeElement.GetVertices())
               {
                  co.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
               }
               if (shapeElement.IsHole)
               {
                  holes.Add(new NetTopologySuite.Geometries.LinearRing(co.ToArray()));
               }
               else
               {
                  shell = new NetTopologySuite.Geometries.LinearRing(co.ToArray());
               }
            }
            else if (subElement.IsComplexShapeElement())
            {
               Bentley.Interop.MicroStationDGN.ComplexShapeElement complexShapeElement = subElement.AsComplexShapeElement();
               List<NetTopologySuite.Geometries.Coordinate> co = new List<NetTopologySuite.Geometries.Coordinate>();
               var e = complexShapeElement.GetSubElements();
               foreach (Bentley.Interop.MicroStationDGN.Element e1 in e.BuildArrayFromContents())
               {
                  if (e1.IsLineElement())
                  {
                     foreach (var point in e1.AsLineElement().GetVertices())
                     {
                        co.Add(new NetTopologySuite.Geometries.CoordinateZ(point.X, point.Y, point.Z));
                     }
                  }
               }
               if (complexShapeElement.IsHole)
               {
                  holes.Add(new NetTopologySuite.Geometries.LinearRing(co.ToArray()));
               }
               else
               {
                  shell = new NetTopologySuite.Geometries.LinearRing(co.ToArray());
               }
            }
         }

         // If the cell holds no non-hole shape, shell is still null when the polygon is built.
         return new NetTopologySuite.Geometries.Polygon(shell, holes.ToArray());
      }

      /// <summary>
      /// Finds all Microstation elements visible in a 3d rectangle and on a specific level
      /// </summary>
      /// <param name="level"></param>
      /// <param name="attachment"></param>
      /// <param name="range"></param>
      /// <returns></returns>
      private List<Bentley.Interop.MicroStationDGN.Element> Find(string level, Bentley.Interop.MicroStationDGN.Attachment attachment, Bentley.Interop.MicroStationDGN.Range3d range)
      {
         // Returns an empty list when the attachment has no level of that name. Otherwise the scan
         // is limited to that single level and to elements within range, using the attachment's
         // own level table.
         List<Bentley.Interop.MicroStationDGN.Element> elements = new List<Bentley.Interop.MicroStationDGN.Element>();

         var sourceLevel = attachment.Levels.Find(level, null);
         if (sourceLevel != null)
         {
            Bentley.Interop.MicroStationDGN.ElementScanCriteria criteria = new Bentley.Interop.MicroStationDGN.ElementScanCriteria();
            criteria.ExcludeAllLevels();
            criteria.IncludeLevel(sourceLevel);
            criteria.IncludeOnlyWithinRange(ref range);
            var ele = attachment.Scan(criteria);

            Bentley.Interop.MicroStationDGN.Element[] e = ele.BuildArrayFromContents();
            elements.AddRange(e);
         }

         return elements;

      }

      /// <summary>
      /// Selects all elements on a specific level, where the elements have a geometric relation with a defined geometry
      /// </summary>
      /// <param name="selectLevel"></param>
      /// <param name="geometryOperation"></param>
      /// <param name="geometry"></param>
      private void SelectByElement(string selectLevel, GeometryOperation geometryOperation, NetTopologySuite.Geometries.Geometry geometry)
      {
         // The scan range is the XY envelope of the test geometry; Point3dFromXY leaves Z at 0 for
         // both corners.
         Bentley.Interop.MicroStationDGN.Range3d scanARange = new Bentley.Interop.MicroStationDGN.Range3d();
         var envelope = geometry.EnvelopeInternal;
         scanARange.Low = App.Point3dFromXY(envelope.MinX, envelope.MinY);
         scanARange.High = App.Point3dFromXY(envelope.MaxX, envelope.MaxY);

         List<Bentley.Interop.MicroStationDGN.Element> elements = new List<Bentley.Interop.MicroStationDGN.Element>();

         // The level is looked up in the active design file and the active model is scanned first.
         // Each attachment is then scanned through Find with its own level of the same name, so
         // results from references are added to the same list.
         var sourceLevel = this.App.ActiveDesignFile.Levels.Find(selectLevel, null);
         if (sourceLevel != null)
         {
            Bentley.Interop.MicroStationDGN.ElementScanCriteria criteria = new Bentley.Interop.MicroStationDGN.ElementScanCriteria();
            criteria.ExcludeAllLevels();
            criteria.IncludeLevel(sourceLevel);
            criteria.IncludeOnlyWithinRange(ref scanARange);
            var ele = this.App.ActiveModelReference.Scan(criteria);

            Bentley.Interop.MicroStationDGN.Element[] e = ele.BuildArrayFromContents();
            elements.AddRange(e);
         }


         foreach (Bentley.Interop.MicroStationDGN.Attachment at in this.App.ActiveModelReference.Attachments)
         {
            elements.AddRange(Find(selectLevel, at, scanARange));
         }


         // Each candidate is converted to a polygon. Lines and other element types give no test
         // geometry and are skipped, and a progress message is written to the host for every
         // candidate.
         for (int x = 0; x < elements.Count(); x++)
         {
            var element = elements[x];

            this.parentHost.WriteMessage("Test for intersection " + (x + 1) + " / " + elements.Count(), "", MessagePriority.None);

            NetTopologySuite.Geometries.Polygon testGeometry = null;

            // ShapeElement 
            if (element.IsShapeElement())
            {
               testGeometry = this.PolygonFromShapeElement(element);
            }
               // ComplexShapeElement
            else if (element.IsComplexShapeElement())
            {
               testGeometry = this.PolygonFromComplexShapeElement(element);
            }
               // CellElement
            else if (element.IsCellElement())
            {
               testGeometry = this.PolygonFromCellElement(element);
            }

            if (testGeometry != null)
            {
               // geometry is the subject of each test: Contains selects candidates lying inside
               // the source element, Within selects candidates that enclose it. Example: with a
               // source square (0,0)-(10,10), a candidate (2,2)-(4,4) passes Contains but not
               // Within. Matches are added to the current selection, so repeated calls accumulate.
               switch (geometryOperation)
               {
                  case GeometryOperation.Contains:
                     if (geometry.Contains(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
                  case GeometryOperation.CoveredBy:
                     if (geometry.CoveredBy(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
                  case GeometryOperation.Covers:
                     if (geometry.Covers(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
                  case GeometryOperation.Crosses:
                     if (geometry.Crosses(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
                  case GeometryOperation.Disjoint:
                     if (geometry.Disjoint(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
                  case GeometryOperation.Intersects:
                     if (geometry.Intersects(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
                  case GeometryOperation.Overlaps:
                     if (geometry.Overlaps(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
                  case GeometryOperation.Touches:
                     if (geometry.Touches(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
                  case GeometryOperation.Within:
                     if (geometry.Within(testGeometry))
                     {
                        this.HostModel.SelectElement(element, false);
                     }
                     break;
               }
            }
         }

      }

      /// <summary>
      /// Finds all Microstation elements visible in a 3d rectangle and on a specific level
      /// </summary>
      /// <param name="selectLevel"></param>
      /// <param name="resultLevel"></param>
      /// <param name="geometryOperation"></param>
      public void SelectedElementsByGeometryOperation(string selectLevel, string resultLevel, GeometryOperation geometryOperation)
      {
         try
         {
            // The current selection is captured in an array before UnselectAllGeometries clears
            // it. The order matters: after clearing, the source elements could no longer be read
            // from the selection.
            var elements = this.HostModel.GetSelectedElements();

            Bentley.Interop.MicroStationDGN.Element[] e = elements.BuildArrayFromContents();

            // With nothing selected the existing selection is left untouched and nothing is
            // searched.
            if (e.Count() > 0)
            {
               UnselectAllGeometries();

               // Each originally selected line, shape, complex shape or cell is used as a source
               // in turn, and its matches on selectLevel are added to the selection. The result is
               // the union over all sources, and other element types are skipped.
               foreach (var element in e)
               {
                  NetTopologySuite.Geometries.Geometry geometry = null;

                  // LineString
                  if (element.IsLineElement())
                  {
                     geometry = LineStringFromLineElement(element);
                  }
                     // Polygon (ShapeElement)
                  else if (element.IsShapeElement())
                  {
                     geometry = PolygonFromShapeElement(element);
                  }
                     // Polygon (ComplexShapeElement)
                  else if (element.IsComplexShapeElement())
                  {
                     geometry = PolygonFromComplexShapeElement(element);
                  }
                     // Polygon (CellElement)
                  else if (element.IsCellElement())
                  {
                     geometry = PolygonFromCellElement(element);
                  }

                  if (geometry != null)
                  {
                     this.SelectByElement(selectLevel, geometryOperation, geometry);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Any exception ends the search; matches selected before it stay selected.
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Gets the Data item from an Microstation element based on the UserAttributeId
      /// </summary>
      /// <param name="element"></param>
      /// <returns></returns>
      private IDataItem GetXml(Bentley.Interop.MicroStationDGN.Element element)
      {
         // Only the first data block stored under UserAttributeId is read. Its bytes are decoded
         // as UTF-8 and parsed with no resolver, so external references in the text are not
         // fetched. Returns null when the element carries no such block.
         UTF8Encoding encoding = new UTF8Encoding();

         Bentley.Interop.MicroStationDGN.DataBlock[] data = element.GetUserAttributeData(UserAttributeId);
         if (data.Length > 0)
         {
            Bentley.Interop.MicroStationDGN.DataBlock db = data[0];
            byte[] bytea = new byte[db.Size];
            db.CopyByteArray(ref bytea, false);

            string result = encoding.GetString(bytea);

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            // Malformed XML makes LoadXml throw, and with no catch here the exception reaches the
            // caller.
            document.LoadXml(result);
            return ReadXml((XmlNode)document.DocumentElement);

         }
         return null;
      }

      /// <summary>
      /// Reads attributes and their values from Xml
      /// </summary>
      /// <param name="node"></param>
      /// <returns></returns>
      private IDataItem ReadXml(XmlNode node)
      {
         // Each element node becomes a DataItem named after it. Child elements are read
         // recursively into Data, and any other child node (text, CDATA, a comment) sets Content,
         // with the last one winning. Attributes are not read. Example: <a>x<b>y</b></a> gives
         // item a with Content x and one child b with Content y.
         IDataItem dataItem = new DataItem(node.Name, "", DataItemType.Data);

         foreach (XmlNode child in node.ChildNodes)
         {
            if (child.NodeType == XmlNodeType.Element)
            {
               dataItem.Data.Add(this.ReadXml(child));
            }
            else
            {
               dataItem.Content = child.Value;
            }
         }

         return dataItem;
      }

      /// <summary>
      /// Tests a geometric operation between a geometry and a polygon
      /// </summary>
      /// <param name="final"></param>
      /// <param name="polygon"></param>
      /// <param name="geometryOperation"></param>
      /// <returns></returns>
      private bool TestForGeometryOperation(NetTopologySuite.Geometries.Geometry final, NetTopologySuite.Geometries.Polygon polygon, GeometryOperation geometryOperation)
      {
         // Same relation switch as SelectByElement, with final as the subject. A relation that
         // does not hold, or an operation value not listed, returns false.
         switch (geometryOperation)
         {
            case GeometryOperation.Contains:
               if (final.Contains(polygon))
               {
                  return true;
               }
               break;
            case GeometryOperation.CoveredBy:
               if (final.CoveredBy(polygon))
               {
                  return true;
               }
               break;
            case GeometryOperation.Covers:
               if (final.Covers(polygon))
               {
                  return true;
               }
               break;
            case GeometryOperation.Crosses:
               if (final.Crosses(polygon))
               {
                  return true;
               }
               break;
            case GeometryOperation.Disjoint:
               if (final.Disjoint(polygon))
               {
                  return true;
               }
               break;
            case GeometryOperation.Intersects:
               if (final.Intersects(polygon))
               {
                  return true;
               }
               break;
            case GeometryOperation.Overlaps:
               if (final.Overlaps(polygon))
               {
                  return true;
               }
               break;
            case GeometryOperation.Touches:
               if (final.Touches(polygon))
               {
                  return true;
               }
               break;
            case GeometryOperation.Within:
               if (final.Within(polygon))
               {
                  return true;
               }
               break;
         }
         return false;
      }

      /// <summary>
      /// Places a fence on a selected element.
      /// Then all geometries on a specific level that lies within the fence are selected.
      /// </summary>
      /// <param name="element"></param>
      private void SelectByFence(Bentley.Interop.MicroStationDGN.Element element)
      {
         // A null element does nothing. Otherwise the element is added to the model and the fence
         // is defined from it in the host's active view. Fenced elements whose level name equals
         // selectLevel are then added to the selection, under whatever fence clip and overlap
         // settings the host has at the time.
         if (element != null)
         {
            HostModel.AddElement(element);

            this.App.ActiveDesignFile.Fence.DefineFromElement(this.parentHost.ActiveView, element);

            var elements = this.App.ActiveDesignFile.Fence.GetContents(false, false);

            foreach (Bentley.Interop.MicroStationDGN.Element el in elements.BuildArrayFromContents())
            {
               // A cell is judged by the level of its first sub-element. An empty cell, or one
               // whose first sub-element has no level, is not selected.
               if (el.IsCellElement())
               {
                  Bentley.Interop.MicroStationDGN.Element[] es = el.AsCellElement().GetSubElements().BuildArrayFromContents();
                  if (es.Count() > 0 && es[0].Level != null)
                  {
                     if (es[0].Level.Name == this.selectLevel)
                     {
                        this.HostModel.SelectElement(el, true);
                     }
                  }
               }
               else if (el.Level != null)
               {
                  if (el.Level.Name == this.selectLevel)
                  {
                     this.HostModel.SelectElement(el, true);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Creates a polygon from a geometry Type
      /// </summary>
      /// <param name="polygon"></param>
      /// <returns></returns>
      private Bentley.Interop.MicroStationDGN.Element NewPolygon(NetTopologySuite.Geometries.Polygon polygon, Bentley.Interop.MicroStationDGN.Level level)
      {
         // The exterior ring becomes a shape or complex shape through CreatePolygon. Without holes
         // that element is returned as it is. With holes, each interior ring is converted, flagged
         // as a hole through SetSolidHole and grouped after the exterior into an unnamed cell at
         // (0,0). The result gets the given level, a by-level color and 0.5 transparency.
         Bentley.Interop.MicroStationDGN.Element final = CreatePolygon(polygon.ExteriorRing);


         if (final != null && polygon.NumInteriorRings > 0)
         {
            List<Bentley.Interop.MicroStationDGN.Element> holes = new List<Bentley.Interop.MicroStationDGN.Element>();
            holes.Add(final);
            foreach (var innerPolygon in polygon.InteriorRings)
            {
               Bentley.Interop.MicroStationDGN.Element interior = CreatePolygon(innerPolygon);
               // final is still the exterior element here, so these three assignments restyle it
               // once per hole before it goes into the cell.
               if (final != null)
               {
                  final.Level = level;
                  final.Color = App.ByLevelColor();
                  final.Transparency = .5;

                  int solidsAndHolesOffset = 1;

                  MDL.SetSolidHole(ref interior, ref solidsAndHolesOffset);
                  holes.Add(interior);

               }
            }
            Bentley.Interop.MicroStationDGN.Element[] e = holes.ToArray();
            Bentley.Interop.MicroStationDGN.Point3d point = App.Point3dFromXY(0, 0);
            // The exterior comes first in the array, followed by the holes in ring order.
            final = App.CreateCellElement1(null, ref e, ref point, false);
         }


         if (final != null)
         {
            final.Level = level;
            final.Color = App.ByLevelColor();
            final.Transparency = .5;
         }

         return final;
      }

      /// <summary>
      /// Create an Microstation element from a geometry
      /// </summary>
      /// <param name="geometry"></param>
      /// <returns></returns>
      private Bentley.Interop.MicroStationDGN.Element CreatePolygon(NetTopologySuite.Geometries.LineString geometry)
      {
         // Rings with more than 5000 coordinates are split into line elements and chained into an
         // outlined complex shape; smaller rings become a single outlined shape. Fill color is by
         // level in both cases.
         Bentley.Interop.MicroStationDGN.Element element = null;

         List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();

         if (geometry.Coordinates.Count() > 5000)
         {
            List<Bentley.Interop.MicroStationDGN.ChainableElement> l = new List<Bentley.Interop.MicroStationDGN.ChainableElement>();
            // The loop starts at 1 so that the decrement at its top makes the first chunk begin at
            // index 0. Every later chunk steps back one index and starts on the previous chunk's
            // last point, which keeps the chained lines joined. Example with 12000 coordinates:
            // indices 0-4999, 4999-9998 and 9998-11999, three lines. Each chunk holds at least two
            // points.
            for (int i = 1; i < geometry.Coordinates.Count();)
            {
               i--;
               int ctr = 0;
               List<Bentley.Interop.MicroStationDGN.Point3d> po = new List<Bentley.Interop.MicroStationDGN.Point3d>();
               while (ctr < 5000 && i < geometry.Coordinates.Count())
               {
                  NetTopologySuite.Geometries.Coordinate c = geometry.Coordinates[i];
                  // A NaN Z becomes 0.
                  po.Add(App.Point3dFromXYZ(c.X, c.Y, Double.IsNaN(c.Z) ? 0 : c.Z));
                  i++;
                  ctr++;
               }

               Bentley.Interop.MicroStationDGN.Point3d[] lPoints = po.ToArray();
               Bentley.Interop.MicroStationDGN.LineElement lEle = App.CreateLineElement1(null, ref lPoints);

               l.Add(lEle.AsChainableElement());
            }

            Bentley.Interop.MicroStationDGN.ChainableElement[] chainElements = l.ToArray();
            // The complex shape is created outlined, and the fill mode is set again on the result
            // before its fill color is set by level.
            Bentley.Interop.MicroStationDGN.ComplexShapeElement complShpElement = App.CreateComplexShapeElement1(ref chainElements, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined);
            complShpElement.FillMode = Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined;
            complShpElement.FillColor = App.ByLevelColor();
            element = complShpElement;
         }
         else
         {

            foreach (var c in geometry.Coordinates)
            {
               // A NaN Z, as buffer and other 2D geometries produce, becomes 0 here as in the
               // chunked branch.
               points.Add(App.Point3dFromXYZ(c.X, c.Y, Double.IsNaN(c.Z) ? 0 : c.Z));

            }
            var shapevertices = points.ToArray();
            var shapeElement = App.CreateShapeElement1(null, ref shapevertices, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined);
            shapeElement.FillMode = Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeOutlined;
            shapeElement.FillColor = App.ByLevelColor();
            element = shapeElement;
         }
         return element;
      }

      /// <summary>
      /// Removes a raster attachement from the model
      /// </summary>
      /// <param name="name"></param>
      public void RemoveReference(string name)
      {
         try
         {
            // Does nothing when no attachment has that logical name. Host errors are written to
            // the host's message log instead of being thrown.
            var reference = App.ActiveModelReference.Attachments.FindByLogicalName(name);
            if (reference != null)
            {
               App.ActiveModelReference.Attachments.Remove(reference);
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Adds a raster attachement from the model
      /// </summary>
      /// <param name="fileName"></param>
      /// <param name="modelName"></param>
      /// <param name="description"></param>
      public void AddReference(string fileName, string modelName, string description)
      {
         try
         {
            // The logical name is the file-name part of fileName when modelName is empty, and
            // modelName otherwise. An attachment is added only if none has that logical name yet,
            // so repeated calls do not attach twice. A key-in then sets its attach method to
            // georeprojected, addressing it by that logical name.
            if (String.IsNullOrEmpty(modelName))
            {
               var file = Path.GetFileName(fileName);
               if (App.ActiveModelReference.Attachments.FindByLogicalName(file) == null)
               {
                  var att = App.ActiveModelReference.Attachments.AddCoincident(fileName, modelName, file, description, false);
                  att.UpdateOrder = 0;
                  App.CadInputQueue.SendKeyin("reference set attachmethod=georeprojected " + file);
               }
            }
            else
            {
               if (App.ActiveModelReference.Attachments.FindByLogicalName(modelName) == null)
               {
                  var att = App.ActiveModelReference.Attachments.AddCoincident(fileName, modelName, modelName, description, false);
                  att.UpdateOrder = 0;
                  App.CadInputQueue.SendKeyin("reference set attachmethod=georeprojected " + modelName);
               }
            }
            // Settings are saved on every call that gets this far, even when nothing was attached
            // because the logical name already existed.
            App.SaveSettings();
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Event handler
      /// </summary>
      /// <param name="e"></param>
      private void DoCoordinatesystemChanged(HCoordinateSystemChangedEventArgs e)
      {
         // Checking for subscribers first avoids invoking an event that has no handlers.
         if (this.CoordinateSystemChanged != null)
         {
            this.CoordinateSystemChanged(this, e);
         }
      }
      #region IModel implementation

      /// <summary>
      /// Set by Initialize, by ChangeCoordinateSystem when an application element changes, and by
      /// the CurrentCoordinateSystem setter. Only the setter writes the choice back to
      /// MicroStation.
      /// </summary>
      private ICoordinateSystem currentCoordinateSystem;

      /// <summary>
      /// Parent host class
      /// </summary>
      protected Host parentHost;

      /// <summary>
      /// Current coordinate system from the Microstation GCS
      /// </summary>
      public ICoordinateSystem CurrentCoordinateSystem
      {
         get
         {
            return this.currentCoordinateSystem;
         }
         set
         {
            // The comparison is by reference, so assigning an equal but distinct object still
            // counts as a change. Subscribers are notified before MicroStation is updated. An EPSG
            // of "None" deletes the model's GCS; anything else is assigned by name through a
            // key-in. A null value that differs from the current one throws at the EPSG read.
            if (this.currentCoordinateSystem != value)
            {
               this.currentCoordinateSystem = value;

               HCoordinateSystemChangedEventArgs eventArgs = new HCoordinateSystemChangedEventArgs(value);
               DoCoordinatesystemChanged(eventArgs);
               if (this.currentCoordinateSystem.EPSG == "None")
               {
                  HostModel.DeleteGCS(true);
               }
               else
               {
                  this.parentHost.App.CadInputQueue.SendCommand("geocoordinate assign " + this.currentCoordinateSystem.Name, true);
               }
            }
         }
      }

      /// <summary>
      /// Returns the host coordinate system whose Name equals the model's GCS name. The host's
      /// first entry is the fallback when the model has no GCS, when no name matches or when
      /// reading fails, so the host list must hold at least one entry.
      /// </summary>
      public ICoordinateSystem ReadCoordinateSystem()
      {
         try
         {
            var gcs = HostModel.GetGCS(true);
            if (gcs != null)
            {
               foreach (var c in parentHost.CoordinateSystems)
               {
                  if (c.Name == gcs.Name)
                  {
                     return c;
                  }
               }
               return parentHost.CoordinateSystems[0];
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
         return parentHost.CoordinateSystems[0];
      }

      /// <summary>
      /// Reads 24 bytes starting at offset 194 of the element's application data and decodes them
      /// as ASCII. NUL characters are trimmed from both ends, since charsToTrim holds one default
      /// char, '\0'. The text is then matched against the host coordinate system names, with the
      /// first host entry returned when none matches.
      /// </summary>
      private ICoordinateSystem ReadCoordinateSystemBlock(Bentley.Interop.MicroStationDGN.ApplicationElement element)
      {
         char[] charsToTrim = new char[1];

         ASCIIEncoding E = new ASCIIEncoding();
         Bentley.Interop.MicroStationDGN.DataBlock db = element.GetApplicationData();
         db.Offset = 194;
         byte[] buf = new byte[24];
         db.CopyByteArray(ref buf, false);

         string coordinateSystemName = E.GetString(buf).Trim(charsToTrim);

         foreach (var c in this.parentHost.CoordinateSystems)
         {
            if (c.Name == coordinateSystemName)
            {
               return c;
            }
         }
         return parentHost.CoordinateSystems[0];
      }


      /// <summary>
      /// Host class
      /// </summary>
      public Host ParentHost
      {
         get
         {
            return parentHost;
         }
      }

      /// <summary>
      /// Name of the model
      /// </summary>
      public string Name { get; set; }
     
      public event EventHandler<CoordinateSystemChangedEventArgs> CoordinateSystemChanged;
      public event EventHandler<GeometryEventArgs> GeometryAdded;
      public event EventHandler<GeometryEventArgs> GeometryModified;
      public event EventHandler<GeometryEventArgs> GeometryRemoved;

      public event EventHandler<ModelErrorEventArgs> Error;

      /// <summary>
      /// The exception is logged and Error raised only when Error has a subscriber; with none,
      /// nothing is reported.
      /// </summary>
      public void onError(Exception ex, IGeometry geometry, string message)
      {
         if (Error != null)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            Error(this, new HModelErrorEventArgs(geometry, message, MessagePriority.Low));
         }
      }

      /// <summary>
      /// These raisers check for subscribers before invoking. RemoveGeometry raises GeometryRemoved
      /// directly instead of going through OnGeometryRemoved.
      /// </summary>
      public void OnGeometryAdded(HGeometryEventArgs eventArgs)
      {
         if (this.GeometryAdded != null)
         {
            this.GeometryAdded(this, eventArgs);
         }
      }

      public void OnGeometryModified(HGeometryEventArgs eventArgs)
      {
         if (this.GeometryModified != null)
         {
            this.GeometryModified(this, eventArgs);
         }
      }

      public void OnGeometryRemoved(HGeometryEventArgs eventArgs)
      {
         if (this.GeometryRemoved != null)
         {
            this.GeometryRemoved(this, eventArgs);
         }
      }

      /// <summary>
      /// Adds a geometry to the model. The type, feature, level and coordinates are related
      /// to the geometry.
      /// </summary>
      /// <param name="geometry"></param>
      public virtual void AddGeometry(IGeometry geometry)
      {
         // The theme feature wins over the geometry's own feature. When neither applies f stays
         // null, and the single-element creators below then return null without creating anything.
         Feature f = null;
         Bentley.Interop.MicroStationDGN.Element element = null;

         if (geometry.UseTheme)
         {
            f = geometry.ThemeFeature as Feature;
         }
         else if (geometry.HasFeature)
         {
            f = geometry.GeometryFeature as Feature;
         }

         switch (geometry.Type)
         {
            case GeometryType.Point:
               element = AddPoint(geometry, f);
               break;
            case GeometryType.Line:
               element = AddLine(geometry, f);
               break;
            // Multi-part geometries create and save each part themselves, so element stays null
            // for them and is passed on as null below.
            case GeometryType.MultiLine:
               AddMultiLine(geometry, f);
               break;
            case GeometryType.Polygon:
               element = AddPolygon(geometry, f);
               break;
            case GeometryType.MultiPolygon:
               AddMultiPolygon(geometry, f);
               break;
            case GeometryType.Curve:
               element = AddCurve(geometry, f);
               break;
            case GeometryType.Shape:
               element = CreateShape(geometry as IShape, f);
               break;
            case GeometryType.Annotation:
               var a = geometry as IAnnotation;
               // Annotation rotation arrives in degrees and is converted to radians before the
               // text is created; the converted value is written back into the geometry. Example:
               // 90 becomes π/2, about 1.5708.
               a.Rotation = ((2 * Math.PI) * (a.Rotation / 360));
               element = AddAnnotation(a, f);
               break;
         }

         // Transient geometries are handed to the host by ID instead of being saved in the model
         // with their feature and data.
         if (geometry.IsTransient)
         {
            parentHost.AddTransientGeometry(element, geometry.ID);
         }
         else
         {
            SaveElement(geometry, element, f);
         }
      }

      /// <summary>
      /// Adds/Sets the data for an element. It determines the way the data
      /// should be saved due to the DataItemType
      /// </summary>
      /// <param name="element"></param>
      /// <param name="geometry"></param>
      /// <param name="feature"></param>
      public void SetData(Bentley.Interop.MicroStationDGN.Element element, IGeometry geometry, Feature feature)
      {
         // Data is stored according to the root item's DataType: a tag set becomes tags on the
         // element, a database link becomes a linkage, and every other type is written as XML user
         // data. A null Data stores nothing.
         if (geometry.Data != null)
         {
            switch (geometry.Data.DataType)
            {
               case DataItemType.TagSet:
                  // The element is rewritten first; AddTags then adds one hidden tag per child
                  // item of the data.
                  element.Rewrite();
                  AddTags(element, geometry.Data, feature);
                  break;
               case DataItemType.DatabaseLink:
                  int entity = 0;
                  int mslink = 0;
                  // The root item's Name carries the entity number and its Content the mslink. If
                  // either fails to parse as an integer, no link is added and nothing is reported.
                  // Example: Name "12" and Content "345" link entity 12 with mslink 345.
                  if (int.TryParse(geometry.Data.Name, out entity) && int.TryParse(geometry.Data.Content, out mslink))
                  {
                     try
                     {
                        var link = this.App.CreateDatabaseLink(entity, mslink, Bentley.Interop.MicroStationDGN.MsdDatabaseLinkage.msdDatabaseLinkageQuery, true, 1);
                        element.AddDatabaseLink(link);
                        element.Rewrite();
                     }
                     catch (Exception ex)
                     {
                        parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
                     }
                  }

                  break;
               default:
                  SetUserData(element, geometry.Data);
                  break;
            }
         }
      }

      /// <summary>
      /// Creates an Xml string based on the buildup of IDataItems
      /// </summary>
      /// <param name="data"></param>
      /// <returns></returns>
      public string CreateXml(IDataItem data)
      {
         // Writes the item tree through an XmlTextWriter into a StringWriterUTF8 and returns the
         // text collected so far. WriteStartDocument is not called, so no XML declaration is
         // written.
         StringWriterUTF8 stringWriter = new StringWriterUTF8(Encoding.UTF8);
         var xmltextWriter = new XmlTextWriter(stringWriter);

         CreateXml(xmltextWriter, data);

         return stringWriter.ToString();
      }

      /// <summary>
      /// Recursive method that writes a data item and its children
      /// </summary>
      /// <param name="xmltextWriter"></param>
      /// <param name="data"></param>
      private void CreateXml(XmlTextWriter xmltextWriter, IDataItem data)
      {
         // An item with children writes only its children, so its own Content is dropped; a leaf
         // writes its Content as escaped text. Example: item Tags with children A="1" and B="x<y"
         // gives <Tags><A>1</A><B>x&lt;y</B></Tags>.
         xmltextWriter.WriteStartElement(data.Name);
         if (data.Data.Count > 0)
         {
            foreach (var child in data.Data)
            {
               CreateXml(xmltextWriter, child);
            }
         }
         else
         {
            xmltextWriter.WriteString(data.Content);
         }
         xmltextWriter.WriteEndElement();
      }
      
      /// <summary>
      /// Creates and sets user data on the Microstation Element
      /// </summary>
      /// <param name="element"></param>
      /// <param name="data"></param>
      public void SetUserData(Bentley.Interop.MicroStationDGN.Element element, IDataItem data)
      {
         // The XML is encoded as UTF-8 and added as a new user attribute under UserAttributeId,
         // then the element is rewritten so the change is stored. Existing blocks are not removed
         // here, unlike UpdateUserData, and GetXml reads only the first block.
         try
         {
            var xmlString = CreateXml(data);

            // An empty string skips the write.
            if (xmlString != "")
            {
               var userdata = new Bentley.Interop.MicroStationDGN.DataBlock();
               var utf8 = new UTF8Encoding();

               var phm = utf8.GetBytes(xmlString);
               // true copies the byte array into the block; GetXml passes false to copy a block
               // out into an array.
               userdata.CopyByteArray(ref phm, true);
               element.AddUserAttributeData(UserAttributeId, userdata);
               element.Rewrite();
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      public void UpdateUserData(Geometry geometry)
      {
         try
         {
            // Works on the geometry's HostElement, which GetSelectedElements and
            // GetElementsByFence set when they build geometries.
            var xmlString = CreateXml(geometry.Data);

            if (xmlString != "")
            {
               var userdata = new Bentley.Interop.MicroStationDGN.DataBlock();
               var utf8 = new UTF8Encoding();

               var phm = utf8.GetBytes(xmlString);
               userdata.CopyByteArray(ref phm, true);

               int id = UserAttributeId;
               // The entry at index 0 under the same ID is deleted before the new block is added,
               // so GetXml, which reads the first block, sees the new text.
               geometry.HostElement.DeleteUserAttributeData(id, 0);

               geometry.HostElement.AddUserAttributeData(id, userdata);
               geometry.HostElement.Rewrite();
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Creates an Annotation from an IGeometry
      /// </summary>
      /// <param name="geometry"></param>
      /// <param name="element"></param>
      public virtual void CreateAnnotations(IGeometry geometry, Bentley.Interop.MicroStationDGN.Element element)
      {
         // Annotations without a feature are skipped. Text annotations become separate text
         // elements that are saved on their own, with their rotation used as it stands and not
         // converted from degrees. Tag annotations are attached to element using tag definitions
         // from the parent geometry's feature schema, not from the annotation's own feature.
         var annotations = geometry.Geometries;
         foreach (IAnnotation annotation in annotations)
         {
            Feature f = null;

            if (annotation.UseTheme)
            {
               f = annotation.ThemeFeature as Feature;
            }
            else
            {
               f = annotation.GeometryFeature as Feature;
            }

            if (f != null)
            {
               switch (annotation.AnnotationType)
               {
                  case AnnotationContractType.Text:
                     {
                        var e = this.AddAnnotation(annotation, f);
                        if (e != null)
                        {
                           SaveElement(annotation, e, f);
                        }
                        break;
                     }
                  case AnnotationContractType.Tag:
                     // With no element to attach to, tag annotations are dropped.
                     if (element != null)
                     {
                        Feature feature = geometry.GeometryFeature as Feature;
                        this.CreateTag(feature.Schema.TagDefinitions, element, annotation, true);
                     }
                     break;
               }

            }

         }
      }

      /// <summary>
      /// Creates a point element. It is based on the IGeometry with default Microstation Point preporties.
      /// In Microstation it corresponds to a Microstation cell. The orientation of the cell is determined
      /// by the Rotation of the IGeometry. Besides Microstation Point preporities the cell is
      /// created annotations defined in the IGeometry.
      /// </summary>
      /// <param name="geometry">IGeometry with data</param>
      /// <param name="f">Feature preporties</param>
      /// <returns></returns>
      public virtual Bentley.Interop.MicroStationDGN.Element AddPoint(IGeometry geometry, Feature f)
      {
         try
         {
            // Annotations without an origin are placed on the point, and their rotation is
            // converted from degrees to radians. Annotations that already have an origin keep both
            // values unchanged.
            var point = geometry as IPoint;
            var annotations = point.Geometries;
            foreach (IAnnotation annotation in annotations)
            {
               if (annotation.Origin == null)
               {
                  annotation.Origin = new Point(point.X, point.Y);
                  annotation.Rotation = (2 * Math.PI) * (annotation.Rotation / 360);
               }
            }
            // A null feature, or a feature whose CellName is "<None>", creates no element, and
            // null is returned.
            if (f != null && f.CellName != "<None>")
            {
               Bentley.Interop.MicroStationDGN.Point3d p1 = this.NativePoint(point);
               Bentley.Interop.MicroStationDGN.Point3d p2;

               Bentley.Interop.MicroStationDGN.Matrix3d m = App.Matrix3dIdentity();

               Bentley.Interop.MicroStationDGN.CellElement cellElement = null;
               // The cell is scaled by CellScale × Scale × UORsPerMasterUnit / 1000 on both axes.
               // Example: UORsPerMasterUnit 10000 gives conversion 10, so CellScale 1 and Scale
               // 500 give 5000.
               double conversion = (this.HostModel.UORsPerMasterUnit / 1000);

               try
               {
                  // If we use annotation scale or if we are scaling manually
                  if (this.useAnnotationScale)
                  {
                     // Both branches build the same cell. In this one the cell is added to the
                     // model before SetAnnotationScale receives its native element reference; the
                     // other branch only creates the cell and leaves it to the caller.
                     p2 = App.Point3dFromXY((f.CellScale * this.Scale) * conversion, (f.CellScale * this.Scale) * conversion);
                     cellElement = App.CreateCellElement2(f.CellName, ref p1, ref p2, false, ref m);
                     HostModel.AddElement(cellElement);

                     addindkutilities.Engine.SetAnnotationScale((IntPtr)cellElement.MdlElementRef(), this.Scale);

                  }
                  else
                  {
                     p2 = App.Point3dFromXY((f.CellScale * this.Scale) * conversion, (f.CellScale * this.Scale) * conversion);
                     cellElement = App.CreateCellElement2(f.CellName, ref p1, ref p2, false, ref m);

                  }
               }
               catch (Exception ex)
               {
                  // When Error has subscribers, the failure is reported and null returned. Without
                  // subscribers execution continues with cellElement still null, and the next
                  // assignment throws into the outer catch, which logs it.
                  if (Error != null)
                  {
                     parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
                     Error(this, new HModelErrorEventArgs(geometry, "Error creating cell: '" + f.CellName + "'", MessagePriority.Low));
                     return null;
                  }
               }
               // Each symbology property is either by level or taken from the feature, chosen
               // separately by its own ByLevel flag.
               if (f.ByLevelStrokeColor)
               {
                  cellElement.Color = this.App.ByLevelColor();
               }
               else
               {
                  cellElement.Color = f.ElementStrokeColor;
               }
               if (f.ByLevelStrokeStyle)
               {
                  cellElement.LineStyle = this.App.ByLevelLineStyle();
               }
               else
               {
                  cellElement.LineStyle = f.LineStyle;
               }
               if (f.ByLevelStrokeWeight)
               {
                  cellElement.LineWeight = this.App.ByLevelLineWeight();
               }
               else
               {
                  cellElement.LineWeight = f.StrokeWeight;
               }
               cellElement.Transparency = f.Transparency;
               cellElement.DisplayPriority = f.DisplayPriority;
               // If assigning the level throws, the feature creates its level and the assignment
               // is tried once more; a second failure reaches the outer catch.
               try
               {
                  cellElement.Level = f.Level;
               }
               catch
               {
                  f.CreateLevel();
                  cellElement.Level = f.Level;
               }

               return cellElement;
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            if (Error != null)
            {
               Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.Low));
            }
         }
         return null;
      }

      public Bentley.Interop.MicroStationDGN.Element AddCurve(IGeometry geometry, Feature f)
      {
         try
         {
            // A null feature creates nothing and returns null. When the curve has annotations,
            // they are moved to the middle of the segment that reaches half the total length and
            // turned to that segment's direction, the same way AddLine does it.
            if (f != null)
            {
               var curve = geometry as ICurve;

               if (geometry.Geometries.Count() > 0)
               {

                  double dist = 0;
                  double half = 0;

                  int i = 0;
                  IPoint p1 = null;
                  IPoint p2 = null;
                  for (i = 0; i < curve.Points.Count - 1; i++)
                  {
                     p1 = curve.Points[i];
                     p2 = curve.Points[i + 1];
                     half += Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
                  }

                  i = 0;

                  do
                  {
                     p1 = curve.Points[i];
                     p2 = curve.Points[i + 1];
                     dist += Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));

                     i += 1;

                  } while (dist < half / 2);
                  
                  Point halfWay = new Point(((p1.X - p2.X) / 2) + p2.X, ((p1.Y - p2.Y) / 2) + p2.Y);
                  double rotation = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X);
                  double pi2 = Math.PI / 2;
                  if ((-1 * pi2) > rotation || rotation > pi2)
                  {
                     rotation += Math.PI;
                  }

                  // Rotation here is in radians from Atan2 and replaces any annotation rotation,
                  // so no degree conversion applies to these annotations.
                  foreach (IAnnotation annotation in geometry.Geometries)
                  {
                     annotation.Origin = halfWay;
                     annotation.Rotation = rotation;
                  }
               }

               var points = new List<Bentley.Interop.MicroStationDGN.Point3d>();
               foreach (var pt in curve.Points)
               {
                  points.Add(this.NativePoint(pt));
               }

               var vertices = points.ToArray();
               // A curve element is built through all points as given. Unlike AddLine, long point
               // lists are not split, and the level is assigned without the create-and-retry
               // fallback.
               var bspline = App.CreateCurveElement1(null, ref vertices);

               if (f.ByLevelStrokeColor)
               {
                  bspline.Color = this.App.ByLevelColor();
               }
               else
               {
                  bspline.Color = f.ElementStrokeColor;
               }
               if (f.ByLevelStrokeStyle)
               {
                  bspline.LineStyle = this.App.ByLevelLineStyle();
               }
               else
               {
                  bspline.LineStyle = f.LineStyle;
               }
               if (f.ByLevelStrokeWeight)
               {
                  bspline.LineWeight = this.App.ByLevelLineWeight();
               }
               else
               {
                  bspline.LineWeight = f.StrokeWeight;
               }
               bspline.Transparency = f.Transparency;
               bspline.DisplayPriority = f.DisplayPriority;
               bspline.Level = f.Level;

               return bspline;
            }
         }
         catch (Exception ex)
         {

            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            if (Error != null)
            {
               Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.Low));
            }
         }
         return null;
      }

      /// <summary>
      /// Creates a linear element. It is based on the IGeometry with default Microstation Line preporties.
      /// In Microstation it corresponds to a Microstation line element. Besides Microstation Line preporities the 
      /// element is created with annotations defined in the IGeometry.
      /// </summary>
      /// <param name="geometry"></param>
      /// <param name="f"></param>
      /// <returns></returns>
      public virtual Bentley.Interop.MicroStationDGN.Element AddLine(IGeometry geometry, Feature f)
      {
         try
         {
            // Annotation placement runs before the feature check, so annotations are moved even
            // when no element is created.
            var line = geometry as ILine;

            if (line.Geometries.Count() > 0)
            {

               double dist = 0;
               double half = 0;

               int i = 0;
               IPoint p = null;
               IPoint p2 = null;
               // half first accumulates the full 2D length of the line, ignoring Z. The do-loop
               // then walks segments until the running length reaches half of that total, leaving
               // p and p2 on the ends of that segment. Example: (0,0), (10,0), (10,10) has length
               // 20; the first segment already reaches 10, so the midpoint is (5,0) and the
               // rotation 0.
               for (i = 0; i < line.Points.Count - 1; i++)
               {
                  p = line.Points[i];
                  p2 = line.Points[i + 1];
                  half += Math.Sqrt(Math.Pow(p.X - p2.X, 2) + Math.Pow(p.Y - p2.Y, 2));
               }

               i = 0;

               // The line needs at least two points, since the first pass reads Points[1].
               do
               {
                  p = line.Points[i];
                  p2 = line.Points[i + 1];
                  dist += Math.Sqrt(Math.Pow(p.X - p2.X, 2) + Math.Pow(p.Y - p2.Y, 2));

                  //Sqrt((x{first}-x{last})^2 + (y{first} - y{last})^2)

                  i += 1;

               } while (dist < half / 2);
               // halfWay is the middle of the segment found, not the exact point at half the
               // length. With (0,0), (2,0), (20,0) the total is 20 and the walk stops after the
               // second segment, so halfWay is (11,0), while the half-length point is (10,0).
               Point halfWay = new Point(((p.X - p2.X) / 2) + p2.X, ((p.Y - p2.Y) / 2) + p2.Y);
               double rotation = Math.Atan2(p2.Y - p.Y, p2.X - p.X);
               double pi2 = Math.PI / 2;
               // Directions pointing left are turned by half a turn, so the annotation never
               // points into the left half-plane. 3π/4 becomes 7π/4, the same direction as -π/4,
               // and -3π/4 becomes π/4.
               if ((-1 * pi2) > rotation || rotation > pi2)
               {
                  rotation += Math.PI;
               }

               foreach (IAnnotation annotation in geometry.Geometries)
               {
                  annotation.Origin = halfWay;
                  annotation.Rotation = rotation;
               }

            }

            if (f != null)
            {
               if (line.Points.Count > 5000)
               {
                  List<Bentley.Interop.MicroStationDGN.ChainableElement> l = new List<Bentley.Interop.MicroStationDGN.ChainableElement>();
                  // Same chunking as CreatePolygon: chunks of at most 5000 points, each after the
                  // first starting on the previous chunk's last point. Here they are chained into
                  // an open complex string rather than a closed complex shape.
                  for (int i = 1; i < line.Points.Count;)
                  {
                     i--;
                     int ctr = 0;
                     List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();
                     while (ctr < 5000 && i < line.Points.Count)
                     {
                        // NativePoint keeps each point's Z, so the line stays 3D.
                        points.Add(this.NativePoint(line.Points[i]));
                        i++;
                        ctr++;
                     }

                     Bentley.Interop.MicroStationDGN.Point3d[] vertices = points.ToArray();
                     Bentley.Interop.MicroStationDGN.LineElement bspline = App.CreateLineElement1(null, ref vertices);

                     l.Add(bspline.AsChainableElement());
                  }

                  Bentley.Interop.MicroStationDGN.ChainableElement[] chainElements = l.ToArray();
                  Bentley.Interop.MicroStationDGN.ComplexStringElement shapeElement = App.CreateComplexStringElement1(ref chainElements);


                  if (f.ByLevelStrokeColor)
                  {
                     shapeElement.Color = this.App.ByLevelColor();
                  }
                  else
                  {
                     shapeElement.Color = f.ElementStrokeColor;
                  }
                  if (f.ByLevelStrokeStyle)
                  {
                     shapeElement.LineStyle = this.App.ByLevelLineStyle();
                  }
                  else
                  {
                     shapeElement.LineStyle = f.LineStyle;
                  }
                  if (f.ByLevelStrokeWeight)
                  {
                     shapeElement.LineWeight = this.App.ByLevelLineWeight();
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

                  return shapeElement;

               }
               else
               {
                  List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();
                  foreach (var pt in line.Points)
                  {
                     points.Add(this.NativePoint(pt));
                  }

                  Bentley.Interop.MicroStationDGN.Point3d[] vertices = points.ToArray();
                  Bentley.Interop.MicroStationDGN.LineElement lineElement = null;
                  // A failing line creation returns null only when Error has subscribers.
                  // Otherwise lineElement stays null, and the following assignment throws into the
                  // outer catch.
                  try
                  {
                     lineElement = App.CreateLineElement1(null, ref vertices);

                  }
                  catch (Exception ex)
                  {
                     if (Error != null)
                     {
                        Error(this, new HModelErrorEventArgs(geometry, "Error creating line", MessagePriority.Low));
                        parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
                        return null;
                     }
                  }

                  if (f.ByLevelStrokeColor)
                  {
                     lineElement.Color = this.App.ByLevelColor();
                  }
                  else
                  {
                     lineElement.Color = f.ElementStrokeColor;
                  }
                  if (f.ByLevelStrokeStyle)
                  {
                     lineElement.LineStyle = this.App.ByLevelLineStyle();
                  }
                  else
                  {
                     lineElement.LineStyle = f.LineStyle;
                  }
                  if (f.ByLevelStrokeWeight)
                  {
                     lineElement.LineWeight = this.App.ByLevelLineWeight();
                  }
                  else
                  {
                     lineElement.LineWeight = f.StrokeWeight;
                  }
                  lineElement.Transparency = f.Transparency;
                  lineElement.DisplayPriority = f.DisplayPriority;
                  try
                  {
                     lineElement.Level = f.Level;
                  }
                  catch
                  {
                     f.CreateLevel();
                     lineElement.Level = f.Level;
                  }

                  return lineElement;
               }
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            if (Error != null)
            {
               Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.Low));
            }
         }
         return null;
      }

      public void AddMultiLine(IGeometry geometry, Feature f)
      {
         try
         {
            // Each part gets the multi-line's Data and is created and saved as a separate element,
            // so every part carries its own copy of the data. An exception in one part stops the
            // remaining parts.
            var ml = geometry as IMultiLine;
            foreach (ILine line in ml.Lines)
            {
               line.Data = geometry.Data;
               Bentley.Interop.MicroStationDGN.Element e = AddLine(line, f);
               SaveElement(line, e, f);
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            if (Error != null)
            {
               Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.Low));
            }
         }
      }

      /// <summary>
      /// Creates an Microstation element from a geometry polygon
      /// </summary>
      /// <param name="geometry"></param>
      /// <param name="f"></param>
      /// <returns></returns>
      public virtual Bentley.Interop.MicroStationDGN.Element AddPolygon(IGeometry geometry, Feature f)
      {
         try
         {
            if (f != null)
            {
               // A null feature creates nothing and returns null. The returned element is either a
               // single shape or a cell grouping several shapes, and its annotation anchor is a
               // centroid.
               var polygon = geometry as IPolygon;
               List<Bentley.Interop.MicroStationDGN.Element> shapes = new List<Bentley.Interop.MicroStationDGN.Element>();

               List<Bentley.Interop.MicroStationDGN.Element> outerBoundaries = new List<Bentley.Interop.MicroStationDGN.Element>();
               Bentley.Interop.MicroStationDGN.Element final = null;
               Bentley.Interop.MicroStationDGN.Point3d add = App.Point3dZero();

               // Disjoint polygon - Polygon with more than one shape

               if (polygon.Shapes.Count > 1)
               {
                  // Every shape is created through CreateShape, which flags non-outer shapes as
                  // holes. Outer boundaries go first in the cell, then the rest, each group in
                  // input order; the annotation anchor is the centroid of the last outer boundary.
                  List<Bentley.Interop.MicroStationDGN.Element> elements = new List<Bentley.Interop.MicroStationDGN.Element>();
                  Bentley.Interop.MicroStationDGN.Point3d point = App.Point3dFromXY(0, 0);

                  foreach (var shape in polygon.Shapes)
                  {

                     Bentley.Interop.MicroStationDGN.Element element = CreateShape(shape, f);


                     if (shape.IsOuterBoundary)
                     {
                        outerBoundaries.Add(element);
                        add = element.AsClosedElement().Centroid();
                     }
                     else
                     {
                        shapes.Add(element);
                     }
                  }

                  elements.AddRange(outerBoundaries);
                  elements.AddRange(shapes);

                  Bentley.Interop.MicroStationDGN.Element[] e = elements.ToArray();
                  // The unnamed cell is placed with origin (0,0). Its level, transparency and
                  // display priority come from the feature, while stroke and fill stay on the
                  // member shapes.
                  Bentley.Interop.MicroStationDGN.CellElement cellElement = App.CreateCellElement1(null, ref e, ref point, false);
                  try
                  {
                     cellElement.Level = f.Level;
                  }
                  catch
                  {
                     f.CreateLevel();
                     cellElement.Level = f.Level;
                  }
                  cellElement.Transparency = f.Transparency;
                  cellElement.DisplayPriority = f.DisplayPriority;
                  final = cellElement;
               }
               else
               {
                  final = CreateShape(polygon.Shapes[0], f);

                  // The centroid of the single shape anchors the annotations. If the host cannot
                  // compute it, the centre of the geometry's bounding box is used with Z 0.
                  // Example: box (0,0)-(10,4) gives (5,2).
                  Bentley.Interop.MicroStationDGN.ClosedElement ce = final.AsClosedElement();
                  try
                  {
                     add = ce.Centroid();
                  }
                  catch
                  {
                     add = new Bentley.Interop.MicroStationDGN.Point3d
                     {
                        X = (geometry.BoundingBox.High.X + geometry.BoundingBox.Low.X) / 2,
                        Y = (geometry.BoundingBox.High.Y + geometry.BoundingBox.Low.Y) / 2,
                        Z = 0
                     };
                  }
               }

               // Every annotation of the polygon is moved to the anchor, and its rotation is
               // converted from degrees to radians.
               foreach (IAnnotation annotation in polygon.Geometries)
               {
                  Point p = new Point(add.X, add.Y);
                  annotation.Origin = p;
                  annotation.Rotation = (2 * Math.PI) * (annotation.Rotation / 360);
               }

               return final;
            }


         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            if (Error != null)
            {
               Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.Low));
            }
         }
         return null;
      }

      /// <summary>
      /// The first solids sub-elements of the cell are marked Solid. The rest are marked not Solid,
      /// and their Transparency property is set to 1 when the element reads 0.0 and to 0 otherwise.
      /// A value of 0 or less changes nothing. A value above the sub-element count makes the
      /// indexing throw, which is caught and logged after the earlier sub-elements were already
      /// changed.
      /// </summary>
      public void SetSolidsAndHoles(Bentley.Interop.MicroStationDGN.Element Ele, int solids)
      {
         try
         {
            if (solids > 0)
            {
               List<Bentley.Interop.MicroStationDGN.Element> inner = new List<Bentley.Interop.MicroStationDGN.Element>(Ele.AsCellElement().GetSubElements().BuildArrayFromContents());
               for (int i = 0; i < solids; i++)
               {
                  var prph = App.CreatePropertyHandler(inner[i]);
                  prph.SelectByAccessString("Solid");
                  object val = true;
                  prph.SetValue(ref val);
               }

               for (int i = solids; i < inner.Count; i++)
               {
                  var prph = App.CreatePropertyHandler(inner[i]);

                  prph.SelectByAccessString("Solid");
                  object val = false;
                  prph.SetValue(ref val);
                  prph.SelectByAccessString("Transparency");
                  if (inner[i].Transparency == 0.0)
                  {
                     val = 1;
                  }
                  else
                  {
                     val = 0;
                  }
                  prph.SetValue(ref val);
               }
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Creates an Microstation element from a geometry multipolygon
      /// </summary>
      /// <param name="geometry"></param>
      /// <param name="feature"></param>
      public virtual void AddMultiPolygon(IGeometry geometry, Feature feature)
      {
         try
         {
            // A null feature adds nothing. Each polygon receives the multi-polygon's Data and is
            // created and saved on its own, so the parts become separate elements rather than one
            // cell.
            if (feature != null)
            {
               var mp = geometry as IMultiPolygon;

               foreach (IPolygon polygon in mp.Polygons)
               {
                  polygon.Data = geometry.Data;
                  Bentley.Interop.MicroStationDGN.Element e = AddPolygon(polygon, feature);

                  SaveElement(polygon, e, feature);
               }

            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
            if (Error != null)
            {
               Error(this, new HModelErrorEventArgs(geometry, ex.Message, MessagePriority.Low));
            }
         }
      }

      /// <summary>
      /// Removes a Microstation element from the geometry caches
      /// </summary>
      /// <param name="element"></param>
      public void RemoveGeometry(Bentley.Interop.MicroStationDGN.Element element)
      {
         // Called for deletions reported by change tracking. It removes both directions of the
         // mapping so the two caches stay consistent; an element that was never cached is ignored.
         if (this.cacheElement.ContainsKey(element.ID))
         {
            Guid id = cacheElement[element.ID];
            if (this.cacheGeometry.ContainsKey(id))
            {
               cacheGeometry.Remove(id);
            }
            cacheElement.Remove(element.ID);
         }
      }

      public void RemoveTransientGeometry(Guid id)
      {
         parentHost.RemoveTransientGeometry(id);
      }

      /// <summary>
      /// Finds and removes a specific geometry in the model based on the unique Guid
      /// </summary>
      /// <param name="geometry"></param>
      public virtual void RemoveGeometry(IGeometry geometry)
      {
         try
         {
            // Transient geometries are passed back to the host. Multi-lines and multi-polygons are
            // removed part by part through recursion, because each part was saved under its own
            // ID.
            if (geometry.IsTransient)
            {
               parentHost.RemoveTransientGeometry(geometry.ID);
            }
            else if (geometry.Type == GeometryType.MultiLine)
            {
               foreach (ILine line in (geometry as IMultiLine).Lines)
               {
                  this.RemoveGeometry(line);
               }
            }
            else if (geometry.Type == GeometryType.MultiPolygon)
            {
               foreach (IPolygon polygon in (geometry as IMultiPolygon).Polygons)
               {
                  this.RemoveGeometry(polygon);
               }
            }
            else
            {
               // Child geometries, such as annotations saved as text elements, are removed first,
               // each by its own ID.
               foreach (IGeometry geom in geometry.Geometries)
               {
                  this.RemoveGeometry(geom);
               }

               // A point without a GeometryFeature is left in the model; only its children were
               // removed above. Anything else is removed only if its ID is in the cache.
               if (geometry.GeometryFeature != null || geometry.Type != GeometryType.Point)
               {
                  if (this.cacheGeometry.ContainsKey(geometry.ID))
                  {
                     Bentley.Interop.MicroStationDGN.ModelReference model = this.HostModel;

                     Bentley.Interop.MicroStationDGN.Element element;

                     long id = this.cacheGeometry[geometry.ID];

                     // The element is fetched by its cached ID, both cache entries are dropped,
                     // and only then is the element removed from the model.
                     element = model.GetElementByID(ref id);

                     this.cacheGeometry.Remove(geometry.ID);
                     this.cacheElement.Remove(element.ID);

                     HostModel.RemoveElement(element);

                     if (this.GeometryRemoved != null)
                     {
                        this.GeometryRemoved(this, new HGeometryEventArgs(geometry));
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Creates a Microstation point based on a geometry point
      /// </summary>
      /// <param name="point"></param>
      /// <returns></returns>
      public Bentley.Interop.MicroStationDGN.Point3d NativePoint(IPoint point)
      {
         // Z is kept, unlike Point3dFromXY used elsewhere in this class, which sets it to 0.
         return App.Point3dFromXYZ(point.X, point.Y, point.Z);
      }

      /// <summary>
      /// Adds the data items as tags on a Microstation element
      /// </summary>
      /// <param name="element"></param>
      /// <param name="data"></param>
      /// <param name="feature"></param>
      public void AddTags(Bentley.Interop.MicroStationDGN.Element element, IDataItem data, Feature feature)
      {
         try
         {
            // Get all tag definitions
            
            Bentley.Interop.MicroStationDGN.TagDefinitions allTagDefinitions = feature.Schema.TagDefinitions;
            
            // Each child of data becomes one hidden tag whose definition is found by the child's
            // Name in the feature schema; children without a matching definition are skipped. Only
            // Content of the first-level children is read, and deeper children are ignored.
            foreach (IDataItem dataitem in data.Data)
            {

               // Find the tag definition with the name corresponding with the data items name
               Bentley.Interop.MicroStationDGN.TagDefinition tagDefinition = allTagDefinitions.Find(dataitem.Name);

               // If the tag definition is not null
               if (tagDefinition != null)
               {
                  // Add a tag element to the Microstation element based on the tag definition
                  Bentley.Interop.MicroStationDGN.TagElement tagElement = element.AddTag(tagDefinition);

                  // Set the value of the tag element
                  tagElement.Value = dataitem.Content;

                  // Hide the tag element
                  tagElement.IsHidden = true;


                  // Set the level to tag element
                  try
                  {
                     tagElement.Level = feature.Level;
                  }
                  catch
                  {
                     feature.CreateLevel();
                     tagElement.Level = feature.Level;
                  }


                  // Each tag is rewritten after its level is set so the change is stored.
                  tagElement.Rewrite();
               }
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }

      }

      public void CreateTag(Bentley.Interop.MicroStationDGN.TagDefinitions TagDefs, Bentley.Interop.MicroStationDGN.Element element, IAnnotation annotation, bool native)
      {
         Bentley.Interop.MicroStationDGN.TagElement tagElement = null;

         Feature feature;

         if (annotation.UseTheme)
         {
            feature = annotation.ThemeFeature as Feature;
         }
         else
         {
            feature = annotation.GeometryFeature as Feature;
         }

         // The definition is found by the annotation's Name in the TagDefs supplied by the caller.
         // The style, though, comes from the annotation's theme feature or its own feature.
         Bentley.Interop.MicroStationDGN.TagDefinition tagDefinition = TagDefs[annotation.Name];

         tagElement = element.AddTag(tagDefinition);
         tagElement.Value = annotation.Content;
         tagElement.IsHidden = !annotation.Visible;
         tagElement.Level = feature.Level;

         // Height, width and offset are multiplied by Scale here whether or not annotation scale
         // is in use. Example: Height 2.5 with Scale 500 gives 1250.
         tagElement.Height = feature.Height * Scale;
         tagElement.Width = feature.Width * Scale;
         tagElement.Color = feature.ElementStrokeColor;
         tagElement.Font = feature.TextFont;
         tagElement.Justification = feature.TextJustification;

         Bentley.Interop.MicroStationDGN.Point3d dispoint = App.Point3dFromXY((feature.OffsetX * Scale), (feature.OffsetY * Scale));
         // The origin is captured before the move, so the rotation turns the already offset tag
         // about its original anchor. An offset of (10,0) rotated by π/2 ends up at (0,10) from
         // that anchor, both times Scale.
         Bentley.Interop.MicroStationDGN.Point3d tagAbsoluteOrigin = tagElement.Origin;
         tagElement.Move(ref dispoint);
         tagElement.RotateAboutZ(ref tagAbsoluteOrigin, annotation.Rotation);
         tagElement.Transparency = feature.Transparency;
         tagElement.DisplayPriority = feature.DisplayPriority;
         tagElement.Rewrite();
         // The annotation scale is applied after Rewrite, through the tag's native element
         // reference.
         if (this.useAnnotationScale)
         {
            addindkutilities.Engine.SetAnnotationScale((IntPtr)tagElement.MdlElementRef(), this.Scale);
         }
      }

      /// <summary>
      /// Creates an element of type Text based on a geometry annotation
      /// </summary>
      /// <param name="geometry"></param>
      /// <param name="feature"></param>
      /// <returns></returns>
      public virtual Bentley.Interop.MicroStationDGN.Element AddAnnotation(IGeometry geometry, Feature feature)
      {
         try
         {
            if (feature != null)
            {
               // Rotation is taken in radians as it stands on the annotation. AddGeometry and
               // AddPoint convert from degrees beforehand, while AddLine and AddCurve store
               // radians directly.
               IAnnotation a = geometry as IAnnotation;
               Bentley.Interop.MicroStationDGN.TextElement textElement = null;
               Bentley.Interop.MicroStationDGN.Point3d origin = this.NativePoint(a.Origin);
               double rotation = a.Rotation;

               Bentley.Interop.MicroStationDGN.Matrix3d matrix = App.Matrix3dFromAxisAndRotationAngle(2, rotation);
               textElement = App.CreateTextElement1(null, a.Content, ref origin, ref matrix);

               try
               {
                  textElement.Level = feature.Level;
               }
               catch
               {
                  feature.CreateLevel();
                  textElement.Level = feature.Level;
               }
               textElement.Transparency = feature.Transparency;
               textElement.DisplayPriority = feature.DisplayPriority;
               // Without a text style the size comes from the feature: unscaled when the model
               // uses annotation scale, otherwise multiplied by Scale (Height 2 at Scale 1000
               // gives 2000). A feature text style replaces all of this, including color and
               // justification.
               if (feature.TextStyle == null)
               {
                  if (this.useAnnotationScale)
                  {
                     textElement.TextStyle.Height = feature.Height;
                     textElement.TextStyle.Width = feature.Width;
                  }
                  else
                  {
                     textElement.TextStyle.Height = feature.Height * Scale;
                     textElement.TextStyle.Width = feature.Width * Scale;
                  }

                  textElement.TextStyle.Color = feature.ElementStrokeColor;
                  textElement.TextStyle.Justification = feature.TextJustification;
               }
               else
               {
                  textElement.TextStyle = feature.TextStyle;
               }

               return textElement;
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
         return null;
      }

      /// <summary>
      /// Creates a shape element in Microstation based on a geometry shape
      /// </summary>
      /// <param name="shape"></param>
      /// <param name="f"></param>
      /// <returns></returns>
      public virtual Bentley.Interop.MicroStationDGN.Element CreateShape(IShape shape, Feature f)
      {
         try
         {
            if (f != null)
            {
               // More than 5000 points are chunked as in CreatePolygon and chained into a complex
               // shape; fewer give one shape element. Both paths apply the feature's fill mode,
               // fill color and stroke properties, and also its pattern with an identity matrix
               // when PatternMode is not None.
               if (shape.Points.Count > 5000)
               {
                  List<Bentley.Interop.MicroStationDGN.ChainableElement> l = new List<Bentley.Interop.MicroStationDGN.ChainableElement>();
                  for (int i = 1; i < shape.Points.Count;)
                  {
                     i--;
                     int ctr = 0;
                     List<Bentley.Interop.MicroStationDGN.Point3d> chunk = new List<Bentley.Interop.MicroStationDGN.Point3d>();
                     while (ctr < 5000 && i < shape.Points.Count)
                     {
                        chunk.Add(this.NativePoint(shape.Points[i]));
                        i++;
                        ctr++;
                     }

                     Bentley.Interop.MicroStationDGN.Point3d[] chunkVertices = chunk.ToArray();
                     Bentley.Interop.MicroStationDGN.LineElement bspline = App.CreateLineElement1(null, ref chunkVertices);

                     l.Add(bspline.AsChainableElement());
                  }

                  Bentley.Interop.MicroStationDGN.ChainableElement[] chainElements = l.ToArray();
                  // The complex shape is created with the active fill mode and then switched to
                  // the feature's mode.
                  Bentley.Interop.MicroStationDGN.ComplexShapeElement shapeElement = App.CreateComplexShapeElement1(ref chainElements, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeUseActive);
                  shapeElement.FillMode = f.HostFillMode;
                  shapeElement.FillColor = f.ElementFillColor;
                  if (f.ByLevelStrokeColor)
                  {
                     shapeElement.Color = this.App.ByLevelColor();
                  }
                  else
                  {
                     shapeElement.Color = f.ElementStrokeColor;
                  }
                  if (f.ByLevelStrokeStyle)
                  {
                     shapeElement.LineStyle = this.App.ByLevelLineStyle();
                  }
                  else
                  {
                     shapeElement.LineStyle = f.LineStyle;
                  }
                  if (f.ByLevelStrokeWeight)
                  {
                     shapeElement.LineWeight = this.App.ByLevelLineWeight();
                  }
                  else
                  {
                     shapeElement.LineWeight = f.StrokeWeight;
                  }

                  if (f.PatternMode != PatternModeEnum.None)
                  {
                     Bentley.Interop.MicroStationDGN.Matrix3d m = App.Matrix3dIdentity();
                     shapeElement.SetPattern(f.Pattern, ref m);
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

                  Bentley.Interop.MicroStationDGN.Element final = shapeElement;
                  // Non-outer shapes are flagged as holes through SetSolidHole with 1. AddPolygon
                  // depends on this flag when it groups shapes into a cell.
                  if (!shape.IsOuterBoundary)
                  {
                     int i = 1;
                     MDL.SetSolidHole(ref final, ref i);
                  }

                  return final;
               }

               List<Bentley.Interop.MicroStationDGN.Point3d> points = new List<Bentley.Interop.MicroStationDGN.Point3d>();
               foreach (var pt in shape.Points)
               {
                  points.Add(this.NativePoint(pt));
               }

               Bentley.Interop.MicroStationDGN.Point3d[] vertices = points.ToArray();
               // As in the chunked branch, the shape is created with the active fill mode and then
               // given the feature's mode.
               Bentley.Interop.MicroStationDGN.ShapeElement bsplineCurve = App.CreateShapeElement1(null, ref vertices, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeUseActive);
               bsplineCurve.FillMode = f.HostFillMode;
               if (f.ByLevelStrokeColor)
               {
                  bsplineCurve.Color = this.App.ByLevelColor();
               }
               else
               {
                  bsplineCurve.Color = f.ElementStrokeColor;
               }

               bsplineCurve.FillColor = f.ElementFillColor;
               if (f.ByLevelStrokeStyle)
               {
                  bsplineCurve.LineStyle = this.App.ByLevelLineStyle();
               }
               else
               {
                  bsplineCurve.LineStyle = f.LineStyle;
               }
               if (f.ByLevelStrokeWeight)
               {
                  bsplineCurve.LineWeight = this.App.ByLevelLineWeight();
               }
               else
               {
                  bsplineCurve.LineWeight = f.StrokeWeight;
               }
               bsplineCurve.Transparency = f.Transparency;
               bsplineCurve.DisplayPriority = f.DisplayPriority;

               try
               {
                  bsplineCurve.Level = f.Level;
               }
               catch
               {
                  f.CreateLevel();
                  bsplineCurve.Level = f.Level;
               }

               if (f.PatternMode != PatternModeEnum.None)
               {
                  Bentley.Interop.MicroStationDGN.Matrix3d m = App.Matrix3dIdentity();
                  bsplineCurve.SetPattern(f.Pattern, ref m);
               }


               Bentley.Interop.MicroStationDGN.Element final2 = bsplineCurve;
               // Same hole flag as in the chunked branch, so both paths behave alike inside
               // AddPolygon.
               if (!shape.IsOuterBoundary)
               {
                  int i = 1;
                  MDL.SetSolidHole(ref final2, ref i);
               }

               return final2;
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
         return null;
      }

      /// <summary>
      /// Highlights the element corresponding to the geometry
      /// </summary>
      /// <param name="geometry"></param>
      public void Highlight(IGeometry geometry)
      {
         // Earlier highlights are cleared first. Element IDs come from cacheGeometry. A geometry,
         // or a part of a multi-geometry, that was never saved to this model is not in the cache,
         // and the indexer then throws KeyNotFoundException to the caller, since there is no catch
         // here.
         ClearHighLight();

         Bentley.Interop.MicroStationDGN.Element element;

         if (geometry.Type == GeometryType.MultiPolygon)
         {
            foreach (IPolygon polygon in (geometry as IMultiPolygon).Polygons)
            {
               long id = this.cacheGeometry[polygon.ID];
               element = this.HostModel.GetElementByID(ref id);
               element.IsHighlighted = true;
               lastHighLight.Add(element);
            }
         }
         else if (geometry.Type == GeometryType.MultiLine)
         {
            foreach (ILine line in (geometry as IMultiLine).Lines)
            {
               long id = this.cacheGeometry[line.ID];
               Bentley.Interop.MicroStationDGN.Element element2 = this.HostModel.GetElementByID(ref id);
               element2.IsHighlighted = true;
               lastHighLight.Add(element2);
            }
         }
         else
         {
            long id = this.cacheGeometry[geometry.ID];
            Bentley.Interop.MicroStationDGN.Element element2 = HostModel.GetElementByID(ref id);
            element2.IsHighlighted = true;
            lastHighLight.Add(element2);

         }
      }

      /// <summary>
      /// Clears the highlighted element in the model
      /// </summary>
      public void ClearHighLight()
      {
         try
         {
            // Exceptions while resetting highlight are swallowed, and the list is emptied in any
            // case.
            foreach (Bentley.Interop.MicroStationDGN.Element element in lastHighLight)
            {
               element.IsHighlighted = false;
            }
         }
         catch
         {
         }
         lastHighLight.Clear();
      }
      
      /// <summary>
      /// Gets all selected geometries in the Microstation model
      /// </summary>
      /// <returns></returns>
      public IList<IGeometry> GetSelectedElements()
      {
         List<IGeometry> geometries = new List<IGeometry>();
         try
         {
            // done holds IDs already turned into geometries, so an element selected together with
            // its own tags yields one geometry.
            List<long> done = new List<long>();

            // Get all elements selected in the Microstation model

            Bentley.Interop.MicroStationDGN.Element[] selected = HostModel.GetSelectedElements().BuildArrayFromContents();
            int step = (selected.Length / 100);
            int nextPercentage = step;
            // step is one hundredth of the count, raised to at least 1; nextPercentage advances by
            // step each time i reaches it.
            if(step==0){step=1;}
            for(int i=0; i<selected.Length; i++){
               Geometry geometry = null;

               // Iterate over the selected elements
                 Bentley.Interop.MicroStationDGN.Element selectedElement = selected[i] as Bentley.Interop.MicroStationDGN.Element;

                 // As long as its a graphical Element 

                 if (selectedElement.IsGraphical)
                 {
                     // The feature's stroke settings are read before a tag is swapped for its base
                     // element. For a selected tag they therefore describe the tag, not the
                     // element it belongs to.
                     Feature f = new Feature(this.parentHost);
                     f.StrokeColor = parentHost.GetStringFromColor(selectedElement.Color);
                     f.StrokeWeight = selectedElement.LineWeight;
                     f.StrokeStyle = selectedElement.LineStyle.Name;
                     f.Transparency = selectedElement.Transparency;
                     if (selectedElement.IsTagElement())
                     {
                        selectedElement = (selectedElement as Bentley.Interop.MicroStationDGN.TagElement).BaseElement as Bentley.Interop.MicroStationDGN.Element;
                     }
                     if (!done.Contains(selectedElement.ID))
                     {

                        done.Add(selectedElement.ID);
                        // Plain shapes become a polygon with one outer shape. Cells become a
                        // polygon only when every sub-element is a shape, with holes taken from
                        // IsHole; a cell with any other sub-element becomes a point at its origin.
                        // Other element types give no geometry, but their IDs are still recorded
                        // in done.
                        if (selectedElement.IsShapeElement())
                        {
                           Bentley.Interop.MicroStationDGN.ShapeElement shape = selectedElement.AsShapeElement();

                           Shape s = new Shape(this.parentHost);
                           foreach (var point in shape.GetVertices())
                           {
                              Point p = new Point(point.X, point.Y, point.Z);
                              s.Points.Add(p);
                           }
                           s.IsOuterBoundary = true;
                           s.HostElement = shape;
                           f.FillColor = parentHost.GetStringFromColor(shape.FillColor);
                           geometry = new Polygon(this.parentHost) { Shapes = { s } };

                        }
                        else if (selectedElement.IsCellElement())
                        {
                           Bentley.Interop.MicroStationDGN.CellElement shape = selectedElement.AsCellElement();
                           Bentley.Interop.MicroStationDGN.ElementEnumerator shapes = shape.GetSubElements();

                           IList<IShape> geometries2 = new List<IShape>();
                           bool isShape = true;

                           while (shapes.MoveNext())
                           {
                              if (shapes.Current.IsShapeElement())
                              {


                                 Bentley.Interop.MicroStationDGN.ShapeElement element = shapes.Current.AsShapeElement();

                                 Shape item = new Shape(this.parentHost);

                                 foreach (var point in element.GetVertices())
                                 {
                                    Point p = new Point(point.X, point.Y, point.Z);
                                    item.Points.Add(p);
                                 }

                                 item.HostElement = element;

                                 geometries2.Add(item);
                                 if (element.IsHole)
                                 {
                                    item.IsOuterBoundary = false;
                                 }
                                 else
                                 {
                                    item.IsOuterBoundary = true;
                                    // With several outer shapes, the fill color of the last one
                                    // read remains.
                                    f.FillColor = parentHost.GetStringFromColor(element.FillColor);
                                 }
                              }
                              else
                              {
                                 isShape = false;
                              }
                           }
                           if (isShape)
                           {
                              geometry = new Polygon(this.parentHost) { Shapes = geometries2 };
                           }
                           else
                           {
                              geometry = new Point(this.parentHost, shape.Origin.X, shape.Origin.Y);
                           }

                        }

                        if (geometry != null)
                        {
                           // Data comes from tags when the element has any. Otherwise it comes
                           // from the XML user data through GetXml, and only if that leaves Data
                           // null, from database links.
                           geometry.HostElement = selectedElement;
                           // Add Attriubutes

                           if (selectedElement.HasAnyTags)
                           {
                              foreach (Bentley.Interop.MicroStationDGN.TagElement tag in selectedElement.GetTags())
                              {
                                 Annotation a = new Annotation() { AnnotationType = AnnotationContractType.Tag, Name = tag.TagDefinitionName };

                                 if (tag.Value == null)
                                 {
                                    a.Content = "";
                                 }
                                 else if (tag.Value.GetType() == typeof(double))
                                 {

                                    // Double tag values are formatted with '.' as decimal
                                    // separator, so the text is the same under any current
                                    // culture; other values use their own ToString.
                                    System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
                                    format.NumberDecimalSeparator = ".";
                                    format.NumberGroupSeparator = ",";
                                    a.Content = Convert.ToString(tag.Value, format);
                                 }
                                 else
                                 {
                                    a.Content = tag.Value.ToString();
                                 }
                                 geometry.Geometries.Add(a);
                              }
                              // The same tags are also collected as a TagSet data item, which
                              // SetData would write back as tags.
                              DataItem data = new DataItem("Tags", "", DataItemType.TagSet);
                              foreach (Bentley.Interop.MicroStationDGN.TagElement tag in selectedElement.GetTags())
                              {
                                 DataItem di = new DataItem(tag);

                                 data.Data.Add(di);
                              }
                              geometry.Data = data;
                           }
                           else
                           {
                              geometry.GetXml();
                              if (geometry.Data == null)
                              {
                                 if (selectedElement.HasAnyDatabaseLinks(0, 0))
                                 {
                                    DataItem data = new DataItem("Links", "", DataItemType.Data);
                                    foreach (Bentley.Interop.MicroStationDGN.DatabaseLink link in selectedElement.GetDatabaseLinks(0, 0))
                                    {
                                       // Information links become DatabaseLink items and the
                                       // others FeatureLink items, with the entity number as Name
                                       // and the mslink as Content.
                                       if (link.IsInformation)
                                       {
                                          data.Data.Add(new DataItem(link.EntityNumber.ToString(), link.Mslink.ToString(), DataItemType.DatabaseLink));
                                       }
                                       else
                                       {
                                          data.Data.Add(new DataItem(link.EntityNumber.ToString(), link.Mslink.ToString(), DataItemType.FeatureLink));
                                       }
                                    }
                                    geometry.Data = data;
                                 }
                              }

                           }
                           
                           // Subscribing to DataChanged makes later edits to the geometry's data
                           // rewrite the element's XML user data through shape_DataChanged.
                           geometry.DataChanged += new EventHandler<GeometryEventArgs>(this.shape_DataChanged);
                           geometry.GeometryFeature = f;
                           geometries.Add(geometry);
                        }

                    }
                    if (i == nextPercentage)
                    {
                        nextPercentage += step;
                    }
                }
            }
         }
         catch (Exception ex)
         {
            // Any exception ends the loop; geometries built before it are still returned.
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
         return geometries;
      }

      public IList<IGeometry> GetElementsByFence()
      {
         // Returns an empty list when no fence is defined. Unlike GetSelectedElements there is no
         // catch here, and elements without tags take their data only from GetXml, with no
         // database-link fallback.
         List<IGeometry> geometries = new List<IGeometry>();
         List<long> done = new List<long>();
         if (this.App.ActiveDesignFile.Fence.IsDefined)
         {
            

            Bentley.Interop.MicroStationDGN.Element[] selected = this.App.ActiveDesignFile.Fence.GetContents(false, false).BuildArrayFromContents();
            int step = (selected.Length / 100);
            int nextPercentage = step;
            if (step == 0) { step = 1; }
            for (int i = 0; i < selected.Length; i++)
            {
                Geometry geometry = null;
                Bentley.Interop.MicroStationDGN.Element selectedElement = selected[i] as Bentley.Interop.MicroStationDGN.Element;

                // Elements from other models and references are read again through their own model
                // reference by ID, so that model's properties and tags are used.
                if (!selectedElement.ModelReference.IsActive)
                {
                    long id = selectedElement.ID;
                    Bentley.Interop.MicroStationDGN.ModelReference model = selectedElement.ModelReference;
                    selectedElement = model.GetElementByID(ref id);
                }


                Feature f = new Feature(this.parentHost);
                f.StrokeColor = parentHost.GetStringFromColor(selectedElement.Color);
                f.StrokeWeight = selectedElement.LineWeight;
                f.StrokeStyle = selectedElement.LineStyle.Name;
                f.Transparency = selectedElement.Transparency;
                // As in GetSelectedElements, the stroke settings above were read before a tag is
                // replaced by its base element.
                if (selectedElement.IsTagElement())
                {
                    selectedElement = (selectedElement as Bentley.Interop.MicroStationDGN.TagElement).BaseElement as Bentley.Interop.MicroStationDGN.Element;
                }
                if (!done.Contains(selectedElement.ID))
                {

                    done.Add(selectedElement.ID);
                    if (selectedElement.IsShapeElement())
                    {
                        Bentley.Interop.MicroStationDGN.ShapeElement shape = selectedElement.AsShapeElement();

                        Shape s = new Shape(this.parentHost);
                        foreach (var point in shape.GetVertices())
                        {
                            Point p = new Point(point.X, point.Y, point.Z);
                            s.Points.Add(p);
                        }
                        s.IsOuterBoundary = true;
                        s.HostElement = shape;
                        f.FillColor = parentHost.GetStringFromColor(shape.FillColor);
                        geometry = new Polygon(this.parentHost) { Shapes = { s } };
                       
                    }
                    else if (selectedElement.IsCellElement())
                    {
                        Bentley.Interop.MicroStationDGN.CellElement shape = selectedElement.AsCellElement();
                        Bentley.Interop.MicroStationDGN.ElementEnumerator shapes = shape.GetSubElements();

                        IList<IShape> geometries2 = new List<IShape>();
                        bool isShape = true;

                        while (shapes.MoveNext())
                        {
                            if (shapes.Current.IsShapeElement())
                            {


                                Bentley.Interop.MicroStationDGN.ShapeElement element = shapes.Current.AsShapeElement();

                                Shape item = new Shape(this.parentHost);

                                foreach (var point in element.GetVertices())
                                {
                                    Point p = new Point(point.X, point.Y, point.Z);
                                    item.Points.Add(p);
                                }

                                item.HostElement = element;

                                geometries2.Add(item);
                                if (element.IsHole)
                                {
                                    item.IsOuterBoundary = false;
                                }
                                else
                                {
                                    item.IsOuterBoundary = true;
                                    f.FillColor = parentHost.GetStringFromColor(element.FillColor);
                                }
                            }
                            else
                            {
                                isShape = false;
                            }
                        }
                        // A cell with any non-shape sub-element becomes a point at the cell
                        // origin, without Z.
                        if (isShape)
                        {
                            geometry = new Polygon(this.parentHost) { Shapes = geometries2 };
                        }
                        else
                        {
                            geometry = new Point(this.parentHost, shape.Origin.X, shape.Origin.Y);
                        }

                    }

                    if (geometry != null)
                    {
                        geometry.HostElement = selectedElement;
                        // Add Attriubutes

                        if (selectedElement.HasAnyTags)
                        {
                           foreach (Bentley.Interop.MicroStationDGN.TagElement tag in selectedElement.GetTags())
                           {
                              Annotation a = new Annotation() { AnnotationType = AnnotationContractType.Tag, Name = tag.TagDefinitionName };

                              if (tag.Value == null)
                              {
                                 a.Content = "";
                              }
                              else if (tag.Value.GetType() == typeof(double))
                              {

                                 System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
                                 format.NumberDecimalSeparator = ".";
                                 format.NumberGroupSeparator = ",";
                                 a.Content = Convert.ToString(tag.Value, format);
                              }
                              else
                              {
                                 a.Content = tag.Value.ToString();
                              }
                              geometry.Geometries.Add(a);
                           }
                           DataItem data = new DataItem("Tags", "", DataItemType.TagSet);
                           foreach (Bentley.Interop.MicroStationDGN.TagElement tag in selectedElement.GetTags())
                           {
                              DataItem di = new DataItem(tag);

                              data.Data.Add(di);
                           }
                           geometry.Data = data;
                        }
                        else
                        {
                           geometry.GetXml();
                        }
                        geometry.DataChanged += new EventHandler<GeometryEventArgs>(this.shape_DataChanged);
                        geometry.GeometryFeature = f;
                        geometries.Add(geometry);
                    }

                }
                if (i == nextPercentage)
                {
                    nextPercentage += step;
                }
            }
         }
         return geometries;
      }

      /// <summary>
      /// Eventhandler for when a data attribute has been changed
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public virtual void shape_DataChanged(object sender, GeometryEventArgs e)
      {
         // The sender is ignored. The geometry comes from the event arguments and must be a
         // Geometry with a HostElement, as GetSelectedElements and GetElementsByFence set.
         var shape = e.Geometry as Geometry;
         UpdateUserData(shape);
      }

      /// <summary>
      /// Unselects all geometries
      /// </summary>
      public void UnselectAllGeometries()
      {
         this.HostModel.UnselectAllElements();
      }

      /// <summary>
      /// Create a cell element with a named name from given geometries
      /// </summary>
      /// <param name="name"></param>
      /// <param name="geometries"></param>
      public void PlaceGeometryCollection(string name, IList<IGeometry> geometries)
      {
         try
         {
            // Only geometries of type Shape are used. Each becomes a shape styled from its
            // GeometryFeature through the host's conversion helpers, followed by one text element
            // for each of its annotations. Vertices keep only X and Y.
            List<Bentley.Interop.MicroStationDGN.Element> list = new List<Bentley.Interop.MicroStationDGN.Element>();
            foreach (IGeometry geometry in geometries)
            {
               if (geometry.Type == GeometryType.Shape)
               {
                  var shape = geometry as IShape;
                  List<Bentley.Interop.MicroStationDGN.Point3d> vertices = new List<Bentley.Interop.MicroStationDGN.Point3d>();

                  foreach (IPoint pt in shape.Points)
                  {
                     vertices.Add(App.Point3dFromXY(pt.X, pt.Y));
                  }
                  Bentley.Interop.MicroStationDGN.Point3d[] v = vertices.ToArray();
                  Bentley.Interop.MicroStationDGN.ShapeElement s = App.CreateShapeElement1(null, ref v, this.parentHost.GetFillMode(geometry.GeometryFeature.FillMode));
                  s.FillMode = this.parentHost.GetFillMode(geometry.GeometryFeature.FillMode);
                  s.Color = this.parentHost.GetColorFromString(geometry.GeometryFeature.StrokeColor);
                  s.FillColor = this.parentHost.GetColorFromString(geometry.GeometryFeature.FillColor);
                  s.LineStyle = this.parentHost.GetLineStyle(geometry.GeometryFeature.StrokeStyle);
                  s.LineWeight = geometry.GeometryFeature.StrokeWeight;
                  s.Transparency = geometry.GeometryFeature.Transparency;
                  list.Add(s);
                  // Annotation scale is switched off while the texts are built and switched back
                  // on afterwards. Each switch goes through the property, so it writes to the host
                  // model and raises UseAnnotationScaleChanged.
                  bool hasAUAS = useAnnotationScale;
                  if (hasAUAS)
                  {
                     this.UseAnnotationScale = false;
                  }
                  foreach (IAnnotation annotation in shape.Geometries)
                  {
                     Feature feature = annotation.GeometryFeature as Feature;

                     // Text is placed at the annotation's origin with its rotation used as stored,
                     // in radians.
                     Bentley.Interop.MicroStationDGN.Point3d origin = App.Point3dFromXY(annotation.Origin.X, annotation.Origin.Y);
                     double rotation = annotation.Rotation;

                     Bentley.Interop.MicroStationDGN.Matrix3d matrix = App.Matrix3dFromAxisAndRotationAngle(2, rotation);
                     Bentley.Interop.MicroStationDGN.TextElement textElement = App.CreateTextElement1(null, annotation.Content, ref origin, ref matrix);
                     try
                     {
                        textElement.Level = feature.Level;
                     }
                     catch
                     {
                        feature.CreateLevel();
                        textElement.Level = feature.Level;
                     }
                     textElement.Transparency = feature.Transparency;
                     if (feature.TextStyle == null)
                     {
                        // Text size is taken from the feature unscaled, because the whole cell is
                        // scaled by Scale afterwards.
                        textElement.TextStyle.Height = feature.Height;
                        textElement.TextStyle.Width = feature.Width;
                        textElement.TextStyle.Color = feature.ElementStrokeColor;
                        textElement.TextStyle.Font = feature.TextFont;
                        textElement.TextStyle.Justification = feature.TextJustification;
                     }
                     else
                     {
                        textElement.TextStyle = feature.TextStyle;
                     }
                     list.Add(textElement);
                  }
                  if (hasAUAS)
                  {
                     this.UseAnnotationScale = true;
                  }
               }
            }
            Bentley.Interop.MicroStationDGN.Element[] eleList = list.ToArray();
            Bentley.Interop.MicroStationDGN.Point3d point = App.Point3dFromXY(0, 0);
            Bentley.Interop.MicroStationDGN.CellElement c = App.CreateCellElement1(name, ref eleList, ref point, false);
            // The cell is scaled uniformly about (0,0) by Scale, so a text height of 2 at Scale
            // 500 becomes 1000 together with the shapes. The default command is started before the
            // placement primitive that receives the cell.
            c.ScaleUniform(ref point, this.Scale);
            Place place = new Place(c, this.parentHost);

            this.App.CommandState.StartDefaultCommand();
            this.App.CommandState.StartPrimitive(place, true);

         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }
      #endregion

      #region IModel Raster
      public IList<IRaster> Rasters
      {
         get
         {
            // A new list of wrappers is built on every read, so changes to the returned list do
            // not affect the attached rasters.
            IList<IRaster> rasters = new List<IRaster>();
            foreach (Bentley.Interop.MicroStationDGN.Raster r in this.App.RasterManager.Rasters)
            {
               Raster raster = new Raster(r.RasterInformation.FullName, r.ExtendedInformation.Description);
               raster.HostRaster = r;
               rasters.Add(raster);
            }
            return rasters;
         }
      }

      private bool RasterExist(string file)
      {
         try
         {
            foreach (Bentley.Interop.MicroStationDGN.Raster r in this.App.RasterManager.Rasters)
            {
               // Matches by exact, case-sensitive string comparison of the full path. On failure
               // the error is logged and false returned, so the caller then tries to attach.
               if (r.RasterInformation.FullName == file)
               {
                  return true;
               }
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }

         return false;
      }

      public void AddRaster(IRaster raster, bool clip, bool inherit)
      {
         try
         {
            // A file already attached, by full path, is not attached again. Rasters are linked
            // read-write unless the IRaster is read-only, and they go on the underlay display
            // plane.
            if (!this.RasterExist(raster.File))
            {
               string name = Path.GetFileName(raster.File);

               Bentley.Interop.MicroStationDGN.MsdFileAccessMode accessMode = Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeRead | Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeWrite;
               if (raster.IsReadOnly)
               {
                  accessMode = Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeRead;
               }

               if (name.Length > 23)
               {
                  name = name.Substring(0, 23);
               }
               Bentley.Interop.MicroStationDGN.Raster r = this.App.RasterManager.Rasters.Attach(raster.File, 255, Bentley.Interop.MicroStationDGN.MsdAttachMode.msdAttachModeLink, accessMode, null, raster.Description);

               r.RenderingInformation.DisplayPriorityPlane = Bentley.Interop.MicroStationDGN.MsdRasterDisplayPriorityPlane.msdRasterDisplayPriorityPlaneUnderlay;

               if (inherit)
               {
                  r.GeoReferenceInformation.GeotiffProjectionCS = -1;
               }

               // Clipping happens only when a fence exists; otherwise clip has no effect. The
               // fence is turned into an element whose boundary clips the raster in UOR
               // coordinates.
               if (clip)
               {
                  if (this.App.ActiveDesignFile.Fence.IsDefined)
                  {
                     Bentley.Interop.MicroStationDGN.Element element = this.App.ActiveDesignFile.Fence.CreateElement();

                     _ = element.Range;
                     r.SetClipBoundary(element,
                         Bentley.Interop.MicroStationDGN.MsdReferenceSystem.msdReferenceSystemUor);

                  }
               }
               // Only the concrete Raster class has the host raster stored back, and RemoveRaster
               // uses that stored raster to select it.
               if (raster is Raster)
               {
                  (raster as Raster).HostRaster = r;
               }

               var rasterElement = this.App.RasterManager.Rasters.GetElementFromRaster(r);

               // The raster's element is put on a level named "Raster", which is created and
               // written to the level table the first time it is needed.
               var level = this.App.ActiveDesignFile.Levels.Find("Raster", null);
               if (level == null)
               {
                  level = this.App.ActiveDesignFile.AddNewLevel("Raster");
                  this.App.ActiveDesignFile.Levels.Rewrite();
               }

               rasterElement.Level = level;

               rasterElement.Rewrite();
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      /// <summary>
      /// Same as the overload above, without clipping and without changing the GeoTIFF projection
      /// code.
      /// </summary>
      public void AddRaster(IRaster raster)
      {
         try
         {
            if (!this.RasterExist(raster.File))
            {
               string name = Path.GetFileName(raster.File);

               Bentley.Interop.MicroStationDGN.MsdFileAccessMode accessMode = Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeRead | Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeWrite;
               if (raster.IsReadOnly)
               {
                  accessMode = Bentley.Interop.MicroStationDGN.MsdFileAccessMode.msdFileAccessModeRead;
               }

               if (name.Length > 23)
               {
                  name = name.Substring(0, 23);
               }
               Bentley.Interop.MicroStationDGN.Raster r = this.App.RasterManager.Rasters.Attach(raster.File, 255, Bentley.Interop.MicroStationDGN.MsdAttachMode.msdAttachModeLink, accessMode, null, raster.Description);

               r.RenderingInformation.DisplayPriorityPlane = Bentley.Interop.MicroStationDGN.MsdRasterDisplayPriorityPlane.msdRasterDisplayPriorityPlaneUnderlay;

               if (raster is Raster)
               {
                  (raster as Raster).HostRaster = r;
               }

               var rasterElement = this.App.RasterManager.Rasters.GetElementFromRaster(r);
               var level = this.App.ActiveDesignFile.Levels.Find("Raster", null);
               if (level == null)
               {
                  level = this.App.ActiveDesignFile.AddNewLevel("Raster");
                  this.App.ActiveDesignFile.Levels.Rewrite();
               }

               rasterElement.Level = level;
               rasterElement.Rewrite();
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }

      public void RemoveRaster(IRaster raster)
      {
         try
         {
            // Detach acts on the selected rasters. A Raster carrying a host raster becomes the only
            // selected one. For any other IRaster the selection is reset so only rasters with
            // a matching full path are selected.
            if (raster is Raster)
            {
               foreach (Bentley.Interop.MicroStationDGN.Raster r in this.App.RasterManager.Rasters)
               {
                  r.ExtendedInformation.IsSelected = false;
               }
               (raster as Raster).HostRaster.ExtendedInformation.IsSelected = true;
            }
            else
            {
               foreach (Bentley.Interop.MicroStationDGN.Raster r in this.App.RasterManager.Rasters)
               {
                  if (r.RasterInformation.FullName == raster.File)
                  {
                     r.ExtendedInformation.IsSelected = true;
                  }
                  else
                  {
                     r.ExtendedInformation.IsSelected = false;
                  }
               }
            }
            // Detach removes the rasters selected at this point.
            this.App.RasterManager.Rasters.Detach();
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
      }
      #endregion

      /// <summary>
      /// Selects the element of the geometry if the geometry is of type Point.
      /// </summary>
      /// <param name="geometry"></param>
      public void SelectGeometry(IGeometry geometry)
      {

         // Only points are selected. The cast needs the concrete Point class; any other IGeometry
         // of type Point gives null, and reading HostElement then throws. The element is added to
         // the current selection.
         if (geometry.Type == GeometryType.Point)
         {
            Point point = geometry as Point;
            HostModel.SelectElement(point.HostElement,true);
         }
      }

      /// <summary>
      /// Flood in the Microstation model from a specific point on the view currently active.
      /// Like the Flood tool
      /// </summary>
      /// <param name="point">Starting point for the flood</param>
      /// <param name="feature">Feature to create the flood as</param>
      public IShape Flood(IPoint point, IFeature feature)
      {
         try
         {
            // An empty element array is passed with the point. Only a complex shape result is
            // used: it is styled from the feature and added to the model. The returned Shape
            // carries only Area and BoundingBox, no vertices; any other result, or a failure,
            // gives null.
            Bentley.Interop.MicroStationDGN.Element[] selected = new Bentley.Interop.MicroStationDGN.Element[0];
            Bentley.Interop.MicroStationDGN.Point3d p = this.App.Point3dFromXY(point.X, point.Y);

            Bentley.Interop.MicroStationDGN.Element e = this.App.GetFloodBoundary(ref selected, null, ref p, 1, false, -1, Bentley.Interop.MicroStationDGN.MsdFillMode.msdFillModeFilled);
            if (e.IsComplexShapeElement())
            {
               Bentley.Interop.MicroStationDGN.ComplexShapeElement element = e.AsComplexShapeElement();
               Shape s = new Shape(parentHost);
               Feature f = feature as Feature;
               s.Area = element.Area();

               // The bounding box keeps only X and Y of the element's range.
               s.BoundingBox = new Box(new Point(element.Range.Low.X, element.Range.Low.Y), new Point(element.Range.High.X, element.Range.High.Y));

               element.Color = f.ElementStrokeColor;
               element.FillColor = f.ElementFillColor;
               element.LineStyle = f.ElementLineStyle;
               element.LineWeight = f.StrokeWeight;

               try
               {
                  element.Level = f.Level;
               }
               catch
               {
                  f.CreateLevel();
                  element.Level = f.Level;
               }
               element.FillMode = f.HostFillMode;
               this.HostModel.AddElement(element);
               return s;
            }
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }
         return null;
      }

      #region scanstep
      /// <summary>
      /// This Event arises each time the model has looped a percentage of the geometries in the model.
      /// </summary>
      public event EventHandler<ScanStepEventArgs> ScanStep;

      /// <summary>
      /// Progress update during the scanning
      /// </summary>
      /// <param name="percent">Percentage done</param>
      public void ScanStepDone(double percent)
      {
         // ScanStep is raised only when it has subscribers.
         if (this.ScanStep != null)
         {
            HScanStepEventArgs e = new HScanStepEventArgs(percent);
            this.ScanStep(this, e);
         }
      }
      #endregion

      /// <summary>
      /// Gets all geometries within the model. Progress is reported with steps of 1%.
      /// </summary>
      /// <param name="scanCriteria"></param>
      /// <param name="levels"></param>
      /// <returns></returns>
      public IList<IGeometry> Scan(IList<GeometryType> scanCriteria, IList<IFeature> levels)
      {
         List<IGeometry> geometries = new List<IGeometry>();
         List<long> done = new List<long>();

         // Gets all geometries based on a criteria scan

         try
         {

            // Type filtering comes from GetScanCriteria. The level filter is then reset and each
            // feature's level included, so an empty levels list leaves no level included. Each
            // feature must be a Feature; otherwise the null level access throws, and the scan ends
            // in the catch with an empty result.
            Bentley.Interop.MicroStationDGN.ElementScanCriteria scan = this.GetScanCriteria(scanCriteria);

            scan.ExcludeAllLevels();
            foreach (IFeature level in levels)
            {
               Feature f = level as Feature;
               scan.IncludeLevel(f.Level);
            }


            // Use the scan criteria
            Bentley.Interop.MicroStationDGN.Element[] selected = App.ActiveModelReference.GraphicalElementCache.Scan(scan).BuildArrayFromContents();
            // Progress is reported each time i reaches the next multiple of step. With 250
            // elements step is 2, so events fire at i = 2, 4, and so on, reporting 0.8%, 1.6% and
            // onward. With fewer than 100 elements step is 0, so a single event at i = 0 reports
            // 0%, followed by the final 100.
            int step = (selected.Length / 100);
            int nextPercentage = step;
            for (int i = 0; i < selected.Length; i++)
            {
               Bentley.Interop.MicroStationDGN.Element selectedElement = selected[i];


               // Only tags whose base element is a cell produce geometry here: a point at the cell
               // origin, without Z, carrying all of the base's tags as TagSet data. done makes a
               // cell with several tags come back once. Text elements become annotations with
               // their text and origin, and other element types add nothing.
               if (selectedElement.IsTagElement())
               {

                  Bentley.Interop.MicroStationDGN.Element baseElement = selectedElement.AsTagElement().BaseElement as Bentley.Interop.MicroStationDGN.Element;
                  if (!done.Contains(baseElement.ID))
                  {
                     IGeometry geometry = null;

                     if (baseElement.IsCellElement())
                     {
                        Bentley.Interop.MicroStationDGN.CellElement shape = baseElement.AsCellElement();
                        geometry = new Point(this.parentHost, shape.Origin.X, shape.Origin.Y) { HostElement = baseElement };
                     }

                     done.Add(baseElement.ID);

                     if (geometry != null)
                     {
                        if (baseElement.HasAnyTags)
                        {
                           IDataItem data = new DataItem("Tags", "", DataItemType.TagSet);
                           foreach (Bentley.Interop.MicroStationDGN.TagElement tag in baseElement.GetTags())
                           {
                              
                              data.Data.Add(new DataItem(tag));
                           }
                           geometry.Data = data;
                        }
                        geometries.Add(geometry);
                     }
                  }
               }
               else if (selectedElement.IsTextElement())
               {
                  Bentley.Interop.MicroStationDGN.TextElement te = selectedElement.AsTextElement();
                  Annotation an = new Annotation();
                  an.Content = te.Text;
                  an.AnnotationType = AnnotationContractType.Text;
                  Bentley.Interop.MicroStationDGN.Point3d origin = te.Origin;
                  an.Origin = new Point(origin.X, origin.Y);
                  geometries.Add(an);
               }

               if (i == nextPercentage)
               {
                  nextPercentage += step;
                  ScanStepDone(((double)i / (double)selected.Length) * 100);
               }
            }
            // 100 is reported once the loop ends, unless an exception was caught first.
            ScanStepDone(100);
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }

         return geometries;
      }

      private Bentley.Interop.MicroStationDGN.ElementScanCriteria GetScanCriteria(IList<GeometryType> scanCriteria)
      {
         // All types are excluded first, and then each requested geometry type adds its element
         // types. Line and MultiLine add the same pair, as do Polygon and MultiPolygon. A type
         // with no case, such as Curve, adds nothing, and an empty list leaves every type
         // excluded.
         Bentley.Interop.MicroStationDGN.ElementScanCriteria scan = new Bentley.Interop.MicroStationDGN.ElementScanCriteria();
         scan.ExcludeAllTypes();

         foreach (GeometryType type in scanCriteria)
         {

            switch (type)
            {
               case GeometryType.Line :
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeLine);
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeLineString);
                  break;
               case GeometryType.MultiLine:
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeLine);
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeLineString);
                  break;
               case GeometryType.Point:
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeCellHeader);
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeSharedCell);
                  break;
               case GeometryType.Shape:
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeShape);
                  break;
               case GeometryType.Polygon:
                  // Polygon and MultiPolygon include shared cells and shapes but not cell headers,
                  // while Point includes both cell kinds.
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeSharedCell);
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeShape);
                  break;
               case GeometryType.MultiPolygon:
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeSharedCell);
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeShape);
                  break;
               case GeometryType.Annotation:
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeText);
                  break;
               case GeometryType.Tag:
                  scan.IncludeType(Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeTag);
                  break;
               case GeometryType.Data:
                  // Data adds no element type; it restricts the scan to elements that carry user
                  // data under UserAttributeId.
                  scan.IncludeOnlyUserAttribute(UserAttributeId);
                  break;
            }
         }
         return scan;
      }

      /// <summary>
      /// Returns the geometries representation of all elements present in the model. 
      /// Progress is reported with steps of 1%.
      /// </summary>
      /// <param name="scanCriteria">Element type</param>
      /// <returns></returns>
      public IList<IGeometry> Scan(IList<GeometryType> scanCriteria)
      {
         List<IGeometry> geometries = new List<IGeometry>();
         List<long> done = new List<long>();
         try
         {

            // Same tag handling and progress reporting as the overload with levels, but all levels
            // are scanned, and plain cells are also returned as points with Z.
            Bentley.Interop.MicroStationDGN.ElementScanCriteria scan = this.GetScanCriteria(scanCriteria);

            Bentley.Interop.MicroStationDGN.Element[] selected = App.ActiveModelReference.GraphicalElementCache.Scan(scan).BuildArrayFromContents();
            int step = (selected.Length / 100);
            int nextPercentage = step;
            for (int i = 0; i < selected.Length; i++)
            {
               Bentley.Interop.MicroStationDGN.Element selectedElement = selected[i];

               if (selectedElement.IsTagElement())
               {
                  Bentley.Interop.MicroStationDGN.Element baseElement = selectedElement.AsTagElement().BaseElement as Bentley.Interop.MicroStationDGN.Element;
                  if (!done.Contains(baseElement.ID))
                  {
                     IGeometry geometry = null;

                     if (baseElement.IsCellElement())
                     {
                        Bentley.Interop.MicroStationDGN.CellElement shape = baseElement.AsCellElement();
                        geometry = new Point(this.parentHost, shape.Origin.X, shape.Origin.Y) { HostElement = baseElement };
                     }

                     done.Add(baseElement.ID);

                     if (geometry != null)
                     {
                        if (baseElement.HasAnyTags)
                        {
                           IDataItem data = new DataItem("Tags", "", DataItemType.TagSet);
                           foreach (Bentley.Interop.MicroStationDGN.TagElement tag in baseElement.GetTags())
                           {
                              data.Data.Add(new DataItem(tag));
                           }
                           geometry.Data = data;
                        }
                        geometries.Add(geometry);
                     }
                  }
               }
               else if (selectedElement.IsCellElement())
               {
                  Bentley.Interop.MicroStationDGN.CellElement shape = selectedElement.AsCellElement();
                  Point point = new Point(this.parentHost, shape.Origin.X, shape.Origin.Y, shape.Origin.Z);
                  // Only the first information database link is kept as the point's Data; later
                  // ones and non-information links are ignored.
                  if (selectedElement.HasAnyDatabaseLinks(0, 0))
                  {
                     foreach (Bentley.Interop.MicroStationDGN.DatabaseLink link in selectedElement.GetDatabaseLinks(0, 0))
                     {
                        if (link.IsInformation)
                        {
                           // The entity number goes in Name and the mslink in Content, as SetData
                           // reads them.
                           point.Data = new DataItem(link.EntityNumber.ToString(), link.Mslink.ToString(), DataItemType.DatabaseLink);
                           break;
                        }
                     }
                  }
                  // Tags become annotations only; unlike the tag branch above, they are not also
                  // collected as TagSet data.
                  if (shape.HasAnyTags)
                  {
                     foreach (Bentley.Interop.MicroStationDGN.TagElement tag in shape.GetTags())
                     {
                        Annotation a = new Annotation() { AnnotationType = AnnotationContractType.Tag, Name = tag.TagDefinitionName};
                        if (tag.Value == null)
                        {
                           a.Content = "";
                        }
                        else if (tag.Value.GetType() == typeof(double))
                        {

                           System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
                           format.NumberDecimalSeparator = ".";
                           format.NumberGroupSeparator = ",";
                           a.Content = Convert.ToString(tag.Value, format);
                        }
                        else
                        {
                           a.Content = tag.Value.ToString();
                        }
                        point.Geometries.Add(a);
                     }
                  }
                  geometries.Add(point);
               }

               if (i == nextPercentage)
               {
                  nextPercentage += step;
                  ScanStepDone(((double)i / (double)selected.Length) * 100);
               }
            }
            ScanStepDone(100);
         }
         catch (Exception ex)
         {
            parentHost.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.Low);
         }

         return geometries;
      }

      /// <summary>
      /// Refreshes the Annotation scale. Can happen if something is altered the model annotation scale.
      /// This should be done when changing in Microstation to keep the iGeo connected.
      /// </summary>
      public virtual void RefreshScale()
      {
         // Reads the factor from the host and raises ScaleChanged without writing anything back,
         // unlike the Scale setter. The event fires even when the value did not change.
         this.scale = this.HostModel.GetSheetDefinition().AnnotationScaleFactor;
         if (this.ScaleChanged != null)
         {
            HModelEventArgs e = new HModelEventArgs(this);
            this.ScaleChanged(this, e);
         }
      }

      /// <summary>
      /// Refreshes the Annotation usage. Can happen if the model is altered from using real annotation scale to not 
      /// using real annotation scale.
      /// This should be done when changing in Microstation to keep the iGeo connected.
      /// </summary>
      public void RefreshUseAnnotation()
      {
         // Reads the flag from the host without writing it back, unlike the UseAnnotationScale
         // setter, and raises UseAnnotationScaleChanged whether or not it changed.
         this.useAnnotationScale = MDL.GetAnnotationScale(this.HostModel.MdlModelRefP());
         if (this.UseAnnotationScaleChanged != null)
         {
            HModelEventArgs e = new HModelEventArgs(this);
            this.UseAnnotationScaleChanged(this, e);
         }
      }

      /// <summary>
      /// Annotation scale factor held from the sheet definition. Initialize and RefreshScale read
      /// it from the host, and the Scale setter writes it there.
      /// </summary>
      private double scale;

      /// <summary>
      /// The scale of the Annotation
      /// </summary>
      public double Scale
      {
         get
         {
            return this.scale;
         }
         set
         {
            // The comparison is an exact double comparison. Only a different value writes the
            // sheet definition back, propagates the new annotation scale through the model and
            // raises ScaleChanged.
            if (this.scale != value)
            {
               this.scale = value;

               Bentley.Interop.MicroStationDGN.SheetDefinition sheetDefinition = HostModel.GetSheetDefinition();
               sheetDefinition.AnnotationScaleFactor = value;
               HostModel.SetSheetDefinition(sheetDefinition);
               HostModel.PropagateAnnotationScale();

               if (this.ScaleChanged != null)
               {
                  HModelEventArgs e = new HModelEventArgs(this);
                  this.ScaleChanged(this, e);
               }
            }
         }
      }

      /// <summary>
      /// Determines whether the plan uses real annotation scale when displayed or not
      /// </summary>
      protected bool useAnnotationScale;

      public bool UseAnnotationScale
      {
         get
         {
            return this.useAnnotationScale;
         }
         set
         {
            // Only a different value writes the flag to the host model through its native pointer
            // before raising the event. PlaceGeometryCollection toggles the flag this way around
            // building text.
            if (this.useAnnotationScale != value)
            {
               this.useAnnotationScale = value;
               MDL.SetAnnotationScale(this.HostModel.MdlModelRefP(), value);
               if (UseAnnotationScaleChanged != null)
               {
                  this.UseAnnotationScaleChanged(this, new HModelEventArgs(this));
               }
            }
         }
      }

      /// <summary>
      /// This Event arises when the Scale of the model is changed.
      /// Whenever the scale is changed it is important that elements within the environment
      /// recalculate their scales as well.
      /// </summary>
      public event EventHandler<ModelEventArgs> ScaleChanged;

      /// <summary>
      /// This Event arises when the usage of Annotation scale is changed.
      /// Whenever the UsesAnnotationScale is changed it is important that elements within the environment
      /// recalculate their scales as well.
      /// </summary>
      public event EventHandler<ModelEventArgs> UseAnnotationScaleChanged;
   }
}
