/*
 * Lets add-in code call a transformation-provider contract as if it were the add-in's own provider
 * type. Each member converts view arguments to contract form, calls the wrapped contract, and
 * converts any result back to view form. The constructor stores the contract and takes a lifetime
 * handle on it.
 */
using System.AddIn.Pipeline;
using System.Collections.Generic;

using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ITransformationProviderContractToViewAddInAdapter : ITransformationProvider
    {
        private Map.Contracts.ITransformationProviderContract _contract;
        /// <summary>
        /// Holding a ContractHandle acquires a lifetime token on the contract. That keeps the
        /// contract alive for as long as this adapter is reachable.
        /// </summary>
        private System.AddIn.Pipeline.ContractHandle _handle;

        public ITransformationProviderContractToViewAddInAdapter(Map.Contracts.ITransformationProviderContract contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }


        public System.Collections.Generic.IList<ICoordinateSystem> CoordinateSystems
        {
            get
            {
                // CollectionAdapters.ToIList wraps the contract list rather than copying it. Each
                // get returns a new wrapper, and elements are converted through the
                // coordinate-system adapters as they are read or written.
                return System.AddIn.Pipeline.CollectionAdapters.ToIList(_contract.CoordinateSystems,  ICoordinateSystemAddInAdapter.ContractToViewAdapter, ICoordinateSystemAddInAdapter.ViewToContractAdapter);
            }
        }

        public void Initialize(Map.IHost host)
        {
            _contract.Initialize(Map.AddInSideAdapters.IHostAddInAdapter.ViewToContractAdapter(host));
        }

        public Map.ITransformation GetTransformation(Map.ICoordinateSystem input, Map.ICoordinateSystem output)
        {
            // Both coordinate systems are converted to contract form before the call, and the
            // returned transformation contract is converted back to a view.
            return Map.AddInSideAdapters.ITransformationAddInAdapter.ContractToViewAdapter(_contract.GetTransformation(Map.AddInSideAdapters.ICoordinateSystemAddInAdapter.ViewToContractAdapter(input), Map.AddInSideAdapters.ICoordinateSystemAddInAdapter.ViewToContractAdapter(output)));
        }

        public void Dispose()
        {
            _contract.Dispose();
        }

        internal Map.Contracts.ITransformationProviderContract GetSourceContract()
        {
            return _contract;
        }
    }
}
