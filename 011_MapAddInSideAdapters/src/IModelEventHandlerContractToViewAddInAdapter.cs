/*
 * Lets a contract-side model event handler act as an ordinary view event handler. The
 * ContractHandle holds the contract's lifetime token while the wrapper is alive.
 */
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters {
	public class IModelEventHandlerContractToViewAddInAdapter {
		Map.Contracts.IModelEventHandler _contract;
		ContractHandle _handle;

		public IModelEventHandlerContractToViewAddInAdapter(Map.Contracts.IModelEventHandler contract) {
			_contract = contract;
			_handle = new ContractHandle(contract);
		}


		public void Handler(object sender, ModelEventArgs args) {
			// The sender is dropped; the contract receives only the converted event arguments.
			_contract.Handler(ModelEventArgsAddInAdapter.ViewToContractAdapter(args));
		}

		/// <summary>
		/// Returns the contract that is wrapped by this adapter.
		/// </summary>
		internal Map.Contracts.IModelEventHandler GetSourceContract() {
			return _contract;
		}
	}
}
