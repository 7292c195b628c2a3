/*
 * Converts between IModel views and IModelContract contracts on the add-in side. Null maps to null
 * in both directions. When the object is already one of this assembly's adapters, it returns the
 * object that adapter wraps instead of wrapping the adapter again.
 */
using System;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;

namespace Map.AddInSideAdapters {
	public class IModelAddInAdapter {
		#region CLS
		internal static IModel ContractToViewAdapter(Map.Contracts.IModelContract contract) {
			if (contract == null)
				return null;

			// Unwrapping happens only for a local object whose type is exactly
			// IModelViewToContractAddInAdapter; a remoting proxy or a subclass gets a new
			// contract-to-view wrapper.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IModelViewToContractAddInAdapter))) {
				return ((IModelViewToContractAddInAdapter)contract).GetSourceView();
			}

			return new IModelContractToViewAddInAdapter(contract);
		}

		internal static Map.Contracts.IModelContract ViewToContractAdapter(IModel view) {
			if (view == null)
				return null;

			// Exact type match: only a direct IModelContractToViewAddInAdapter gives back its
			// stored contract.
			if (view.GetType().Equals(typeof(IModelContractToViewAddInAdapter))) {
				return ((IModelContractToViewAddInAdapter)view).GetSourceContract();
			}

			return new IModelViewToContractAddInAdapter(view);
		}

		#endregion
	}
}
