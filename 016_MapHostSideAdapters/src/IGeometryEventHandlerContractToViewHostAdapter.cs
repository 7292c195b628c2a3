using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Wraps an add-in's geometry callback contract so the host can attach it as an event handler.
    /// </summary>
    public class IGeometryEventHandlerContractToViewHostAdapter
    {
		IGeometryEventHandler _contract;
		ContractHandle _handle;

		public IGeometryEventHandlerContractToViewHostAdapter(IGeometryEventHandler contract) : base()
		{
			_contract = contract;
			// The handle keeps the remote callback alive while this adapter is subscribed.
			_handle = new ContractHandle(contract);
		}

        // Summary:
        //     Provides a callback method when a geometry level event should be
        //     captured.
        //
        // Parameters:
        //   args:
        //     The parameters for the event.
		public void Handler(object sender, GeometryEventArgs args)
		{
			// The sender is not forwarded, because the contract handler takes only the arguments.
			this._contract.Handler(GeometryEventArgsHostAdapter.ViewToContractAdapter(args));
		}
		internal IGeometryEventHandler GetSourceContract() 
		{ 
			return this._contract; 
		}


    }

}
