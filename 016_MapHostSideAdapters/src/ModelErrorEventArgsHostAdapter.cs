using System;
using System.AddIn.Pipeline;
using System.Linq;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters {
    public class ModelErrorEventArgsHostAdapter {

        /// <summary>
        /// Null gives null. Host args that were wrapped locally are unwrapped; all other contracts
        /// get a contract-to-view adapter.
        /// </summary>
        internal static ModelErrorEventArgs ContractToViewAdapter(IModelErrorEventArgs contract) {
            if (contract == null) {
                // no contract found so return null
                return null;
            }
            // if it's not remote, and it is a view
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract)
                && contract.GetType().Equals(typeof(ModelErrorEventArgsViewToContractHostAdapter))) {
                return ((ModelErrorEventArgsViewToContractHostAdapter)contract).GetSourceView();
            }

            // otherwise it's a remote proxy contract so return a contract-to-view adapter
            return new ModelErrorEventArgsContractToViewHostAdapter(contract);
        }

        /// <summary>
        /// Args that already wrap an add-in contract give it back; other non-null args are wrapped,
        /// so repeated crossings do not nest adapters.
        /// </summary>
        internal static IModelErrorEventArgs ViewToContractAdapter(ModelErrorEventArgs view) {
            if (view == null) {
                // no view found so return null
                return null;
            }
            // if it's a view, but not one we created
            if (view.GetType().Equals(typeof(ModelErrorEventArgsContractToViewHostAdapter))) {
                // get the contract from to the add-in
                return ((ModelErrorEventArgsContractToViewHostAdapter)view).GetSourceContract();
            }
            // otherwise it's not a contract from the add-in so create a host-side view-to-contract adapter
            return new ModelErrorEventArgsViewToContractHostAdapter(view);
        }
    }
}
