/*
 * Chooses how to carry model-error event arguments across the boundary. When an object is already
 * one of this assembly's adapters, it unwraps it and returns the original object. Otherwise it
 * wraps the object in a new adapter. That unwrapping stops a round trip from stacking adapter on
 * adapter. Null maps to null in both directions.
 */
using System;
using System.Runtime.Remoting;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ModelErrorEventArgsAddInAdapter
    {
        internal static Map.ModelErrorEventArgs ContractToViewAdapter(Map.Contracts.IModelErrorEventArgs contract)
        {
            if (contract == null)
            {
                return null;
            }

            // The object is unwrapped only if it lives in this app domain and its type is exactly
            // the view-to-contract adapter. A remoting proxy or a subclass gets a new wrapper
            // instead.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.AddInSideAdapters.ModelErrorEventArgsViewToContractAddInAdapter)))
            {
                return ((ModelErrorEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new ModelErrorEventArgsContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.IModelErrorEventArgs ViewToContractAdapter(Map.ModelErrorEventArgs view)
        {
            if (view == null)
            {
                return null;
            }

            // View objects are not checked for being remote here. Only an exact match to the
            // contract-to-view adapter type is unwrapped.
            if (view.GetType().Equals(typeof(Map.AddInSideAdapters.ModelErrorEventArgsContractToViewAddInAdapter)))
            {
                return ((ModelErrorEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new ModelErrorEventArgsViewToContractAddInAdapter(view);
        }
    }
}
