/*
 * Exercises the V8i host library against a MicroStation Application object built per test
 * instance. Tests add elements, levels, tag sets or files, construct a host over the same
 * Application, and check what the host reports, selects, draws or stores. Interactive features are
 * driven by calling app.CommandState directly, feeding data points, resets or picks to the command
 * the host started, then inspecting views, transients and the model. Tests routed through
 * PipelineTests.AddInSide check that the same calls work from the add-in view. Dispose removes the
 * temporary folder and clears the one variable the tests set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Interop.MicroStationDGN;
using Map.Host.Bentley.Common;
using Xunit;
using V8iHost = Map.Host.Bentley.Common.Host;
using Point = Map.Host.Bentley.Common.Point;

namespace Map.Tests
{
	/// <summary>The V8i host library (013) on the MicroStation stand-in.</summary>
	public class V8iHostTests : IDisposable
	{
		readonly Application app = new Application();
		readonly string folder = Path.Combine(Path.GetTempPath(), "v8i-" + Guid.NewGuid().ToString("N"));

		public V8iHostTests() { Directory.CreateDirectory(folder); }
		/// <summary>
		/// The variable is process-wide, so it is cleared to keep later hosts from reading a file
		/// that no longer exists.
		/// </summary>
		public void Dispose() { Directory.Delete(folder, true); Environment.SetEnvironmentVariable("SOLDENOR_COORDINATESYSTEMS", null); }

		ShapeElement Shape(Level level, params double[] xy)
		{
			var points = Enumerable.Range(0, xy.Length / 2).Select(i => app.Point3dFromXY(xy[2 * i], xy[2 * i + 1])).ToArray();
			var shape = app.CreateShapeElement1(null, ref points, MsdFillMode.msdFillModeNotFilled);
			shape.Level = level;
			app.ActiveModelReference.AddElement(shape);
			return shape;
		}

		CellElement Cell(string name, double x, double y)
		{
			Element[] none = { };
			var origin = app.Point3dFromXY(x, y);
			var cell = app.CreateCellElement1(name, ref none, ref origin, true);
			app.ActiveModelReference.AddElement(cell);
			return cell;
		}

		[Fact]
		public void CoordinateSystemsAndTheirTransformationsAreReadFromTheConfiguredFile()
		{
			var file = Path.Combine(folder, "cs.xml");
			var ds = new DataSetCoordinateSystems();
			var row = (DataSetCoordinateSystems.CoordinateSystemRow)ds.CoordinateSystem.NewRow();
			row.HostName = "UTM32-ETRS89";
			row.EPSG = "EPSG:25832";
			row.Description = "ETRS89 / UTM zone 32N";
			ds.CoordinateSystem.Rows.Add(row);
			ds.WriteXml(file);
			Environment.SetEnvironmentVariable("SOLDENOR_COORDINATESYSTEMS", file);
			// The variable is set before the host is constructed.
			var host = new V8iHost(app);
			IHost addInHost = PipelineTests.AddInSide(host);

			// None comes first, so the configured row is at index 1. Assert.Same below requires
			// the exact host instance to be read back, not a copy.
			Assert.Equal(new[] { "None", "UTM32-ETRS89" }, addInHost.CoordinateSystems.Select(c => c.Name));
			addInHost.ActiveModel.CurrentCoordinateSystem = addInHost.CoordinateSystems[1];
			Assert.Same(host.CoordinateSystems[1], ((Model)host.ActiveModel).ReadCoordinateSystem());

			PipelineTests.IdentityTransformationIsFoundAsTheAddInsFindTheirs(addInHost);
		}

		[Fact]
		public void ActiveModelIsSwitchedFromTheAddInSide()
		{
			// A second model named Sheet. Switching from the add-in side must change the
			// application's active model, not only what the host reports.
			app.ActiveDesignFile.Models.Add(null, "Sheet", "", MsdModelType.msdModelTypeDefault, false);
			IHost addInHost = PipelineTests.AddInSide(new V8iHost(app));

			addInHost.ActiveModel = addInHost.Models.Single(m => m.Name == "Sheet");

			Assert.Equal("Sheet", app.ActiveModelReference.Name);
			Assert.Equal("Sheet", addInHost.ActiveModel.Name);
		}

		[Fact]
		public void ScanReturnsTaggedCellsWithTheirTags()
		{
			var host = new V8iHost(app);
			var level = app.ActiveSettings.Level;
			Shape(level, 0, 0, 10, 0, 10, 10, 0, 0);
			var line = new[] { app.Point3dFromXY(0, 0), app.Point3dFromXY(5, 5) };
			// The shape and this bare line are extra elements. Neither appears in either scan,
			// which holds only the two cells.
			app.ActiveModelReference.AddElement(app.CreateLineElement1(null, ref line));
			var tree = Cell("TREE", 3, 4);
			var set = app.ActiveDesignFile.TagSets.Add("Tree");
			tree.AddTag(set.TagDefinitions.Add("Species", MsdTagType.msdTagTypeCharString)).Value = "Oak";
			// The tag value is a double and is read back as the content "12.5". Tags keep the
			// order they were added.
			tree.AddTag(set.TagDefinitions.Add("Height", MsdTagType.msdTagTypeCharString)).Value = 12.5;
			var well = Cell("WELL", 7, 8);
			well.AddDatabaseLink(app.CreateDatabaseLink(17, 4711, MsdDatabaseLinkage.msdDatabaseLinkageQuery, true, 1));

			var tagged = host.ActiveModel.Scan(new List<GeometryType> { GeometryType.Tag });
			var points = host.ActiveModel.Scan(new List<GeometryType> { GeometryType.Point });

			var point = Assert.IsType<Point>(Assert.Single(tagged));
			Assert.Equal((3.0, 4.0), (point.X, point.Y));
			Assert.Equal(DataItemType.TagSet, point.Data.DataType);
			Assert.Equal(new[] { "Species=Oak", "Height=12.5" }, point.Data.Data.Select(d => d.Name + "=" + d.Content));
			Assert.Equal(2, points.Count);
			// The tagged cell also carries one annotation per tag, named after its tag definition,
			// in tag order.
			Assert.Equal(new[] { "Species", "Height" }, points[0].Geometries.Cast<IAnnotation>().Select(a => a.Name));
			Assert.Equal(DataItemType.DatabaseLink, points[1].Data.DataType);
			Assert.Equal(("17", "4711"), (points[1].Data.Name, points[1].Data.Content));
		}

		[Fact]
		public void ResourceListsComeFromTheDesignFileAndCellLibrary()
		{
			var host = new V8iHost(app);
			var library = Path.Combine(folder, "trees.cel");
			File.WriteAllLines(library, new[] { "OAK", "BEECH" });

			var cells = host.GetResourceList(new DataItem("Cells", library, DataItemType.Resource));
			var fonts = host.GetResourceList(new DataItem("Fonts", "", DataItemType.Resource));

			Assert.Equal(new[] { "OAK", "BEECH" }, cells.Select(c => c.Content));
			// Fonts need no path and come from the design file. Unknown names give an empty list.
			Assert.Equal(new[] { "[MS] STANDARD", "Arial" }, fonts.Select(f => f.Content));
			Assert.Empty(host.GetResourceList(new DataItem("Unknown", "", DataItemType.Resource)));
		}

		[Fact]
		public void SelectionByGeometryOperationKeepsElementsTheSelectionContains()
		{
			var host = new V8iHost(app);
			var parcels = app.ActiveDesignFile.AddNewLevel("Parcels");
			var area = Shape(app.ActiveSettings.Level, 0, 0, 100, 0, 100, 100, 0, 100, 0, 0);
			var inside = Shape(parcels, 10, 10, 20, 10, 20, 20, 10, 10);
			Shape(parcels, 90, 90, 120, 90, 120, 120, 90, 90);
			Shape(parcels, 200, 200, 220, 200, 220, 220, 200, 200);
			app.ActiveModelReference.SelectElement(area, true);

			// Of the parcels, only the one at 10 to 20 lies wholly within the selected 0 to 100
			// area. The one spanning 90 to 120 crosses the edge and the one at 200 is outside, and
			// the area itself leaves the selection.
			host.ActiveModel.SelectedElementsByGeometryOperation("Parcels", "", GeometryOperation.Contains);

			Assert.Equal(new[] { inside.ID }, app.ActiveModelReference.GetSelectedElements().BuildArrayFromContents().Select(e => e.ID));
		}

		[Fact]
		public void AddedPolygonIsSavedWithItsData()
		{
			var host = new V8iHost(app);
			var shape = new Map.Host.Bentley.Common.Shape(host) { IsOuterBoundary = true };
			foreach (var (x, y) in new[] { (0, 0), (4, 0), (4, 3), (0, 0) }) shape.Points.Add(new Point(x, y));
			var polygon = new Polygon(host) { Shapes = { shape }, ID = Guid.NewGuid(), GeometryFeature = host.CreateFeature() };
			var data = new DataItem("Parcel", "", DataItemType.Data);
			data.Data.Add(new DataItem("Owner", "Ann", DataItemType.Data));
			polygon.Data = data;
			var added = new List<IGeometry>();
			host.ActiveModel.GeometryAdded += (s, e) => added.Add(e.Geometry);

			host.ActiveModel.AddGeometry(polygon);

			Assert.Same(polygon, Assert.Single(added));
			var model = (Map.Host.Bentley.Common.Model)host.ActiveModel;
			// This host writes the one-ring polygon as a ShapeElement, and the cache maps must
			// agree in both directions.
			var element = Assert.IsType<ShapeElement>(app.ActiveModelReference.GetElementByID(model.cacheGeometry[polygon.ID]));
			Assert.Equal(polygon.ID, model.cacheElement[element.ID]);
			var block = Assert.Single(element.GetUserAttributeData(22352));
			var bytes = new byte[block.Size];
			block.CopyByteArray(ref bytes, false);
			// The data is stored as XML in a single user attribute block. A possible byte order
			// mark is trimmed before comparing.
			Assert.Equal("<Parcel><Owner>Ann</Owner></Parcel>", System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
		}

		[Fact]
		public void ZoomShowsThePointWithAMarkerUntilTheNextZoom()
		{
			var host = new V8iHost(app);
			int refreshed = 0;
			host.Refreshed += (s, e) => refreshed++;

			// A zoom on centre (100, 200) with size 50 gives origin 100 - 25 = 75 and 200 - 25 =
			// 175, with extents 50 by 50. With the flag true, one transient marker is drawn.
			host.Zoom(new Point(100, 200), 50, true);
			var view = app.ActiveDesignFile.Views[1];
			Assert.Equal((75.0, 175.0, 50.0, 50.0), (view.Origin.X, view.Origin.Y, view.Extents.X, view.Extents.Y));
			Assert.Single(app.Transients);

			// The corner overload sets the origin to the first point and the extents to the
			// difference, 30 by 20. It clears the earlier marker, and each of the two zooms raised
			// Refreshed once.
			host.Zoom(new Point(0, 0), new Point(30, 20));
			Assert.Equal((0.0, 0.0, 30.0, 20.0), (view.Origin.X, view.Origin.Y, view.Extents.X, view.Extents.Y));
			Assert.Empty(app.Transients);
			Assert.Equal(2, refreshed);
		}

		[Fact]
		public void PlaceLineTakesDataPointsUntilReset()
		{
			var host = new V8iHost(app);
			var placed = new List<IGeometry>();
			host.GeometryPlaced += (s, e) => placed.Add(e.Geometry);

			// Data points only collect vertices without raising GeometryPlaced. Reset ends the
			// command, raises the event once, adds one LineElement with the same vertices, and
			// leaves no current command.
			host.PlaceLine(host.CreateFeature());
			app.CommandState.DataPoint(app.Point3dFromXY(1, 1));
			app.CommandState.DataPoint(app.Point3dFromXY(5, 2));
			Assert.Empty(placed);
			app.CommandState.Reset();

			var line = Assert.IsAssignableFrom<ILine>(Assert.Single(placed));
			Assert.Equal(new[] { 1.0, 5.0 }, line.Points.Select(p => p.X));
			var element = Assert.IsType<LineElement>(app.ActiveModelReference.Scan(null).BuildArrayFromContents().Single());
			Assert.Equal(new[] { 1.0, 5.0 }, element.GetVertices().Select(p => p.X));
			Assert.Null(app.CommandState.Current);
		}

		[Fact]
		public void BufferAroundSelectedLineSelectsTheParcelsItIntersects()
		{
			var host = new V8iHost(app);
			var parcels = app.ActiveDesignFile.AddNewLevel("Parcels");
			// This parcel reaches down to y = 3, which is inside a 5-unit buffer around the road
			// along y = 0. The other parcel starts at y = 30 and stays outside.
			var near = Shape(parcels, 0, 3, 10, 3, 10, 10, 0, 3);
			Shape(parcels, 0, 30, 10, 30, 10, 40, 0, 30);
			var road = new[] { app.Point3dFromXY(0, 0), app.Point3dFromXY(20, 0) };
			var line = app.CreateLineElement1(null, ref road);
			app.ActiveModelReference.AddElement(line);
			app.ActiveModelReference.SelectElement(line, true);

			host.ActiveModel.CreateBufferAndSelect(5, EndCapStyle.Round, true, "Parcels", "Buffers", GeometryOperation.Intersects);

			// The buffer is the last element in the model and sits on the new Buffers level. Its
			// lowest y is 0 - 5 = -5.
			var buffer = app.ActiveModelReference.Scan(null).BuildArrayFromContents().Last();
			Assert.Equal("Buffers", buffer.Level.Name);
			Assert.Equal(-5, buffer.Range.Low.Y, 6);
			// The selection is replaced by the intersecting parcel, so the road and the far parcel
			// are not selected.
			Assert.Equal(new[] { near.ID }, app.ActiveModelReference.GetSelectedElements().BuildArrayFromContents().Select(e => e.ID));
		}
			[Fact]
		public void LocateRaisesOnlyAPickedElementWithXmlDataToTheAddIn()
		{
			var host = new V8iHost(app);
			IHost addInHost = PipelineTests.AddInSide(host);
			var bare = new[] { app.Point3dFromXY(0, 0), app.Point3dFromXY(5, 5) };
			var plain = app.CreateLineElement1(null, ref bare);
			app.ActiveModelReference.AddElement(plain);
			// The road goes through AddGeometry so that its element carries XML data. The bare
			// line added above carries none.
			var road = new Map.Host.Bentley.Common.Line(host) { ID = Guid.NewGuid(), GeometryFeature = host.CreateFeature() };
			road.Points.Add(new Point(0, 10));
			road.Points.Add(new Point(20, 10));
			road.Data = new DataItem("Road", "", DataItemType.Data);
			road.Data.Data.Add(new DataItem("Name", "Main Street", DataItemType.Data));
			host.ActiveModel.AddGeometry(road);
			// The element id comes from cacheGeometry, which AddGeometry filled for the road.
			var element = app.ActiveModelReference.GetElementByID(((Model)host.ActiveModel).cacheGeometry[road.ID]);
			var located = new List<IGeometry>();
			addInHost.GeometryLocated += (s, e) => located.Add(e.Geometry);

			addInHost.StartLocate(DataItemType.Data);
			// Picking the element without data raises nothing, and the LocateElement command stays
			// current for the next pick.
			app.CommandState.Pick(plain, app.Point3dFromXY(1, 1));
			Assert.Empty(located);
			Assert.IsType<LocateElement>(app.CommandState.Current);
			// The pick on the road raises GeometryLocated on the add-in side, with the data item
			// rebuilt from its stored XML.
			app.CommandState.Pick(element, app.Point3dFromXY(10, 10));

			var data = Assert.Single(located).Data;
			Assert.Equal("Road", data.Name);
			Assert.Equal(new[] { "Name=Main Street" }, data.Data.Select(d => d.Name + "=" + d.Content));
		}

		[Fact]
		public void XDataSetAgainReplacesTheFirstAndIsReadBack()
		{
			var ends = new[] { app.Point3dFromXY(0, 0), app.Point3dFromXY(5, 5) };
			var line = app.CreateLineElement1(null, ref ends);
			var written = new Point(0, 0) { HostElement = line };
			// Each assignment of XData-typed data writes to HostElement. The second one replaces
			// the first rather than adding a second entry.
			written.Data = new DataItem("Parcel", "12a", DataItemType.XData);
			written.Data = new DataItem("Parcel", "12b", DataItemType.XData);

			// What the host reads from an element located with the XData filter.
			var read = new Point(0, 0) { HostElement = line };
			// A fresh Point over the same line reads back only the last value written, 12b.
			read.GetXData();

			Assert.Equal(("Parcel", "12b"), (read.Data.Name, read.Data.Content));
		}

		[Fact]
		public void FloodDrawsTheAreaAroundAPointOnTheFeaturesLevel()
		{
			IHost addInHost = PipelineTests.AddInSide(new V8iHost(app));
			// A closed 10 by 10 square on the active level forms the boundary to flood.
			Shape(app.ActiveSettings.Level, 0, 0, 10, 0, 10, 10, 0, 10, 0, 0);
			var feature = addInHost.CreateFeature();
			feature.Name = "Areas";

			// Flooding from (5, 5) inside the square returns an area of 10 × 10 = 100 with its
			// high corner at (10, 10). It also draws a complex shape on a level named after the
			// feature.
			var area = addInHost.ActiveModel.Flood(Moq.Mock.Of<IPoint>(p => p.X == 5 && p.Y == 5), feature);
			// Flooding from (50, 5), outside every closed boundary, returns null.
			var outside = addInHost.ActiveModel.Flood(Moq.Mock.Of<IPoint>(p => p.X == 50 && p.Y == 5), feature);

			Assert.Equal(100, area.Area, 6);
			Assert.Equal((10.0, 10.0), (area.BoundingBox.High.X, area.BoundingBox.High.Y));
			var drawn = Assert.IsType<ComplexShapeElement>(app.ActiveModelReference.Scan(null).BuildArrayFromContents().Last());
			Assert.Equal("Areas", drawn.Level.Name);
			Assert.Null(outside);
		}
	}
}
