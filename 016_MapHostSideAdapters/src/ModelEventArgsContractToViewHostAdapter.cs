/*
 * Presents an IModelEventArgs contract to host code as a ModelEventArgs view. Model is re-adapted
 * through IModelHostAdapter on every read.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using IContract=System.AddIn.Contract.IContract;

namespace Map.HostSideAdapters {
	public class ModelEventArgsContractToViewHostAdapter : ModelEventArgs {
		
		IModelEventArgs _contract;
		
		ContractHandle _handle;
		
		
		public ModelEventArgsContractToViewHostAdapter(IModelEventArgs contract) {
			_contract = contract;
			// The ContractHandle ties the contract's lifetime to this adapter for as long as the
			// adapter exists.
			_handle = new ContractHandle(contract);
		}
		
		
		public override IModel Model {
			get {
				return IModelHostAdapter.ContractToViewAdapter(_contract.Model);
			}
		}
		
		internal IModelEventArgs GetSourceContract() {
			return _contract;
		}
		
	}
}
