/*
 * Converts model event arguments between contract and view form. Existing adapters are unwrapped
 * back to their source objects, other objects are wrapped in a new adapter, and null maps to null.
 */
using System;
using System.Runtime.Remoting;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ModelEventArgsAddInAdapter
    {
        internal static Map.ModelEventArgs ContractToViewAdapter(Map.Contracts.IModelEventArgs contract)
        {
            if (contract == null)
            {
                return null;
            }

            // The source is unwrapped only for a local object whose exact type is the
            // view-to-contract adapter. Remote proxies and subclasses are wrapped instead.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.AddInSideAdapters.ModelEventArgsViewToContractAddInAdapter)))
            {
                return ((ModelEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new ModelEventArgsContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.IModelEventArgs ViewToContractAdapter(Map.ModelEventArgs view)
        {
            if (view == null)
            {
                return null;
            }

            // Only an exact contract-to-view adapter type is unwrapped back to its contract.
            if (view.GetType().Equals(typeof(Map.AddInSideAdapters.ModelEventArgsContractToViewAddInAdapter)))
            {
                return ((ModelEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new ModelEventArgsViewToContractAddInAdapter(view);
        }
    }
}
