using System;
using System.AddIn.Pipeline;
using System.Linq;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.AddInSideAdapters {
    public class ITransformationAddInAdapter {

        /// <summary>
        /// Null gives null. An unremoted host wrapper is unwrapped to the original view; anything
        /// else, such as a remote proxy, is wrapped in a contract-to-view adapter.
        /// </summary>
        internal static ITransformation ContractToViewAdapter(ITransformationContract contract) {
            if (contract == null) {
                // no contract found so return null
                return null;
            }
            // if it's not remote, and it is a view
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract)
                && contract.GetType().Equals(typeof(ITransformationViewToContractAddInAdapter))) {
                return ((ITransformationViewToContractAddInAdapter)contract).GetSourceView();
            }

            // otherwise it's a remote proxy contract so return a contract-to-view adapter
            return new ITransformationContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// A view that wraps an add-in contract returns that contract. Other views, null aside, get
        /// a new view-to-contract wrapper, so round trips never nest adapters.
        /// </summary>
        internal static ITransformationContract ViewToContractAdapter(ITransformation view) {
            if (view == null) {
                // no view found so return null
                return null;
            }
            // if it's a view, but not one we created
            if (view.GetType().Equals(typeof(ITransformationContractToViewAddInAdapter))) {
                // get the contract from to the add-in
                return ((ITransformationContractToViewAddInAdapter)view).GetSourceContract();
            }
            // otherwise it's not a contract from the add-in so create a host-side view-to-contract adapter
            return new ITransformationViewToContractAddInAdapter(view);
        }
    }
}
