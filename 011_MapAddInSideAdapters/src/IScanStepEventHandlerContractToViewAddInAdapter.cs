using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.AddInSideAdapters {
    /// <summary>
    /// Exposes an add-in's scan-step handler contract as a host EventHandler method, so it can be
    /// attached to a host event.
    /// </summary>
    public class IScanStepEventHandlerContractToViewAddInAdapter {

        private IScanStepEventHandler _contract;
        private ContractHandle _handle;

        /// <summary>
        /// Initializes a new instance of the <see cref="IScanStepEventHandlerContractToViewAddInAdapter"/> class.
        /// </summary>
        /// <param name="contract">The contract.</param>
        public IScanStepEventHandlerContractToViewAddInAdapter(IScanStepEventHandler contract) {
            _contract = contract;
            // The handle keeps the contract's lifetime tied to this adapter, so the add-in side is
            // not released while the host still holds the delegate.
            _handle = new ContractHandle(contract);
        }

        public void Handler(object sender, ScanStepEventArgs args)
        {
            // The host event args are wrapped as a contract before crossing, since only contract
            // types may pass to the add-in.
            _contract.Handler(ScanStepEventArgsAddInAdapter.ViewToContractAdapter(args));
        }

        // this method is used by the host-side adapter that uses this contract-to-view adapter
        internal IScanStepEventHandler GetSourceContract() {
            return _contract;
        }
    }
}
