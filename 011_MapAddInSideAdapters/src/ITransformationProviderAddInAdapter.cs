using System;
using System.AddIn.Pipeline;
using System.Linq;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.AddInSideAdapters {
    public class ITransformationProviderAddInAdapter {

        /// <summary>
        /// Null maps to null. A local host wrapper yields its original provider; a remote contract
        /// is wrapped for host use.
        /// </summary>
        internal static ITransformationProvider ContractToViewAdapter(ITransformationProviderContract contract) {
            if (contract == null) {
                // no contract found so return null
                return null;
            }
            // if it's not remote, and it is a view
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract)
                && contract.GetType().Equals(typeof(ITransformationProviderViewToContractAddInAdapter))) {
                return ((ITransformationProviderViewToContractAddInAdapter)contract).GetSourceView();
            }

            // otherwise it's a remote proxy contract so return a contract-to-view adapter
            return new ITransformationProviderContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// A provider view that already wraps an add-in contract yields that contract; any other
        /// non-null view is wrapped as a host contract.
        /// </summary>
        internal static ITransformationProviderContract ViewToContractAdapter(ITransformationProvider view) {
            if (view == null) {
                // no view found so return null
                return null;
            }
            // if it's a view, but not one we created
            if (view.GetType().Equals(typeof(ITransformationProviderContractToViewAddInAdapter))) {
                // get the contract from to the add-in
                return ((ITransformationProviderContractToViewAddInAdapter)view).GetSourceContract();
            }
            // otherwise it's not a contract from the add-in so create a host-side view-to-contract adapter
            return new ITransformationProviderViewToContractAddInAdapter(view);
        }
    }
}
