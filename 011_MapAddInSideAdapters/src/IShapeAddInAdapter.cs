using System;
using System.AddIn.Pipeline;
using System.Linq;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.AddInSideAdapters {
    public class IShapeAddInAdapter {

        /// <summary>
        /// A null contract maps to null. A local contract that is our own view wrapper is
        /// unwrapped, so a round trip returns the original host object and not a wrapper of a
        /// wrapper.
        /// </summary>
        internal static IShape ContractToViewAdapter(IShapeContract contract) {
            if (contract == null) {
                // no contract found so return null
                return null;
            }
            // if it's not remote, and it is a view
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract)
                && contract.GetType().Equals(typeof(IShapeViewToContractAddInAdapter))) {
                return ((IShapeViewToContractAddInAdapter)contract).GetSourceView();
            }

            // otherwise it's a remote proxy contract so return a contract-to-view adapter
            return new IShapeContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// A view that already wraps an add-in contract gives that contract back, so nothing is
        /// wrapped twice. Any other view, null aside, gets a new host-side wrapper.
        /// </summary>
        internal static IShapeContract ViewToContractAdapter(IShape view) {
            if (view == null) {
                // no view found so return null
                return null;
            }
            // if it's a view, but not one we created
            if (view.GetType().Equals(typeof(IShapeContractToViewAddInAdapter))) {
                // get the contract from to the add-in
                return ((IShapeContractToViewAddInAdapter)view).GetSourceContract();
            }
            // otherwise it's not a contract from the add-in so create a host-side view-to-contract adapter
            return new IShapeViewToContractAddInAdapter(view);
        }
    }
}
