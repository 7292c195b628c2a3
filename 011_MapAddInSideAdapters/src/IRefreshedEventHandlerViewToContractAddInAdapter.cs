/*
 * Turns calls that arrive through the refreshed-event contract into a call on an add-in side
 * object: each Handler call converts the contract arguments to view arguments, then invokes a
 * stored method on a stored object by reflection.
 */
using System.AddIn.Pipeline;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Policy;
using Map.Contracts;

using Map.AddInSideAdapters;

namespace Map.AddInSideAdapters
{
    #region IRefreshedEventHandlerViewToContractAddInAdapter
    public class IRefreshedEventHandlerViewToContractAddInAdapter : ContractBase, Map.Contracts.IRefreshedEventHandler
    {
        private object _view;
        private System.Reflection.MethodInfo _event;

        public IRefreshedEventHandlerViewToContractAddInAdapter(object view, System.Reflection.MethodInfo eventProp)
        {
            this._view = view;
            _event = eventProp;
        }
        #region IRefreshedEventHandler (view to contract adapter)
        /// <summary>
        /// Description: Handler
        /// Side: Both
        /// </summary>
        public void Handler(IRefreshedEventArgs args)
        {
            RefreshedEventArgs localargs = RefreshedEventArgsAddInAdapter.ContractToViewAdapter(args);
            // The method is invoked on _view with the converted args as its only argument, so it
            // must take exactly one parameter that accepts RefreshedEventArgs.
            this._event.Invoke(this._view, new object[] { localargs });
        }
        #endregion

        #region IRefreshedEventHandlerViewToContractAddInAdapter helper methods
        internal object GetSourceView()
        {
            return this._view;
        }
        #endregion

    }
    #endregion

}
