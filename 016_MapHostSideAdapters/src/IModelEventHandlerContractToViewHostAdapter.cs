/*
 * Lets a contract-side model event handler subscribe to a host view event by exposing a Handler
 * method shaped like EventHandler<ModelEventArgs> that drops the sender, converts the args and
 * calls the contract.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using Map.Contracts;
namespace Map.HostSideAdapters
{
   public class IModelEventHandlerContractToViewHostAdapter
   {
      private Map.Contracts.IModelEventHandler _contract;
      private System.AddIn.Pipeline.ContractHandle _handle;
      
      
       public IModelEventHandlerContractToViewHostAdapter(Map.Contracts.IModelEventHandler contract)
      {
          _contract = contract;
          // Keeps the handler's lifetime token acquired while this wrapper exists.
          _handle = new ContractHandle(contract);
      }
       
       public void Handler(object sender, Map.ModelEventArgs args)
       {
          _contract.Handler((ModelEventArgsHostAdapter.ViewToContractAdapter(args)));
       }
       #region source
      internal Map.Contracts.IModelEventHandler GetSourceContract()
      {
          return _contract;
      }
      #endregion
   }
}
