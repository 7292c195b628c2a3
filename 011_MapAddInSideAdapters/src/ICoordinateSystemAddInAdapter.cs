/*
 * Static converters between Map.ICoordinateSystem views and their contracts. They check in the
 * same order as the box converters: null gives null, a contract from another domain is wrapped,
 * and an adapter of the opposite direction is unwrapped to its source.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute()]
    public class ICoordinateSystemAddInAdapter
    {
        static internal Map.ICoordinateSystem ContractToViewAdapter(Map.Contracts.ICoordinateSystemContract contract)
        {
            if ((object)contract == null)
                return null;
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract))
                return new ICoordinateSystemContractToViewAddInAdapter(contract);
            // The comparison is on the exact type, so a subclass of the adapter is wrapped rather
            // than unwrapped.
            if (contract.GetType().Equals(typeof(ICoordinateSystemViewToContractAddInAdapter)))
                return ((ICoordinateSystemViewToContractAddInAdapter)contract).GetSourceView();
            return new ICoordinateSystemContractToViewAddInAdapter(contract);
        }

        static internal Map.Contracts.ICoordinateSystemContract ViewToContractAdapter(Map.ICoordinateSystem view)
        {
            if ((object)view == null)
                return null;
            if (view.GetType().Equals(typeof(ICoordinateSystemContractToViewAddInAdapter)))
                return ((ICoordinateSystemContractToViewAddInAdapter)(object)view).GetSourceContract();
            return new ICoordinateSystemViewToContractAddInAdapter(view);
        }
    }
}
