/*
 * Turns a contract-side coordinate-system-changed handler into a method with the standard
 * sender-and-args shape, so it can be subscribed as a view event delegate.
 */
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class ICoordinateSystemChangedEventHandlerContractToViewAddInAdapter
    {
        Map.Contracts.ICoordinateSystemChangedEventHandler _contract;
        ContractHandle _handle;
        public ICoordinateSystemChangedEventHandlerContractToViewAddInAdapter(Map.Contracts.ICoordinateSystemChangedEventHandler contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }

        /// <summary>
        /// The sender is dropped; only the args, converted to their contract form, reach the
        /// contract handler.
        /// </summary>
        public void Handler(object sender, Map.CoordinateSystemChangedEventArgs args)
        {
            _contract.Handler(CoordinateSystemChangedEventArgsAddInAdapter.ViewToContractAdapter(args));
        }

        internal Map.Contracts.ICoordinateSystemChangedEventHandler GetSourceContract()
        {
            return _contract;
        }
    }
}
