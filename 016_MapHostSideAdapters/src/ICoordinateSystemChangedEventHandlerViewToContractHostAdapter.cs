/*
 * Lets a view-side object receive coordinate-system change callbacks from the contract side by
 * invoking a stored MethodInfo on it with converted arguments.
 */
using System;
using System.Reflection;
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class ICoordinateSystemChangedEventHandlerViewToContractHostAdapter : ContractBase, ICoordinateSystemChangedEventHandler
    {
        private Object _view;
		private MethodInfo _event;

        public  ICoordinateSystemChangedEventHandlerViewToContractHostAdapter(Object view, MethodInfo eventProp)
        { 
			_view = view;
			_event = eventProp;
        }
        public  void Handler(ICoordinateSystemChangedEventArgs args)
        {
		    // The stored method must be an instance method on the view's type taking one parameter
		    // of the view argument type. Anything it throws arrives wrapped in a
		    // TargetInvocationException.
		    _event.Invoke( _view, new Object[] {
		        CoordinateSystemChangedEventArgsHostAdapter.ContractToViewAdapter(args) } );
        }

        internal Object GetSourceView()
        {
            return _view;
        }
    }

}
