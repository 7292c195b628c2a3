/*
 * Converts data items between the contract form that crosses the add-in isolation boundary and the
 * IDataItem view that add-in code uses. The static helper chooses the direction and unwraps an
 * adapter it recognises instead of wrapping it again, so an item that goes out and comes back
 * yields the object it started as. The contract-to-view adapter forwards each member to its
 * contract and keeps a ContractHandle on it, while the view-to-contract adapter derives from
 * ContractBase and forwards each member to its view. Nested Data lists are adapted by
 * CollectionAdapters with these same two helpers, one for each direction.
 */
using System;
using System.Windows;
using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Map.AddInSideAdapters
{
  public class IDataItemAddInAdapter
  {
    /// <summary>
    /// Null maps to null. A contract that lives in this app domain and is exactly
    /// IDataItemViewToContractAddInAdapter already wraps a view, so that view is handed back.
    /// Anything else gets a new adapter on every call, so two reads of the same contract give two
    /// distinct view objects.
    /// </summary>
    static internal IDataItem ContractToViewAdapter(Map.Contracts.IDataItemContract contract)
    {
      if (contract == null)
        return null;

      if ((!RemotingServices.IsObjectOutOfAppDomain(contract)) && 
          (contract.GetType().Equals(typeof(Map.AddInSideAdapters.IDataItemViewToContractAddInAdapter))))
          return ((Map.AddInSideAdapters.IDataItemViewToContractAddInAdapter)contract).GetSourceView();

      return new Map.AddInSideAdapters.IDataItemContractToViewAddInAdapter(contract);
    }

    /// <summary>
    /// Mirror of the method above: null stays null, and an exact
    /// IDataItemContractToViewAddInAdapter is unwrapped to its contract. Any other view, including
    /// a subclass of that adapter, is wrapped anew.
    /// </summary>
    static internal Map.Contracts.IDataItemContract ViewToContractAdapter(IDataItem view)
    {
      if (view == null)
        return null;

      if (view.GetType().Equals(typeof(IDataItemContractToViewAddInAdapter)))
        return ((IDataItemContractToViewAddInAdapter)view).GetSourceContract();

      return new Map.AddInSideAdapters.IDataItemViewToContractAddInAdapter(view);
    }
  }

  public class IDataItemContractToViewAddInAdapter: IDataItem
  {
    private Map.Contracts.IDataItemContract _contract;
    /// <summary>
    /// Holding the handle keeps a lifetime token on the contract for as long as this adapter is
    /// alive.
    /// </summary>
    private ContractHandle _handle;

    public IDataItemContractToViewAddInAdapter(Map.Contracts.IDataItemContract contract)
    {
      _contract = contract;
      _handle = new ContractHandle(contract); // create an owner in this app domain for the contract
    }

    public string Name
    {
      get
      {
        return _contract.Name;
      }
      set
      {
        _contract.Name = value;
      }
    }
    public string Content
    {
      get
      {
        return _contract.Content;
      }
      set
      {
        _contract.Content = value;
      }
    }
    public bool ReadOnly
    {
      get
      {
        return _contract.ReadOnly;
      }
      set
      {
        _contract.ReadOnly = value;
      }
    }
    public bool Visible
    {
      get
      {
        return _contract.Visible;
      }
      set
      {
        _contract.Visible = value;
      }
    }
    public DataItemType DataType
    {
      get
      {
        return Map.AddInSideAdapters.DataItemTypeAddInAdapter.ContractToViewAdapter(_contract.DataType);
      }
      set
      {
        _contract.DataType = Map.AddInSideAdapters.DataItemTypeAddInAdapter.ViewToContractAdapter(value);
      }
    }
    /// <summary>
    /// Each get builds a fresh list adapter over the contract's list, converting elements one at a
    /// time as they are read or written.
    /// </summary>
    public IList<IDataItem> Data
    {
      get
      {
        return CollectionAdapters.ToIList<Map.Contracts.IDataItemContract, IDataItem>(
          _contract.Data, IDataItemAddInAdapter.ContractToViewAdapter, IDataItemAddInAdapter.ViewToContractAdapter);
      }
      set
      {
        _contract.Data = CollectionAdapters.ToIListContract<IDataItem, Map.Contracts.IDataItemContract>(
          value, IDataItemAddInAdapter.ViewToContractAdapter, IDataItemAddInAdapter.ContractToViewAdapter);
      }
    }
    internal Map.Contracts.IDataItemContract GetSourceContract()
    {
      return _contract;
    }
  }

  /// <summary>
  /// ContractBase supplies the IContract plumbing, so this wrapper can be handed across the
  /// boundary in place of the view.
  /// </summary>
  public class IDataItemViewToContractAddInAdapter: ContractBase, Map.Contracts.IDataItemContract
  {
    private IDataItem _view;

    public IDataItemViewToContractAddInAdapter(IDataItem view)
    {
      _view = view;
    }

    public string Name
    {
      get
      {
        return _view.Name;
      }
      set
      {
        _view.Name = value;
      }
    }
    public string Content
    {
      get
      {
        return _view.Content;
      }
      set
      {
        _view.Content = value;
      }
    }
    public bool ReadOnly
    {
      get
      {
        return _view.ReadOnly;
      }
      set
      {
        _view.ReadOnly = value;
      }
    }
    public bool Visible
    {
      get
      {
        return _view.Visible;
      }
      set
      {
        _view.Visible = value;
      }
    }
    public Map.Contracts.DataItemType DataType
    {
      get
      {
        return Map.AddInSideAdapters.DataItemTypeAddInAdapter.ViewToContractAdapter(_view.DataType);
      }
      set
      {
        _view.DataType = Map.AddInSideAdapters.DataItemTypeAddInAdapter.ContractToViewAdapter(value);
      }
    }
    public System.AddIn.Contract.IListContract<Map.Contracts.IDataItemContract> Data
    {
      get
      {
        return CollectionAdapters.ToIListContract<IDataItem, Map.Contracts.IDataItemContract>(
          _view.Data, IDataItemAddInAdapter.ViewToContractAdapter, IDataItemAddInAdapter.ContractToViewAdapter);
      }
      set
      {
        _view.Data = CollectionAdapters.ToIList<Map.Contracts.IDataItemContract, IDataItem>(
          value, IDataItemAddInAdapter.ContractToViewAdapter, IDataItemAddInAdapter.ViewToContractAdapter);
      }
    }
    internal IDataItem GetSourceView()
    {
      return _view;
    }
  }
}
