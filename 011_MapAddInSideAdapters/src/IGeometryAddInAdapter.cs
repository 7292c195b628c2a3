/*
 * Converts geometries between contract and view form for the add-in side, choosing the most
 * specific adapter available. Going to a view, the contract is asked through QueryContract for
 * each specialised contract in a fixed order, and the first answer selects that shape's adapter.
 * Going to a contract, the view is tested with `is` in the same order. Only when nothing matches
 * does the generic IGeometry adapter apply, with the same unwrapping of a recognised adapter as
 * the other adapters. Two further adapters carry geometry events across the boundary, converting
 * arguments through GeometryEventArgsAddInAdapter.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Map.AddInSideAdapters
{
  public class IGeometryAddInAdapter
  {
    /// <summary>
    /// Null maps to null. Order matters because a contract may answer more than one query and the
    /// first non-null answer wins, so multi-polygon is tried before polygon and multi-line before
    /// line.
    /// </summary>
    static internal IGeometry ContractToViewAdapter(Map.Contracts.IGeometryContract contract)
    {
      if (contract == null)
        return null;

      // The identifiers are assembly-qualified type names with a fixed version and a null public
      // key token, so they have to stay in step with the contract assembly for any query to match.
      var mplygonCont = contract.QueryContract("Map.Contracts.IMultiPolygonContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
      if (mplygonCont != null)
        return Map.AddInSideAdapters.IMultiPolygonAddInAdapter.ContractToViewAdapter((Map.Contracts.IMultiPolygonContract)mplygonCont);
 
      var plygonCont = contract.QueryContract("Map.Contracts.IPolygonContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
      if (plygonCont != null)
        return Map.AddInSideAdapters.IPolygonAddInAdapter.ContractToViewAdapter((Map.Contracts.IPolygonContract)plygonCont);

      var shapeCont = contract.QueryContract("Map.Contracts.IShapeContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
      if (shapeCont != null)
        return Map.AddInSideAdapters.IShapeAddInAdapter.ContractToViewAdapter((Map.Contracts.IShapeContract)shapeCont);

      var mlineCont = contract.QueryContract("Map.Contracts.IMultiLineContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
      if (mlineCont != null)
        return Map.AddInSideAdapters.IMultiLineAddInAdapter.ContractToViewAdapter((Map.Contracts.IMultiLineContract)mlineCont);

      var lineCont = contract.QueryContract("Map.Contracts.ILineContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
      if (lineCont != null)
        return Map.AddInSideAdapters.ILineAddInAdapter.ContractToViewAdapter((Map.Contracts.ILineContract)lineCont);

      var curveCont = contract.QueryContract("Map.Contracts.ICurveContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
      if (curveCont != null)
        return Map.AddInSideAdapters.ICurveAddInAdapter.ContractToViewAdapter((Map.Contracts.ICurveContract)curveCont);

      var pointCont = contract.QueryContract("Map.Contracts.IPointContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
      if (pointCont != null)
        return Map.AddInSideAdapters.IPointAddInAdapter.ContractToViewAdapter((Map.Contracts.IPointContract)pointCont);

      var annoCont = contract.QueryContract("Map.Contracts.IAnnotationContract, Map.Contracts, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
      if (annoCont != null)
        return Map.AddInSideAdapters.IAnnotationAddInAdapter.ContractToViewAdapter((Map.Contracts.IAnnotationContract)annoCont);

      // Reached only when no specialised contract answered. A local, exactly typed
      // IGeometryViewToContractAddInAdapter is unwrapped to its view, and anything else, including
      // a cross-domain proxy, gets a new generic adapter.
      if ((!RemotingServices.IsObjectOutOfAppDomain(contract)) && 
          (contract.GetType().Equals(typeof(Map.AddInSideAdapters.IGeometryViewToContractAddInAdapter))))
          return ((Map.AddInSideAdapters.IGeometryViewToContractAddInAdapter)contract).GetSourceView();

      return new Map.AddInSideAdapters.IGeometryContractToViewAddInAdapter(contract);
    }
    
    /// <summary>
    /// Tests the view against the specialised interfaces in the same order as the reverse method,
    /// so a view implementing several of them is handled by the first one listed.
    /// </summary>
    static internal Map.Contracts.IGeometryContract ViewToContractAdapter(IGeometry view)
    {
      if (view == null)
        return null;

      if (view is IMultiPolygon)
        return Map.AddInSideAdapters.IMultiPolygonAddInAdapter.ViewToContractAdapter((IMultiPolygon)view);

      if (view is IPolygon)
        return Map.AddInSideAdapters.IPolygonAddInAdapter.ViewToContractAdapter((IPolygon)view);

      if (view is IShape)
        return Map.AddInSideAdapters.IShapeAddInAdapter.ViewToContractAdapter((IShape)view);

      if (view is IMultiLine)
        return Map.AddInSideAdapters.IMultiLineAddInAdapter.ViewToContractAdapter((IMultiLine)view);

      if (view is ILine)
        return Map.AddInSideAdapters.ILineAddInAdapter.ViewToContractAdapter((ILine)view);

      if (view is ICurve)
        return Map.AddInSideAdapters.ICurveAddInAdapter.ViewToContractAdapter((ICurve)view);

      if (view is IPoint)
        return Map.AddInSideAdapters.IPointAddInAdapter.ViewToContractAdapter((IPoint)view);

      if (view is IAnnotation)
        return Map.AddInSideAdapters.IAnnotationAddInAdapter.ViewToContractAdapter((IAnnotation)view);
      
      // Only a view that is none of the specialised types reaches this point, so only a generic
      // adapter is unwrapped here.
      if (view.GetType().Equals(typeof(IGeometryContractToViewAddInAdapter)))
        return ((IGeometryContractToViewAddInAdapter)view).GetSourceContract();

      return new Map.AddInSideAdapters.IGeometryViewToContractAddInAdapter(view);
    }
  }

  /// <summary>
  /// Presents a geometry contract as an IGeometry. Each member is forwarded to the contract at call
  /// time, and related objects are converted through their own adapters.
  /// </summary>
  public class IGeometryContractToViewAddInAdapter: IGeometry
  {
    private Map.Contracts.IGeometryContract _contract;
    /// <summary>
    /// Kept so that the contract holds a lifetime token while this adapter is reachable.
    /// </summary>
    private System.AddIn.Pipeline.ContractHandle _handle;

    public IGeometryContractToViewAddInAdapter(Map.Contracts.IGeometryContract contract)
    {
      _contract = contract;
      _handle = new System.AddIn.Pipeline.ContractHandle(contract); // create an owner in this app domain for the contract
    }

    /// <summary>
    /// Child geometries go through IGeometryAddInAdapter again, so each element is dispatched to
    /// its most specific adapter when it is accessed.
    /// </summary>
    public IList<IGeometry> Geometries 
    {
      get
      {
        return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(
          _contract.Geometries, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
      }
      set
      {
        _contract.Geometries = CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(
          value, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
      }
    }
    public IDataItem Data
    {
      get
      {
        return Map.AddInSideAdapters.IDataItemAddInAdapter.ContractToViewAdapter(_contract.Data);
      }
      set
      {
        _contract.Data = Map.AddInSideAdapters.IDataItemAddInAdapter.ViewToContractAdapter(value);
      }
    }
    /// <summary>
    /// GeometryFeature and ThemeFeature are separate features on the contract; both cross through
    /// IFeatureAddInAdapter.
    /// </summary>
    public IFeature GeometryFeature
    {
      get
      {
        return Map.AddInSideAdapters.IFeatureAddInAdapter.ContractToViewAdapter(_contract.GeometryFeature);
      }
      set
      {
        _contract.GeometryFeature = Map.AddInSideAdapters.IFeatureAddInAdapter.ViewToContractAdapter(value);
      }
    }
    public IFeature ThemeFeature
    {
      get
      {
        return Map.AddInSideAdapters.IFeatureAddInAdapter.ContractToViewAdapter(_contract.ThemeFeature);
      }
      set
      {
        _contract.ThemeFeature = Map.AddInSideAdapters.IFeatureAddInAdapter.ViewToContractAdapter(value);
      }
    }
    /// <summary>
    /// Type has no setter. The value comes from the contract and is mapped to the view enum on each
    /// read.
    /// </summary>
    public GeometryType Type
    {
      get 
      {
        return Map.AddInSideAdapters.GeometryTypeAddInAdapter.ContractToViewAdapter(_contract.Type);
      }
    }
    public bool IsSelected
    {
      get
      {
        return _contract.IsSelected;
      }
      set
      {
        _contract.IsSelected = value;
      }
    }
    public bool UseTheme
    {
      get
      {
        return _contract.UseTheme;
      }
      set
      {
        _contract.UseTheme = value;
      }
    }
    /// <summary>
    /// Read-only; the box is converted through IBoxAddInAdapter on every read.
    /// </summary>
    public IBox BoundingBox
    {
      get
      {
        return Map.AddInSideAdapters.IBoxAddInAdapter.ContractToViewAdapter(_contract.BoundingBox);
      }
    }
    public Guid ID
    {
      get
      {
        return _contract.ID;
      }
      set
      {
        _contract.ID = value;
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
    public bool HasFeature
    {
      get
      {
        return _contract.HasFeature;
      }
    }
    /// <summary>
    /// The owning layer also crosses the boundary, through ILayerAddInAdapter in each direction.
    /// </summary>
    public ILayer Layer
    {
      get
      {
        return Map.AddInSideAdapters.ILayerAddInAdapter.ContractToViewAdapter(_contract.Layer);
      }
      set
      {
        _contract.Layer = Map.AddInSideAdapters.ILayerAddInAdapter.ViewToContractAdapter(value);
      }
    }
    public bool IsTransient
    {
      get
      {
        return _contract.IsTransient;
      }
      set
      {
        _contract.IsTransient = value;
      }
    }
    public string NativeID
    {
      get
      {
        return _contract.NativeID;
      }
      set
      {
        _contract.NativeID = value;
      }
    }

    public void ClearTheme()
    {
      _contract.ClearTheme();
    }
    public void UpdateData()
    {
      _contract.UpdateData();
    }
    /// <summary>
    /// Only the version enum is converted. The tolerance is passed to the contract unchanged, and
    /// the GML string comes back as is.
    /// </summary>
    public string GetGML(GMLversion version, double tolerance)
    {
      return _contract.GetGML(Map.AddInSideAdapters.GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
    }
    /// <summary>
    /// Converts the contract's result the same way the Data getter does.
    /// </summary>
    public IDataItem GetData()
    {
      return Map.AddInSideAdapters.IDataItemAddInAdapter.ContractToViewAdapter(_contract.GetData());
    }

    internal Map.Contracts.IGeometryContract GetSourceContract()
    {
      return _contract;
    }
  }

  /// <summary>
  /// Wraps a contract-side geometry event handler so it can be attached as a view-side delegate;
  /// the ContractHandle keeps the contract alive meanwhile.
  /// </summary>
  public class IGeometryEventHandlerContractToViewAddInAdapter
  {
    private Map.Contracts.IGeometryEventHandler _contract;
    private ContractHandle _handle;

    public IGeometryEventHandlerContractToViewAddInAdapter(Map.Contracts.IGeometryEventHandler contract)
    {
      _contract = contract;
      _handle = new ContractHandle(contract); // create an owner in this app domain for the contract
    }
    /// <summary>
    /// The sender is not forwarded; only the args, converted to contract form, reach the contract.
    /// </summary>
    public void Handler(object sender, GeometryEventArgs args)
    {
      _contract.Handler(GeometryEventArgsAddInAdapter.ViewToContractAdapter(args));
    }
    internal Map.Contracts.IGeometryEventHandler GetSourceContract()
    {
      return _contract;
    }
  }
  /// <summary>
  /// Receives geometry events from the contract side and raises them on the view side by invoking a
  /// stored MethodInfo against a stored object.
  /// </summary>
  public class IGeometryEventHandlerViewToContractAddInAdapter : ContractBase, Map.Contracts.IGeometryEventHandler
  {
    private Object _view;
    private MethodInfo _event;

    public IGeometryEventHandlerViewToContractAddInAdapter(Object view, MethodInfo eventProp)
    {
      _view = view;
      _event = eventProp;
    }
    public void Handler(Map.Contracts.IGeometryEventArgs args)
    {
      var v = GeometryEventArgsAddInAdapter.ContractToViewAdapter(args);
      // The converted args are the single argument, so the stored method has to accept exactly one
      // parameter of a type those args fit.
      _event.Invoke(_view, new object[] { v });
    }
    internal Object GetSourceView()
    {
      return _view;
    }
  }
}
