/*
 * Chooses adapters for data-located arguments in both directions. Null passes through, and a
 * wrapper made by this pipeline is unwrapped back to its source. Anything else is wrapped anew, so
 * values that cross and return keep their identity.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class DataLocatedEventArgsHostAdapter
	{
		internal static Map.DataLocatedEventArgs ContractToViewAdapter(Map.Contracts.IDataLocatedEventArgs contract)
		{
			if (contract == null)
			{
				return null;
			}

			// Unwraps only local objects of exactly the view-to-contract type; remote contracts
			// always get a new wrapper.
			if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.HostSideAdapters.DataLocatedEventArgsViewToContractHostAdapter)))
			{
				return ((DataLocatedEventArgsViewToContractHostAdapter)contract).GetSourceView();
			}

			return new DataLocatedEventArgsContractToViewHostAdapter(contract);
		}
	
		internal static Map.Contracts.IDataLocatedEventArgs ViewToContractAdapter(Map.DataLocatedEventArgs view)
		{
			if (view == null)
			{
				return null;
			}

			if (view.GetType().Equals(typeof(Map.HostSideAdapters.DataLocatedEventArgsContractToViewHostAdapter)))
			{
				return ((DataLocatedEventArgsContractToViewHostAdapter)view).GetSourceContract();
			}

			return new DataLocatedEventArgsViewToContractHostAdapter(view);
		}
	}
}
