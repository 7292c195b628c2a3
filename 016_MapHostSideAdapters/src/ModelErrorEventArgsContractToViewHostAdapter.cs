using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters {
    /// <summary>
    /// Presents an add-in's model error event args as the host ModelErrorEventArgs type, reading
    /// each value from the contract on every access.
    /// </summary>
    public class ModelErrorEventArgsContractToViewHostAdapter : ModelErrorEventArgs {
        private IModelErrorEventArgs _contract;
        private ContractHandle _handle;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelErrorEventArgsContractToViewHostAdapter"/> class.
        /// </summary>
        /// <param name="contract">The contract.</param>
        public ModelErrorEventArgsContractToViewHostAdapter(IModelErrorEventArgs contract) {
            _contract = contract;
            // The handle keeps the add-in contract alive for as long as the host holds these args.
            _handle = new ContractHandle(contract);
        }

        public override IGeometry Geometry
        {
            get
            {
                return IGeometryHostAdapter.ContractToViewAdapter(_contract.Geometry);
            }
        }
        
        public override string Message
        {
            get
            {
                return _contract.Message;
            }
        }
        
        public override MessagePriority Priority
        {
            get
            {
                // Priority is cast between enums, so an unknown value comes through unchanged.
                return MessagePriorityHostAdapter.ContractToViewAdapter(_contract.Priority);
            }
        }

        // this method is used by the host-side adapter that uses this contract-to-view adapter
        internal IModelErrorEventArgs GetSourceContract() {
            return _contract;
        }
    }
}
