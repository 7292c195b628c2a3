/*
 * Exposes an IModel view as the IModelContract used across the add-in pipeline, by forwarding each
 * property and method to the wrapped view. Contract arguments are turned into views through the
 * matching *AddInAdapter.ContractToViewAdapter helpers before each call, and results go back
 * through the ViewToContractAdapter helpers. Lists are wrapped with System.AddIn's
 * CollectionAdapters, given a converter for each direction. Events use paired
 * ...EventAdd/...EventRemove methods. Each Add wraps the contract handler in a view-side delegate,
 * attaches it to the view event and records it in a per-event dictionary. The matching Remove
 * looks up that record to detach the very same delegate.
 */
using System;
using System.Collections.Generic;
using Map.Contracts;

#region Namespace Map.AddInSideAdapters

namespace Map.AddInSideAdapters
{
    /// <summary>
    /// Derives from ContractBase so the pipeline can manage the adapter's lifetime and interface
    /// queries across the boundary. One instance wraps one IModel for its whole life.
    /// </summary>
    public class IModelViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, IModelContract
    {

        /// <summary>
        /// Set once in the constructor and never replaced, so GetSourceView returns exactly the
        /// object that was passed in.
        /// </summary>
        IModel _view;

        /// <summary>
        /// Maps each contract handler given to UseAnnotationScaleChangedEventAdd to the delegate
        /// attached to the view. The remove call needs this map because a fresh delegate is built
        /// on every add and could not otherwise be found again. The dictionaries below do the same
        /// for their own events.
        /// </summary>
        Dictionary<Map.Contracts.IModelEventHandler, System.EventHandler<ModelEventArgs>> UseAnnotationScaleChanged_handlers;

        Dictionary<Map.Contracts.ICoordinateSystemChangedEventHandler, System.EventHandler<CoordinateSystemChangedEventArgs>> CoordinateSystemChanged_handlers;

        Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> GeometryAdded_handlers;

        Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> GeometryModified_handlers;

        Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> GeometryRemoved_handlers;

        Dictionary<Map.Contracts.IModelErrorEventHandler, System.EventHandler<ModelErrorEventArgs>> Error_handlers;

        Dictionary<Map.Contracts.IScanStepEventHandler, System.EventHandler<ScanStepEventArgs>> ScanStep_handlers;

        Dictionary<Map.Contracts.IModelEventHandler, System.EventHandler<ModelEventArgs>> ScaleChanged_handlers;

        /// <summary>
        /// All eight handler dictionaries are created here, so the Add/Remove methods can use them
        /// without null checks.
        /// </summary>
        public IModelViewToContractAddInAdapter(IModel view)
        {
            _view = view;
            UseAnnotationScaleChanged_handlers = new Dictionary<IModelEventHandler, EventHandler<ModelEventArgs>>();
            CoordinateSystemChanged_handlers = new Dictionary<ICoordinateSystemChangedEventHandler, EventHandler<CoordinateSystemChangedEventArgs>>();
            GeometryAdded_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
            GeometryModified_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
            GeometryRemoved_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
            Error_handlers = new Dictionary<IModelErrorEventHandler, EventHandler<ModelErrorEventArgs>>();
            ScanStep_handlers = new Dictionary<IScanStepEventHandler, EventHandler<ScanStepEventArgs>>();
            ScaleChanged_handlers = new Dictionary<IModelEventHandler, EventHandler<ModelEventArgs>>();
        }
        public string Name 
        { 
            get 
            {
                return _view.Name; 
            } 
        }

        public string FileName 
        { 
            get 
            {
                return _view.FileName; 
            } 
        }

        public Map.Contracts.ICoordinateSystemContract CurrentCoordinateSystem 
        { 
            get 
            { 
                // Converted on every read rather than cached, so the contract reflects whatever
                // coordinate system the view holds at that moment.
                Map.Contracts.ICoordinateSystemContract contract = ICoordinateSystemAddInAdapter.ViewToContractAdapter(_view.CurrentCoordinateSystem);
              
                return contract; 
            }
            set
            {
                // The incoming contract is converted back to a view before assignment, mirroring
                // the getter.
                _view.CurrentCoordinateSystem = ICoordinateSystemAddInAdapter.ContractToViewAdapter(value);
            } 
        }

        public System.AddIn.Contract.IListContract<Map.Contracts.IRasterContract> Rasters 
        { 
            get 
            { 
                // Both converters are passed because the list contract works in both directions.
                // Items read out go view-to-contract, and items written in go contract-to-view
                // before reaching _view.Rasters.
                System.AddIn.Contract.IListContract<Map.Contracts.IRasterContract> contract = System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IRaster, Map.Contracts.IRasterContract>(_view.Rasters, IRasterAddInAdapter.ViewToContractAdapter, IRasterAddInAdapter.ContractToViewAdapter);
              
                return contract; 

            } 
        }

        public double Scale 
        { 
            get 
            { 
                return _view.Scale; 
            } 

            set
            {
                _view.Scale = value;
            }
        }

        public bool UseAnnotationScale 
        { 
            get
            {
                return  _view.UseAnnotationScale; 
            }

            set
            {
                _view.UseAnnotationScale = value;
            }
        }
        public virtual void AddRaster(Map.Contracts.IRasterContract raster)
        {
            // The raster contract is converted to a view first, and the add then goes to the
            // view's single-argument AddRaster overload.
            _view.AddRaster(IRasterAddInAdapter.ContractToViewAdapter(raster));
           
        }

        public virtual void AddRaster(Map.Contracts.IRasterContract raster, bool clip, bool inherit)
        {
            _view.AddRaster(IRasterAddInAdapter.ContractToViewAdapter(raster), clip, inherit);
        }

        public virtual void AddReference(string fileName, string modelName, string description)
        {
            _view.AddReference(fileName, modelName, description);          
        }

        public virtual void RemoveReference(string name)
        {
            _view.RemoveReference(name);
        }

        public virtual void RemoveRaster(Map.Contracts.IRasterContract raster)
        {
            _view.RemoveRaster(IRasterAddInAdapter.ContractToViewAdapter(raster));
        }

        public virtual void AddGeometry(Map.Contracts.IGeometryContract geometry)
        {
            _view.AddGeometry(IGeometryAddInAdapter.ContractToViewAdapter(geometry));
        }

        public virtual void RemoveGeometry(Map.Contracts.IGeometryContract geometry)
        {
           _view.RemoveGeometry(IGeometryAddInAdapter.ContractToViewAdapter(geometry));
        }

        public virtual void Highlight(Map.Contracts.IGeometryContract geometry)
        {
            _view.Highlight(IGeometryAddInAdapter.ContractToViewAdapter(geometry));
        }

        public virtual void ClearHighLight()
        {
            _view.ClearHighLight();
        }

        public virtual void PlaceGeometryCollection(string name, System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> geometries)
        {
            // The geometry list contract is presented to the view as an IList of IGeometry, with
            // IGeometryAddInAdapter converting items in both directions.
            _view.PlaceGeometryCollection(name, System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(geometries, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter));
        }

        public virtual void SelectGeometry(Map.Contracts.IGeometryContract geometry)
        {
            _view.SelectGeometry(IGeometryAddInAdapter.ContractToViewAdapter(geometry));
        }

        public virtual void UnselectAllGeometries()
        {
            _view.UnselectAllGeometries();
        }

        public virtual System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> GetSelectedElements()
        {
            // The view's selected geometries are returned as a list contract, each item converted
            // to a geometry contract by IGeometryAddInAdapter. GetElementsByFence below works the
            // same way.
            return System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(_view.GetSelectedElements(), IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
        }

        public virtual System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> GetElementsByFence()
        {
            return System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(_view.GetElementsByFence(), IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
        }

        public virtual Map.Contracts.IShapeContract Flood(Map.Contracts.IPointContract point, Map.Contracts.IFeatureContract feature)
        {
            // Converts the point and feature to views, runs the flood on the view, then wraps the
            // returned shape as a contract.
            Map.Contracts.IShapeContract shapeContract = IShapeAddInAdapter.ViewToContractAdapter(_view.Flood(IPointAddInAdapter.ContractToViewAdapter(point), IFeatureAddInAdapter.ContractToViewAdapter(feature)));
            
            return shapeContract;
        }

        public virtual System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Scan(System.AddIn.Contract.IListContract<Map.Contracts.GeometryType> scanCriteria)
        {
            // Data crosses twice. The GeometryType list contract is first turned into an IList of
            // view enum values, the view scans with it, and the returned geometries are wrapped
            // back into a list contract.
            return System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(_view.Scan(System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.GeometryType, GeometryType>(scanCriteria, GeometryTypeAddInAdapter.ContractToViewAdapter, GeometryTypeAddInAdapter.ViewToContractAdapter)), IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
          
        }

        public virtual System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Scan(System.AddIn.Contract.IListContract<Map.Contracts.GeometryType> scanCriteria, System.AddIn.Contract.IListContract<Map.Contracts.IFeatureContract> levels)
        {
            // Same as the single-argument Scan, except that the levels list contract is also
            // converted to an IList of IFeature views before the call.
            return System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>( _view.Scan(System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.GeometryType, GeometryType>(scanCriteria, GeometryTypeAddInAdapter.ContractToViewAdapter, GeometryTypeAddInAdapter.ViewToContractAdapter), System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IFeatureContract, IFeature>(levels, IFeatureAddInAdapter.ContractToViewAdapter, IFeatureAddInAdapter.ViewToContractAdapter)), IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
           
        }

        public virtual void SelectedElementsByGeometryOperation(string SelectLevel, string resultLevel, Map.Contracts.GeometryOperation geometryOperation)
        {
            // Only the geometry-operation enum needs mapping to its view form; the two level names
            // pass through unchanged.
            _view.SelectedElementsByGeometryOperation(SelectLevel, resultLevel, GeometryOperationAddInAdapter.ContractToViewAdapter(geometryOperation));
        }

        public virtual void CreateBuffer(double distance, Map.Contracts.EndCapStyle endCapStyle, bool single)
        {
            _view.CreateBuffer(distance, EndCapStyleAddInAdapter.ContractToViewAdapter(endCapStyle), single);
        }

        public virtual void CreateBufferAndSelect(double distance, Map.Contracts.EndCapStyle endCapStyle, bool single, string selectLevel, string resultLevel, Map.Contracts.GeometryOperation geometryOperation)
        {
            // Both the end-cap style and the geometry operation are mapped to their view enums.
            // Distance, the single flag and the level names pass through as they are.
            _view.CreateBufferAndSelect(distance, EndCapStyleAddInAdapter.ContractToViewAdapter(endCapStyle), single, selectLevel, resultLevel, GeometryOperationAddInAdapter.ContractToViewAdapter(geometryOperation));
        }

        public virtual void UseAnnotationScaleChangedEventAdd(Map.Contracts.IModelEventHandler handler)
        {            
            // The adapter's Handler delegate is what the view actually calls, and it relays each
            // event to the contract handler.
            System.EventHandler<ModelEventArgs> nativehHandler = new IModelEventHandlerContractToViewAddInAdapter(handler).Handler;

            _view.UseAnnotationScaleChanged += nativehHandler;

            // The indexer assignment overwrites rather than throws on a repeated handler. Adding
            // the same handler twice therefore attaches two delegates but keeps only the second,
            // so one Remove detaches only that second delegate.
            UseAnnotationScaleChanged_handlers[handler] = nativehHandler; 
        }

        public virtual void UseAnnotationScaleChangedEventRemove(Map.Contracts.IModelEventHandler handler)
        {
            System.EventHandler<ModelEventArgs> nativehHandler;

            // A handler that was never added, or was already removed, fails TryGetValue and is
            // ignored without touching the view.
            if (UseAnnotationScaleChanged_handlers.TryGetValue(handler, out nativehHandler))
            {
                UseAnnotationScaleChanged_handlers.Remove(handler);

                _view.UseAnnotationScaleChanged -= nativehHandler;
            }
        }

        /// <summary>
        /// Follows the same add, attach and record pattern as UseAnnotationScaleChangedEventAdd.
        /// </summary>
        public virtual void CoordinateSystemChangedEventAdd(Map.Contracts.ICoordinateSystemChangedEventHandler handler)
        {         
            System.EventHandler<CoordinateSystemChangedEventArgs> nativehHandler = new ICoordinateSystemChangedEventHandlerContractToViewAddInAdapter(handler).Handler;

            _view.CoordinateSystemChanged += nativehHandler;

            CoordinateSystemChanged_handlers[handler] = nativehHandler; 
        }

        public virtual void CoordinateSystemChangedEventRemove(Map.Contracts.ICoordinateSystemChangedEventHandler handler)
        {
            System.EventHandler<CoordinateSystemChangedEventArgs> nativehHandler;

            if (CoordinateSystemChanged_handlers.TryGetValue(handler, out nativehHandler))
            {
                CoordinateSystemChanged_handlers.Remove(handler);

                _view.CoordinateSystemChanged -= nativehHandler;
            }
        }

        /// <summary>
        /// The three geometry events share a handler type but keep separate dictionaries. One
        /// IGeometryEventHandler can be registered with Added, Modified and Removed and removed
        /// from each on its own.
        /// </summary>
        public virtual void GeometryAddedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {         
            System.EventHandler<GeometryEventArgs> nativehHandler = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;

            _view.GeometryAdded += nativehHandler;

            GeometryAdded_handlers[handler] = nativehHandler; 
        }

        public virtual void GeometryAddedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            System.EventHandler<GeometryEventArgs> nativehHandler;

            if (GeometryAdded_handlers.TryGetValue(handler, out nativehHandler))
            {
                GeometryAdded_handlers.Remove(handler);

                _view.GeometryAdded -= nativehHandler;
            }
        }

        public virtual void GeometryModifiedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {         
            System.EventHandler<GeometryEventArgs> nativehHandler = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;

            _view.GeometryModified += nativehHandler;

            GeometryModified_handlers[handler] = nativehHandler; 
        }

        public virtual void GeometryModifiedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            System.EventHandler<GeometryEventArgs> nativehHandler;

            if (GeometryModified_handlers.TryGetValue(handler, out nativehHandler))
            {
                GeometryModified_handlers.Remove(handler);

                _view.GeometryModified -= nativehHandler;
            }
        }

        public virtual void GeometryRemovedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {       
            System.EventHandler<GeometryEventArgs> nativehHandler = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
      
            _view.GeometryRemoved += nativehHandler;

            GeometryRemoved_handlers[handler] = nativehHandler; 
        }

        public virtual void GeometryRemovedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            System.EventHandler<GeometryEventArgs> nativehHandler;

            if (GeometryRemoved_handlers.TryGetValue(handler, out nativehHandler))
            {
                GeometryRemoved_handlers.Remove(handler);

                _view.GeometryRemoved -= nativehHandler;
            }
        }

        /// <summary>
        /// Error events follow the same pattern, using
        /// IModelErrorEventHandlerContractToViewAddInAdapter to bridge ModelErrorEventArgs.
        /// </summary>
        public virtual void ErrorEventAdd(Map.Contracts.IModelErrorEventHandler handler)
        {           
            System.EventHandler<ModelErrorEventArgs> nativehHandler = new IModelErrorEventHandlerContractToViewAddInAdapter(handler).Handler;

            _view.Error += nativehHandler;

            Error_handlers[handler] = nativehHandler; 
        }

        public virtual void ErrorEventRemove(Map.Contracts.IModelErrorEventHandler handler)
        {
            System.EventHandler<ModelErrorEventArgs> nativehHandler;

            if (Error_handlers.TryGetValue(handler, out nativehHandler))
            {
                Error_handlers.Remove(handler);

                _view.Error -= nativehHandler;
            }
        }

        /// <summary>
        /// Scan-step notifications follow the same pattern.
        /// </summary>
        public virtual void ScanStepEventAdd(Map.Contracts.IScanStepEventHandler handler)
        {          
            System.EventHandler<ScanStepEventArgs> nativehHandler = new IScanStepEventHandlerContractToViewAddInAdapter(handler).Handler;

            _view.ScanStep += nativehHandler;

            ScanStep_handlers[handler] = nativehHandler; 
        }

        public virtual void ScanStepEventRemove(Map.Contracts.IScanStepEventHandler handler)
        {
            System.EventHandler<ScanStepEventArgs> nativehHandler;

            if (ScanStep_handlers.TryGetValue(handler, out nativehHandler))
            {
                ScanStep_handlers.Remove(handler);

                _view.ScanStep -= nativehHandler;
            }
        }

        /// <summary>
        /// The contract's ScaleEventAdd/ScaleEventRemove names map to the view's ScaleChanged event
        /// and to ScaleChanged_handlers.
        /// </summary>
        public virtual void ScaleEventAdd(Map.Contracts.IModelEventHandler handler)
        {        
            System.EventHandler<ModelEventArgs> nativehHandler = new IModelEventHandlerContractToViewAddInAdapter(handler).Handler;

            _view.ScaleChanged += nativehHandler;

            ScaleChanged_handlers[handler] = nativehHandler; 
        }

        /// <summary>
        /// Detaches only the delegate recorded for this handler; an unknown handler changes
        /// nothing.
        /// </summary>
        public virtual void ScaleEventRemove(Map.Contracts.IModelEventHandler handler)
        {
            System.EventHandler<ModelEventArgs> nativehHandler;

            if (ScaleChanged_handlers.TryGetValue(handler, out nativehHandler))
            {
                ScaleChanged_handlers.Remove(handler);

                _view.ScaleChanged -= nativehHandler;
            }
        }          

        /// <summary>
        /// Gives code in this assembly the wrapped view, as IMultiLineAddInAdapter does with
        /// GetSourceView to avoid wrapping an adapter in a second adapter.
        /// </summary>
        internal IModel GetSourceView()
        {
            return _view;
        }
    
    }
}

#endregion
