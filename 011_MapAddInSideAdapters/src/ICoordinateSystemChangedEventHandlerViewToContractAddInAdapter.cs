/*
 * Turns a view-side target into a contract handler. When the contract calls Handler, the args are
 * converted to their view form and passed to a method found by reflection.
 */
using System;
using System.Reflection;
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class ICoordinateSystemChangedEventHandlerViewToContractAddInAdapter : ContractBase, Map.Contracts.ICoordinateSystemChangedEventHandler
    {
        Object _view;
        MethodInfo _event;
        public ICoordinateSystemChangedEventHandlerViewToContractAddInAdapter(Object view, MethodInfo eventProp)
        {
            _view = view;
            _event = eventProp;
        }

        #region ICoordinateSystemChangedEventHandler Members

        public void Handler(Map.Contracts.ICoordinateSystemChangedEventArgs args)
        {
            Map.CoordinateSystemChangedEventArgs viewArgs = CoordinateSystemChangedEventArgsAddInAdapter.ContractToViewAdapter(args);
            // The method is invoked on _view with exactly one argument, so it must take a single
            // CoordinateSystemChangedEventArgs parameter; any exception it throws arrives wrapped
            // in a TargetInvocationException.
            _event.Invoke(_view, new Object[] { viewArgs });
        }

        #endregion

        internal Object GetSourceView()
        {
            return _view;
        }
    }
}
