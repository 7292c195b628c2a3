/*
 * Builds a KOTE cell at (100, 50) carrying ID and Kote tags, scans tags through the add-in-side
 * host, and then repeats what selecting a row does. It clears the selection, selects and
 * highlights the point, and zooms to it. The test checks the point's tag data, the element's
 * highlight and selection, and the resulting view.
 */
using System.Collections.Generic;
using System.Linq;
using Bentley.Interop.MicroStationDGN;
using Xunit;
using V8iHost = Map.Host.Bentley.Common.Host;

namespace Map.Tests
{
	/// <summary>What the Kote Transformation add-in rests on that runs without its IAddIn class.</summary>
	public class KoteTransformationTests
	{
		[Fact]
		public void HeightPointsAreScannedAndASelectedRowIsHighlightedSelectedAndZoomedTo()
		{
			var app = new Application();
			IHost addInHost = PipelineTests.AddInSide(new V8iHost(app));
			var set = app.ActiveDesignFile.TagSets.Add("Kote");
			Element[] none = { };
			var origin = app.Point3dFromXY(100, 50);
			var cell = app.CreateCellElement1("KOTE", ref none, ref origin, true);
			cell.AddTag(set.TagDefinitions.Add("ID", MsdTagType.msdTagTypeCharString)).Value = "P1";
			cell.AddTag(set.TagDefinitions.Add("Kote", MsdTagType.msdTagTypeCharString)).Value = "12.34";
			app.ActiveModelReference.AddElement(cell);

			// ViewModelUI's scan, then what the list's selection does with the row's point.
			var point = Assert.IsAssignableFrom<IPoint>(Assert.Single(addInHost.ActiveModel.Scan(new List<GeometryType> { GeometryType.Tag })));
			// The tag names and values are read back in the order they were added to the cell.
			Assert.Equal(new[] { "ID=P1", "Kote=12.34" }, point.Data.Data.Select(d => d.Name + "=" + d.Content));
			addInHost.ActiveModel.UnselectAllGeometries();
			point.IsSelected = true;
			addInHost.ActiveModel.SelectGeometry(point);
			// A zoom to (100, 50) with size 5 centres the view on the point. The origin becomes
			// 100 − 5/2 = 97.5 and 50 − 5/2 = 47.5, with 5 × 5 extents.
			addInHost.Zoom(new AddIn.KoteTransformation.Models.Point(point.X, point.Y, 0), 5, false);

			Assert.True(cell.IsHighlighted);
			Assert.Same(cell, Assert.Single(app.ActiveModelReference.GetSelectedElements().BuildArrayFromContents()));
			var view = app.ActiveDesignFile.Views[1];
			Assert.Equal((97.5, 47.5, 5.0, 5.0), (view.Origin.X, view.Origin.Y, view.Extents.X, view.Extents.Y));
			// The zoom call here, with its last argument false, leaves no transient elements
			// behind.
			Assert.Empty(app.Transients);
		}
	}
}
