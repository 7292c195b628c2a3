/*
 * Presents a transformation provider contract as the host's ITransformationProvider view. It
 * converts the host, the coordinate systems and the returned transformation through their host
 * adapters and forwards Dispose to the contract.
 */
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters {
    /// <summary>
    /// Marks the type as a host-side adapter so that the add-in pipeline can discover it.
    /// </summary>
    [HostAdapter]
    public class ITransformationProviderContractToViewHostAdapter : ITransformationProvider {
        private ITransformationProviderContract _contract;
        private ContractHandle _handle;

        /// <summary>
        /// Initializes a new instance of the <see cref="ITransformationProviderContractToViewHostAdapter"/> class.
        /// </summary>
        /// <param name="contract">The contract.</param>
        public ITransformationProviderContractToViewHostAdapter(ITransformationProviderContract contract) {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }

        public IList<ICoordinateSystem> CoordinateSystems
        {
            get
            {
                return CollectionAdapters.ToIList(_contract.CoordinateSystems, ICoordinateSystemHostAdapter.ContractToViewAdapter, ICoordinateSystemHostAdapter.ViewToContractAdapter);
            }
        }

        public void Initialize(IHost host)
        {
            _contract.Initialize(IHostHostAdapter.ViewToContractAdapter(host));
        }

        public new ITransformation GetTransformation(ICoordinateSystem input, ICoordinateSystem output)
        {
            // Both coordinate systems are converted to contracts before the call. The returned
            // contract is turned back into a view by ITransformationHostAdapter, which unwraps it
            // when it is a local view-to-contract adapter.
            return ITransformationHostAdapter.ContractToViewAdapter(_contract.GetTransformation(ICoordinateSystemHostAdapter.ViewToContractAdapter(input), ICoordinateSystemHostAdapter.ViewToContractAdapter(output)));
        }

        public void Dispose()
        {
            _contract.Dispose();
        }

        // this method is used by the host-side adapter that uses this contract-to-view adapter
        internal ITransformationProviderContract GetSourceContract() {
            return _contract;
        }
    }
}
