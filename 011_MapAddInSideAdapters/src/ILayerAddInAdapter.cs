/*
 * Converts between ILayer views and ILayerContract contracts. Null stays null, an adapter of
 * exactly the opposite kind is unwrapped to its source, and anything else gets a new wrapper.
 */
using System;

namespace Map.AddInSideAdapters {
	public class ILayerAddInAdapter {
		
		internal static ILayer ContractToViewAdapter(Map.Contracts.ILayerContract contract) {
			if(contract == null) return null;
			
			// An object in another app domain is never unwrapped.
			if(!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) 
						&& contract.GetType().Equals(typeof(ILayerViewToContractAddInAdapter)))
					return ((ILayerViewToContractAddInAdapter)contract).GetSourceView();
			
			return new ILayerContractToViewAddInAdapter(contract);
		}
		
		internal static Map.Contracts.ILayerContract ViewToContractAdapter(ILayer view) {
			if(view == null) return null;
			
			if(view.GetType().Equals(typeof(ILayerContractToViewAddInAdapter)))
					return ((ILayerContractToViewAddInAdapter)view).GetSourceContract();
			
			return new ILayerViewToContractAddInAdapter(view);
		}
	}
	
}
