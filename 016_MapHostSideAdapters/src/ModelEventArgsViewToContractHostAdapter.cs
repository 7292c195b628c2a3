/*
 * Exposes a host ModelEventArgs view as an IModelEventArgs contract. Model is converted through
 * IModelHostAdapter each time it is read.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using IContract=System.AddIn.Contract.IContract;

namespace Map.HostSideAdapters {
	public class ModelEventArgsViewToContractHostAdapter : ContractBase, Map.Contracts.IModelEventArgs {
		
		ModelEventArgs _view;
		
		
		public ModelEventArgsViewToContractHostAdapter(ModelEventArgs view) {
			_view = view;
		}
		
		
		public IModelContract Model {
			get {
				return IModelHostAdapter.ViewToContractAdapter(_view.Model);
			}
		}
		
		/// <summary>
		/// ModelEventArgsHostAdapter uses this to return the original view on a round trip.
		/// </summary>
		internal ModelEventArgs GetSourceView() {
			return _view;
		}
		
	}
}
