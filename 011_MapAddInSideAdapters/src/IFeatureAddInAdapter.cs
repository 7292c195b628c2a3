/*
 * Converts map features between the contract form passed across the add-in isolation boundary and
 * the IFeature view used by add-in code. IFeatureAddInAdapter picks the direction and unwraps a
 * recognised adapter instead of nesting wrappers, so a feature sent out and back returns as its
 * original object. The contract-to-view adapter forwards every styling and text member straight to
 * its contract, while the view-to-contract adapter forwards to its view. Only the enums and the
 * Data list are converted on the way, with data items translated through IDataItemAddInAdapter one
 * element at a time.
 */
using System;
using System.Windows;
using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Map.AddInSideAdapters
{
  public class IFeatureAddInAdapter
  {
    /// <summary>
    /// Null maps to null. Only a contract in this app domain whose exact type is
    /// IFeatureViewToContractAddInAdapter is unwrapped to the view it holds. A proxy from another
    /// domain, or any other type, gets a new contract-to-view adapter on each call.
    /// </summary>
    static internal IFeature ContractToViewAdapter(Map.Contracts.IFeatureContract contract)
    {
      if (contract == null)
        return null;

      if ((!RemotingServices.IsObjectOutOfAppDomain(contract)) && 
          (contract.GetType().Equals(typeof(Map.AddInSideAdapters.IFeatureViewToContractAddInAdapter))))
          return ((Map.AddInSideAdapters.IFeatureViewToContractAddInAdapter)contract).GetSourceView();

      return new Map.AddInSideAdapters.IFeatureContractToViewAddInAdapter(contract);
    }

    /// <summary>
    /// Reverse of the method above: an exact IFeatureContractToViewAddInAdapter gives back its
    /// contract and null gives null. Every other view is wrapped in a new view-to-contract adapter.
    /// </summary>
    static internal Map.Contracts.IFeatureContract ViewToContractAdapter(IFeature view)
    {
      if (view == null)
        return null;

      if (view.GetType().Equals(typeof(IFeatureContractToViewAddInAdapter)))
        return ((IFeatureContractToViewAddInAdapter)view).GetSourceContract();

      return new Map.AddInSideAdapters.IFeatureViewToContractAddInAdapter(view);
    }
  }

  /// <summary>
  /// Presents a feature contract as an IFeature. No value is cached, so every read goes to the
  /// contract and every write is applied to it at once.
  /// </summary>
  public class IFeatureContractToViewAddInAdapter: IFeature
  {
    private Map.Contracts.IFeatureContract _contract;
    /// <summary>
    /// The handle holds a lifetime token on the contract for as long as this adapter lives. The
    /// field is never read; it only keeps the handle reachable.
    /// </summary>
    private ContractHandle _handle;

    public IFeatureContractToViewAddInAdapter(Map.Contracts.IFeatureContract contract)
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
    public string Description
    {
      get
      {
        return _contract.Description;
      }
      set
      {
        _contract.Description = value;
      }
    }
    public string FillColor
    {
      get
      {
        return _contract.FillColor;
      }
      set
      {
        _contract.FillColor = value;
      }
    }
    public string StrokeColor
    {
      get
      {
        return _contract.StrokeColor;
      }
      set
      {
        _contract.StrokeColor = value;
      }
    }
    /// <summary>
    /// Transparency and Priority are passed through as they are; the adapter applies no range check
    /// or rounding.
    /// </summary>
    public double Transparency
    {
      get
      {
        return _contract.Transparency;
      }
      set
      {
        _contract.Transparency = value;
      }
    }
    public double Priority
    {
      get
      {
        return _contract.Priority;
      }
      set
      {
        _contract.Priority = value;
      }
    }
    public string StrokeStyle
    {
      get
      {
        return _contract.StrokeStyle;
      }

      set
      {
        _contract.StrokeStyle = value;
      }
    }
    public int StrokeWeight
    {
      get
      {
        return _contract.StrokeWeight;
      }
      set
      {
        _contract.StrokeWeight = value;
      }
    }
    /// <summary>
    /// Fill and pattern modes exist as separate enums on each side, so each access goes through its
    /// enum adapter: contract to view on get, and view to contract on set.
    /// </summary>
    public FillModeEnum FillMode
    {
      get
      {
        return Map.AddInSideAdapters.FillModeEnumAddInAdapter.ContractToViewAdapter(_contract.FillMode);
      }
      set
      {
        _contract.FillMode = Map.AddInSideAdapters.FillModeEnumAddInAdapter.ViewToContractAdapter(value);
      }
    }
    public PatternModeEnum PatternMode
    {
      get
      {
        return Map.AddInSideAdapters.PatternModeEnumAddInAdapter.ContractToViewAdapter(_contract.PatternMode);
      }
      set
      {
        _contract.PatternMode = Map.AddInSideAdapters.PatternModeEnumAddInAdapter.ViewToContractAdapter(value);
      }
    }
    /// <summary>
    /// The cell and text members from here down are plain pass-throughs of strings and doubles,
    /// with no conversion.
    /// </summary>
    public string CellName
    {
      get
      {
        return _contract.CellName;
      }
      set
      {
        _contract.CellName = value;
      }
    }
    public double CellScale
    {
      get
      {
        return _contract.CellScale;
      }
      set
      {
        _contract.CellScale = value;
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
    public string Font
    {
      get
      {
        return _contract.Font;
      }
      set
      {
        _contract.Font = value;
      }
    }
    public string Style
    {
      get
      {
        return _contract.Style;
      }
      set
      {
        _contract.Style = value;
      }
    }
    public double Height
    {
      get
      {
        return _contract.Height;
      }
      set
      {
        _contract.Height = value;
      }
    }
    public double Width
    {
      get
      {
        return _contract.Width;
      }
      set
      {
        _contract.Width = value;
      }
    }
    /// <summary>
    /// Rotation and Justification are strings on both sides and are passed through without parsing.
    /// </summary>
    public string Rotation
    {
      get
      {
        return _contract.Rotation;
      }
      set
      {
        _contract.Rotation = value;
      }
    }
    public string Justification
    {
      get
      {
        return _contract.Justification;
      }
      set 
      {
        _contract.Justification = value;
      }
    }
    public double OffsetX
    {
      get
      {
        return _contract.OffsetX;
      }
      set
      {
        _contract.OffsetX = value;
      }
    }
    public double OffsetY
    {
      get
      {
        return _contract.OffsetY;
      }
      set
      {
        _contract.OffsetY = value;
      }
    }
    public double Spacing
    {
      get
      {
        return _contract.Spacing;
      }
      set
      {
        _contract.Spacing = value;
      }
    }
    public double Spacing2
    {
      get
      {
        return _contract.Spacing2;
      }
      set
      {
        _contract.Spacing2 = value;
      }
    }
    public double Angle
    {
      get
      {
        return _contract.Angle;
      }
      set
      {
        _contract.Angle = value;
      }
    }
    public double Angle2
    {
      get
      {
        return _contract.Angle2;
      }
      set
      {
        _contract.Angle2 = value;
      }
    }
    /// <summary>
    /// The three ByLevel flags are forwarded as plain booleans; nothing here links them to the
    /// StrokeColor, StrokeStyle or StrokeWeight values.
    /// </summary>
    public bool ByLevelStrokeColor
    {
      get
      {
        return _contract.ByLevelStrokeColor;
      }
      set
      {
        _contract.ByLevelStrokeColor = value;
      }
    }
    public bool ByLevelStrokeStyle
    {
      get
      {
        return _contract.ByLevelStrokeStyle;
      }
      set
      {
        _contract.ByLevelStrokeStyle = value;
      }
    }
    public bool ByLevelStrokeWeight
    {
      get
      {
        return _contract.ByLevelStrokeWeight;
      }
      set
      {
        _contract.ByLevelStrokeWeight = value;
      }
    }

    /// <summary>
    /// Get-only, so callers cannot replace the list from this side. Each get wraps the contract's
    /// current list in a new adapter that converts items one by one as they are accessed.
    /// </summary>
    public IList<IDataItem> Data
    {
      get
      {
        return CollectionAdapters.ToIList<Map.Contracts.IDataItemContract, IDataItem>(
          _contract.Data, IDataItemAddInAdapter.ContractToViewAdapter, IDataItemAddInAdapter.ViewToContractAdapter);
      }
    }
    public bool GetContentFromData
    {
      get
      {
        return _contract.GetContentFromData;
      }
      set
      {
        _contract.GetContentFromData = value; 
      }
    }
    /// <summary>
    /// The item is converted to contract form first. A null item reaches the contract as null, and
    /// an item that came from the contract is unwrapped rather than wrapped again.
    /// </summary>
    public void AddData(IDataItem dataItem)
    {
        _contract.AddData(Map.AddInSideAdapters.IDataItemAddInAdapter.ViewToContractAdapter(dataItem));
    }
    /// <summary>
    /// Lets IFeatureAddInAdapter.ViewToContractAdapter recover the contract without adding a second
    /// wrapper.
    /// </summary>
    internal Map.Contracts.IFeatureContract GetSourceContract()
    {
      return _contract;
    }
  }

  /// <summary>
  /// Presents an IFeature view as a feature contract so that it can be handed across the boundary;
  /// ContractBase provides the IContract members.
  /// </summary>
  public class IFeatureViewToContractAddInAdapter : ContractBase, Map.Contracts.IFeatureContract
  {
    /// <summary>
    /// The wrapped view. It is set once in the constructor, and every member reads or writes it
    /// directly.
    /// </summary>
    private IFeature _view;

    public IFeatureViewToContractAddInAdapter(IFeature view)
    {
      _view = view;
    }

    /// <summary>
    /// Each property below mirrors one member of IFeature, reading or writing the view on every
    /// call.
    /// </summary>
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
    public string Description
    {
      get
      {
        return _view.Description;
      }
      set
      {
        _view.Description = value;
      }
    }
    public string FillColor
    {
      get
      {
        return _view.FillColor;
      }
      set
      {
        _view.FillColor = value;
      }
    }
    public string StrokeColor
    {
      get
      {
        return _view.StrokeColor;
      }
      set
      {
        _view.StrokeColor = value;
      }
    }
    public double Transparency
    {
      get
      {
        return _view.Transparency;
      }
      set
      {
        _view.Transparency = value;
      }
    }
    public double Priority
    {
      get
      {
        return _view.Priority;
      }
      set
      {
        _view.Priority = value;
      }
    }
    public string StrokeStyle
    {
      get
      {
        return _view.StrokeStyle;
      }

      set
      {
        _view.StrokeStyle = value;
      }
    }
    public int StrokeWeight
    {
      get
      {
        return _view.StrokeWeight;
      }
      set
      {
        _view.StrokeWeight = value;
      }
    }
    /// <summary>
    /// Enum directions are the reverse of the other adapter: view to contract on get, and contract
    /// to view on set.
    /// </summary>
    public Map.Contracts.FillModeEnum FillMode
    {
      get
      {
        return Map.AddInSideAdapters.FillModeEnumAddInAdapter.ViewToContractAdapter(_view.FillMode);
      }
      set
      {
        _view.FillMode = Map.AddInSideAdapters.FillModeEnumAddInAdapter.ContractToViewAdapter(value);
      }
    }
    public Map.Contracts.PatternModeEnum PatternMode
    {
      get
      {
        return Map.AddInSideAdapters.PatternModeEnumAddInAdapter.ViewToContractAdapter(_view.PatternMode);
      }
      set
      {
        _view.PatternMode = Map.AddInSideAdapters.PatternModeEnumAddInAdapter.ContractToViewAdapter(value);
      }
    }
    public string CellName
    {
      get
      {
        return _view.CellName;
      }
      set
      {
        _view.CellName = value;
      }
    }
    public double CellScale
    {
      get
      {
        return _view.CellScale;
      }
      set
      {
        _view.CellScale = value;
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
    public string Font
    {
      get
      {
        return _view.Font;
      }
      set
      {
        _view.Font = value;
      }
    }
    public string Style
    {
      get
      {
        return _view.Style;
      }
      set
      {
        _view.Style = value;
      }
    }
    public double Height
    {
      get
      {
        return _view.Height;
      }
      set
      {
        _view.Height = value;
      }
    }
    public double Width
    {
      get
      {
        return _view.Width;
      }
      set
      {
        _view.Width = value;
      }
    }
    public string Rotation
    {
      get
      {
        return _view.Rotation;
      }
      set
      {
        _view.Rotation = value;
      }
    }
    public string Justification
    {
      get
      {
        return _view.Justification;
      }
      set 
      {
        _view.Justification = value;
      }
    }
    public double OffsetX
    {
      get
      {
        return _view.OffsetX;
      }
      set
      {
        _view.OffsetX = value;
      }
    }
    public double OffsetY
    {
      get
      {
        return _view.OffsetY;
      }
      set
      {
        _view.OffsetY = value;
      }
    }
    public double Spacing
    {
      get
      {
        return _view.Spacing;
      }
      set
      {
        _view.Spacing = value;
      }
    }
    public double Spacing2
    {
      get
      {
        return _view.Spacing2;
      }
      set
      {
        _view.Spacing2 = value;
      }
    }
    public double Angle
    {
      get
      {
        return _view.Angle;
      }
      set
      {
        _view.Angle = value;
      }
    }
    public double Angle2
    {
      get
      {
        return _view.Angle2;
      }
      set
      {
        _view.Angle2 = value;
      }
    }
    public bool ByLevelStrokeColor
    {
      get
      {
        return _view.ByLevelStrokeColor;
      }
      set
      {
        _view.ByLevelStrokeColor = value;
      }
    }
    public bool ByLevelStrokeStyle
    {
      get
      {
        return _view.ByLevelStrokeStyle;
      }
      set
      {
        _view.ByLevelStrokeStyle = value;
      }
    }
    public bool ByLevelStrokeWeight
    {
      get
      {
        return _view.ByLevelStrokeWeight;
      }
      set
      {
        _view.ByLevelStrokeWeight = value;
      }
    }

    /// <summary>
    /// Get-only like its counterpart. Each get wraps the view's list in a new list contract whose
    /// items are converted to contracts as they are read.
    /// </summary>
    public System.AddIn.Contract.IListContract<Map.Contracts.IDataItemContract> Data
    {
      get
      {
        return CollectionAdapters.ToIListContract<IDataItem, Map.Contracts.IDataItemContract>(
          _view.Data, IDataItemAddInAdapter.ViewToContractAdapter, IDataItemAddInAdapter.ContractToViewAdapter);
      }
    }
    public bool GetContentFromData
    {
      get
      {
        return _view.GetContentFromData;
      }
      set
      {
        _view.GetContentFromData = value;
      }
    }
    /// <summary>
    /// Virtual, unlike the other members, so a subclass may override it. The incoming contract is
    /// converted to a view before the view's AddData sees it, and a contract that wraps a local
    /// view is unwrapped to that view.
    /// </summary>
    public virtual void AddData(Map.Contracts.IDataItemContract dataItem)
    {
      _view.AddData(Map.AddInSideAdapters.IDataItemAddInAdapter.ContractToViewAdapter(dataItem));
    }
    /// <summary>
    /// Lets IFeatureAddInAdapter.ContractToViewAdapter return the original view instead of a new
    /// wrapper.
    /// </summary>
    internal IFeature GetSourceView()
    {
      return _view;
    }
  }
}
