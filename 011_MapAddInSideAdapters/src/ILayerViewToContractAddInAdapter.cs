/*
 * Presents an ILayer view as an ILayerContract by forwarding the four layer properties to the
 * view. GetSourceView lets ILayerAddInAdapter hand back the original view instead of a second
 * wrapper.
 */
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters {
	public class ILayerViewToContractAddInAdapter : ContractBase, Map.Contracts.ILayerContract {
    	
		private ILayer _view;
		
		public ILayerViewToContractAddInAdapter(ILayer view)
		{
			_view=view;
		}
		
		public string Name {
			get {
				return _view.Name;
			}
			set {
				_view.Name=value;
			}
		}
		
		public string Color {
			get {
				return _view.Color;
			}
			set {
				_view.Color=value;
			}
		}
		
		public double Priority {
			get {
				return _view.Priority;
			}
			set {
				_view.Priority=value;
			}
		}
		
		public double Transparency {
			get {
				return _view.Transparency;
			}
			set {
				_view.Transparency=value;
			}
		}
		
		internal ILayer GetSourceView()
        {
            return _view;
        }
	}
}
