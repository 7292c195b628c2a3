/*
 * Adapts map objects across a System.AddIn pipeline boundary on the host side. View-to-contract
 * adapters forward each contract member to a wrapped host view. Contract-to-view adapters forward
 * each view member to a wrapped contract. Arguments and results are converted through the static
 * ContractToViewAdapter and ViewToContractAdapter helpers, and lists through CollectionAdapters.
 * The static helper classes decide per object whether to wrap it or to unwrap an adapter made
 * earlier in this domain. Events are bridged either by storing the delegate built for each
 * contract handler, or by registering one contract-side handler while view subscribers exist.
 */
namespace Map.HostSideAdapters
{
    #region Namespaces

    using System;
    using System.AddIn.Contract;
    using System.AddIn.Pipeline;
    using System.Collections.Generic;
    using mapContracts = Map.Contracts;
    
    #endregion

    /// <summary>
    /// Exposes a host view to add-ins as IHostContract; deriving from ContractBase supplies the
    /// IContract lifetime members the pipeline needs.
    /// </summary>
    public class IHostViewToContractHostAdapter : System.AddIn.Pipeline.ContractBase, mapContracts.IHostContract 
    {
        /// <summary>
        /// The host view that every member forwards to; it is set once in the constructor.
        /// </summary>
        private Map.IHost _view;

        /// <summary>
        /// Each dictionary maps a contract-side handler to the view delegate created for it, so the
        /// matching Remove call can detach the exact delegate that was attached; each field's
        /// prefix names its event.
        /// </summary>
        private Dictionary<mapContracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>> GeometryPlaced_handlers;
        private Dictionary<mapContracts.IModelEventHandler, EventHandler<Map.ModelEventArgs>> ModelAdded_handlers;
        private Dictionary<mapContracts.IModelEventHandler, EventHandler<Map.ModelEventArgs>> ModelChanged_handlers;
        private Dictionary<mapContracts.IModelEventHandler, EventHandler<Map.ModelEventArgs>> FileChanged_handlers;
        private Dictionary<mapContracts.IRefreshedEventHandler, EventHandler<Map.RefreshedEventArgs>> AutoRefreshed_handlers;
        private Dictionary<mapContracts.IRefreshedEventHandler, EventHandler<Map.RefreshedEventArgs>> Refreshed_handlers;
        private Dictionary<mapContracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>> GeometryLocated_handlers;
        

        /// <summary>
        /// All seven dictionaries are created here, so the Add and Remove methods never meet a null
        /// map.
        /// </summary>
        public IHostViewToContractHostAdapter(Map.IHost view)
        {
            _view = view;
            GeometryPlaced_handlers = new Dictionary<mapContracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>>();
            ModelAdded_handlers = new Dictionary<mapContracts.IModelEventHandler, EventHandler<Map.ModelEventArgs>>();
            ModelChanged_handlers = new Dictionary<mapContracts.IModelEventHandler, EventHandler<Map.ModelEventArgs>>();
            FileChanged_handlers = new Dictionary<mapContracts.IModelEventHandler, EventHandler<Map.ModelEventArgs>>();
            AutoRefreshed_handlers = new Dictionary<mapContracts.IRefreshedEventHandler, EventHandler<Map.RefreshedEventArgs>>();
            Refreshed_handlers = new Dictionary<mapContracts.IRefreshedEventHandler, EventHandler<Map.RefreshedEventArgs>>();
            GeometryLocated_handlers = new Dictionary<mapContracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>>();
        }

        public string FileName 
        {
            get => _view.FileName;
        }

        /// <summary>
        /// Each read builds a fresh list contract over the view's collection, with converters in
        /// both directions so items read or written through it cross as ICoordinateSystemContract;
        /// Transformations, Scales and Models follow the same pattern.
        /// </summary>
        public IListContract<mapContracts.ICoordinateSystemContract> CoordinateSystems
        {
            get => CollectionAdapters.ToIListContract(_view.CoordinateSystems, ICoordinateSystemHostAdapter.ViewToContractAdapter, ICoordinateSystemHostAdapter.ContractToViewAdapter);
        }

        public IListContract<mapContracts.ITransformationContract> Transformations
        {
            get => CollectionAdapters.ToIListContract(_view.Transformations, ITransformationHostAdapter.ViewToContractAdapter, ITransformationHostAdapter.ContractToViewAdapter);
        }

        public IListContract<mapContracts.IScaleContract> Scales
        {
            get => CollectionAdapters.ToIListContract(_view.Scales, IScaleHostAdapter.ViewToContractAdapter, IScaleHostAdapter.ContractToViewAdapter);
        }

        public bool AutoRefresh 
        {
            get => _view.AutoRefresh;
            set => _view.AutoRefresh = value;
        }

        /// <summary>
        /// The getter wraps the current view model as a contract, and the setter turns the incoming
        /// contract back into a view before assigning it.
        /// </summary>
        public mapContracts.IModelContract ActiveModel 
        {
            get => IModelHostAdapter.ViewToContractAdapter(_view.ActiveModel);
            set => _view.ActiveModel = IModelHostAdapter.ContractToViewAdapter(value);
        }

        public IListContract<mapContracts.IModelContract> Models 
        {
            get => CollectionAdapters.ToIListContract(_view.Models, IModelHostAdapter.ViewToContractAdapter, IModelHostAdapter.ContractToViewAdapter);
        }

        /// <summary>
        /// Wraps the contract handler in a view-side adapter and subscribes that adapter's Handler
        /// delegate to the view event. The delegate is then stored under the handler key, because a
        /// later remove receives only the contract handler and needs this same delegate instance to
        /// unsubscribe. The other Add methods repeat this with their own event and dictionary.
        /// </summary>
        public virtual void GeometryPlacedEventAdd(mapContracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> adapter = (new IGeometryEventHandlerContractToViewHostAdapter(handler)).Handler;
            _view.GeometryPlaced += adapter;
            GeometryPlaced_handlers[handler] = adapter;
        }

        /// <summary>
        /// TryGetValue makes removing a handler that was never added, or was already removed, a
        /// no-op. The entry is dropped before unsubscribing, and the other Remove methods follow
        /// the same order.
        /// </summary>
        public virtual void GeometryPlacedEventRemove(mapContracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> adapter;
            if (GeometryPlaced_handlers.TryGetValue(handler, out adapter)) {
                GeometryPlaced_handlers.Remove(handler);
                _view.GeometryPlaced -= adapter;
            }
        }

        public virtual void ModelAddedEventAdd(mapContracts.IModelEventHandler handler)
        {
            EventHandler<Map.ModelEventArgs> adapter = (new IModelEventHandlerContractToViewHostAdapter(handler)).Handler;
            _view.ModelAdded += adapter;
            ModelAdded_handlers[handler] = adapter;
        }

        public virtual void ModelAddedEventRemove(mapContracts.IModelEventHandler handler)
        {
            EventHandler<Map.ModelEventArgs> adapter;
            if (ModelAdded_handlers.TryGetValue(handler, out adapter)) {
                ModelAdded_handlers.Remove(handler);
                _view.ModelAdded -= adapter;
            }
        }

        public virtual void ModelChangedEventAdd(mapContracts.IModelEventHandler handler)
        {
            EventHandler<Map.ModelEventArgs> adapter = (new IModelEventHandlerContractToViewHostAdapter(handler)).Handler;
            _view.ModelChanged += adapter;
            ModelChanged_handlers[handler] = adapter;
        }

        public virtual void ModelChangedEventRemove(mapContracts.IModelEventHandler handler)
        {
            EventHandler<Map.ModelEventArgs> adapter;
            if (ModelChanged_handlers.TryGetValue(handler, out adapter)) {
                ModelChanged_handlers.Remove(handler);
                _view.ModelChanged -= adapter;
            }
        }

        public virtual void FileChangedEventAdd(mapContracts.IModelEventHandler handler)
        {
            EventHandler<Map.ModelEventArgs> adapter = (new IModelEventHandlerContractToViewHostAdapter(handler)).Handler;
            _view.FileChanged += adapter;
            FileChanged_handlers[handler] = adapter;
        }

        public virtual void FileChangedEventRemove(mapContracts.IModelEventHandler handler)
        {
            EventHandler<Map.ModelEventArgs> adapter;
            if (FileChanged_handlers.TryGetValue(handler, out adapter)) {
                FileChanged_handlers.Remove(handler);
                _view.FileChanged -= adapter;
            }
        }

        /// <summary>
        /// AutoRefreshed and Refreshed share the refreshed handler adapter type but keep separate
        /// dictionaries, so one contract handler may be attached to both events and removed from
        /// each independently.
        /// </summary>
        public virtual void AutoRefreshedEventAdd(mapContracts.IRefreshedEventHandler handler)
        {
            EventHandler<Map.RefreshedEventArgs> adapter = (new IRefreshedEventHandlerContractToViewHostAdapter(handler)).Handler;
            _view.AutoRefreshed += adapter;
            AutoRefreshed_handlers[handler] = adapter;
        }
        
        public virtual void AutoRefreshedEventRemove(mapContracts.IRefreshedEventHandler handler)
        {
            EventHandler<Map.RefreshedEventArgs> adapter;
            if (AutoRefreshed_handlers.TryGetValue(handler, out adapter)) {
                AutoRefreshed_handlers.Remove(handler);
                _view.AutoRefreshed -= adapter;
            }
        }

        public virtual void RefreshedEventAdd(mapContracts.IRefreshedEventHandler handler)
        {
            EventHandler<Map.RefreshedEventArgs> adapter = (new IRefreshedEventHandlerContractToViewHostAdapter(handler)).Handler;
            _view.Refreshed += adapter;
            Refreshed_handlers[handler] = adapter;
        }

        public virtual void RefreshedEventRemove(mapContracts.IRefreshedEventHandler handler)
        {
            EventHandler<Map.RefreshedEventArgs> adapter;
            if (Refreshed_handlers.TryGetValue(handler, out adapter)) {
                Refreshed_handlers.Remove(handler);
                _view.Refreshed -= adapter;
            }
        }

        /// <summary>
        /// GeometryLocated shares its handler type with GeometryPlaced but uses its own dictionary
        /// for the same reason.
        /// </summary>
        public virtual void GeometryLocatedEventAdd(mapContracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> adapter = (new IGeometryEventHandlerContractToViewHostAdapter(handler)).Handler;
            _view.GeometryLocated += adapter;
            GeometryLocated_handlers[handler] = adapter;           
        }
        
        public virtual void GeometryLocatedEventRemove(mapContracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> adapter;
            if (GeometryLocated_handlers.TryGetValue(handler, out adapter)) {
                GeometryLocated_handlers.Remove(handler);
                _view.GeometryLocated -= adapter;
            }
        }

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
			_view.WriteVariable(name, value);
		}

		/// <summary>
		/// Title and message pass through unchanged; only the priority is converted from the
		/// contract enum to the view enum.
		/// </summary>
		public virtual void WriteMessage(string title, string message, mapContracts.MessagePriorityContract priority)
		{
			_view.WriteMessage(title, message, MessagePriorityHostAdapter.ContractToViewAdapter(priority));
		}

		/// <summary>
		/// The filter is converted from the contract enum to the view enum before the view starts
		/// locating.
		/// </summary>
		public virtual void StartLocate(mapContracts.DataItemType filter)
		{
			_view.StartLocate(DataItemTypeHostAdapter.ContractToViewAdapter(filter));
		}

		/// <summary>
		/// The box returned by the view is wrapped as a contract; GetExtentFromFence does the same.
		/// </summary>
		public virtual mapContracts.IBoxContract GetExtent()
		{
			return (IBoxHostAdapter.ViewToContractAdapter(_view.GetExtent()));
		}

		public virtual mapContracts.IBoxContract GetExtentFromFence()
		{
			return (IBoxHostAdapter.ViewToContractAdapter(_view.GetExtentFromFence()));
		}

        /// <summary>
        /// The resource type arrives as a contract and is converted to a view for the lookup. The
        /// returned view list is then wrapped as a list contract whose items convert back to
        /// IDataItemContract on access.
        /// </summary>
        public virtual System.AddIn.Contract.IListContract<mapContracts.IDataItemContract> GetResourceList(mapContracts.IDataItemContract resourceType)
		{
			return CollectionAdapters.ToIListContract(_view.GetResourceList(IDataItemHostAdapter.ContractToViewAdapter(resourceType)), IDataItemHostAdapter.ViewToContractAdapter, IDataItemHostAdapter.ContractToViewAdapter);
		}

		/// <summary>
		/// Each Zoom overload converts its contract arguments to views and forwards the scalar
		/// arguments unchanged.
		/// </summary>
		public virtual void Zoom(mapContracts.IPointContract point, double extent, bool showMarker)
		{
			_view.Zoom(IPointHostAdapter.ContractToViewAdapter(point), extent, showMarker);
		}

		public virtual void Zoom(mapContracts.IPointContract low, mapContracts.IPointContract high)
		{
			_view.Zoom(IPointHostAdapter.ContractToViewAdapter(low), IPointHostAdapter.ContractToViewAdapter(high));
		}

		public virtual void Zoom(mapContracts.IGeometryContract geometry)
		{
			_view.Zoom(IGeometryHostAdapter.ContractToViewAdapter(geometry));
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

		/// <summary>
		/// Each Place method converts the feature contract to a view before forwarding it.
		/// </summary>
		public virtual void PlaceLine(mapContracts.IFeatureContract feature)
		{
			_view.PlaceLine(IFeatureHostAdapter.ContractToViewAdapter(feature));
		}

		public virtual void PlacePolygon(mapContracts.IFeatureContract feature)
		{
			_view.PlacePolygon(IFeatureHostAdapter.ContractToViewAdapter(feature));
		}

		public virtual void PlacePoint(mapContracts.IFeatureContract feature)
		{
			_view.PlacePoint(IFeatureHostAdapter.ContractToViewAdapter(feature));
		}

		/// <summary>
		/// Creation methods return the new view object wrapped as a contract.
		/// </summary>
		public virtual mapContracts.IModelContract CreateModel(string name)
		{
            return IModelHostAdapter.ViewToContractAdapter(_view.CreateModel(name));
		}

		public virtual void DeleteModel(string name)
		{
			_view.DeleteModel(name);
		}

		public virtual mapContracts.IRasterContract CreateRaster()
		{
			return (IRasterHostAdapter.ViewToContractAdapter(_view.CreateRaster()));
		}

		public virtual mapContracts.IFeatureContract CreateFeature()
		{
			return IFeatureHostAdapter.ViewToContractAdapter(_view.CreateFeature());
		}

		/// <summary>
		/// Arguments reach the view in the same order, and only fillMode and patternMode are
		/// converted. Many neighbouring parameters share a type, such as strings for colors and
		/// doubles for sizes and angles. A reordering would therefore still compile but send values
		/// to the wrong parameter.
		/// </summary>
		public virtual mapContracts.IFeatureContract CreateFeature(string name, string description, string fillColor, string strokeColor, double transparency, double priority, string strokeStyle, int strokeWeight, mapContracts.FillModeEnum fillMode, string cellName, double cellScale, string content, string font, string style, double height, double width, string rotation, string justification, double offsetX, double offsetY, double spacing, bool byLevelStrokeColor, bool byLevelStrokeStyle, bool byLevelStrokeWeight, mapContracts.PatternModeEnum patternMode, double spacing2, double angle, double angle2)
		{
			return (IFeatureHostAdapter.ViewToContractAdapter(_view.CreateFeature(name, description, fillColor, strokeColor, transparency, priority, strokeStyle, strokeWeight, FillModeEnumHostAdapter.ContractToViewAdapter(fillMode), cellName, cellScale, content, font, style, height, width, rotation, justification, offsetX, offsetY, spacing, byLevelStrokeColor, byLevelStrokeStyle, byLevelStrokeWeight, PatternModeEnumHostAdapter.ContractToViewAdapter(patternMode), spacing2, angle, angle2)));
		}

        /// <summary>
        /// Returns the wrapped view, so code holding this adapter can reach the original host
        /// object instead of wrapping it again.
        /// </summary>
        internal Map.IHost GetSourceView()
        {
            return _view;
        }
 	}

	/// <summary>
	/// Presents a layer contract from the other side of the pipeline as a host ILayer by forwarding
	/// each property get and set to the contract.
	/// </summary>
	public class ILayerContractToViewHostAdapter : Map.ILayer 
	{
		private mapContracts.ILayerContract _contract;
		/// <summary>
		/// ContractHandle acquires a lifetime token on the contract when created; holding it in a
		/// field ties the contract's lifetime to this adapter.
		/// </summary>
		private ContractHandle _handle;

		public ILayerContractToViewHostAdapter(mapContracts.ILayerContract contract)
		{
			_contract = contract;
			_handle = new System.AddIn.Pipeline.ContractHandle(contract);
		}

		public string Name 
		{
			get => _contract.Name;
			set => _contract.Name = value;
		}

		public string Color 
		{
			get => _contract.Color;
			set => _contract.Color = value;
		}

		public double Priority 
		{
			get => _contract.Priority;
			set => _contract.Priority = value;
		}

		public double Transparency 
		{
			get => _contract.Transparency;
			set => _contract.Transparency = value;
		}

        /// <summary>
        /// Lets ILayerHostAdapter.ViewToContractAdapter unwrap this adapter and pass the original
        /// contract back rather than wrapping a wrapper.
        /// </summary>
        internal mapContracts.ILayerContract GetSourceContract()
        {
            return _contract;
        }

	}

	/// <summary>
	/// Converts layers in both directions while avoiding nested wrappers: an object that is already
	/// an adapter of the opposite direction is unwrapped, and anything else is wrapped.
	/// </summary>
	public class ILayerHostAdapter 
	{
		/// <summary>
		/// A contract is unwrapped only if it lives in this AppDomain and its exact runtime type is
		/// ILayerViewToContractHostAdapter. A remoting proxy or any other contract, including a
		/// subclass, gets a new ILayerContractToViewHostAdapter. For example, a host layer L passed
		/// through ViewToContractAdapter becomes adapter A, and A passed back here returns L
		/// itself. Checking IsObjectOutOfAppDomain first sends proxies to the wrapping branch
		/// before the type test and cast. Null maps to null.
		/// </summary>
		internal static Map.ILayer ContractToViewAdapter(Map.Contracts.ILayerContract contract)
		{
            if (contract is null) return null;

			return (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) || !contract.GetType().Equals(typeof(Map.HostSideAdapters.ILayerViewToContractHostAdapter))) 
                ? new Map.HostSideAdapters.ILayerContractToViewHostAdapter(contract) :
                ((Map.HostSideAdapters.ILayerViewToContractHostAdapter)contract).GetSourceView();
		}
		
		/// <summary>
		/// Unwraps a view whose exact type is ILayerContractToViewHostAdapter back to its source
		/// contract. Any other non-null view is wrapped in a new ILayerViewToContractHostAdapter,
		/// so each call for a plain view yields a new adapter object.
		/// </summary>
		internal static Map.Contracts.ILayerContract ViewToContractAdapter(Map.ILayer view)
		{
			if (view is null) return null;

			return (!view.GetType().Equals(typeof(Map.HostSideAdapters.ILayerContractToViewHostAdapter))) ?
				new Map.HostSideAdapters.ILayerViewToContractHostAdapter(view) :
				((Map.HostSideAdapters.ILayerContractToViewHostAdapter)view).GetSourceContract();
		}

	}

	/// <summary>
	/// Exposes a host layer view as ILayerContract by forwarding each property get and set to the
	/// view.
	/// </summary>
	public class ILayerViewToContractHostAdapter : System.AddIn.Pipeline.ContractBase, Map.Contracts.ILayerContract  
	{
		private Map.ILayer _view;

		public ILayerViewToContractHostAdapter(Map.ILayer view)
		{
			_view = view;
		}

		public string Name 
		{
			get => _view.Name;
            set => _view.Name = value;
		}

		public string Color 
		{
			get => _view.Color;
			set => _view.Color = value;
		}

		public double Priority 
		{
			get => _view.Priority;
			set => _view.Priority = value;
		}

		public double Transparency 
		{
			get => _view.Transparency;
			set => _view.Transparency = value;
		}

		/// <summary>
		/// Used by ILayerHostAdapter.ContractToViewAdapter to return the original view when this
		/// adapter comes back within the same AppDomain.
		/// </summary>
		internal Map.ILayer GetSourceView()
		{
			return _view;
		}
	}

    /// <summary>
    /// Presents a line contract as a host line view. Properties and methods forward to the contract
    /// with conversions. The two events are bridged by registering one contract-side handler per
    /// event, only while view subscribers exist.
    /// </summary>
    public class ILineContractToViewHostAdapter : Map.ILine, Map.IGeometry
    {
        private mapContracts.ILineContract _contract;
        /// <summary>
        /// Holds the contract's lifetime token for as long as this adapter lives.
        /// </summary>
        private ContractHandle _handle;

        /// <summary>
        /// The single contract-side handler for each event is built in the constructor and reused
        /// for every add and remove on the contract, so the contract always sees the same handler
        /// object.
        /// </summary>
        private IGeometryEventHandlerViewToContractHostAdapter ThemeChanged_Handler;
        private IGeometryEventHandlerViewToContractHostAdapter DataChanged_Handler;

        /// <summary>
        /// MethodInfo objects for the Fire_ methods; they are looked up once per type in the static
        /// constructor and shared by all instances.
        /// </summary>
        private static System.Reflection.MethodInfo s_ThemeChangedEventAddFire;
        private static System.Reflection.MethodInfo s_DataChangedEventAddFire;

        /// <summary>
        /// The null check sits before += and after -=. This way the contract sees one add when the
        /// first view subscriber arrives and one remove after the last one leaves, while later
        /// subscribers only join the private event. DataChanged follows the same scheme.
        /// </summary>
        public event EventHandler<GeometryEventArgs> ThemeChanged
        { 
            add  {
                if (_ThemeChanged == null) {
                    _contract.ThemeChangedEventAdd((mapContracts.IGeometryEventHandler)ThemeChanged_Handler);
                }
                _ThemeChanged += value;
            }
            remove  {
                _ThemeChanged -= value;
                if (_ThemeChanged == null) {
                    _contract.ThemeChangedEventRemove((mapContracts.IGeometryEventHandler)ThemeChanged_Handler);
                }
            }
        }
        

        public event EventHandler<GeometryEventArgs> DataChanged
        { 
            add  {
                if (_DataChanged == null) {
                    _contract.DataChangedEventAdd((mapContracts.IGeometryEventHandler)DataChanged_Handler);
                }
                _DataChanged += value;
            }
            remove  {
                _DataChanged -= value;
                if (_DataChanged == null) {
                    _contract.DataChangedEventRemove((mapContracts.IGeometryEventHandler)DataChanged_Handler);
                }
            }
        }

        /// <summary>
        /// Looks up the Fire_ methods by name with the NonPublic and Instance flags, which match
        /// their internal virtual declarations; renaming either method makes GetMethod return null
        /// here.
        /// </summary>
        static ILineContractToViewHostAdapter()
        {
            s_ThemeChangedEventAddFire = typeof(ILineContractToViewHostAdapter).GetMethod("Fire_ThemeChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
	        s_DataChangedEventAddFire = typeof(ILineContractToViewHostAdapter).GetMethod("Fire_DataChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        }

        /// <summary>
        /// Each handler adapter receives this instance and the Fire_ method that raises the
        /// matching private event.
        /// </summary>
        public ILineContractToViewHostAdapter(mapContracts.ILineContract contract)
        {
	        _contract = contract;
	        _handle = new System.AddIn.Pipeline.ContractHandle(contract);
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_DataChangedEventAddFire);
        }

        /// <summary>
        /// Each read wraps the contract's point list as a view list whose items convert between
        /// IPoint views and contracts on access.
        /// </summary>
        public IList<Map.IPoint> Points 
        {
	        get => CollectionAdapters.ToIList(_contract.Points, IPointHostAdapter.ContractToViewAdapter, IPointHostAdapter.ViewToContractAdapter);
        }

        public IList<Map.IGeometry> Geometries 
        {
            get => CollectionAdapters.ToIList(_contract.Geometries, IGeometryHostAdapter.ContractToViewAdapter, IGeometryHostAdapter.ViewToContractAdapter);

            // The setter converts the other way, wrapping the view list as a list contract before
            // assigning it to the contract.
            set => _contract.Geometries = CollectionAdapters.ToIListContract(value, IGeometryHostAdapter.ViewToContractAdapter, IGeometryHostAdapter.ContractToViewAdapter);
        }

        public Map.IDataItem Data 
        {
	        get => IDataItemHostAdapter.ContractToViewAdapter(_contract.Data);

            set => _contract.Data = IDataItemHostAdapter.ViewToContractAdapter(value);
        }

        public Map.IFeature GeometryFeature 
        {
	        get => IFeatureHostAdapter.ContractToViewAdapter(_contract.GeometryFeature);
            set => _contract.GeometryFeature = IFeatureHostAdapter.ViewToContractAdapter(value);
        }

        public Map.IFeature ThemeFeature 
        {
            get => IFeatureHostAdapter.ContractToViewAdapter(_contract.ThemeFeature);
            set => _contract.ThemeFeature = IFeatureHostAdapter.ViewToContractAdapter(value);
        }

        /// <summary>
        /// Read-only; the contract's geometry type is converted to the view enum on each read.
        /// </summary>
        public GeometryType Type 
        {
            get => GeometryTypeHostAdapter.ContractToViewAdapter(_contract.Type);
        }

        public bool IsSelected 
        {
            get => _contract.IsSelected;
            set => _contract.IsSelected = value;
        }

        public bool UseTheme 
        {
            get => _contract.UseTheme;
            set => _contract.UseTheme = value;
        }

        public Map.IBox BoundingBox 
        {
            get => IBoxHostAdapter.ContractToViewAdapter(_contract.BoundingBox);
        }

        public Guid ID 
        {
            get => _contract.ID;
            set => _contract.ID = value;
        }

        public bool Visible 
        {
            get => _contract.Visible;
            set => _contract.Visible = value;
        }

        public bool HasFeature 
        {
            get => _contract.HasFeature;
        }

        /// <summary>
        /// Layer conversion goes through ILayerHostAdapter, so a layer that came from the host is
        /// returned as its original view.
        /// </summary>
        public Map.ILayer Layer 
        {
            get => ILayerHostAdapter.ContractToViewAdapter(_contract.Layer);
            set => _contract.Layer = ILayerHostAdapter.ViewToContractAdapter(value);
        }

        public bool IsTransient 
        {
            get => _contract.IsTransient;
            set => _contract.IsTransient = value;
        }

        public string NativeID 
        {
            get => _contract.NativeID;
            set => _contract.NativeID = value;
        }

        /// <summary>
        /// Backing events for ThemeChanged and DataChanged; whether each is null decides whether
        /// its contract-side handler is registered.
        /// </summary>
        private event EventHandler<GeometryEventArgs> _ThemeChanged;
        private event EventHandler<GeometryEventArgs> _DataChanged;

        /// <summary>
        /// Raises ThemeChanged to view subscribers with this adapter as the sender; with no
        /// subscribers the call does nothing. It is the method referenced by
        /// s_ThemeChangedEventAddFire, and Fire_DataChanged works the same way.
        /// </summary>
        internal virtual void Fire_ThemeChanged(Map.GeometryEventArgs args)
        {
            if (_ThemeChanged != null)
            {
                _ThemeChanged(this, args);
            }
        }

        internal virtual void Fire_DataChanged(Map.GeometryEventArgs args)
        {
            if (_DataChanged != null)
            {
                _DataChanged(this, args);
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
        /// The GML version goes out to the contract, so it is converted view-to-contract, while the
        /// tolerance passes unchanged.
        /// </summary>
        public string GetGML(Map.GMLversion version, double tolerance)
        {
            return _contract.GetGML(GMLversionHostAdapter.ViewToContractAdapter(version), tolerance);
        }

        public Map.IDataItem GetData()
        {
            return IDataItemHostAdapter.ContractToViewAdapter(_contract.GetData());
        }

        /// <summary>
        /// Lets ILineHostAdapter.ViewToContractAdapter hand back the wrapped contract instead of
        /// creating a second adapter.
        /// </summary>
        internal mapContracts.ILineContract GetSourceContract()
        {
            return _contract;
        }

    }

    /// <summary>
    /// Converts lines between view and contract with the same wrap-or-unwrap rules as
    /// ILayerHostAdapter.
    /// </summary>
    public class ILineHostAdapter 
    {
        /// <summary>
        /// Unwraps only an in-domain object whose exact type is ILineViewToContractHostAdapter.
        /// Every other non-null contract gets a new ILineContractToViewHostAdapter, which registers
        /// no contract handlers until its events gain subscribers.
        /// </summary>
        internal static Map.ILine ContractToViewAdapter(Map.Contracts.ILineContract contract)
        {
            if (contract is null) return null;

            return (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) || !contract.GetType().Equals(typeof(Map.HostSideAdapters.ILineViewToContractHostAdapter)))
                ? new Map.HostSideAdapters.ILineContractToViewHostAdapter(contract) :
                ((Map.HostSideAdapters.ILineViewToContractHostAdapter)contract).GetSourceView();
        }

        /// <summary>
        /// A view of exact type ILineContractToViewHostAdapter yields its source contract; other
        /// views are wrapped, and null stays null.
        /// </summary>
        internal static Map.Contracts.ILineContract ViewToContractAdapter(Map.ILine view)
        {
            if (view is null) return null;

            return (!view.GetType().Equals(typeof(Map.HostSideAdapters.ILineContractToViewHostAdapter))) ?
                new Map.HostSideAdapters.ILineViewToContractHostAdapter(view) :
                ((Map.HostSideAdapters.ILineContractToViewHostAdapter)view).GetSourceContract();
        }

    }
}
