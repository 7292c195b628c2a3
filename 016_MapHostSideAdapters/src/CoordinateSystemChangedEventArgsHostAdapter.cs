/*
 * Picks the adapter for coordinate-system-changed arguments in either direction. Both methods pass
 * null through and unwrap an object that is already one of this pipeline's own wrappers. Anything
 * else gets a new wrapper, so a value that makes a round trip comes back as the original object.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class CoordinateSystemChangedEventArgsHostAdapter
	{
		internal static Map.CoordinateSystemChangedEventArgs ContractToViewAdapter(Map.Contracts.ICoordinateSystemChangedEventArgs contract)
		{
			if (contract == null)
			{
				return null;
			}

			// The app domain test comes first, so a remote contract is always wrapped and never
			// cast; only a local object of exactly the view-to-contract type is unwrapped.
			if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.HostSideAdapters.CoordinateSystemChangedEventArgsViewToContractHostAdapter)))
			{
				return ((CoordinateSystemChangedEventArgsViewToContractHostAdapter)contract).GetSourceView();
			}

			return new CoordinateSystemChangedEventArgsContractToViewHostAdapter(contract);
		}
	
		internal static Map.Contracts.ICoordinateSystemChangedEventArgs ViewToContractAdapter(Map.CoordinateSystemChangedEventArgs view)
		{
			if (view == null)
			{
				return null;
			}

			// Views never come through remoting, so an exact type match alone decides whether to
			// unwrap.
			if (view.GetType().Equals(typeof(Map.HostSideAdapters.CoordinateSystemChangedEventArgsContractToViewHostAdapter)))
			{
				return ((CoordinateSystemChangedEventArgsContractToViewHostAdapter)view).GetSourceContract();
			}

			return new CoordinateSystemChangedEventArgsViewToContractHostAdapter(view);
		}
	}
}
