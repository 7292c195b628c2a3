/*
 * Presents a refreshed-event contract as the view's RefreshedEventArgs type. The host is read from
 * the contract and converted to a view each time it is accessed.
 */
using System.AddIn.Pipeline;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class RefreshedEventArgsContractToViewAddInAdapter : Map.RefreshedEventArgs
    {
        private Map.Contracts.IRefreshedEventArgs _contract;
        /// <summary>
        /// The lifetime handle keeps the contract from being released while this object is
        /// reachable.
        /// </summary>
        private System.AddIn.Pipeline.ContractHandle _handle;

        public RefreshedEventArgsContractToViewAddInAdapter(Map.Contracts.IRefreshedEventArgs contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }


        public override Map.IHost Host
        {
            get
            {
                return Map.AddInSideAdapters.IHostAddInAdapter.ContractToViewAdapter(_contract.Host);
            }
        }

        internal Map.Contracts.IRefreshedEventArgs GetSourceContract()
        {
            return _contract;
        }
    }
}
