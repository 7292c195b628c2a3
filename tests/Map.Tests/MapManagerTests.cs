/*
 * Writes a configuration with two layers (Ortofoto with two features, Kort with none), opens
 * FormConfig on that file, renames the second layer in its grid, and clicks save. It then reads
 * the file back into DataSetConfig.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Map.AddIn.MapManager.Models;
using Xunit;

namespace Map.Tests
{
	/// <summary>What the Map Manager add-in rests on that runs without its IAddIn class and WPF.</summary>
	public class MapManagerTests
	{
		[Fact]
		public void ConfigurationDialogSavesWhatIsReadBack()
		{
			var file = Path.GetTempFileName();
			File.WriteAllText(file,
				"<DataSetConfig><Layer><Name>Ortofoto</Name>" +
				"<Feature><SortOrder>2</SortOrder><Name>2019</Name><Path>C:\\foto\\2019\\</Path><CoordinateSystem>EPSG:25832</CoordinateSystem></Feature>" +
				"<Feature><SortOrder>1</SortOrder><Name>WMS</Name><Path>C:\\wms\\foto.xwms</Path><CoordinateSystem>EPSG:25832</CoordinateSystem></Feature>" +
				"</Layer><Layer><Name>Kort</Name></Layer></DataSetConfig>");

			using (var form = new FormConfig(file))
			{
				form.Show();
				var layers = (DataGridView)form.Controls.Find("layers", true).Single();
				// Row 1 is the second layer, Kort, so only that layer's name changes.
				layers.Rows[1].Cells["Name"].Value = "Skærmkort";
				((Button)form.Controls.Find("save", true).Single()).PerformClick();
			}

			var config = new DataSetConfig();
			config.ReadXml(file);
			File.Delete(file);
			Assert.Equal(new[] { "Ortofoto", "Skærmkort" }, config.Layer.Select(l => l.Name));
			var features = config.Layer.First().GetFeatureRows();
			// The features come back in file order (2019, then WMS), even though their SortOrder
			// values are 2 and 1, so saving does not sort them.
			Assert.Equal(new[] { "2019", "WMS" }, features.Select(f => f.Name));
			Assert.Equal((2, "EPSG:25832", "Ortofoto"), (features[0].SortOrder, features[0].CoordinateSystem, features[0].LayerRow.Name));
			// Kort had no features, and saving adds none.
			Assert.Empty(config.Layer.Last().GetFeatureRows());
		}
	}
}
