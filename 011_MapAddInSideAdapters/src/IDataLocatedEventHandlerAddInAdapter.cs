/*
 * Carries the data-located event across the isolation boundary in both directions, converting the
 * event arguments with DataLocatedEventArgsAddInAdapter on the way.
 */
using System;
using System.Windows;
using System.AddIn.Pipeline;
using System.Reflection;

namespace Map.AddInSideAdapters
{
  public class IDataLocatedEventHandlerContractToViewAddInAdapter
  {
    private Map.Contracts.IDataLocatedEventHandler _contract;
    private ContractHandle _handle;

    public IDataLocatedEventHandlerContractToViewAddInAdapter(Map.Contracts.IDataLocatedEventHandler contract)
    {
      _contract = contract;
      _handle = new ContractHandle(contract); // create an owner in this app domain for the contract
    }
    /// <summary>
    /// Shaped like an event handler so it can be attached as a delegate. The sender is dropped, and
    /// only the converted args reach the contract.
    /// </summary>
    public void Handler(object sender, DataLocatedEventArgs args)
    {
      _contract.Handler(DataLocatedEventArgsAddInAdapter.ViewToContractAdapter(args));
    }
    internal Map.Contracts.IDataLocatedEventHandler GetSourceContract()
    {
      return _contract;
    }
  }
  public class IDataLocatedEventHandlerViewToContractAddInAdapter : ContractBase, Map.Contracts.IDataLocatedEventHandler
  {
    private Object _view;
    private MethodInfo _event;

    public IDataLocatedEventHandlerViewToContractAddInAdapter(Object view, MethodInfo eventProp)
    {
      _view = view;
      _event = eventProp;
    }
    public void Handler(Map.Contracts.IDataLocatedEventArgs args)
    {
      var v = DataLocatedEventArgsAddInAdapter.ContractToViewAdapter(args);
      // The stored method is invoked on the stored object with the converted args as its only
      // argument.
      _event.Invoke(_view, new object[] { v });
    }
    internal Object GetSourceView()
    {
      return _view;
    }
  }
}
