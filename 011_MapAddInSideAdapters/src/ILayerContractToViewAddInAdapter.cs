/*
 * Presents an ILayerContract as an ILayer view by forwarding each property get and set to the
 * contract.
 */
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters {
	public class ILayerContractToViewAddInAdapter : ILayer {
    	
		private Map.Contracts.ILayerContract _contract;
		private ContractHandle _handle;
		
		static ILayerContractToViewAddInAdapter() {
		}
		
		public ILayerContractToViewAddInAdapter(Map.Contracts.ILayerContract contract)
		{
			_contract=contract;
			// The ContractHandle holds a lifetime token on the contract for as long as this
			// adapter lives, so the contract is not released while the view is still in use.
			_handle=new ContractHandle(contract);
		}
		
		public string Name {
			get {
				return _contract.Name;
			}
			set {
				_contract.Name=value;
			}
		}
		
		public string Color {
			get {
				return _contract.Color;
			}
			set {
				_contract.Color=value;
			}
		}
		
		public double Priority {
			get {
				return _contract.Priority;
			}
			set {
				_contract.Priority=value;
			}
		}
		
		public double Transparency {
			get {
				return _contract.Transparency;
			}
			set {
				_contract.Transparency=value;
			}
		}
		
		internal Map.Contracts.ILayerContract GetSourceContract()
        {
            return _contract;
        }
	}
}
