/*
 * Exposes a host-side IAddIn view as an add-in contract. Initialize, GetUI and Dispose are
 * forwarded to the view after the host contract or UI element is converted, and ContractBase
 * supplies the contract lifetime handling.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class IAddInViewToContractHostAdapter : ContractBase, Map.Contracts.IAddInContract
	{
		private Map.IAddIn _view; // the View that is being wrapped
		
		public IAddInViewToContractHostAdapter(Map.IAddIn view)
		{
			_view = view;
		}

		public virtual void Initialize(Map.Contracts.IHostContract host)
		{
			_view.Initialize(IHostHostAdapter.ContractToViewAdapter(host));
		}
		public virtual System.AddIn.Contract.INativeHandleContract GetUI()
		{
			return System.AddIn.Pipeline.FrameworkElementAdapters.ViewToContractAdapter(_view.GetUI());
		}
		public virtual void Dispose()
		{
			_view.Dispose();
		}
		internal Map.IAddIn GetSourceView()
		{
			return _view;
		}
	}
}
