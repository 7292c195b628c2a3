/*
 * Wraps a host ModelErrorEventArgs view so it can cross the add-in boundary as an
 * IModelErrorEventArgs contract. Geometry and Priority are passed through their own host adapters
 * on every read, and Message is passed through unchanged.
 */
using System.AddIn.Pipeline;
using IContract=System.AddIn.Contract.IContract;

namespace Map.HostSideAdapters {
	public class ModelErrorEventArgsViewToContractHostAdapter : ContractBase, Map.Contracts.IModelErrorEventArgs {
		
		ModelErrorEventArgs _view;
		
		
		public ModelErrorEventArgsViewToContractHostAdapter(ModelErrorEventArgs view) {
			_view = view;
		}
		
		
		public Map.Contracts.IGeometryContract Geometry {
			get {
				return IGeometryHostAdapter.ViewToContractAdapter(_view.Geometry);
			}
		}
		
		public string Message {
			get {
				return _view.Message;
			}
		}
		
		public Map.Contracts.MessagePriorityContract Priority {
			get {
				return MessagePriorityHostAdapter.ViewToContractAdapter(_view.Priority);
			}
		}
		
		/// <summary>
		/// Lets a paired converter hand back the original view instead of wrapping this adapter a
		/// second time.
		/// </summary>
		internal ModelErrorEventArgs GetSourceView() {
			return _view;
		}
		
	}
}
