/*
 * Presents an IRefreshedEventArgs contract to host code as a RefreshedEventArgs view. Host is
 * re-adapted through IHostHostAdapter on every read.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using IContract=System.AddIn.Contract.IContract;

namespace Map.HostSideAdapters {
	public class RefreshedEventArgsContractToViewHostAdapter : RefreshedEventArgs {
		
		IRefreshedEventArgs _contract;
		
		ContractHandle _handle;
		
		
		public RefreshedEventArgsContractToViewHostAdapter(IRefreshedEventArgs contract) {
			_contract = contract;
			// The ContractHandle keeps the contract's lifetime tied to this adapter.
			_handle = new ContractHandle(contract);
		}
		
		
		public override IHost Host {
			get {
				return IHostHostAdapter.ContractToViewAdapter(_contract.Host);
			}
		}
		
		internal IRefreshedEventArgs GetSourceContract() {
			return _contract;
		}
		
	}
}
