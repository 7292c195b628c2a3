/*
 * Converts PatternModeEnum arrays between contract and view form element by element, keeping the
 * same length and order.
 */
namespace Map.HostSideAdapters {
	public class PatternModeEnumArrayHostAdapter {
		
		public static PatternModeEnum[] ContractToViewAdapter(Map.Contracts.PatternModeEnum[] contract) {

			// A null array maps to null. An empty array produces a new empty array.
			if(contract == null)
				return null;

			// A fresh array is built each time, so the result never shares storage with the input.
			PatternModeEnum[] view = new PatternModeEnum[contract.Length];
			for(int i = 0; i < contract.Length; i++) {
				view[i] = PatternModeEnumHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return view;

		}
			
		public static Map.Contracts.PatternModeEnum[] ViewToContractAdapter(PatternModeEnum[] view) {

			// Follows the same null rule as the contract-to-view direction.
			if(view == null)
				return null;

			Map.Contracts.PatternModeEnum[] contract = new Map.Contracts.PatternModeEnum[view.Length];
			for(int i = 0; i < view.Length; i++) {
				contract[i] = PatternModeEnumHostAdapter.ViewToContractAdapter(view[i]);
			}
			return contract;
		}

	}
}
