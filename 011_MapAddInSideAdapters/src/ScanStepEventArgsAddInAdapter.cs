/*
 * Converts scan-step event arguments between contract and view form. Null maps to null, a known
 * adapter is unwrapped to the object it wraps, and any other object is wrapped in a new adapter.
 * This keeps a round trip from building nested adapters.
 */
using System;
using System.Runtime.Remoting;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ScanStepEventArgsAddInAdapter
    {
        internal static Map.ScanStepEventArgs ContractToViewAdapter(Map.Contracts.IScanStepEventArgs contract)
        {
            if (contract == null)
            {
                return null;
            }

            // The source is unwrapped only for a local object whose exact type is the
            // view-to-contract adapter. Remote proxies and subclasses get a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.AddInSideAdapters.ScanStepEventArgsViewToContractAddInAdapter)))
            {
                return ((ScanStepEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new ScanStepEventArgsContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.IScanStepEventArgs ViewToContractAdapter(Map.ScanStepEventArgs view)
        {
            if (view == null)
            {
                return null;
            }

            // Only an exact contract-to-view adapter type is unwrapped back to its contract.
            if (view.GetType().Equals(typeof(Map.AddInSideAdapters.ScanStepEventArgsContractToViewAddInAdapter)))
            {
                return ((ScanStepEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new ScanStepEventArgsViewToContractAddInAdapter(view);
        }
    }
}
