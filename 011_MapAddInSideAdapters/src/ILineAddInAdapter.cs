/*
 * Converts between ILine views and ILineContract contracts. Null stays null, an adapter of exactly
 * the opposite kind is unwrapped to its source, and anything else gets a new wrapper.
 */
using System;

namespace Map.AddInSideAdapters {
	public class ILineAddInAdapter {
		
		internal static ILine ContractToViewAdapter(Map.Contracts.ILineContract contract) {
			if(contract == null) return null;
			
			// An object in another app domain is never unwrapped.
			if(!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) 
						&& contract.GetType().Equals(typeof(ILineViewToContractAddInAdapter)))
					return ((ILineViewToContractAddInAdapter)contract).GetSourceView();
			
			return new ILineContractToViewAddInAdapter(contract);
		}
		
		internal static Map.Contracts.ILineContract ViewToContractAdapter(ILine view) {
			if(view == null) return null;
			
			if(view.GetType().Equals(typeof(ILineContractToViewAddInAdapter)))
					return ((ILineContractToViewAddInAdapter)view).GetSourceContract();
			
			return new ILineViewToContractAddInAdapter(view);
		}
	}
	
}
