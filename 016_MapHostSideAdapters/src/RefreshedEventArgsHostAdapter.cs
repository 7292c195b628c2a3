/*
 * Converts refreshed event args between contract and view form. When the input is already this
 * pipeline's adapter of the opposite direction, it is unwrapped rather than wrapped again, so
 * repeated crossings do not stack wrappers.
 */
using Map.Contracts;
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;

namespace Map.HostSideAdapters {
		
	public class RefreshedEventArgsHostAdapter {
		
		internal static RefreshedEventArgs ContractToViewAdapter( IRefreshedEventArgs contract)
		{

			if (contract == null)
				return null;

			Type adapterType = typeof(RefreshedEventArgsViewToContractHostAdapter);
			// Only a local object of exactly this adapter type can be cast back. A cross-AppDomain
			// proxy is wrapped instead.
			if ((!RemotingServices.IsObjectOutOfAppDomain(contract)) && (contract.GetType().Equals(adapterType))) {
				return ((RefreshedEventArgsViewToContractHostAdapter) contract).GetSourceView();
			} else {
				return new RefreshedEventArgsContractToViewHostAdapter(contract);
			}
		}

		internal static IRefreshedEventArgs ViewToContractAdapter( RefreshedEventArgs view)
		{

			if (view == null)
				return null;

			Type adapterType = typeof(RefreshedEventArgsContractToViewHostAdapter);
			// Exact type equality is required, so a subclass of the adapter is wrapped rather than
			// unwrapped.
			if (view.GetType().Equals(adapterType)) {
				return ((RefreshedEventArgsContractToViewHostAdapter) view).GetSourceContract();
			} else {
				return new RefreshedEventArgsViewToContractHostAdapter(view);
			}
		}

	}
}
