/*
 * Chooses the wrapper used when coordinate-system-changed event arguments cross between the add-in
 * view and the contract. Before wrapping, each direction checks whether the object is already one
 * of this pipeline's own adapters and, if so, returns the object it wraps, so a round trip does
 * not stack adapters.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// CoordinateSystemChangedEventArgs (CoordinateSystemChangedEventArgs)
//   Map.Contracts.ICoordinateSystemChangedEventArgs (ICoordinateSystemChangedEventArgs)
namespace Map.AddInSideAdapters
{
    public class CoordinateSystemChangedEventArgsAddInAdapter
    {
        internal static CoordinateSystemChangedEventArgs ContractToViewAdapter(Map.Contracts.ICoordinateSystemChangedEventArgs contract)
        {
            if (contract == null) return null;
            // Unwrapping is tried only for an in-domain object whose exact type is the
            // view-to-contract adapter; a remote proxy or a subclass gets a new contract-to-view
            // wrapper instead.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(CoordinateSystemChangedEventArgsViewToContractAddInAdapter)))
            {
                return ((CoordinateSystemChangedEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new CoordinateSystemChangedEventArgsContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.ICoordinateSystemChangedEventArgs ViewToContractAdapter(CoordinateSystemChangedEventArgs view)
        {
            if (view == null) return null;
            // The exact-type test means a subclass of the contract-to-view adapter is wrapped
            // again rather than unwrapped.
            if (view.GetType().Equals(typeof(CoordinateSystemChangedEventArgsContractToViewAddInAdapter)))
            {
                return ((CoordinateSystemChangedEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new CoordinateSystemChangedEventArgsViewToContractAddInAdapter(view);
        }

    }
}
