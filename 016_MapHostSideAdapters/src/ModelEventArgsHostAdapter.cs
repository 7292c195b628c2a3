/*
 * Converts model event args between contract and view form. When the input is already one of this
 * pipeline's adapters, it is unwrapped rather than wrapped again, so a view sent out and returned
 * comes back as the same object.
 */
using Map.Contracts;
using System.Runtime.Remoting;
using System;
using System.AddIn.Contract;

namespace Map.HostSideAdapters {
		
	public class ModelEventArgsHostAdapter {
		
		internal static ModelEventArgs ContractToViewAdapter(IModelEventArgs contract) {

			if (contract == null)
				return null;

			Type adapterType = typeof(ModelEventArgsViewToContractHostAdapter);
			// Unwraps only a local object whose exact type is the adapter. A proxy from another
			// AppDomain, or a subclass of the adapter, gets a new wrapper instead.
			if ((!RemotingServices.IsObjectOutOfAppDomain(contract)) && (contract.GetType().Equals(adapterType))) {
				return ((ModelEventArgsViewToContractHostAdapter) contract).GetSourceView();
			} else {
				return new ModelEventArgsContractToViewHostAdapter(contract);
			}
		}

		internal static IModelEventArgs ViewToContractAdapter(ModelEventArgs view) {

			if (view == null)
				return null;

			Type adapterType = typeof(ModelEventArgsContractToViewHostAdapter);
			// An exact type match is required here as well, so a subclass of the contract-to-view
			// adapter is wrapped rather than unwrapped.
			if (view.GetType().Equals(adapterType)) {
				return ((ModelEventArgsContractToViewHostAdapter) view).GetSourceContract();
			} else {
				return new ModelEventArgsViewToContractHostAdapter(view);
			}
		}

	}
}
