using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using System.Reflection;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Exposes a host method as a data-located callback contract. The target object and its
    /// MethodInfo are held, not a delegate.
    /// </summary>
    public class IDataLocatedEventHandlerViewToContractHostAdapter : ContractBase, IDataLocatedEventHandler
    {
		object _view;
        MethodInfo _event;

		public IDataLocatedEventHandlerViewToContractHostAdapter(object view, MethodInfo eventProp) : base()
		{
			_view = view;
            _event = eventProp;
		}

        // Summary:
        //     Provides a callback method when a data located event should be captured.
        //
        // Parameters:
        //   args:
        //     The parameters for the event.
		public void Handler(IDataLocatedEventArgs args)
		{
			
            DataLocatedEventArgs val_args = DataLocatedEventArgsHostAdapter.ContractToViewAdapter( args );
            // The method is called by reflection with a single argument, so it must be an instance
            // method of _view that takes one DataLocatedEventArgs. Any exception it throws comes
            // back wrapped in TargetInvocationException.
            _event.Invoke( _view, new object[] { val_args } );
		}

		internal object GetSourceView() 
		{ 
			return this._view; 
		}


    }

}
