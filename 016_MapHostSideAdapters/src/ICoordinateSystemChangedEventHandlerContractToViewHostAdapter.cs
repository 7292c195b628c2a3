/*
 * Turns a contract-side ICoordinateSystemChangedEventHandler into a method with the standard event
 * signature. Handler can then be attached as a delegate to a view event and relay each call across
 * the pipeline.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class ICoordinateSystemChangedEventHandlerContractToViewHostAdapter
    {
        private ICoordinateSystemChangedEventHandler _contract;
        private System.AddIn.Pipeline.ContractHandle _handle;

        public  ICoordinateSystemChangedEventHandlerContractToViewHostAdapter(ICoordinateSystemChangedEventHandler contract) 
        { 
            _contract = contract;
            _handle=new System.AddIn.Pipeline.ContractHandle(contract);
        }
        public  void Handler(object sender, Map.CoordinateSystemChangedEventArgs args)
        {
            // The sender is dropped; only the converted arguments reach the contract.
            _contract.Handler(
				CoordinateSystemChangedEventArgsHostAdapter.ViewToContractAdapter(
					args )
                );
        }

        internal ICoordinateSystemChangedEventHandler GetSourceContract()
        {
            return _contract;
        }
    }
}
