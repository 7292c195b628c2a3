/*
 * Static converters between Map.IBox views and Map.Contracts.IBoxContract contracts. A null input
 * maps to null, and an object that is already an adapter of the opposite direction is unwrapped
 * rather than wrapped a second time.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class IBoxAddInAdapter
    {
        static internal Map.IBox ContractToViewAdapter(Map.Contracts.IBoxContract contract)
        {
            if ((object)contract == null)
                return null;            
            // A contract from another application domain is always wrapped, and this test runs
            // before the type check, so that check only ever sees local objects.
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract))            
                return new IBoxContractToViewAddInAdapter(contract);
            if (contract.GetType().Equals(typeof(IBoxViewToContractAddInAdapter)))
                return ((IBoxViewToContractAddInAdapter)contract).GetSourceView();
            return new IBoxContractToViewAddInAdapter(contract);            
        }

        static internal Map.Contracts.IBoxContract ViewToContractAdapter(Map.IBox view)
        {
            if ((object)view == null)
                return null;
            if (view.GetType().Equals(typeof(IBoxContractToViewAddInAdapter)))
                return ((IBoxContractToViewAddInAdapter)(object)view).GetSourceContract();
            return new IBoxViewToContractAddInAdapter(view);
        }
    }
}
