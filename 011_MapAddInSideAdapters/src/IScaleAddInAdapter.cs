/*
 * Converts scales between contract and view forms and unwraps an existing adapter instead of
 * wrapping it again, so a scale that crosses the boundary and comes back yields its original
 * object. Null maps to null in both directions.
 */
using System;
using System.AddIn.Pipeline;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Policy;
using Map.Contracts;

using Map.AddInSideAdapters;

namespace Map.AddInSideAdapters
{
    public class IScaleAddInAdapter
    {
        #region ContractToViewAdapter
        internal static Map.IScale ContractToViewAdapter(Map.Contracts.IScaleContract contract)
        {
            if (contract == null) return null;
            // The exact-type check matches only an in-domain view-to-contract adapter; any other
            // contract, including one from another app domain, is wrapped.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract))
                if (contract.GetType().Equals(typeof(IScaleViewToContractAddInAdapter)))
                    return ((IScaleViewToContractAddInAdapter)contract).GetSourceView();
            return new IScaleContractToViewAddInAdapter(contract);
        }
        #endregion

        #region ViewToContractAdapter
        internal static Map.Contracts.IScaleContract ViewToContractAdapter(Map.IScale view)
        {
            if (view == null) return null;
            if (view.GetType().Equals(typeof(IScaleContractToViewAddInAdapter)))
                return ((IScaleContractToViewAddInAdapter)view).GetSourceContract();
            return new IScaleViewToContractAddInAdapter(view);
        }
        #endregion

    }
}
