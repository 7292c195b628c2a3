/*
 * Receives model-error callbacks from the contract side and raises them on the view. Handler
 * converts the arguments and invokes the stored method on the stored object;
 * IModelContractToViewAddInAdapter passes itself and its Fire_Error method.
 */
using System.AddIn.Pipeline;
using System.Reflection;

namespace Map.AddInSideAdapters {
	public class IModelErrorEventHandlerViewToContractAddInAdapter
      : ContractBase, Map.Contracts.IModelErrorEventHandler {
		object _view;
		MethodInfo _event;

		public IModelErrorEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventProp) {
			_view = view;
			_event = eventProp;
		}

		public void Handler(Map.Contracts.IModelErrorEventArgs args) {
			ModelErrorEventArgs viewArgs = ModelErrorEventArgsAddInAdapter.ContractToViewAdapter(args);
			// Reflection wraps any exception thrown by the invoked method in a
			// TargetInvocationException.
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
