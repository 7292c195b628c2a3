/*
 * Exposes a host ScanStepEventArgs view as an IScanStepEventArgs contract, passing Percent through
 * unchanged.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using IContract=System.AddIn.Contract.IContract;

namespace Map.HostSideAdapters {
	public class ScanStepEventArgsViewToContractHostAdapter : ContractBase, Map.Contracts.IScanStepEventArgs {
		
		ScanStepEventArgs _view;
		
		
		public ScanStepEventArgsViewToContractHostAdapter(ScanStepEventArgs view) {
			_view = view;
		}
		
		
		public double Percent {
			get {
				return _view.Percent;
			}
		}
		
		/// <summary>
		/// ScanStepEventArgsHostAdapter uses this to return the original view.
		/// </summary>
		internal ScanStepEventArgs GetSourceView() {
			return _view;
		}
		
	}
}
