/*
 * Wraps a host view in the host-side adapters, view to contract and then contract back to view,
 * and checks that a list and a geometry pass through unchanged in both directions.
 */
using System;
using System.Collections.Generic;
using Map.Contracts;
using Map.HostSideAdapters;
using Moq;
using Xunit;

namespace Map.Tests
{
	/// <summary>A host view turned into its contract by 016 and back into a view.</summary>
	public class HostSideAdapterTests
	{
		[Fact]
		public void CoordinateSystemsListCrossesBothWays()
		{
			var utm = Mock.Of<ICoordinateSystem>(c => c.Name == "EPSG:25832");
			var list = new List<ICoordinateSystem> { utm };
			var host = Mock.Of<IHost>(h => h.CoordinateSystems == list);

			IHost view = new IHostContractToViewHostAdapter(new IHostViewToContractHostAdapter(host));

			Assert.Equal("EPSG:25832", Assert.Single(view.CoordinateSystems).Name);
			// Adding through the adapted list reaches the host's own List through the contract,
			// which is why list.Count rises from 1 to 2.
			view.CoordinateSystems.Add(Mock.Of<ICoordinateSystem>(c => c.Name == "EPSG:4326"));
			Assert.Equal(2, list.Count);
			Assert.Equal("EPSG:4326", list[1].Name);
		}

		[Fact]
		public void LineAddedToModelArrivesAsLineContract()
		{
			var model = new Mock<IModel>();
			IGeometry added = null;
			model.Setup(m => m.AddGeometry(It.IsAny<IGeometry>())).Callback<IGeometry>(g => added = g);
			var contract = new IModelViewToContractHostAdapter(model.Object);
			IModel view = new IModelContractToViewHostAdapter(contract);
			var line = Mock.Of<ILine>(l => l.Type == GeometryType.Line);

			view.AddGeometry(line);

			// Assert.Same requires the model to receive the very ILine object that was passed in,
			// not a copy of it.
			Assert.Same(line, added);
		}
	}
}
