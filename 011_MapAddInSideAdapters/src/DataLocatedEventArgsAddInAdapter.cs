/*
 * Picks the adapter for data-located event arguments crossing between view and contract. Each
 * direction first checks whether the object is already this pipeline's adapter for the opposite
 * direction. If it is, the original wrapped object is returned instead of layering a second
 * wrapper; otherwise a new adapter is built around the input.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// DataLocatedEventArgs (DataLocatedEventArgs)
//   Map.Contracts.IDataLocatedEventArgs (IDataLocatedEventArgs)
namespace Map.AddInSideAdapters
{
    public class DataLocatedEventArgsAddInAdapter
    {
        internal static DataLocatedEventArgs ContractToViewAdapter(Map.Contracts.IDataLocatedEventArgs contract)
        {
            if (contract == null) return null;
            // The out-of-app-domain test comes first and && short-circuits, so a remote proxy is
            // never cast to the local adapter type and gets a fresh wrapper.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(DataLocatedEventArgsViewToContractAddInAdapter)))
            {
                return ((DataLocatedEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new DataLocatedEventArgsContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.IDataLocatedEventArgs ViewToContractAdapter(DataLocatedEventArgs view)
        {
            if (view == null) return null;
            if (view.GetType().Equals(typeof(DataLocatedEventArgsContractToViewAddInAdapter)))
            {
                return ((DataLocatedEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new DataLocatedEventArgsViewToContractAddInAdapter(view);
        }

    }
}
