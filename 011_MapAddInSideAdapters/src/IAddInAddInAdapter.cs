/*
 * Converts the add-in object between its IAddIn view and its IAddInContract contract. Each
 * direction unwraps an adapter it recognises back to the object it wraps, and otherwise creates a
 * new adapter. Within one app domain, an add-in passed out and back in therefore comes back as the
 * original object.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// IAddIn (IAddInContract)
//   Map.Contracts.IAddInContract (IAddInContract)
namespace Map.AddInSideAdapters
{
    public class IAddInAddInAdapter
    {
        internal static IAddIn ContractToViewAdapter(Map.Contracts.IAddInContract contract)
        {
            if (contract == null) return null;
            // A contract from another app domain is a proxy, so the cast is skipped and the proxy
            // is wrapped in a new IAddInContractToViewAddInAdapter.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IAddInViewToContractAddInAdapter)))
            {
                return ((IAddInViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IAddInContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.IAddInContract ViewToContractAdapter(IAddIn view)
        {
            if (view == null) return null;
            if (view.GetType().Equals(typeof(IAddInContractToViewAddInAdapter)))
            {
                return ((IAddInContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IAddInViewToContractAddInAdapter(view);
        }

    }
}
