using Bentley.Interop.MicroStationDGN;
using Map.AddInSideAdapters;
using Map.HostSideAdapters;
using Xunit;
using V8iHost = Map.Host.Bentley.Common.Host;

namespace Map.Tests
{
	/// <summary>What the Kote Transformation add-in rests on that runs without its IAddIn class.</summary>
	public class KoteTransformationTests
	{
		[Fact]
		public void SelectedHeightPointZoomsTheHostView()
		{
			var app = new Application();
			IHost addInHost = new IHostContractToViewAddInAdapter(new IHostViewToContractHostAdapter(new V8iHost(app)));

			addInHost.Zoom(new AddIn.KoteTransformation.Models.Point(100, 50, 0), 5, false);

			var view = app.ActiveDesignFile.Views[1];
			Assert.Equal((97.5, 47.5, 5.0, 5.0), (view.Origin.X, view.Origin.Y, view.Extents.X, view.Extents.Y));
			Assert.Empty(app.Transients);
		}
	}
}
