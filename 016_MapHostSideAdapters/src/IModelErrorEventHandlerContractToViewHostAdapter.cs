/*
 * Lets a contract-side model error handler subscribe to a host view event by exposing a Handler
 * method shaped like EventHandler<ModelErrorEventArgs> that drops the sender, converts the args
 * and calls the contract.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using Map.Contracts;
namespace Map.HostSideAdapters
{
   public class IModelErrorEventHandlerContractToViewHostAdapter
   {
      private Map.Contracts.IModelErrorEventHandler _contract;
      private System.AddIn.Pipeline.ContractHandle _handle;
      
      
       public IModelErrorEventHandlerContractToViewHostAdapter(Map.Contracts.IModelErrorEventHandler contract)
      {
          _contract = contract;
          // Keeps the handler's lifetime token acquired while this wrapper exists.
          _handle = new ContractHandle(contract);
      }
       
       public void Handler(object sender, Map.ModelErrorEventArgs args)
       {
          _contract.Handler((ModelErrorEventArgsHostAdapter.ViewToContractAdapter(args)));
       }
       #region source
      internal Map.Contracts.IModelErrorEventHandler GetSourceContract()
      {
          return _contract;
      }
      #endregion
   }
}
