/*
 * Presents an add-in contract to the host as its IAddIn view. Each call is forwarded to the
 * contract, with the host and UI arguments converted through their adapters.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	/// <summary>
	/// Marks this class for the add-in pipeline's discovery as the host-side adapter.
	/// </summary>
	[HostAdapter]
	public class IAddInContractToViewHostAdapter : Map.IAddIn
	{
		Map.Contracts.IAddInContract _contract;
		ContractHandle _handle;

		public IAddInContractToViewHostAdapter(Map.Contracts.IAddInContract contract)
		{
			_contract = contract;
			_handle = new ContractHandle(contract);
		}
		public void Initialize(Map.IHost host)
		{
			_contract.Initialize(IHostHostAdapter.ViewToContractAdapter(host));
		}
		public System.Windows.FrameworkElement GetUI()
		{
			return System.AddIn.Pipeline.FrameworkElementAdapters.ContractToViewAdapter(_contract.GetUI());
		}
		public void Dispose()
		{
			_contract.Dispose();
		}
		internal Map.Contracts.IAddInContract GetSourceContract()
		{
			return _contract;
		}
	}
}
