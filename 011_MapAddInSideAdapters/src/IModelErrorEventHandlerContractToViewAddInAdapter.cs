/*
 * Lets a contract-side error handler act as an ordinary view event handler. The ContractHandle
 * holds the contract's lifetime token while this wrapper is alive.
 */
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters {
	public class IModelErrorEventHandlerContractToViewAddInAdapter {
		Map.Contracts.IModelErrorEventHandler _contract;
		ContractHandle _handle;

		public IModelErrorEventHandlerContractToViewAddInAdapter(Map.Contracts.IModelErrorEventHandler contract) {
			_contract = contract;
			_handle = new ContractHandle(contract);
		}


		public void Handler(object sender, ModelErrorEventArgs args) {
			// The sender is dropped; only the converted error arguments reach the contract.
			_contract.Handler(ModelErrorEventArgsAddInAdapter.ViewToContractAdapter(args));
		}

		/// <summary>
		/// Returns the contract that is wrapped by this adapter.
		/// </summary>
		internal Map.Contracts.IModelErrorEventHandler GetSourceContract() {
			return _contract;
		}
	}
}
