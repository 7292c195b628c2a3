/*
 * Exercises the CONNECT host library against a MicroStation Application object created per test
 * instance. Each test builds elements, tag sets, files or environment variables, constructs a host
 * over that same Application, and checks what the host reports or writes back into the model. Some
 * tests go through PipelineTests.AddInSide, so the calls cross to the add-in view of the host,
 * while others call the host directly. A temporary folder per instance holds the written files,
 * and Dispose removes it and clears both configuration variables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Interop.MicroStationDGN;
using Map.Host.Connect.Common;
using Xunit;
using ConnectHost = Map.Host.Connect.Common.Host;
using Point = Map.Host.Connect.Common.Point;

namespace Map.Tests
{
	/// <summary>The CONNECT host library (015) on the MicroStation stand-ins.</summary>
	public class ConnectHostTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for every test, so each test gets its own Application and
		/// model, and elements added by one test are not seen by another.
		/// </summary>
		readonly Application app = new Application();
		/// <summary>
		/// A GUID in N format keeps repeated or parallel runs from sharing a folder. The
		/// constructor creates it, and Dispose deletes it recursively.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "connect-" + Guid.NewGuid().ToString("N"));

		public ConnectHostTests() { Directory.CreateDirectory(folder); }

		public void Dispose()
		{
			Directory.Delete(folder, true);
			// Environment variables are process-wide. If they were left set, a host built later in
			// the same process would look for files that were deleted with the folder.
			Environment.SetEnvironmentVariable("ADDINDK_COORDINATESYSTEMS", null);
			Environment.SetEnvironmentVariable("MS_CUSTOMSCALEDEF", null);
		}

		/// <summary>
		/// xy holds alternating x and y values, so (0, 0, 10, 0) gives two points. The integer
		/// division drops a trailing odd value. The shape goes onto the given level and into the
		/// active model, so scans and selections can find it.
		/// </summary>
		ShapeElement Shape(Level level, params double[] xy)
		{
			var points = Enumerable.Range(0, xy.Length / 2).Select(i => app.Point3dFromXY(xy[2 * i], xy[2 * i + 1])).ToArray();
			var shape = app.CreateShapeElement1(null, ref points, MsdFillMode.msdFillModeNotFilled);
			shape.Level = level;
			app.ActiveModelReference.AddElement(shape);
			return shape;
		}

		/// <summary>
		/// Makes a childless cell at (x, y) and adds it to the active model. The tests use these
		/// cells as point-like features for the host to scan.
		/// </summary>
		CellElement Cell(string name, double x, double y)
		{
			Element[] none = { };
			var origin = app.Point3dFromXY(x, y);
			var cell = app.CreateCellElement1(name, ref none, ref origin, true);
			app.ActiveModelReference.AddElement(cell);
			return cell;
		}

		[Fact]
		public void CoordinateSystemsAndScalesAreReadFromTheConfiguredFiles()
		{
			// Builds a one-row coordinate system data set and writes it as XML at the path the
			// host will be pointed to.
			var file = Path.Combine(folder, "cs.xml");
			var ds = new DataSetCoordinateSystems();
			var row = (DataSetCoordinateSystems.CoordinateSystemRow)ds.CoordinateSystem.NewRow();
			row.HostName = "UTM32-ETRS89";
			row.EPSG = "EPSG:25832";
			row.Description = "ETRS89 / UTM zone 32N";
			ds.CoordinateSystem.Rows.Add(row);
			ds.WriteXml(file);
			var scales = Path.Combine(folder, "scales.def");
			// The file has a '#' line followed by two scale lines. The assertion below expects
			// only the names 1:500 and 1:1000, so the comment line yields no scale.
			File.WriteAllLines(scales, new[] { "# custom", "1:500;1:500", "1:1000;1:1000" });
			// Both variables are set before the host is constructed.
			Environment.SetEnvironmentVariable("ADDINDK_COORDINATESYSTEMS", file);
			Environment.SetEnvironmentVariable("MS_CUSTOMSCALEDEF", scales);

			var host = new ConnectHost(app);
			IHost addInHost = PipelineTests.AddInSide(host);

			// The host lists a None entry first, so the configured row ends up at index 1.
			Assert.Equal(new[] { "None", "UTM32-ETRS89" }, addInHost.CoordinateSystems.Select(c => c.Name));
			Assert.Equal(new[] { "1:500", "1:1000" }, addInHost.Scales.Select(s => s.Name));
			addInHost.ActiveModel.CurrentCoordinateSystem = addInHost.CoordinateSystems[1];
			// Setting the system on the add-in side must reach the host model. Assert.Same
			// requires ReadCoordinateSystem to return the very instance held in
			// host.CoordinateSystems, not an equal copy.
			Assert.Same(host.CoordinateSystems[1], ((Map.Host.Connect.Common.Model)host.ActiveModel).ReadCoordinateSystem());

			PipelineTests.IdentityTransformationIsFoundAsTheAddInsFindTheirs(addInHost);
		}

		[Fact]
		public void ScanReturnsTaggedCellsWithTheirTagsAndTheAddInSelectsOne()
		{
			var host = new ConnectHost(app);
			IHost addInHost = PipelineTests.AddInSide(host);
			// An untagged shape that appears in neither scan result below.
			Shape(app.ActiveSettings.Level, 0, 0, 10, 0, 10, 10, 0, 0);
			var tree = Cell("TREE", 3, 4);
			var set = app.ActiveDesignFile.TagSets.Add("Tree");
			tree.AddTag(set.TagDefinitions.Add("Species", MsdTagType.msdTagTypeCharString)).Value = "Oak";
			var well = Cell("WELL", 7, 8);
			well.AddDatabaseLink(app.CreateDatabaseLink(17, 4711, MsdDatabaseLinkage.msdDatabaseLinkageQuery, true, 1));

			// The Tag filter returns only the tagged TREE cell. The Point filter returns both
			// cells in the order they were added, which is why points[1] is the WELL cell with the
			// database link.
			var tagged = addInHost.ActiveModel.Scan(new List<GeometryType> { GeometryType.Tag });
			var points = addInHost.ActiveModel.Scan(new List<GeometryType> { GeometryType.Point });
			var point = Assert.IsAssignableFrom<IPoint>(Assert.Single(tagged));
			// The point is marked selected and then passed to SelectGeometry. The last two
			// assertions check that this highlights the tree cell and makes it the only selected
			// element.
			point.IsSelected = true;
			addInHost.ActiveModel.SelectGeometry(point);

			Assert.Equal((3.0, 4.0), (point.X, point.Y));
			Assert.Equal(DataItemType.TagSet, point.Data.DataType);
			Assert.Equal(new[] { "Species=Oak" }, point.Data.Data.Select(d => d.Name + "=" + d.Content));
			Assert.Equal(2, points.Count);
			Assert.Equal(DataItemType.DatabaseLink, points[1].Data.DataType);
			// The database link is reported with its first number as the data name and its second
			// as the content.
			Assert.Equal(("17", "4711"), (points[1].Data.Name, points[1].Data.Content));
			Assert.True(tree.IsHighlighted);
			Assert.Same(tree, Assert.Single(app.ActiveModelReference.GetSelectedElements().BuildArrayFromContents()));
		}

		[Fact]
		public void ResourceListsComeFromTheCellLibraryAndTheActiveFile()
		{
			var host = new ConnectHost(app);
			var library = Path.Combine(folder, "trees.cel");
			// For this test the cell library is a text file with one cell name per line. Its path
			// travels as the DataItem content.
			File.WriteAllLines(library, new[] { "OAK", "BEECH" });

			var cells = host.GetResourceList(new DataItem("Cells", library, DataItemType.Resource));
			// TextStyles takes no path and lists the active file's styles. An unknown resource
			// name gives an empty list rather than an exception.
			var styles = host.GetResourceList(new DataItem("TextStyles", "", DataItemType.Resource));

			Assert.Equal(new[] { "OAK", "BEECH" }, cells.Select(c => c.Content));
			Assert.Equal(new[] { "Default" }, styles.Select(s => s.Content));
			Assert.Empty(host.GetResourceList(new DataItem("Unknown", "", DataItemType.Resource)));
		}

		[Fact]
		public void SelectionByGeometryOperationKeepsElementsTheSelectionContains()
		{
			var host = new ConnectHost(app);
			var parcels = app.ActiveDesignFile.AddNewLevel("Parcels");
			// The selected area spans 0 to 100. Of the three parcels, the first lies inside, the
			// second crosses the edge at 100 (90 to 120), and the third is entirely outside.
			var area = Shape(app.ActiveSettings.Level, 0, 0, 100, 0, 100, 100, 0, 100, 0, 0);
			var inside = Shape(parcels, 10, 10, 20, 10, 20, 20, 10, 10);
			Shape(parcels, 90, 90, 120, 90, 120, 120, 90, 90);
			Shape(parcels, 200, 200, 220, 200, 220, 220, 200, 200);
			app.ActiveModelReference.SelectElement(area, true);

			// With Contains, only the fully enclosed parcel remains selected, and the area itself
			// leaves the selection.
			host.ActiveModel.SelectedElementsByGeometryOperation("Parcels", "", GeometryOperation.Contains);

			Assert.Equal(new[] { inside.ID }, app.ActiveModelReference.GetSelectedElements().BuildArrayFromContents().Select(e => e.ID));
		}

		[Fact]
		public void AddedPolygonIsSavedWithItsData()
		{
			var host = new ConnectHost(app);
			var shape = new Map.Host.Connect.Common.Shape(host) { IsOuterBoundary = true };
			// The ring is closed by repeating its first point (0, 0).
			foreach (var (x, y) in new[] { (0, 0), (4, 0), (4, 3), (0, 0) }) shape.Points.Add(new Point(x, y));
			var polygon = new Polygon(host) { Shapes = { shape }, ID = Guid.NewGuid(), GeometryFeature = host.CreateFeature() };
			var data = new DataItem("Parcel", "", DataItemType.Data);
			data.Data.Add(new DataItem("Owner", "Ann", DataItemType.Data));
			polygon.Data = data;
			var added = new List<IGeometry>();
			// The handler is attached before AddGeometry, so the event raised during the add is
			// captured.
			host.ActiveModel.GeometryAdded += (s, e) => added.Add(e.Geometry);

			host.ActiveModel.AddGeometry(polygon);

			Assert.Same(polygon, Assert.Single(added));
			var model = (Map.Host.Connect.Common.Model)host.ActiveModel;
			// cacheGeometry maps the geometry ID to the element ID and cacheElement maps it back.
			// Both directions are checked for the new polygon.
			var element = app.ActiveModelReference.GetElementByID(model.cacheGeometry[polygon.ID]);
			Assert.Equal(polygon.ID, model.cacheElement[element.ID]);
			// The data tree is stored as XML in one user attribute block under this id. The top
			// item becomes the root element and each child item a nested element.
			var block = Assert.Single(element.GetUserAttributeData(22352));
			var bytes = new byte[block.Size];
			block.CopyByteArray(ref bytes, false);
			// TrimStart drops a UTF-8 byte order mark, if present, so only the XML text is
			// compared.
			Assert.Equal("<Parcel><Owner>Ann</Owner></Parcel>", System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
		}
			[Fact]
		public void RastersAndReferencesAreAttachedOnceAndDetachedFromTheAddInSide()
		{
			IHost addInHost = PipelineTests.AddInSide(new ConnectHost(app));
			var model = addInHost.ActiveModel;
			var ortho = addInHost.CreateRaster();
			ortho.File = Path.Combine(folder, "ortho.tif");
			// An empty file is enough, since only the file's existence is checked here;
			// missing.tif is never written.
			File.WriteAllBytes(ortho.File, new byte[0]);
			var missing = addInHost.CreateRaster();
			missing.File = Path.Combine(folder, "missing.tif");

			// The same raster is added twice, the second time with other flags, and the model
			// still lists it once. The missing file is not attached and leaves exactly one error
			// message, and the attached raster sits on a level named Raster.
			model.AddRaster(ortho);
			model.AddRaster(ortho, false, true);
			model.AddRaster(missing);
			Assert.Equal(new[] { ortho.File }, model.Rasters.Select(r => r.File));
			Assert.Equal(MsdMessageCenterPriority.Error, Assert.Single(app.MessageCenter.Messages).Priority);
			Assert.Equal("Raster", app.ActiveModelReference.Scan(null).BuildArrayFromContents().Single().Level.Name);
			var map = addInHost.CreateRaster();
			map.File = Path.Combine(folder, "map.tif");
			File.WriteAllBytes(map.File, new byte[0]);
			model.AddRaster(map);
			// Every attached raster is marked selected first, so the result shows that
			// RemoveRaster detaches only the raster it is given and keeps map.tif.
			foreach (Bentley.Interop.MicroStationDGN.Raster selected in app.RasterManager.Rasters) selected.ExtendedInformation.IsSelected = true;
			model.RemoveRaster(ortho);
			Assert.Equal(new[] { map.File }, model.Rasters.Select(r => r.File));

			var sheets = Path.Combine(folder, "sheets.dgn");
			// Two attachments of the same file with an empty model name give one attachment named
			// after the file. Naming a model adds a second attachment named after that model.
			model.AddReference(sheets, "", "Sheets");
			model.AddReference(sheets, "", "Sheets");
			model.AddReference(sheets, "Sheet 2", "Second sheet");
			Assert.Equal(new[] { "sheets.dgn", "Sheet 2" }, app.ActiveModelReference.Attachments.Cast<Attachment>().Select(a => a.LogicalName));
			// References are removed by their logical name.
			model.RemoveReference("sheets.dgn");
			Assert.Equal("Sheet 2", Assert.Single(app.ActiveModelReference.Attachments.Cast<Attachment>()).LogicalName);
		}
	}
}
