/*
 * Checks two things the Arealer add-in relies on. First, a style row that has only a name survives
 * a round trip through the configuration dataset's XML and then shows its default settings through
 * StyleViewModel. Second, an area label goes through the pipeline to the V8i host, is drawn as a
 * text element in the model, and a scan that is limited to annotations on the feature's level
 * finds it again.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Interop.MicroStationDGN;
using Map.AddIn.Arealer.Models;
using Map.AddIn.Arealer.ViewModels;
using Moq;
using Xunit;
using V8iHost = Map.Host.Bentley.Common.Host;

namespace Map.Tests
{
	/// <summary>What the Arealer add-in rests on that runs without its IAddIn class (WPF).</summary>
	public class ArealerTests
	{
		[Fact]
		public void NewStyleIsWrittenAndReadWithDefaults()
		{
			var file = Path.GetTempFileName();
			var ds = new DataSetConfiguration();
			var row = ds.Style.NewStyleRow();
			row.Name = "New";
			ds.Style.AddStyleRow(row);
			ds.WriteXml(file);

			var read = new DataSetConfiguration();
			read.ReadXml(file);
			File.Delete(file);
			// The file holds exactly one style row, so Single picks the row that was written.
			var style = new StyleViewModel(read.Style.Single(), null);

			// Only Name was set, so every other value here is a default that the dataset or the
			// view model supplies.
			Assert.Equal(("New", 0, 2, "0", "<None>", "Arial"), (style.Name, style.FillMode, style.Decimals, style.LineWeight, style.TextStyle, style.Font));
			Assert.Equal((1.0, 1.0, 0.0), (style.TextHeight, style.TextWidth, style.OffsetX));
		}

		[Fact]
		public void AreaLabelIsPlacedByTheHostAndFoundByItsFeature()
		{
			var app = new Application();
			var host = new V8iHost(app);
			IHost addInHost = PipelineTests.AddInSide(host);
			var label = new Annotation("Areal", "12.50m²", Mock.Of<IPoint>(p => p.X == 5 && p.Y == 6)) { GeometryFeature = addInHost.CreateFeature() };
			// This 9.00m² text is placed on a separate level, "Other", so the scan has to leave it
			// out, and found then holds only the label.
			var other = app.ActiveDesignFile.AddNewLevel("Other");
			var origin = app.Point3dFromXY(1, 1);
			var rotation = app.Matrix3dIdentity();
			var elsewhere = app.CreateTextElement1(null, "9.00m²", ref origin, ref rotation);
			elsewhere.Level = other;
			app.ActiveModelReference.AddElement(elsewhere);

			addInHost.ActiveModel.AddGeometry(label);
			// The label scan of StyleViewModel.Flood: annotations on the levels of the given features.
			var found = addInHost.ActiveModel.Scan(new List<GeometryType> { GeometryType.Annotation }, new List<IFeature> { addInHost.CreateFeature() });

			// The label was added after the other text, so it is the last element in the model,
			// with its content and origin taken from the annotation (5, 6).
			var text = Assert.IsType<TextElement>(app.ActiveModelReference.Scan(null).BuildArrayFromContents().Last());
			Assert.Equal(("12.50m²", 5.0, 6.0), (text.Text, text.Origin.X, text.Origin.Y));
			var annotation = Assert.IsAssignableFrom<IAnnotation>(Assert.Single(found));
			Assert.Equal(("12.50m²", 5.0, 6.0), (annotation.Content, annotation.Origin.X, annotation.Origin.Y));
		}
	}
}
