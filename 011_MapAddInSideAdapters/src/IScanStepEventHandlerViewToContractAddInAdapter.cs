using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;
using System.Reflection;

namespace Map.AddInSideAdapters {
    /// <summary>
    /// Lets a host method be called as an IScanStepEventHandler contract; the method is invoked by
    /// reflection on the stored target object.
    /// </summary>
    public class IScanStepEventHandlerViewToContractAddInAdapter : ContractBase, IScanStepEventHandler {

        private object _view;
        private MethodInfo _event; 

        /// <summary>
        /// Initializes a new instance of the <see cref="IScanStepEventHandlerViewToContractAddInAdapter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="eventProp">The event prop.</param>
        public IScanStepEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventProp) {
            _view = view;
            _event = eventProp;
        }

       public void Handler(IScanStepEventArgs args)
        {
            var ScanStepEventArgsContractVar = ScanStepEventArgsAddInAdapter.ContractToViewAdapter(args);
            // Any exception from the target method arrives wrapped in a TargetInvocationException.
            _event.Invoke(_view, new object[] {ScanStepEventArgsContractVar});
        }

        // this method is used by the host-side adapter that uses this view-to-contract adapter
        internal object GetSourceView() {
            return _view;
        }
    }
}
