/*
 * Static converters between Map.ICurve views and Map.Contracts.ICurveContract contracts, with the
 * same null, foreign-domain and unwrap checks as the other converter classes.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class ICurveAddInAdapter
    {
        static internal Map.ICurve ContractToViewAdapter(Map.Contracts.ICurveContract contract)
        {
            if ((object)contract == null)
                return null;
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract))
                return new ICurveContractToViewAddInAdapter(contract);
            // Unwrapping a curve that the add-in exposed earlier returns that same view object, so
            // object identity survives a round trip through the contract.
            if (contract.GetType().Equals(typeof(ICurveViewToContractAddInAdapter)))
                return ((ICurveViewToContractAddInAdapter)contract).GetSourceView();
            return new ICurveContractToViewAddInAdapter(contract);
        }

        static internal Map.Contracts.ICurveContract ViewToContractAdapter(Map.ICurve view)
        {
            if ((object)view == null)
                return null;
            // This is the reverse case: a view that merely wraps a contract yields that contract.
            if (view.GetType().Equals(typeof(ICurveContractToViewAddInAdapter)))
                return ((ICurveContractToViewAddInAdapter)(object)view).GetSourceContract();
            return new ICurveViewToContractAddInAdapter(view);
        }
    }
}
