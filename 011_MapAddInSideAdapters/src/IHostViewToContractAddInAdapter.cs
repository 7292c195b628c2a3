/*
 * Exposes an IHost view object to the other side of the add-in pipeline as an IHostContract,
 * forwarding each contract call to the wrapped view. Values are converted at every call through
 * the matching static adapters. Contracts become views on the way in, and views become contracts
 * on the way out. Lists are wrapped by CollectionAdapters with a converter for each direction.
 * Each contract event is bridged by an Add/Remove method pair: Add wraps the contract handler as a
 * view delegate, subscribes it to the view event and records it in that event's dictionary, and
 * Remove uses that record to detach exactly the same delegate.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    /// <summary>
    /// ContractBase supplies the IContract lifetime handling that an object passed across the
    /// pipeline boundary must have.
    /// </summary>
    public class IHostViewToContractAddInAdapter : ContractBase, Map.Contracts.IHostContract
    {
        /// <summary>
        /// Assigned only in the constructor and never replaced, so every forwarded call reaches the
        /// same view.
        /// </summary>
        private IHost _view;
        /// <summary>
        /// Maps each subscribed contract handler to the view delegate built for it. Every add
        /// builds a new wrapper, and a delegate on a new wrapper never equals an earlier one, so
        /// only the stored delegate can later be removed from the view event. The six dictionaries
        /// below do the same for their own events.
        /// </summary>
        private Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>> GeometryPlaced_handlers;
        private Dictionary<Map.Contracts.IModelEventHandler,EventHandler<ModelEventArgs>> ModelAdded_handlers;
        private Dictionary<Map.Contracts.IModelEventHandler,EventHandler<ModelEventArgs>> ModelChanged_handlers;
        private Dictionary<Map.Contracts.IModelEventHandler,EventHandler<ModelEventArgs>> FileChanged_handlers;
        private Dictionary<Map.Contracts.IRefreshedEventHandler,EventHandler<RefreshedEventArgs>> AutoRefreshed_handlers;
        private Dictionary<Map.Contracts.IRefreshedEventHandler,EventHandler<RefreshedEventArgs>> Refreshed_handlers;
        private Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>> GeometryLocated_handlers;
        /// <summary>
        /// All seven dictionaries are created here so the Add and Remove methods never meet a null
        /// map. The view is stored without a null check, so a null view fails only when a member
        /// first dereferences it.
        /// </summary>
        public IHostViewToContractAddInAdapter(IHost view)
        {
            _view = view;
			GeometryPlaced_handlers=new Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>>();
			ModelAdded_handlers=new Dictionary<Map.Contracts.IModelEventHandler,EventHandler<ModelEventArgs>>();
			ModelChanged_handlers=new Dictionary<Map.Contracts.IModelEventHandler,EventHandler<ModelEventArgs>>();
			FileChanged_handlers=new Dictionary<Map.Contracts.IModelEventHandler,EventHandler<ModelEventArgs>>();
			AutoRefreshed_handlers=new Dictionary<Map.Contracts.IRefreshedEventHandler,EventHandler<RefreshedEventArgs>>();
			Refreshed_handlers=new Dictionary<Map.Contracts.IRefreshedEventHandler,EventHandler<RefreshedEventArgs>>();
			GeometryLocated_handlers=new Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>>();
        }
        public string FileName
        {
            get
            {
				
                return _view.FileName;
            }
        }
		
        public System.AddIn.Contract.IListContract<Map.Contracts.ICoordinateSystemContract> CoordinateSystems
        {
            get
            {
				
                // Returns the view's list wrapped as an IListContract. Items go through the
                // coordinate system adapters: view-to-contract when read and contract-to-view when
                // written.
                return CollectionAdapters.ToIListContract<ICoordinateSystem,Map.Contracts.ICoordinateSystemContract>(_view.CoordinateSystems,ICoordinateSystemAddInAdapter.ViewToContractAdapter,ICoordinateSystemAddInAdapter.ContractToViewAdapter);
            }
        }
		
        public System.AddIn.Contract.IListContract<Map.Contracts.ITransformationContract> Transformations
        {
            get
            {
				
                // Same wrapping as CoordinateSystems, using the transformation adapters.
                return CollectionAdapters.ToIListContract<ITransformation,Map.Contracts.ITransformationContract>(_view.Transformations,ITransformationAddInAdapter.ViewToContractAdapter,ITransformationAddInAdapter.ContractToViewAdapter);
            }
        }
		
        public System.AddIn.Contract.IListContract<Map.Contracts.IScaleContract> Scales
        {
            get
            {
				
                // Same wrapping, using the scale adapters.
                return CollectionAdapters.ToIListContract<IScale,Map.Contracts.IScaleContract>(_view.Scales,IScaleAddInAdapter.ViewToContractAdapter,IScaleAddInAdapter.ContractToViewAdapter);
            }
        }
		
        /// <summary>
        /// Both accessors go straight to the view; this adapter keeps no copy of the flag.
        /// </summary>
        public bool AutoRefresh
        {
            get
            {
				
                return _view.AutoRefresh;
            }
            set
            {
				
                _view.AutoRefresh=value;
            }
        }
		
        /// <summary>
        /// The getter converts the view's model into a contract, and the setter converts the
        /// incoming contract back into a view model before assigning it.
        /// </summary>
        public Map.Contracts.IModelContract ActiveModel
        {
            get
            {
				
                return IModelAddInAdapter.ViewToContractAdapter(_view.ActiveModel);
            }
            set
            {
				
                _view.ActiveModel=IModelAddInAdapter.ContractToViewAdapter(value);
            }
        }
		
        public System.AddIn.Contract.IListContract<Map.Contracts.IModelContract> Models
        {
            get
            {
				
                // Wraps the view's model list with the model adapters for both directions.
                return CollectionAdapters.ToIListContract<IModel,Map.Contracts.IModelContract>(_view.Models,IModelAddInAdapter.ViewToContractAdapter,IModelAddInAdapter.ContractToViewAdapter);
            }
        }
		
        public virtual void GeometryPlacedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {
            
			// A new wrapper is built for each call, so its Handler delegate differs from any
			// delegate built earlier for the same handler. That is why the delegate is stored
			// rather than rebuilt in Remove.
			EventHandler<GeometryEventArgs> viewHandler=new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.GeometryPlaced+=viewHandler;
			// Assignment by key rather than Add, so registering a handler that is already present
			// replaces its stored delegate instead of throwing.
			GeometryPlaced_handlers[handler]=viewHandler;		
        }
		
        public virtual void GeometryPlacedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            
			EventHandler<GeometryEventArgs> viewHandler;
			// A handler that was never added, or was already removed, is ignored. Otherwise the
			// entry is dropped and then the view event is unsubscribed.
			if (GeometryPlaced_handlers.TryGetValue(handler,out viewHandler)) {
				GeometryPlaced_handlers.Remove(handler);
				_view.GeometryPlaced-=viewHandler;
			}		
        }
		
        /// <summary>
        /// Same pattern as GeometryPlacedEventAdd, using the model handler wrapper and the
        /// ModelAdded dictionary.
        /// </summary>
        public virtual void ModelAddedEventAdd(Map.Contracts.IModelEventHandler handler)
        {
            
			EventHandler<ModelEventArgs> viewHandler=new IModelEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.ModelAdded+=viewHandler;
			ModelAdded_handlers[handler]=viewHandler;		
        }
		
        public virtual void ModelAddedEventRemove(Map.Contracts.IModelEventHandler handler)
        {
            
			EventHandler<ModelEventArgs> viewHandler;
			if (ModelAdded_handlers.TryGetValue(handler,out viewHandler)) {
				ModelAdded_handlers.Remove(handler);
				_view.ModelAdded-=viewHandler;
			}		
        }
		
        /// <summary>
        /// Same pattern for ModelChanged, with its own dictionary so the two model events never
        /// share entries.
        /// </summary>
        public virtual void ModelChangedEventAdd(Map.Contracts.IModelEventHandler handler)
        {
            
			EventHandler<ModelEventArgs> viewHandler=new IModelEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.ModelChanged+=viewHandler;
			ModelChanged_handlers[handler]=viewHandler;		
        }
		
        public virtual void ModelChangedEventRemove(Map.Contracts.IModelEventHandler handler)
        {
            
			EventHandler<ModelEventArgs> viewHandler;
			if (ModelChanged_handlers.TryGetValue(handler,out viewHandler)) {
				ModelChanged_handlers.Remove(handler);
				_view.ModelChanged-=viewHandler;
			}		
        }
		
        /// <summary>
        /// FileChanged also carries ModelEventArgs, so it reuses the model handler wrapper but
        /// keeps a separate dictionary.
        /// </summary>
        public virtual void FileChangedEventAdd(Map.Contracts.IModelEventHandler handler)
        {
            
			EventHandler<ModelEventArgs> viewHandler=new IModelEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.FileChanged+=viewHandler;
			FileChanged_handlers[handler]=viewHandler;		
        }
		
        public virtual void FileChangedEventRemove(Map.Contracts.IModelEventHandler handler)
        {
            
			EventHandler<ModelEventArgs> viewHandler;
			if (FileChanged_handlers.TryGetValue(handler,out viewHandler)) {
				FileChanged_handlers.Remove(handler);
				_view.FileChanged-=viewHandler;
			}		
        }
		
        /// <summary>
        /// Same pattern for AutoRefreshed, using the refreshed handler wrapper.
        /// </summary>
        public virtual void AutoRefreshedEventAdd(Map.Contracts.IRefreshedEventHandler handler)
        {
            
			EventHandler<RefreshedEventArgs> viewHandler=new IRefreshedEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.AutoRefreshed+=viewHandler;
			AutoRefreshed_handlers[handler]=viewHandler;		
        }
		
        public virtual void AutoRefreshedEventRemove(Map.Contracts.IRefreshedEventHandler handler)
        {
            
			EventHandler<RefreshedEventArgs> viewHandler;
			if (AutoRefreshed_handlers.TryGetValue(handler,out viewHandler)) {
				AutoRefreshed_handlers.Remove(handler);
				_view.AutoRefreshed-=viewHandler;
			}		
        }
		
        /// <summary>
        /// Refreshed is bridged separately from AutoRefreshed, each with its own dictionary.
        /// </summary>
        public virtual void RefreshedEventAdd(Map.Contracts.IRefreshedEventHandler handler)
        {
            
			EventHandler<RefreshedEventArgs> viewHandler=new IRefreshedEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.Refreshed+=viewHandler;
			Refreshed_handlers[handler]=viewHandler;		
        }
		
        public virtual void RefreshedEventRemove(Map.Contracts.IRefreshedEventHandler handler)
        {
            
			EventHandler<RefreshedEventArgs> viewHandler;
			if (Refreshed_handlers.TryGetValue(handler,out viewHandler)) {
				Refreshed_handlers.Remove(handler);
				_view.Refreshed-=viewHandler;
			}		
        }
		
        /// <summary>
        /// Same pattern as GeometryPlaced, using the GeometryLocated event and dictionary.
        /// </summary>
        public virtual void GeometryLocatedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {
            
			EventHandler<GeometryEventArgs> viewHandler=new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.GeometryLocated+=viewHandler;
			GeometryLocated_handlers[handler]=viewHandler;		
        }
		
        public virtual void GeometryLocatedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            
			EventHandler<GeometryEventArgs> viewHandler;
			if (GeometryLocated_handlers.TryGetValue(handler,out viewHandler)) {
				GeometryLocated_handlers.Remove(handler);
				_view.GeometryLocated-=viewHandler;
			}		
        }
		
        /// <summary>
        /// From here on, each method forwards directly to the view. Enum and object arguments are
        /// converted with the matching static adapter, and object results are wrapped back into
        /// contracts.
        /// </summary>
        public virtual void Refresh()
        {
            
            _view.Refresh();
        }
		
        public virtual string ReadVariable(string name)
        {
            
            return _view.ReadVariable(name);
        }
		
        public virtual void WriteVariable(string name, string value)
        {
            
            _view.WriteVariable(name,value);
        }
		
        public virtual void WriteMessage(string title, string message, Map.Contracts.MessagePriorityContract priority)
        {
            
            // Only the priority needs conversion, from the contract enum to the view's enum; the
            // title and message pass through unchanged.
            _view.WriteMessage(title,message,MessagePriorityAddInAdapter.ContractToViewAdapter(priority));
        }
		
        public virtual void StartLocate(Map.Contracts.DataItemType filter)
        {
            
            // The filter is mapped from the contract enum to the view's enum before the locate
            // starts.
            _view.StartLocate(DataItemTypeAddInAdapter.ContractToViewAdapter(filter));
        }
		
        public virtual Map.Contracts.IBoxContract GetExtent()
        {
            
            return IBoxAddInAdapter.ViewToContractAdapter(_view.GetExtent());
        }
		
        public virtual Map.Contracts.IBoxContract GetExtentFromFence()
        {
            
            return IBoxAddInAdapter.ViewToContractAdapter(_view.GetExtentFromFence());
        }
		
        public virtual System.AddIn.Contract.IListContract<Map.Contracts.IDataItemContract> GetResourceList(Map.Contracts.IDataItemContract resourceType)
        {
            
            // Uses both directions of the data item adapter in one call: the resource type is
            // turned into a view for the query, and the returned view list is wrapped back as a
            // contract list.
            return CollectionAdapters.ToIListContract<IDataItem,Map.Contracts.IDataItemContract>(_view.GetResourceList(IDataItemAddInAdapter.ContractToViewAdapter(resourceType)),IDataItemAddInAdapter.ViewToContractAdapter,IDataItemAddInAdapter.ContractToViewAdapter);
        }
		
        public virtual void Zoom(Map.Contracts.IPointContract point, double extent, bool showMarker)
        {
            
            // Only the point is converted; extent and showMarker pass straight through.
            _view.Zoom(IPointAddInAdapter.ContractToViewAdapter(point),extent,showMarker);
        }
		
        public virtual void Zoom(Map.Contracts.IPointContract low, Map.Contracts.IPointContract high)
        {
            
            // Each corner is converted separately, and the low-then-high order is kept.
            _view.Zoom(IPointAddInAdapter.ContractToViewAdapter(low),IPointAddInAdapter.ContractToViewAdapter(high));
        }
		
        public virtual void Zoom(Map.Contracts.IGeometryContract geometry)
        {
            
            _view.Zoom(IGeometryAddInAdapter.ContractToViewAdapter(geometry));
        }
		
        public virtual string GetColor(string color)
        {
            
            return _view.GetColor(color);
        }
		
        public virtual void ConfigureCoordinateSystems()
        {
            
            _view.ConfigureCoordinateSystems();
        }
		
        public virtual void ReadCoordinateSystems()
        {
            
            _view.ReadCoordinateSystems();
        }
		
        public virtual void PlaceLine(Map.Contracts.IFeatureContract feature)
        {
            
            _view.PlaceLine(IFeatureAddInAdapter.ContractToViewAdapter(feature));
        }
		
        public virtual void PlacePolygon(Map.Contracts.IFeatureContract feature)
        {
            
            _view.PlacePolygon(IFeatureAddInAdapter.ContractToViewAdapter(feature));
        }
		
        public virtual void PlacePoint(Map.Contracts.IFeatureContract feature)
        {
            
            _view.PlacePoint(IFeatureAddInAdapter.ContractToViewAdapter(feature));
        }
		
        public virtual Map.Contracts.IModelContract CreateModel(string name)
        {
            
            return IModelAddInAdapter.ViewToContractAdapter(_view.CreateModel(name));
        }
		
        public virtual void DeleteModel(string name)
        {
            
            _view.DeleteModel(name);
        }
		
        public virtual Map.Contracts.IRasterContract CreateRaster()
        {
            
            return IRasterAddInAdapter.ViewToContractAdapter(_view.CreateRaster());
        }
		
        public virtual Map.Contracts.IFeatureContract CreateFeature()
        {
            
            return IFeatureAddInAdapter.ViewToContractAdapter(_view.CreateFeature());
        }
		
        public virtual Map.Contracts.IFeatureContract CreateFeature(string name, string description, string fillColor, string strokeColor, double transparency, double priority, string strokeStyle, int strokeWeight, Map.Contracts.FillModeEnum fillMode, string cellName, double cellScale, string content, string font, string style, double height, double width, string rotation, string justification, double offsetX, double offsetY, double spacing, bool byLevelStrokeColor, bool byLevelStrokeStyle, bool byLevelStrokeWeight, Map.Contracts.PatternModeEnum patternMode, double spacing2, double angle, double angle2)
        {
            
            // Only fillMode and patternMode need conversion. Every other argument is a string,
            // number or flag passed in the same position, so this order must match the view's
            // CreateFeature parameter list exactly.
            return IFeatureAddInAdapter.ViewToContractAdapter(_view.CreateFeature(name,description,fillColor,strokeColor,transparency,priority,strokeStyle,strokeWeight,FillModeEnumAddInAdapter.ContractToViewAdapter(fillMode),cellName,cellScale,content,font,style,height,width,rotation,justification,offsetX,offsetY,spacing,byLevelStrokeColor,byLevelStrokeStyle,byLevelStrokeWeight,PatternModeEnumAddInAdapter.ContractToViewAdapter(patternMode),spacing2,angle,angle2));
        }
		
        
        /// <summary>
        /// Gives code in this assembly the wrapped host view, in the same way the layer and line
        /// adapters return their source view instead of wrapping an adapter again.
        /// </summary>
        internal IHost GetSourceView()
        {
            return _view;
        }
    }
}
