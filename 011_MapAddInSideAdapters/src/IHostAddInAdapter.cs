/*
 * Converts between the host contract and the add-in-side IHost view, and unwraps an existing
 * adapter instead of stacking a new one where it can. Null converts to null in both directions,
 * and anything that cannot be unwrapped gets a fresh adapter.
 */
using System;
using System.Xml.Schema;
using System.Runtime.Remoting;
using System.Xml.Serialization;
using System.Xml.Serialization.Configuration;

namespace Map.AddInSideAdapters
{
    public class IHostAddInAdapter
    {
        internal static IHost ContractToViewAdapter(Map.Contracts.IHostContract contract)
        {
            if (contract == null)
                return null;
            // The app-domain test runs first, so a remoting proxy is never cast. GetType().Equals
            // matches only the exact type, so a subclass is wrapped rather than unwrapped.
            if ((!RemotingServices.IsObjectOutOfAppDomain(contract)) && contract.GetType().Equals(typeof(IHostViewToContractAddInAdapter)))
                return ((IHostViewToContractAddInAdapter)contract).GetSourceView();
            return new IHostContractToViewAddInAdapter(contract);
        }
        internal static Map.Contracts.IHostContract ViewToContractAdapter(IHost view)
        {
            if (view == null)
                return null;
            if (view.GetType().Equals(typeof(IHostContractToViewAddInAdapter)))
                return ((IHostContractToViewAddInAdapter)view).GetSourceContract();
            return new IHostViewToContractAddInAdapter(view);
        }
        public IHostAddInAdapter()
        {
        }
    }
}
