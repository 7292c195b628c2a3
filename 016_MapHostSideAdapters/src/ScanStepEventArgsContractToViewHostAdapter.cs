/*
 * Presents an IScanStepEventArgs contract to host code as a ScanStepEventArgs view. Percent is
 * read straight from the contract, with no conversion.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using IContract=System.AddIn.Contract.IContract;

namespace Map.HostSideAdapters {
	public class ScanStepEventArgsContractToViewHostAdapter : ScanStepEventArgs {
		
		IScanStepEventArgs _contract;
		
		ContractHandle _handle;
		
		
		public ScanStepEventArgsContractToViewHostAdapter(IScanStepEventArgs contract) {
			_contract = contract;
			// The ContractHandle holds the contract's lifetime for as long as this adapter exists.
			_handle = new ContractHandle(contract);
		}
		
		
		public override double Percent {
			get {
				return _contract.Percent;
			}
		}
		
		internal IScanStepEventArgs GetSourceContract() {
			return _contract;
		}
		
	}
}
