using System;
using System.Collections.Generic;
using System.Linq;
using Map.AddInSideAdapters;
using Map.HostSideAdapters;
using Moq;
using Xunit;

namespace Map.Tests
{
	/// <summary>The host's view crosses 016, the contract and 011 to the view an add-in receives.</summary>
	public class PipelineTests
	{
		static IHost AddInSide(IHost host)
		{
			return new IHostContractToViewAddInAdapter(new IHostViewToContractHostAdapter(host));
		}

		[Fact]
		public void HostAndModelMembersReachTheAddIn()
		{
			var model = Mock.Of<IModel>(m => m.Name == "Default" && m.Scale == 500
				&& m.CurrentCoordinateSystem == Mock.Of<ICoordinateSystem>(c => c.Name == "EPSG:25832"));
			var host = Mock.Of<IHost>(h => h.FileName == "map.dgn" && h.ActiveModel == model
				&& h.Models == new List<IModel> { model, Mock.Of<IModel>(m => m.Name == "Sheet") });

			IHost view = AddInSide(host);

			Assert.Equal("map.dgn", view.FileName);
			Assert.Equal(500, view.ActiveModel.Scale);
			Assert.Equal("EPSG:25832", view.ActiveModel.CurrentCoordinateSystem.Name);
			Assert.Equal(new[] { "Default", "Sheet" }, view.Models.Select(m => m.Name));
		}

		[Fact]
		public void HostEventReachesAddInHandlerUntilRemoved()
		{
			var host = new Mock<IHost>();
			var model = Mock.Of<IModel>(m => m.Name == "Default");
			IHost view = AddInSide(host.Object);
			var seen = new List<string>();
			EventHandler<ModelEventArgs> handler = (s, e) => seen.Add(e.Model.Name);

			view.ModelChanged += handler;
			host.Raise(h => h.ModelChanged += null, Mock.Of<ModelEventArgs>(e => e.Model == model));
			view.ModelChanged -= handler;
			host.Raise(h => h.ModelChanged += null, Mock.Of<ModelEventArgs>(e => e.Model == model));

			Assert.Equal(new[] { "Default" }, seen);
		}

		[Fact]
		public void LineAddedByAddInArrivesAtHostAsLine()
		{
			var model = new Mock<IModel>();
			IGeometry added = null;
			model.Setup(m => m.AddGeometry(It.IsAny<IGeometry>())).Callback<IGeometry>(g => added = g);
			IHost view = AddInSide(Mock.Of<IHost>(h => h.ActiveModel == model.Object));
			var points = new List<IPoint> { Mock.Of<IPoint>(p => p.X == 1 && p.Y == 2), Mock.Of<IPoint>(p => p.X == 3 && p.Y == 4) };

			view.ActiveModel.AddGeometry(Mock.Of<ILine>(l => l.Type == GeometryType.Line && l.Points == points));

			var line = Assert.IsAssignableFrom<ILine>(added);
			Assert.Equal(new[] { 1.0, 3.0 }, line.Points.Select(p => p.X));
			Assert.Equal(new[] { 2.0, 4.0 }, line.Points.Select(p => p.Y));
		}

		[Fact]
		public void ScanCriteriaCrossAsEnumList()
		{
			var model = new Mock<IModel>();
			IList<GeometryType> criteria = null;
			model.Setup(m => m.Scan(It.IsAny<IList<GeometryType>>())).Callback<IList<GeometryType>>(c => criteria = c.ToList())
				.Returns(new List<IGeometry>());
			IHost view = AddInSide(Mock.Of<IHost>(h => h.ActiveModel == model.Object));

			view.ActiveModel.Scan(new List<GeometryType> { GeometryType.Shape, GeometryType.Point });

			Assert.Equal(new[] { GeometryType.Shape, GeometryType.Point }, criteria);
		}
	}
}
