/*
 * Chooses adapters for add-ins in both directions. Null passes through, and an object that is
 * already this pipeline's wrapper is unwrapped to what it wraps. Anything else gets a new wrapper.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class IAddInHostAdapter
	{
		internal static Map.IAddIn ContractToViewAdapter(Map.Contracts.IAddInContract contract)
		{
			if (contract == null)
			{
				return null;
			}

			// The app domain test comes first, so a remote contract is always wrapped and never
			// cast.
			if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.HostSideAdapters.IAddInViewToContractHostAdapter)))
			{
				return ((IAddInViewToContractHostAdapter)contract).GetSourceView();
			}
			return new Map.HostSideAdapters.IAddInContractToViewHostAdapter(contract);
		}
	
		internal static Map.Contracts.IAddInContract ViewToContractAdapter(Map.IAddIn view)
		{
			if (view == null)
			{
				return null;
			}

			if (view.GetType().Equals(typeof(Map.HostSideAdapters.IAddInContractToViewHostAdapter)))
			{
				return ((IAddInContractToViewHostAdapter)view).GetSourceContract();
			}

			return new IAddInViewToContractHostAdapter(view);
		}
	}
}
