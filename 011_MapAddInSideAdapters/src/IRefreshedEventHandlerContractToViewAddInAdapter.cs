/*
 * Lets add-in code use a contract-side refreshed handler as an ordinary (sender, args) callback,
 * keeping the contract alive through a ContractHandle.
 */
using System.AddIn.Pipeline;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Policy;
using Map.Contracts;

using Map.AddInSideAdapters;

namespace Map.AddInSideAdapters
{
    #region IRefreshedEventHandlerContractToViewAddInAdapter
    public class IRefreshedEventHandlerContractToViewAddInAdapter
    {
        private Map.Contracts.IRefreshedEventHandler _contract;
        private ContractHandle _handle;

        public IRefreshedEventHandlerContractToViewAddInAdapter(Map.Contracts.IRefreshedEventHandler contract)
        {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }
        #region IRefreshedEventHandler
        public void Handler(object sender, Map.RefreshedEventArgs args)
        {
            // The sender is dropped, because the contract's Handler takes only the converted
            // RefreshedEventArgs.
            this._contract.Handler(RefreshedEventArgsAddInAdapter.ViewToContractAdapter(args));
        }
        #endregion

        #region IRefreshedEventHandlerContractToViewAddInAdapter helper methods
        internal Map.Contracts.IRefreshedEventHandler GetSourceContract()
        {
            return this._contract;
        }
        #endregion
    }
    #endregion

}
