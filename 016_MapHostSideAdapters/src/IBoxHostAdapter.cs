/*
 * Chooses how to cross between IBox views and IBoxContract. Null maps to null, and an existing
 * adapter is unwrapped instead of having a new one stacked on it.
 */
using System;
using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public  class IBoxHostAdapter
    {
        internal static Map.IBox ContractToViewAdapter(IBoxContract contract)
        {
            if(null == contract) return null;
            // Only an in-domain object whose exact type is the view-to-contract adapter is
            // unwrapped; a remote proxy or a subclass gets a new contract-to-view wrapper.
            if(!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IBoxViewToContractHostAdapter)))
		        return ((IBoxViewToContractHostAdapter)contract).GetSourceView();													
            return new IBoxContractToViewHostAdapter(contract);
        }
        internal static IBoxContract ViewToContractAdapter(Map.IBox view)
        {
            if(null == view) return null;
            if(view.GetType().Equals(typeof(IBoxContractToViewHostAdapter)))
                return ((IBoxContractToViewHostAdapter)view).GetSourceContract();
            return new IBoxViewToContractHostAdapter(view);
        }
    }
}
