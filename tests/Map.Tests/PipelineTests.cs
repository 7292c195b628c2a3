/*
 * Passes mocked host views through the host-side adapter, the contract and the add-in-side
 * adapter, then checks what an add-in sees: properties, lists of models, events, and scan
 * criteria. AddInSide builds that chain and is also used by other test classes. The
 * identity-transformation helper is called by other tests that give it a host which has EPSG:25832
 * as its current system.
 */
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
		/// <summary>The host as an add-in receives it: host view → 016 → contract → 011.</summary>
		internal static IHost AddInSide(IHost host)
		{
			return new IHostContractToViewAddInAdapter(new IHostViewToContractHostAdapter(host));
		}

		/// <summary>As the AWS and Matrikel add-ins pick theirs: from EPSG:25832 to the current
		/// system, which is EPSG:25832. Points keep their place within one height system.</summary>
		internal static void IdentityTransformationIsFoundAsTheAddInsFindTheirs(IHost addInHost)
		{
			var current = addInHost.ActiveModel.CurrentCoordinateSystem;
			// Last is used, so if several systems share EPSG:25832, the last one listed is the one
			// taken.
			var from = addInHost.CoordinateSystems.Last(c => c.EPSG == "EPSG:25832");
			var transformation = addInHost.Transformations.First(t => t.FeatureCoordinateSystem.EPSG == from.EPSG && t.MapCoordinateSystem.EPSG == current.EPSG);
			IPoint point = new AddIn.KoteTransformation.Models.Point(720000, 6170000, 12.5);
			var given = point;
			transformation.FeatureToMap(ref point);
			transformation.MapToFeature(ref point, "DVR90", "DVR90");
			// The identity transformation leaves the ref argument pointing at the same object
			// after both calls.
			Assert.Same(given, point);
			// Converting between two different height systems, DVR90 and DNN, is not supported and
			// throws.
			Assert.Throws<NotSupportedException>(() => transformation.FeatureToMap(ref point, "DVR90", "DNN"));
		}

		[Fact]
		public void HostAndModelMembersReachTheAddIn()
		{
			// Moq's Mock.Of with a LINQ spec sets up each listed property to return the value
			// given.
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
			// The first Raise reaches the handler. The second comes after removal and must not, so
			// seen holds a single "Default".
			host.Raise(h => h.ModelChanged += null, Mock.Of<ModelEventArgs>(e => e.Model == model));
			view.ModelChanged -= handler;
			host.Raise(h => h.ModelChanged += null, Mock.Of<ModelEventArgs>(e => e.Model == model));

			Assert.Equal(new[] { "Default" }, seen);
		}

		[Fact]
		public void ScanCriteriaCrossAsEnumList()
		{
			var model = new Mock<IModel>();
			IList<GeometryType> criteria = null;
			// The callback stores a copy of the list as it was received during the call.
			model.Setup(m => m.Scan(It.IsAny<IList<GeometryType>>())).Callback<IList<GeometryType>>(c => criteria = c.ToList())
				.Returns(new List<IGeometry>());
			IHost view = AddInSide(Mock.Of<IHost>(h => h.ActiveModel == model.Object));

			view.ActiveModel.Scan(new List<GeometryType> { GeometryType.Shape, GeometryType.Point });

			// The criteria arrive on the host with the same values and in the same order as they
			// were sent.
			Assert.Equal(new[] { GeometryType.Shape, GeometryType.Point }, criteria);
		}
	}
}
