/*
 * Receives model event calls from the add-in contract and forwards each to the Fire_ method in
 * _event. That method is invoked by reflection on _view after the args are converted to the host's
 * ModelEventArgs.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
namespace Map.HostSideAdapters
{
   public class IModelEventHandlerViewToContractHostAdapter : ContractBase, Map.Contracts.IModelEventHandler
   {
      private object _view;
      private System.Reflection.MethodInfo _event;
      
      public IModelEventHandlerViewToContractHostAdapter(object view, System.Reflection.MethodInfo eventProp)
      {
          _view = view;
          _event = eventProp;
      }
       
       public void Handler(Map.Contracts.IModelEventArgs args)
       {
          object[] prms = new object[1] {(ModelEventArgsHostAdapter.ContractToViewAdapter(args))};
          // Exceptions thrown by the invoked method arrive wrapped in TargetInvocationException.
          _event.Invoke(_view, prms);
       }
       #region source
      internal object GetSourceView()
      {
          return _view;
      }
      #endregion
   }
}
