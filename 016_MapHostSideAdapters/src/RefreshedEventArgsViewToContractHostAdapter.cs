/*
 * Exposes a host RefreshedEventArgs view as an IRefreshedEventArgs contract, adapting Host on each
 * read.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using IContract=System.AddIn.Contract.IContract;

namespace Map.HostSideAdapters {
	public class RefreshedEventArgsViewToContractHostAdapter : ContractBase, Map.Contracts.IRefreshedEventArgs {
		
		RefreshedEventArgs _view;
		
		
		public RefreshedEventArgsViewToContractHostAdapter(RefreshedEventArgs view) {
			_view = view;
		}
		
		
		public IHostContract Host {
			get {
				return IHostHostAdapter.ViewToContractAdapter(_view.Host);
			}
		}
		
		/// <summary>
		/// RefreshedEventArgsHostAdapter uses this to recover the wrapped view.
		/// </summary>
		internal RefreshedEventArgs GetSourceView() {
			return _view;
		}
		
	}
}
