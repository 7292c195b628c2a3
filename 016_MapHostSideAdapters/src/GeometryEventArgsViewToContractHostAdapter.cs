/*
 * Exposes a host GeometryEventArgs view as a contract, with ContractBase supplying the lifetime
 * handling. GetSourceView returns the wrapped view for unwrapping.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GeometryEventArgsViewToContractHostAdapter : ContractBase, Map.Contracts.IGeometryEventArgs
	{
		private Map.GeometryEventArgs _view; // the View that is being wrapped
		
		public GeometryEventArgsViewToContractHostAdapter(Map.GeometryEventArgs view)
		{
			_view = view;
		}

		public Map.Contracts.IGeometryContract Geometry
		{
			get
			{
				return IGeometryHostAdapter.ViewToContractAdapter(_view.Geometry);
			}
		}
		internal Map.GeometryEventArgs GetSourceView()
		{
			return _view;
		}
	}
}
