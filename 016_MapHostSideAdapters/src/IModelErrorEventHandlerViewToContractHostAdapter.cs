/*
 * Receives model error calls from the add-in contract and turns each into a host-side call of the
 * Fire_ method stored in _event. That method is invoked by reflection on _view, with the args
 * first converted to the view type.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
namespace Map.HostSideAdapters
{
   public class IModelErrorEventHandlerViewToContractHostAdapter : ContractBase, Map.Contracts.IModelErrorEventHandler
   {
      private object _view;
      private System.Reflection.MethodInfo _event;
      
      public IModelErrorEventHandlerViewToContractHostAdapter(object view, System.Reflection.MethodInfo eventProp)
      {
          _view = view;
          _event = eventProp;
      }
       
       public void Handler(Map.Contracts.IModelErrorEventArgs args)
       {
          object[] prms = new object[1] {(ModelErrorEventArgsHostAdapter.ContractToViewAdapter(args))};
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
