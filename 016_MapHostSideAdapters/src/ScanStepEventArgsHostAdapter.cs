/*
 * Converts scan step event args between contract and view form. When the input is already an
 * adapter of the opposite direction, it is unwrapped rather than wrapped again, so a round trip
 * returns the original object.
 */
using Map.Contracts;
using System.Runtime.Remoting;
using System;
using System.AddIn.Contract;

namespace Map.HostSideAdapters {
		
	public class ScanStepEventArgsHostAdapter {
		
		internal static ScanStepEventArgs ContractToViewAdapter(IScanStepEventArgs contract) {

			if (contract == null)
				return null;

			Type adapterType = typeof(ScanStepEventArgsViewToContractHostAdapter);
			// Unwraps only a local object of exactly the adapter type. A remote proxy, or any
			// other implementation, gets a new wrapper.
			if ((!RemotingServices.IsObjectOutOfAppDomain(contract)) && (contract.GetType().Equals(adapterType))) {
				return ((ScanStepEventArgsViewToContractHostAdapter) contract).GetSourceView();
			} else {
				return new ScanStepEventArgsContractToViewHostAdapter(contract);
			}
		}

		internal static IScanStepEventArgs ViewToContractAdapter(ScanStepEventArgs view) {

			if (view == null)
				return null;

			Type adapterType = typeof(ScanStepEventArgsContractToViewHostAdapter);
			// Exact type match only: a subclass of the adapter is wrapped again rather than
			// unwrapped.
			if (view.GetType().Equals(adapterType)) {
				return ((ScanStepEventArgsContractToViewHostAdapter) view).GetSourceContract();
			} else {
				return new ScanStepEventArgsViewToContractHostAdapter(view);
			}
		}

	}
}
