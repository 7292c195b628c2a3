/*
 * Exposes a host DataLocatedEventArgs view as a contract. Data converts through
 * IDataItemHostAdapter on each read, and GetSourceView gives back the original view for
 * unwrapping.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class DataLocatedEventArgsViewToContractHostAdapter : ContractBase, Map.Contracts.IDataLocatedEventArgs
	{
		private Map.DataLocatedEventArgs _view; // the View that is being wrapped
		
		public DataLocatedEventArgsViewToContractHostAdapter(Map.DataLocatedEventArgs view)
		{
			_view = view;
		}

		public Map.Contracts.IDataItemContract Data
		{
			get
			{
				return IDataItemHostAdapter.ViewToContractAdapter(_view.Data);
			}
		}
		internal Map.DataLocatedEventArgs GetSourceView()
		{
			return _view;
		}
	}
}
