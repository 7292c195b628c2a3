/*
 * Presents a host contract received through the pipeline as the add-in-facing IHost view. Methods
 * and properties forward to _contract, converting arguments from view to contract and results from
 * contract to view through the matching *AddInAdapter classes and CollectionAdapters. Events are
 * bridged lazily. Each public event keeps its subscribers in a private event field, registers one
 * prebuilt handler object with the contract when its first subscriber arrives, and unregisters
 * that object when its last subscriber leaves. Each handler object is built in the constructor
 * from this adapter and a MethodInfo for a Fire_ method that the static constructor resolves once,
 * and the Fire_ methods raise the private events.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization.Configuration;
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    public class IHostContractToViewAddInAdapter : IHost
    {
        /// <summary>
        /// The contract every member forwards to; it is set once in the constructor.
        /// </summary>
        private Map.Contracts.IHostContract _contract;
        /// <summary>
        /// ContractHandle acquires a lifetime token on the contract, so holding the handle here
        /// keeps the contract alive for as long as this adapter holds it; nothing else in the class
        /// reads it.
        /// </summary>
        private ContractHandle _handle;
        public event EventHandler<GeometryEventArgs> GeometryPlaced 
		{
			// The null test runs before the add, so only the first subscriber registers
			// GeometryPlaced_Handler with the contract and later subscribers join only the local
			// list. For example, two subscribers cause one GeometryPlacedEventAdd call.
			add
			{
				if ( this._GeometryPlaced == null )
				{
					this._contract.GeometryPlacedEventAdd( this.GeometryPlaced_Handler );
				}
				this._GeometryPlaced += value;
			}
			remove
			{
				// Removal comes first so the null test sees the list without this subscriber; when
				// the last one leaves, the same handler object that was registered on add is
				// passed to GeometryPlacedEventRemove.
				this._GeometryPlaced -= value;
				if ( this._GeometryPlaced == null )
				{
					this._contract.GeometryPlacedEventRemove( this.GeometryPlaced_Handler );
				}
			}
		}
		/// <summary>
		/// ModelAdded and each event below follow the GeometryPlaced pattern, each with its own
		/// handler field and its own pair of Add and Remove calls on the contract.
		/// </summary>
		public event EventHandler<ModelEventArgs> ModelAdded 
		{
			add
			{
				if ( this._ModelAdded == null )
				{
					this._contract.ModelAddedEventAdd( this.ModelAdded_Handler );
				}
				this._ModelAdded += value;
			}
			remove
			{
				this._ModelAdded -= value;
				if ( this._ModelAdded == null )
				{
					this._contract.ModelAddedEventRemove( this.ModelAdded_Handler );
				}
			}
		}
		public event EventHandler<ModelEventArgs> ModelChanged 
		{
			add
			{
				if ( this._ModelChanged == null )
				{
					this._contract.ModelChangedEventAdd( this.ModelChanged_Handler );
				}
				this._ModelChanged += value;
			}
			remove
			{
				this._ModelChanged -= value;
				if ( this._ModelChanged == null )
				{
					this._contract.ModelChangedEventRemove( this.ModelChanged_Handler );
				}
			}
		}
		public event EventHandler<ModelEventArgs> FileChanged 
		{
			add
			{
				if ( this._FileChanged == null )
				{
					this._contract.FileChangedEventAdd( this.FileChanged_Handler );
				}
				this._FileChanged += value;
			}
			remove
			{
				this._FileChanged -= value;
				if ( this._FileChanged == null )
				{
					this._contract.FileChangedEventRemove( this.FileChanged_Handler );
				}
			}
		}
		public event EventHandler<RefreshedEventArgs> AutoRefreshed 
		{
			add
			{
				if ( this._AutoRefreshed == null )
				{
					this._contract.AutoRefreshedEventAdd( this.AutoRefreshed_Handler );
				}
				this._AutoRefreshed += value;
			}
			remove
			{
				this._AutoRefreshed -= value;
				if ( this._AutoRefreshed == null )
				{
					this._contract.AutoRefreshedEventRemove( this.AutoRefreshed_Handler );
				}
			}
		}
		public event EventHandler<RefreshedEventArgs> Refreshed 
		{
			add
			{
				if ( this._Refreshed == null )
				{
					this._contract.RefreshedEventAdd( this.Refreshed_Handler );
				}
				this._Refreshed += value;
			}
			remove
			{
				this._Refreshed -= value;
				if ( this._Refreshed == null )
				{
					this._contract.RefreshedEventRemove( this.Refreshed_Handler );
				}
			}
		}
		public event EventHandler<GeometryEventArgs> GeometryLocated 
		{
			add
			{
				if ( this._GeometryLocated == null )
				{
					this._contract.GeometryLocatedEventAdd( this.GeometryLocated_Handler );
				}
				this._GeometryLocated += value;
			}
			remove
			{
				this._GeometryLocated -= value;
				if ( this._GeometryLocated == null )
				{
					this._contract.GeometryLocatedEventRemove( this.GeometryLocated_Handler );
				}
			}
		}
		/// <summary>
		/// Holds one handler object per event for the adapter's whole lifetime, so each Remove call
		/// passes the very instance its Add call registered. ModelAdded, ModelChanged and
		/// FileChanged share a handler type, but each has its own instance and its own Fire_
		/// target.
		/// </summary>
		private IGeometryEventHandlerViewToContractAddInAdapter GeometryPlaced_Handler;
		private IModelEventHandlerViewToContractAddInAdapter ModelAdded_Handler;
		private IModelEventHandlerViewToContractAddInAdapter ModelChanged_Handler;
		private IModelEventHandlerViewToContractAddInAdapter FileChanged_Handler;
		private IRefreshedEventHandlerViewToContractAddInAdapter AutoRefreshed_Handler;
		private IRefreshedEventHandlerViewToContractAddInAdapter Refreshed_Handler;
		private IGeometryEventHandlerViewToContractAddInAdapter GeometryLocated_Handler;
		/// <summary>
		/// Resolved once per type by the static constructor and shared by every instance.
		/// </summary>
		private static System.Reflection.MethodInfo s_GeometryPlacedEventAddFire;
		private static System.Reflection.MethodInfo s_ModelAddedEventAddFire;
		private static System.Reflection.MethodInfo s_ModelChangedEventAddFire;
		private static System.Reflection.MethodInfo s_FileChangedEventAddFire;
		private static System.Reflection.MethodInfo s_AutoRefreshedEventAddFire;
		private static System.Reflection.MethodInfo s_RefreshedEventAddFire;
		private static System.Reflection.MethodInfo s_GeometryLocatedEventAddFire;

		/// <summary>
		/// Finds the Fire_ methods by name with Instance | NonPublic, which matches their internal
		/// modifier. If a Fire_ method is renamed without updating its string here, GetMethod
		/// returns null, and that null is what the constructor passes to the handler.
		/// </summary>
		static IHostContractToViewAddInAdapter()
		{
			s_GeometryPlacedEventAddFire = typeof(IHostContractToViewAddInAdapter).GetMethod( "Fire_GeometryPlaced", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
			s_ModelAddedEventAddFire = typeof(IHostContractToViewAddInAdapter).GetMethod( "Fire_ModelAdded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
			s_ModelChangedEventAddFire = typeof(IHostContractToViewAddInAdapter).GetMethod( "Fire_ModelChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
			s_FileChangedEventAddFire = typeof(IHostContractToViewAddInAdapter).GetMethod( "Fire_FileChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
			s_AutoRefreshedEventAddFire = typeof(IHostContractToViewAddInAdapter).GetMethod( "Fire_AutoRefreshed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
			s_RefreshedEventAddFire = typeof(IHostContractToViewAddInAdapter).GetMethod( "Fire_Refreshed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
			s_GeometryLocatedEventAddFire = typeof(IHostContractToViewAddInAdapter).GetMethod( "Fire_GeometryLocated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
		}

        public IHostContractToViewAddInAdapter(Map.Contracts.IHostContract contract)
        {
            this._contract = contract;
            // Taking the handle here ties the contract's lifetime token to this adapter from the
            // moment the adapter exists.
            this._handle = new ContractHandle(contract);
            // Each handler gets this adapter and the MethodInfo of its Fire_ method. The handlers
            // are built here, before any event accessor can run, because the add and remove
            // accessors pass them to the contract.
            GeometryPlaced_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_GeometryPlacedEventAddFire);
            ModelAdded_Handler = new IModelEventHandlerViewToContractAddInAdapter(this, s_ModelAddedEventAddFire);
            ModelChanged_Handler = new IModelEventHandlerViewToContractAddInAdapter(this, s_ModelChangedEventAddFire);
            FileChanged_Handler = new IModelEventHandlerViewToContractAddInAdapter(this, s_FileChangedEventAddFire);
            AutoRefreshed_Handler = new IRefreshedEventHandlerViewToContractAddInAdapter(this, s_AutoRefreshedEventAddFire);
            Refreshed_Handler = new IRefreshedEventHandlerViewToContractAddInAdapter(this, s_RefreshedEventAddFire);
            GeometryLocated_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_GeometryLocatedEventAddFire);
        }

        public string FileName
        {
            get
            {
                return (this._contract.FileName);
            }
        }
        public IList<ICoordinateSystem> CoordinateSystems
        {
            get
            {
                // Each read builds a new IList wrapper over the contract's list, with converters
                // in both directions so that reads yield views and writes store contracts.
                return (CollectionAdapters.ToIList<Map.Contracts.ICoordinateSystemContract, ICoordinateSystem>(this._contract.CoordinateSystems, new Converter<Map.Contracts.ICoordinateSystemContract, ICoordinateSystem>(ICoordinateSystemAddInAdapter.ContractToViewAdapter), new Converter<ICoordinateSystem, Map.Contracts.ICoordinateSystemContract>(ICoordinateSystemAddInAdapter.ViewToContractAdapter)));
            }
        }
        public IList<ITransformation> Transformations
        {
            get
            {
                return (CollectionAdapters.ToIList<Map.Contracts.ITransformationContract, ITransformation>(this._contract.Transformations, new Converter<Map.Contracts.ITransformationContract, ITransformation>(ITransformationAddInAdapter.ContractToViewAdapter), new Converter<ITransformation, Map.Contracts.ITransformationContract>(ITransformationAddInAdapter.ViewToContractAdapter)));
            }
        }
        public IList<IScale> Scales
        {
            get
            {
                return (CollectionAdapters.ToIList<Map.Contracts.IScaleContract, IScale>(this._contract.Scales, new Converter<Map.Contracts.IScaleContract, IScale>(IScaleAddInAdapter.ContractToViewAdapter), new Converter<IScale, Map.Contracts.IScaleContract>(IScaleAddInAdapter.ViewToContractAdapter)));
            }
        }
        public bool AutoRefresh
        {
            get
            {
                return (this._contract.AutoRefresh);
            }
            set
            {
                this._contract.AutoRefresh = value;
            }
        }
        public IModel ActiveModel
        {
            get
            {
                // The getter converts on every read, and the setter converts the other way before
                // the contract stores the value.
                return (IModelAddInAdapter.ContractToViewAdapter(this._contract.ActiveModel));
            }
            set
            {
                this._contract.ActiveModel = IModelAddInAdapter.ViewToContractAdapter(value);
            }
        }
        public IList<IModel> Models
        {
            get
            {
                // Wrapped the same way as CoordinateSystems, here for models.
                return (CollectionAdapters.ToIList<Map.Contracts.IModelContract, IModel>(this._contract.Models, new Converter<Map.Contracts.IModelContract, IModel>(IModelAddInAdapter.ContractToViewAdapter), new Converter<IModel, Map.Contracts.IModelContract>(IModelAddInAdapter.ViewToContractAdapter)));
            }
        }
        /// <summary>
        /// These private events hold the subscribers for the public events; the public add and
        /// remove accessors change them and the Fire_ methods invoke them.
        /// </summary>
        private event EventHandler<GeometryEventArgs> _GeometryPlaced;
        private event EventHandler<ModelEventArgs> _ModelAdded;
        private event EventHandler<ModelEventArgs> _ModelChanged;
        private event EventHandler<ModelEventArgs> _FileChanged;
        private event EventHandler<RefreshedEventArgs> _AutoRefreshed;
        private event EventHandler<RefreshedEventArgs> _Refreshed;
        private event EventHandler<GeometryEventArgs> _GeometryLocated;
        /// <summary>
        /// GeometryPlaced_Handler is given this method's MethodInfo. The delegate is copied to a
        /// local before the null test, so a subscriber removed between the test and the call cannot
        /// make it null. With no subscribers the method does nothing, and when it fires, the sender
        /// is this adapter.
        /// </summary>
        internal virtual void Fire_GeometryPlaced(GeometryEventArgs args)
		{
			EventHandler<GeometryEventArgs> handler = this._GeometryPlaced;
			if ( handler != null )
			{
				handler( this, args );
			}
		}
		/// <summary>
		/// Uses the same local-copy pattern, which each Fire_ method below repeats for its own
		/// event.
		/// </summary>
		internal virtual void Fire_ModelAdded(ModelEventArgs args)
		{
			EventHandler<ModelEventArgs> handler = this._ModelAdded;
			if ( handler != null )
			{
				handler( this, args );
			}
		}
		internal virtual void Fire_ModelChanged(ModelEventArgs args)
		{
			EventHandler<ModelEventArgs> handler = this._ModelChanged;
			if ( handler != null )
			{
				handler( this, args );
			}
		}
		internal virtual void Fire_FileChanged(ModelEventArgs args)
		{
			EventHandler<ModelEventArgs> handler = this._FileChanged;
			if ( handler != null )
			{
				handler( this, args );
			}
		}
		internal virtual void Fire_AutoRefreshed(RefreshedEventArgs args)
		{
			EventHandler<RefreshedEventArgs> handler = this._AutoRefreshed;
			if ( handler != null )
			{
				handler( this, args );
			}
		}
		internal virtual void Fire_Refreshed(RefreshedEventArgs args)
		{
			EventHandler<RefreshedEventArgs> handler = this._Refreshed;
			if ( handler != null )
			{
				handler( this, args );
			}
		}
		internal virtual void Fire_GeometryLocated(GeometryEventArgs args)
		{
			EventHandler<GeometryEventArgs> handler = this._GeometryLocated;
			if ( handler != null )
			{
				handler( this, args );
			}
		}
		public void Refresh()
        {
            this._contract.Refresh();
        }
        public string ReadVariable(string name)
        {
            return (this._contract.ReadVariable(name));
        }
        public void WriteVariable(string name, string value)
        {
            this._contract.WriteVariable(name, value);
        }
        public void WriteMessage(string title, string message, MessagePriority priority)
        {
            // Only the priority enum is mapped; title and message pass through unchanged.
            this._contract.WriteMessage(title, message, MessagePriorityAddInAdapter.ViewToContractAdapter(priority));
        }
        public void StartLocate(DataItemType filter)
        {
            // The filter enum is mapped to its contract form before the call.
            this._contract.StartLocate(DataItemTypeAddInAdapter.ViewToContractAdapter(filter));
        }
        public IBox GetExtent()
        {
            return (IBoxAddInAdapter.ContractToViewAdapter(this._contract.GetExtent()));
        }
        public IBox GetExtentFromFence()
        {
            return (IBoxAddInAdapter.ContractToViewAdapter(this._contract.GetExtentFromFence()));
        }
        public IList<IDataItem> GetResourceList(IDataItem resourceType)
        {
            // The resource type is converted from view to contract for the call, and the returned
            // list contract is wrapped so that its elements come out as IDataItem views.
            return (CollectionAdapters.ToIList<Map.Contracts.IDataItemContract, IDataItem>(this._contract.GetResourceList(IDataItemAddInAdapter.ViewToContractAdapter(resourceType)), new Converter<Map.Contracts.IDataItemContract, IDataItem>(IDataItemAddInAdapter.ContractToViewAdapter), new Converter<IDataItem, Map.Contracts.IDataItemContract>(IDataItemAddInAdapter.ViewToContractAdapter)));
        }
        public void Zoom(IPoint point, double extent, bool showMarker)
        {
            // The three Zoom overloads differ only in what gets converted: one point with an
            // extent and a marker flag, two corner points, or a whole geometry through
            // IGeometryAddInAdapter.
            this._contract.Zoom(IPointAddInAdapter.ViewToContractAdapter(point), extent, showMarker);
        }
        public void Zoom(IPoint low, IPoint high)
        {
            this._contract.Zoom(IPointAddInAdapter.ViewToContractAdapter(low), IPointAddInAdapter.ViewToContractAdapter(high));
        }
        public void Zoom(IGeometry geometry)
        {
            this._contract.Zoom(IGeometryAddInAdapter.ViewToContractAdapter(geometry));
        }
        public string GetColor(string color)
        {
            return (this._contract.GetColor(color));
        }
        public void ConfigureCoordinateSystems()
        {
            this._contract.ConfigureCoordinateSystems();
        }
        public void ReadCoordinateSystems()
        {
            this._contract.ReadCoordinateSystems();
        }
        public void PlaceLine(IFeature feature)
        {
            this._contract.PlaceLine(IFeatureAddInAdapter.ViewToContractAdapter(feature));
        }
        public void PlacePolygon(IFeature feature)
        {
            this._contract.PlacePolygon(IFeatureAddInAdapter.ViewToContractAdapter(feature));
        }
        public void PlacePoint(IFeature feature)
        {
            this._contract.PlacePoint(IFeatureAddInAdapter.ViewToContractAdapter(feature));
        }
        public IModel CreateModel(string name)
        {
            // The contract creates the model, and the returned contract is wrapped as an IModel
            // view.
            return (IModelAddInAdapter.ContractToViewAdapter(this._contract.CreateModel(name)));
        }
        public void DeleteModel(string name)
        {
            this._contract.DeleteModel(name);
        }
        public IRaster CreateRaster()
        {
            return (IRasterAddInAdapter.ContractToViewAdapter(this._contract.CreateRaster()));
        }
        public IFeature CreateFeature()
        {
            // This parameterless overload lets the contract fill in every feature setting.
            return (IFeatureAddInAdapter.ContractToViewAdapter(this._contract.CreateFeature()));
        }
        public IFeature CreateFeature(string name, string description, string fillColor, string strokeColor, double transparency, double priority, string strokeStyle, int strokeWeight, FillModeEnum fillMode, string cellName, double cellScale, string content, string font, string style, double height, double width, string rotation, string justification, double offsetX, double offsetY, double spacing, bool byLevelStrokeColor, bool byLevelStrokeStyle, bool byLevelStrokeWeight, PatternModeEnum patternMode, double spacing2, double angle, double angle2)
        {
            // Of the 28 arguments, only fillMode and patternMode are mapped to contract enums, and
            // the rest pass through in the same order. Many neighbouring parameters share a type,
            // so a swapped argument would still compile, which means this list and the contract's
            // must stay aligned by position.
            return (IFeatureAddInAdapter.ContractToViewAdapter(this._contract.CreateFeature(name, description, fillColor, strokeColor, transparency, priority, strokeStyle, strokeWeight, FillModeEnumAddInAdapter.ViewToContractAdapter(fillMode), cellName, cellScale, content, font, style, height, width, rotation, justification, offsetX, offsetY, spacing, byLevelStrokeColor, byLevelStrokeStyle, byLevelStrokeWeight, PatternModeEnumAddInAdapter.ViewToContractAdapter(patternMode), spacing2, angle, angle2)));
        }
        /// <summary>
        /// Lets IHostAddInAdapter.ViewToContractAdapter unwrap back to the original contract instead
        /// of double-wrapping it.
        /// </summary>
        internal Map.Contracts.IHostContract GetSourceContract()
        {
            return (this._contract);
        }
    }
}
