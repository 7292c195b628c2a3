/*
 * Receives model event callbacks from the contract side and raises them on the view.
 * IModelContractToViewAddInAdapter creates two of these, one bound to
 * Fire_UseAnnotationScaleChanged and one to Fire_ScaleChanged.
 */
using System.AddIn.Pipeline;
using System.Reflection;

namespace Map.AddInSideAdapters {
	public class IModelEventHandlerViewToContractAddInAdapter
      : ContractBase, Map.Contracts.IModelEventHandler {
		object _view;
		MethodInfo _event;

		public IModelEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventProp) {
			_view = view;
			_event = eventProp;
		}

		public void Handler(Map.Contracts.IModelEventArgs args) {
			ModelEventArgs viewArgs = ModelEventArgsAddInAdapter.ContractToViewAdapter(args);
			// The single converted argument must match the parameter of the stored Fire_ method; a
			// mismatch fails only at invoke time.
			_event.Invoke(_view, new object[] { viewArgs });
		}

		/// <summary>
		/// Returns the view that is wrapped by this adapter.
		/// </summary>
		internal object GetSourceView() {
			return _view;
		}
	}
}
