using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Wraps an add-in's data-located callback contract so the host can attach it as an ordinary
    /// event handler.
    /// </summary>
    public class IDataLocatedEventHandlerContractToViewHostAdapter
    {
		IDataLocatedEventHandler _contract;
		ContractHandle _handle;

		public IDataLocatedEventHandlerContractToViewHostAdapter(IDataLocatedEventHandler contract) : base()
		{
			_contract = contract;
			// The handle keeps the remote callback alive while the host is still subscribed
			// through this adapter.
			_handle = new ContractHandle(contract);
		}

        // Summary:
        //     Provides a callback method when a data located event should be captured.
        //
        // Parameters:
        //   args:
        //     The parameters for the event.
		public void Handler(object sender, DataLocatedEventArgs args)
		{
			// The sender is dropped because the contract callback takes only the event arguments.
			this._contract.Handler(DataLocatedEventArgsHostAdapter.ViewToContractAdapter(args));
		}
		internal IDataLocatedEventHandler GetSourceContract() 
		{ 
			return this._contract; 
		}


    }

}
