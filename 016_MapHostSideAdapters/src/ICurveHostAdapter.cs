/*
 * Converts curves between ICurve views and ICurveContract in either direction. Null passes
 * through, and an adapter that already holds the wanted form is unwrapped rather than re-wrapped.
 */
using System;
using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public  class ICurveHostAdapter
    {
        internal static Map.ICurve ContractToViewAdapter(ICurveContract contract)
        {
            if(null == contract) return null;
            // A remote contract is never cast back; only a local object of exactly
            // ICurveViewToContractHostAdapter yields its original view.
            if(!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(ICurveViewToContractHostAdapter)))
		        return ((ICurveViewToContractHostAdapter)contract).GetSourceView();													
            return new ICurveContractToViewHostAdapter(contract);
        }
        internal static ICurveContract ViewToContractAdapter(Map.ICurve view)
        {
            if(null == view) return null;
            if(view.GetType().Equals(typeof(ICurveContractToViewHostAdapter)))
                return ((ICurveContractToViewHostAdapter)view).GetSourceContract();
            return new ICurveViewToContractHostAdapter(view);
        }
    }
}
