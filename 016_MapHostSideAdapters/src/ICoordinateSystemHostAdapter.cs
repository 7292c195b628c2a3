/*
 * Converts coordinate systems between view and contract form in either direction. Null maps to
 * null, and an adapter that already wraps the wanted form is unwrapped.
 */
using System;
using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public  class ICoordinateSystemHostAdapter
    {
        internal static Map.ICoordinateSystem ContractToViewAdapter(ICoordinateSystemContract contract)
        {
            if(null == contract) return null;
            // Unwrapping needs both a local object and an exact type match; otherwise a new view
            // adapter is built around the contract.
            if(!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(ICoordinateSystemViewToContractHostAdapter)))
		        return ((ICoordinateSystemViewToContractHostAdapter)contract).GetSourceView();													
            return new ICoordinateSystemContractToViewHostAdapter(contract);
        }
        internal static ICoordinateSystemContract ViewToContractAdapter(Map.ICoordinateSystem view)
        {
            if(null == view) return null;
            // A view is unwrapped on exact type only; subclasses of the adapter are wrapped again.
            if(view.GetType().Equals(typeof(ICoordinateSystemContractToViewHostAdapter)))
                return ((ICoordinateSystemContractToViewHostAdapter)view).GetSourceContract();
            return new ICoordinateSystemViewToContractHostAdapter(view);
        }
    }
}
