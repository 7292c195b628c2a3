/*
 * Exposes a host-side IModel view to add-ins as an IModelContract. Each property and method
 * forwards to the wrapped view. Contract arguments pass through the host adapters'
 * ContractToViewAdapter, and results come back through ViewToContractAdapter. Lists cross the
 * boundary through CollectionAdapters, with a converter for each direction. Each event
 * subscription from the contract side is wrapped in a handler adapter and hooked onto the view's
 * event. The resulting delegate is kept in one dictionary per event, so the matching remove call
 * can unhook that same delegate.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using System.Collections.Generic;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Derives from ContractBase so it can be passed as a contract object. Every member calls into
    /// the view given to the constructor, so a null view makes those calls throw.
    /// </summary>
    public class IModelViewToContractHostAdapter : ContractBase, Map.Contracts.IModelContract
    {
        /// <summary>
        /// The view every member forwards to. It is set once in the constructor and never replaced.
        /// </summary>
        private IModel _view;

        /// <summary>
        /// Each dictionary below maps a contract-side handler to the view-side delegate created for
        /// it on subscribe. The delegate is a new object each time, so without this lookup the
        /// remove method could not detach it from the view event.
        /// </summary>
        private System.Collections.Generic.Dictionary<Map.Contracts.IModelEventHandler, System.EventHandler<ModelEventArgs>> UseAnnotationScaleChanged_handlers;
        private System.Collections.Generic.Dictionary<Map.Contracts.ICoordinateSystemChangedEventHandler, System.EventHandler<CoordinateSystemChangedEventArgs>> CoordinateSystemChanged_handlers;
        private System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> GeometryAdded_handlers;
        private System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> GeometryModified_handlers;
        private System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> GeometryRemoved_handlers;
        private System.Collections.Generic.Dictionary<Map.Contracts.IModelErrorEventHandler, System.EventHandler<ModelErrorEventArgs>> Error_handlers;
        private System.Collections.Generic.Dictionary<Map.Contracts.IScanStepEventHandler, System.EventHandler<ScanStepEventArgs>> ScanStep_handlers;
        private System.Collections.Generic.Dictionary<Map.Contracts.IModelEventHandler, System.EventHandler<ModelEventArgs>> ScaleChanged_handlers;


/// <summary>
/// All eight dictionaries are created up front, so the EventAdd and EventRemove methods use them
/// without null checks. The view is stored without validation.
/// </summary>
public IModelViewToContractHostAdapter(IModel view)
{
	_view = view;
	UseAnnotationScaleChanged_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IModelEventHandler, System.EventHandler<ModelEventArgs>>();
	CoordinateSystemChanged_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.ICoordinateSystemChangedEventHandler, System.EventHandler<CoordinateSystemChangedEventArgs>>();
	GeometryAdded_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>>();
	GeometryModified_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>>();
	GeometryRemoved_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>>();
	Error_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IModelErrorEventHandler, System.EventHandler<ModelErrorEventArgs>>();
	ScanStep_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IScanStepEventHandler, System.EventHandler<ScanStepEventArgs>>();
	ScaleChanged_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IModelEventHandler, System.EventHandler<ModelEventArgs>>();
}
    /// <summary>
    /// Name and FileName are read-only and return the view's values unchanged.
    /// </summary>
    public string Name {
		get {
			return _view.Name;
		}
	}

    public string FileName {
		get {
			return _view.FileName;
		}
	}

    /// <summary>
    /// Both directions go through ICoordinateSystemHostAdapter. The getter turns the view's
    /// coordinate system into a contract, and the setter turns the incoming contract back into a
    /// view before assigning it.
    /// </summary>
    public Map.Contracts.ICoordinateSystemContract CurrentCoordinateSystem {
		get {
			return ICoordinateSystemHostAdapter.ViewToContractAdapter(_view.CurrentCoordinateSystem);
		}
		set {
			_view.CurrentCoordinateSystem = ICoordinateSystemHostAdapter.ContractToViewAdapter((Map.Contracts.ICoordinateSystemContract) value);
		}
	}

    /// <summary>
    /// Builds a contract list over the view's Rasters on each read. Both converters are passed
    /// because the list adapter turns view items into contracts on reads and contracts into view
    /// items on writes.
    /// </summary>
    public System.AddIn.Contract.IListContract<Map.Contracts.IRasterContract> Rasters {
		get {
			return CollectionAdapters.ToIListContract<IRaster, Map.Contracts.IRasterContract>(_view.Rasters, new Converter<IRaster, Map.Contracts.IRasterContract>(IRasterHostAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IRasterContract, IRaster>(IRasterHostAdapter.ContractToViewAdapter));
		}
	}

    /// <summary>
    /// Scale and UseAnnotationScale forward directly to the view; the casts leave the values as
    /// they are.
    /// </summary>
    public double Scale {
		get {
			return _view.Scale;
		}
		set {
			_view.Scale = (System.Double) value;
		}
	}

    public bool UseAnnotationScale {
		get {
			return _view.UseAnnotationScale;
		}
		set {
			_view.UseAnnotationScale = (System.Boolean) value;
		}
	}

    /// <summary>
    /// The raster contract is converted to a view before being handed to the view's AddRaster. The
    /// three-argument overload below does the same and passes clip and inherit through.
    /// </summary>
    public virtual void AddRaster(Map.Contracts.IRasterContract raster) {
		_view.AddRaster(IRasterHostAdapter.ContractToViewAdapter((Map.Contracts.IRasterContract) raster));
	}

    public virtual void AddRaster(Map.Contracts.IRasterContract raster, System.Boolean clip, System.Boolean inherit) {
		_view.AddRaster(IRasterHostAdapter.ContractToViewAdapter((Map.Contracts.IRasterContract) raster), (System.Boolean) clip, (System.Boolean) inherit);
	}

    public virtual void AddReference(System.String fileName, System.String modelName, System.String description) {
		_view.AddReference((System.String) fileName, (System.String) modelName, (System.String) description);
	}

    public virtual void RemoveReference(System.String name) {
		_view.RemoveReference((System.String) name);
	}

    public virtual void RemoveRaster(Map.Contracts.IRasterContract raster) {
		_view.RemoveRaster(IRasterHostAdapter.ContractToViewAdapter((Map.Contracts.IRasterContract) raster));
	}

    public virtual void AddGeometry(Map.Contracts.IGeometryContract geometry) {
		_view.AddGeometry(IGeometryHostAdapter.ContractToViewAdapter((Map.Contracts.IGeometryContract) geometry));
	}

    /// <summary>
    /// RemoveGeometry, Highlight and SelectGeometry convert the geometry contract the same way as
    /// AddGeometry before calling the view.
    /// </summary>
    public virtual void RemoveGeometry(Map.Contracts.IGeometryContract geometry) {
		_view.RemoveGeometry(IGeometryHostAdapter.ContractToViewAdapter((Map.Contracts.IGeometryContract) geometry));
	}

    public virtual void Highlight(Map.Contracts.IGeometryContract geometry) {
		_view.Highlight(IGeometryHostAdapter.ContractToViewAdapter((Map.Contracts.IGeometryContract) geometry));
	}

    public virtual void ClearHighLight() {
		_view.ClearHighLight();
	}

    /// <summary>
    /// The direction is reversed from Rasters. The incoming contract list is adapted into a view
    /// IList of IGeometry, so ContractToViewAdapter is the primary converter here.
    /// </summary>
    public virtual void PlaceGeometryCollection(System.String name, System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> geometries) {
		_view.PlaceGeometryCollection((System.String) name, CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(geometries, new Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter), new Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter)));
	}

    public virtual void SelectGeometry(Map.Contracts.IGeometryContract geometry) {
		_view.SelectGeometry(IGeometryHostAdapter.ContractToViewAdapter((Map.Contracts.IGeometryContract) geometry));
	}

    public virtual void UnselectAllGeometries() {
		_view.UnselectAllGeometries();
	}

    /// <summary>
    /// The selected elements, and the fence results below, come back as contract lists built over
    /// whatever IList the view returns, converting item by item.
    /// </summary>
    public virtual System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> GetSelectedElements() {
		return CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(_view.GetSelectedElements(), new Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
	}

    public virtual System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> GetElementsByFence() {
		return CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(_view.GetElementsByFence(), new Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
	}

    /// <summary>
    /// Both inputs are converted to views, the view computes the flood, and the returned shape is
    /// converted to a contract.
    /// </summary>
    public virtual Map.Contracts.IShapeContract Flood(Map.Contracts.IPointContract point, Map.Contracts.IFeatureContract feature) {
		return IShapeHostAdapter.ViewToContractAdapter(_view.Flood(IPointHostAdapter.ContractToViewAdapter((Map.Contracts.IPointContract) point), IFeatureHostAdapter.ContractToViewAdapter((Map.Contracts.IFeatureContract) feature)));
	}

    /// <summary>
    /// Three conversions nest here. The criteria list is adapted from contract GeometryType values
    /// to view GeometryType values, the view runs the scan, and its result list is adapted back
    /// into geometry contracts. The overload below treats the levels list of features the same way.
    /// </summary>
    public virtual System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Scan(System.AddIn.Contract.IListContract<Map.Contracts.GeometryType> scanCriteria) {
		return CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(_view.Scan(CollectionAdapters.ToIList<Map.Contracts.GeometryType, GeometryType>(scanCriteria, new Converter<Map.Contracts.GeometryType, GeometryType>(GeometryTypeHostAdapter.ContractToViewAdapter), new Converter<GeometryType, Map.Contracts.GeometryType>(GeometryTypeHostAdapter.ViewToContractAdapter))), new Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
	}

    public virtual System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Scan(System.AddIn.Contract.IListContract<Map.Contracts.GeometryType> scanCriteria, System.AddIn.Contract.IListContract<Map.Contracts.IFeatureContract> levels) {
		return CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(_view.Scan(CollectionAdapters.ToIList<Map.Contracts.GeometryType, GeometryType>(scanCriteria, new Converter<Map.Contracts.GeometryType, GeometryType>(GeometryTypeHostAdapter.ContractToViewAdapter), new Converter<GeometryType, Map.Contracts.GeometryType>(GeometryTypeHostAdapter.ViewToContractAdapter)), CollectionAdapters.ToIList<Map.Contracts.IFeatureContract, IFeature>(levels, new Converter<Map.Contracts.IFeatureContract, IFeature>(IFeatureHostAdapter.ContractToViewAdapter), new Converter<IFeature, Map.Contracts.IFeatureContract>(IFeatureHostAdapter.ViewToContractAdapter))), new Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
	}

    /// <summary>
    /// The strings pass straight through; only the geometry operation enum needs
    /// GeometryOperationHostAdapter.
    /// </summary>
    public virtual void SelectedElementsByGeometryOperation(System.String SelectLevel, System.String resultLevel, Map.Contracts.GeometryOperation geometryOperation) {
		_view.SelectedElementsByGeometryOperation((System.String) SelectLevel, (System.String) resultLevel, GeometryOperationHostAdapter.ContractToViewAdapter((Map.Contracts.GeometryOperation) geometryOperation));
	}

    /// <summary>
    /// The end cap style is the only argument that needs conversion.
    /// </summary>
    public virtual void CreateBuffer(System.Double distance, Map.Contracts.EndCapStyle endCapStyle, System.Boolean single) {
		_view.CreateBuffer((System.Double) distance, EndCapStyleHostAdapter.ContractToViewAdapter((Map.Contracts.EndCapStyle) endCapStyle), (System.Boolean) single);
	}

    /// <summary>
    /// Takes the buffer arguments of CreateBuffer together with the level names and operation of
    /// SelectedElementsByGeometryOperation. It converts both enums the same way.
    /// </summary>
    public virtual void CreateBufferAndSelect(System.Double distance, Map.Contracts.EndCapStyle endCapStyle, System.Boolean single, System.String selectLevel, System.String resultLevel, Map.Contracts.GeometryOperation geometryOperation) {
		_view.CreateBufferAndSelect((System.Double) distance, EndCapStyleHostAdapter.ContractToViewAdapter((Map.Contracts.EndCapStyle) endCapStyle), (System.Boolean) single, (System.String) selectLevel, (System.String) resultLevel, GeometryOperationHostAdapter.ContractToViewAdapter((Map.Contracts.GeometryOperation) geometryOperation));
	}
    /// <summary>
    /// Wraps the contract handler in an IModelEventHandlerContractToViewHostAdapter and subscribes
    /// that adapter's Handler delegate to the view's UseAnnotationScaleChanged event. It then
    /// records the delegate under the handler so the matching remove can find it. The other
    /// EventAdd methods follow this pattern for their own events.
    /// </summary>
    public virtual void UseAnnotationScaleChangedEventAdd(Map.Contracts.IModelEventHandler handler) {
	EventHandler<Map.ModelEventArgs> eh = new IModelEventHandlerContractToViewHostAdapter(handler).Handler;
_view.UseAnnotationScaleChanged += eh;
	this.UseAnnotationScaleChanged_handlers[handler] = eh;
}

    /// <summary>
    /// Looks up the delegate stored for this handler. A handler that was never added, or was
    /// already removed, is ignored. Otherwise the entry is dropped and that same delegate is
    /// unhooked from the view event. The other EventRemove methods work the same way.
    /// </summary>
    public virtual void UseAnnotationScaleChangedEventRemove(Map.Contracts.IModelEventHandler handler) {
	EventHandler<Map.ModelEventArgs> eh;
	if (this.UseAnnotationScaleChanged_handlers.TryGetValue(handler, out eh)){
	this.UseAnnotationScaleChanged_handlers.Remove(handler);
	_view.UseAnnotationScaleChanged -= eh;}
}

    public virtual void CoordinateSystemChangedEventAdd(Map.Contracts.ICoordinateSystemChangedEventHandler handler) {
	EventHandler<Map.CoordinateSystemChangedEventArgs> eh = new ICoordinateSystemChangedEventHandlerContractToViewHostAdapter(handler).Handler;
_view.CoordinateSystemChanged += eh;
	this.CoordinateSystemChanged_handlers[handler] = eh;
}

    public virtual void CoordinateSystemChangedEventRemove(Map.Contracts.ICoordinateSystemChangedEventHandler handler) {
	EventHandler<Map.CoordinateSystemChangedEventArgs> eh;
	if (this.CoordinateSystemChanged_handlers.TryGetValue(handler, out eh)){
	this.CoordinateSystemChanged_handlers.Remove(handler);
	_view.CoordinateSystemChanged -= eh;}
}

    /// <summary>
    /// The three geometry events share the IGeometryEventHandler contract type, but each keeps its
    /// own dictionary. One handler can therefore be subscribed to added, modified and removed
    /// separately.
    /// </summary>
    public virtual void GeometryAddedEventAdd(Map.Contracts.IGeometryEventHandler handler) {
	EventHandler<Map.GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler;
_view.GeometryAdded += eh;
	this.GeometryAdded_handlers[handler] = eh;
}

    public virtual void GeometryAddedEventRemove(Map.Contracts.IGeometryEventHandler handler) {
	EventHandler<Map.GeometryEventArgs> eh;
	if (this.GeometryAdded_handlers.TryGetValue(handler, out eh)){
	this.GeometryAdded_handlers.Remove(handler);
	_view.GeometryAdded -= eh;}
}

    public virtual void GeometryModifiedEventAdd(Map.Contracts.IGeometryEventHandler handler) {
	EventHandler<Map.GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler;
_view.GeometryModified += eh;
	this.GeometryModified_handlers[handler] = eh;
}

    public virtual void GeometryModifiedEventRemove(Map.Contracts.IGeometryEventHandler handler) {
	EventHandler<Map.GeometryEventArgs> eh;
	if (this.GeometryModified_handlers.TryGetValue(handler, out eh)){
	this.GeometryModified_handlers.Remove(handler);
	_view.GeometryModified -= eh;}
}

    public virtual void GeometryRemovedEventAdd(Map.Contracts.IGeometryEventHandler handler) {
	EventHandler<Map.GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler;
_view.GeometryRemoved += eh;
	this.GeometryRemoved_handlers[handler] = eh;
}

    public virtual void GeometryRemovedEventRemove(Map.Contracts.IGeometryEventHandler handler) {
	EventHandler<Map.GeometryEventArgs> eh;
	if (this.GeometryRemoved_handlers.TryGetValue(handler, out eh)){
	this.GeometryRemoved_handlers.Remove(handler);
	_view.GeometryRemoved -= eh;}
}

    /// <summary>
    /// The error event has its own handler adapter type,
    /// IModelErrorEventHandlerContractToViewHostAdapter, because its view arguments are
    /// ModelErrorEventArgs.
    /// </summary>
    public virtual void ErrorEventAdd(Map.Contracts.IModelErrorEventHandler handler) {
	EventHandler<Map.ModelErrorEventArgs> eh = new IModelErrorEventHandlerContractToViewHostAdapter(handler).Handler;
_view.Error += eh;
	this.Error_handlers[handler] = eh;
}

    public virtual void ErrorEventRemove(Map.Contracts.IModelErrorEventHandler handler) {
	EventHandler<Map.ModelErrorEventArgs> eh;
	if (this.Error_handlers.TryGetValue(handler, out eh)){
	this.Error_handlers.Remove(handler);
	_view.Error -= eh;}
}

    public virtual void ScanStepEventAdd(Map.Contracts.IScanStepEventHandler handler) {
	EventHandler<Map.ScanStepEventArgs> eh = new IScanStepEventHandlerContractToViewHostAdapter(handler).Handler;
_view.ScanStep += eh;
	this.ScanStep_handlers[handler] = eh;
}

    public virtual void ScanStepEventRemove(Map.Contracts.IScanStepEventHandler handler) {
	EventHandler<Map.ScanStepEventArgs> eh;
	if (this.ScanStep_handlers.TryGetValue(handler, out eh)){
	this.ScanStep_handlers.Remove(handler);
	_view.ScanStep -= eh;}
}

    /// <summary>
    /// ScaleEventAdd and ScaleEventRemove pair with the view's ScaleChanged event and the
    /// ScaleChanged_handlers dictionary.
    /// </summary>
    public virtual void ScaleEventAdd(Map.Contracts.IModelEventHandler handler) {
	EventHandler<Map.ModelEventArgs> eh = new IModelEventHandlerContractToViewHostAdapter(handler).Handler;
_view.ScaleChanged += eh;
	this.ScaleChanged_handlers[handler] = eh;
}

    public virtual void ScaleEventRemove(Map.Contracts.IModelEventHandler handler) {
	EventHandler<Map.ModelEventArgs> eh;
	if (this.ScaleChanged_handlers.TryGetValue(handler, out eh)){
	this.ScaleChanged_handlers.Remove(handler);
	_view.ScaleChanged -= eh;}
}

		/// <summary>
		/// Hands back the wrapped view, so a converter can unwrap this adapter instead of wrapping
		/// it again.
		/// </summary>
		internal IModel GetSourceView()
		{
			return _view;
		}
    }
}
