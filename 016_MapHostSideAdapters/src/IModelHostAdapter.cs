/*
 * Converts models between contract and view form, with null mapping to null in both directions.
 * When given an existing adapter it unwraps it, so an object passed back across the boundary
 * returns to its original form instead of gaining another wrapper layer.
 */
using System;
namespace Map.HostSideAdapters
{
   public class IModelHostAdapter
   {
       internal static Map.IModel ContractToViewAdapter(Map.Contracts.IModelContract contract)
              {
          if(contract == null) 
          {
             return (null);
          }
          // The type check and cast are made only on objects in this application domain, so a
          // contract from another domain is always wrapped. The test uses exact type equality, so
          // subclasses are wrapped too.
          if(!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract))
          {
              if(contract.GetType().Equals(typeof(IModelViewToContractHostAdapter)))
              {
                  return ((IModelViewToContractHostAdapter)contract).GetSourceView();
              }
          }
                  return  new IModelContractToViewHostAdapter(contract);
       }
       internal static Map.Contracts.IModelContract ViewToContractAdapter(Map.IModel view)
       {
          if(view == null) 
          {
             return (null);
          }
          if(view.GetType().Equals(typeof(IModelContractToViewHostAdapter)))
          {
              return ((IModelContractToViewHostAdapter)view).GetSourceContract();
          }
          return  new IModelViewToContractHostAdapter(view);
       }
   }
}
