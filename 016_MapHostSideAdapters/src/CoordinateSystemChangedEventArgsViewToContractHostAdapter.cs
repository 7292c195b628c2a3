/*
 * Exposes a host-side CoordinateSystemChangedEventArgs view as a contract that can cross the
 * add-in boundary, with ContractBase supplying the lifetime handling. Each read of
 * CoordinateSystem converts anew, and GetSourceView returns the original view for unwrapping.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class CoordinateSystemChangedEventArgsViewToContractHostAdapter : ContractBase, Map.Contracts.ICoordinateSystemChangedEventArgs
	{
		private Map.CoordinateSystemChangedEventArgs _view;// the View that is being wrapped
		
		public CoordinateSystemChangedEventArgsViewToContractHostAdapter(Map.CoordinateSystemChangedEventArgs view)
		{
			_view = view;
		}

		public Map.Contracts.ICoordinateSystemContract CoordinateSystem
		{
			get
			{
				return ICoordinateSystemHostAdapter.ViewToContractAdapter(_view.CoordinateSystem);
			}
		}
		internal Map.CoordinateSystemChangedEventArgs GetSourceView()
		{
			return _view;
		}
	}
}
