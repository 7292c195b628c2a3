using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using System.Reflection;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Exposes a host method as a geometry callback contract, called through reflection on the
    /// stored target.
    /// </summary>
    public class IGeometryEventHandlerViewToContractHostAdapter : ContractBase, IGeometryEventHandler
    {
		object _view;
        MethodInfo _event;

		public IGeometryEventHandlerViewToContractHostAdapter(object view, MethodInfo eventProp) : base()
		{
			_view = view;
            _event = eventProp;
		}

        // Summary:
        //     Provides a callback method when a geometry level event should be
        //     captured.
        //
        // Parameters:
        //   args:
        //     The parameters for the event.
		public void Handler(IGeometryEventArgs args)
		{
			
            GeometryEventArgs val_args = GeometryEventArgsHostAdapter.ContractToViewAdapter( args );
            // The method must be an instance method of _view that takes one GeometryEventArgs. Any
            // exception it throws comes back wrapped in TargetInvocationException.
            _event.Invoke( _view, new object[] { val_args } );
		}

		internal object GetSourceView() 
		{ 
			return this._view; 
		}


    }

}
