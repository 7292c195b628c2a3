/*
 * Converts refreshed-event arguments between contract and view form. Known adapters are unwrapped
 * to their source objects, other objects are wrapped in a new adapter, and null maps to null.
 * Unwrapping keeps repeated crossings from nesting adapters.
 */
using System;
using System.Runtime.Remoting;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class RefreshedEventArgsAddInAdapter
    {
        internal static Map.RefreshedEventArgs ContractToViewAdapter(Map.Contracts.IRefreshedEventArgs contract)
        {
            if (contract == null)
            {
                return null;
            }

            // The object is unwrapped only when it is in this app domain and its type is exactly
            // the view-to-contract adapter. Otherwise it is wrapped.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.AddInSideAdapters.RefreshedEventArgsViewToContractAddInAdapter)))
            {
                return ((RefreshedEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new RefreshedEventArgsContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.IRefreshedEventArgs ViewToContractAdapter(Map.RefreshedEventArgs view)
        {
            if (view == null)
            {
                return null;
            }

            // A view object is unwrapped only if its exact type is the contract-to-view adapter.
            if (view.GetType().Equals(typeof(Map.AddInSideAdapters.RefreshedEventArgsContractToViewAddInAdapter)))
            {
                return ((RefreshedEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new RefreshedEventArgsViewToContractAddInAdapter(view);
        }
    }
}
