/*
 * Presents an add-in's IModelContract to the host as a Map.IModel. Each member forwards straight
 * to the contract, converting arguments from view to contract types and results from contract to
 * view types through the static host adapters. Lists are converted through CollectionAdapters. The
 * contract is also wrapped in a ContractHandle for this adapter's lifetime. The constructor builds
 * the per-event handler objects that the partial Events part registers with the contract on
 * demand.
 */
using System.Collections.Generic;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
namespace Map.HostSideAdapters
{
   public partial class IModelContractToViewHostAdapter : Map.IModel
   {
      /// <summary>
      /// The remote model every member delegates to. GetSourceContract returns it unchanged so it
      /// can be unwrapped rather than wrapped again.
      /// </summary>
      private Map.Contracts.IModelContract _contract;
      /// <summary>
      /// Keeps the contract's lifetime token acquired, since ContractHandle takes a token on
      /// construction and so keeps the contract alive while this adapter exists.
      /// </summary>
      private System.AddIn.Pipeline.ContractHandle _handle;
      
      
       public IModelContractToViewHostAdapter(Map.Contracts.IModelContract contract)
      {
          _contract = contract;
          _handle = new ContractHandle(contract);
         // Each handler captures this adapter and the Fire_ method resolved by the static
         // constructor. One instance per event is kept so the same object is used for subscribing
         // and unsubscribing on the contract. Nothing is registered with the contract yet.
         UseAnnotationScaleChanged_Handler = new IModelEventHandlerViewToContractHostAdapter(this, s_UseAnnotationScaleChangedEventAddFire);
         CoordinateSystemChanged_Handler = new ICoordinateSystemChangedEventHandlerViewToContractHostAdapter(this, s_CoordinateSystemChangedEventAddFire);
         GeometryAdded_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_GeometryAddedEventAddFire);
         GeometryModified_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_GeometryModifiedEventAddFire);
         GeometryRemoved_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_GeometryRemovedEventAddFire);
         Error_Handler = new IModelErrorEventHandlerViewToContractHostAdapter(this, s_ErrorEventAddFire);
         ScanStep_Handler = new IScanStepEventHandlerViewToContractHostAdapter(this, s_ScanStepEventAddFire);
         // ScaleChanged reuses the IModelEventHandler adapter type, as UseAnnotationScaleChanged
         // does, and differs only in the Fire_ method it invokes.
         ScaleChanged_Handler = new IModelEventHandlerViewToContractHostAdapter(this, s_ScaleEventAddFire);
      }
       
       public string Name
       {
          get 
          {
             return _contract.Name;
          }
       }
       public string FileName
       {
          get 
          {
             return _contract.FileName;
          }
       }
       public ICoordinateSystem CurrentCoordinateSystem
       {
          get 
          {
             return (ICoordinateSystemHostAdapter.ContractToViewAdapter(_contract.CurrentCoordinateSystem));
          }
          set 
          {
             _contract.CurrentCoordinateSystem = (ICoordinateSystemHostAdapter.ViewToContractAdapter(value));
          }
       }
       public IList<Map.IRaster> Rasters
       {
          get 
          {
             // Wraps the contract's raster list as a view list, and the converter pair lets reads
             // and writes through the list be translated per item. The list is rebuilt on every
             // read of the property.
             return CollectionAdapters.ToIList<Map.Contracts.IRasterContract, Map.IRaster>(_contract.Rasters, 
(IRasterHostAdapter.ContractToViewAdapter),
(IRasterHostAdapter.ViewToContractAdapter));
          }
       }
       public double Scale
       {
          get 
          {
             return _contract.Scale;
          }
          set 
          {
             _contract.Scale = value;
          }
       }
       public bool UseAnnotationScale
       {
          get 
          {
             return _contract.UseAnnotationScale;
          }
          set 
          {
             _contract.UseAnnotationScale = value;
          }
       }
       
       public void AddRaster(IRaster raster)
       {
          _contract.AddRaster((IRasterHostAdapter.ViewToContractAdapter(raster)));
       }
       public void AddRaster(IRaster raster, bool clip, bool inherit)
       {
          _contract.AddRaster((IRasterHostAdapter.ViewToContractAdapter(raster)), clip, inherit);
       }
       public void AddReference(string fileName, string modelName, string description)
       {
          _contract.AddReference(fileName, modelName, description);
       }
       public void RemoveReference(string name)
       {
          _contract.RemoveReference(name);
       }
       public void RemoveRaster(IRaster raster)
       {
          _contract.RemoveRaster((IRasterHostAdapter.ViewToContractAdapter(raster)));
       }
       public void AddGeometry(IGeometry geometry)
       {
          _contract.AddGeometry((IGeometryHostAdapter.ViewToContractAdapter(geometry)));
       }
       public void RemoveGeometry(IGeometry geometry)
       {
          _contract.RemoveGeometry((IGeometryHostAdapter.ViewToContractAdapter(geometry)));
       }
       public void Highlight(IGeometry geometry)
       {
          _contract.Highlight((IGeometryHostAdapter.ViewToContractAdapter(geometry)));
       }
       public void ClearHighLight()
       {
          _contract.ClearHighLight();
       }
       public void PlaceGeometryCollection(string name, IList<IGeometry> geometries)
       {
          // The host's geometry list is adapted to a list of geometry contracts before the call.
          // Its converters are in the opposite order from the getters that return lists.
          _contract.PlaceGeometryCollection(name, CollectionAdapters.ToIListContract<Map.IGeometry, Map.Contracts.IGeometryContract>(geometries, 
(IGeometryHostAdapter.ViewToContractAdapter),
(IGeometryHostAdapter.ContractToViewAdapter)));
       }
       public void SelectGeometry(IGeometry geometry)
       {
          _contract.SelectGeometry((IGeometryHostAdapter.ViewToContractAdapter(geometry)));
       }
       public void UnselectAllGeometries()
       {
          _contract.UnselectAllGeometries();
       }
       public IList<Map.IGeometry> GetSelectedElements()
       {
          // The contract's result list is turned into a view list. GetElementsByFence and both
          // Scan overloads do the same.
          var returnValue = _contract.GetSelectedElements();
          return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(returnValue, 
(IGeometryHostAdapter.ContractToViewAdapter),
(IGeometryHostAdapter.ViewToContractAdapter));
       }
       public IList<Map.IGeometry> GetElementsByFence()
       {
          var returnValue = _contract.GetElementsByFence();
          return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(returnValue, 
(IGeometryHostAdapter.ContractToViewAdapter),
(IGeometryHostAdapter.ViewToContractAdapter));
       }
       public IShape Flood(IPoint point, IFeature feature)
       {
          // Both arguments are converted to contracts, and the returned shape contract is
          // converted back to a view.
          var returnValue = _contract.Flood((IPointHostAdapter.ViewToContractAdapter(point)), (IFeatureHostAdapter.ViewToContractAdapter(feature)));
          return (IShapeHostAdapter.ContractToViewAdapter(returnValue));
       }
       public IList<Map.IGeometry> Scan(IList<GeometryType> scanCriteria)
       {
          // The criteria list of view GeometryType values is adapted item by item to contract
          // GeometryType values through GeometryTypeHostAdapter.
          var returnValue = _contract.Scan(CollectionAdapters.ToIListContract<Map.GeometryType, Map.Contracts.GeometryType>(scanCriteria, 
(GeometryTypeHostAdapter.ViewToContractAdapter),
(GeometryTypeHostAdapter.ContractToViewAdapter)));
          return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(returnValue, 
(IGeometryHostAdapter.ContractToViewAdapter),
(IGeometryHostAdapter.ViewToContractAdapter));
       }
       public IList<Map.IGeometry> Scan(IList<GeometryType> scanCriteria, IList<IFeature> levels)
       {
          // Same as the single-argument overload, with the level features also adapted from views
          // to contracts.
          var returnValue = _contract.Scan(CollectionAdapters.ToIListContract<Map.GeometryType, Map.Contracts.GeometryType>(scanCriteria, 
(GeometryTypeHostAdapter.ViewToContractAdapter),
(GeometryTypeHostAdapter.ContractToViewAdapter)), CollectionAdapters.ToIListContract<Map.IFeature, Map.Contracts.IFeatureContract>(levels, 
(IFeatureHostAdapter.ViewToContractAdapter),
(IFeatureHostAdapter.ContractToViewAdapter)));
          return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(returnValue, 
(IGeometryHostAdapter.ContractToViewAdapter),
(IGeometryHostAdapter.ViewToContractAdapter));
       }
       public void SelectedElementsByGeometryOperation(string SelectLevel, string resultLevel, GeometryOperation geometryOperation)
       {
          // Level names pass through as strings, and only the operation enum needs conversion.
          _contract.SelectedElementsByGeometryOperation(SelectLevel, resultLevel, (GeometryOperationHostAdapter.ViewToContractAdapter(geometryOperation)));
       }
       public void CreateBuffer(double distance, EndCapStyle endCapStyle, bool single)
       {
          _contract.CreateBuffer(distance, (EndCapStyleHostAdapter.ViewToContractAdapter(endCapStyle)), single);
       }
       public void CreateBufferAndSelect(double distance, EndCapStyle endCapStyle, bool single, string selectLevel, string resultLevel, GeometryOperation geometryOperation)
       {
          // Combines CreateBuffer's arguments with those of SelectedElementsByGeometryOperation.
          // Both enums are converted and the rest passes through.
          _contract.CreateBufferAndSelect(distance, (EndCapStyleHostAdapter.ViewToContractAdapter(endCapStyle)), single, selectLevel, resultLevel, (GeometryOperationHostAdapter.ViewToContractAdapter(geometryOperation)));
       }
       #region source
      /// <summary>
      /// Used by IModelHostAdapter.ViewToContractAdapter to return the original contract when this
      /// adapter is passed back toward the contract side.
      /// </summary>
      internal Map.Contracts.IModelContract GetSourceContract()
      {
          return _contract;
      }
      #endregion
   }
}
