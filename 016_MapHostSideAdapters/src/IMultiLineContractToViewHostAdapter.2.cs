/*
 * Presents a multi-line contract from the add-in pipeline to the host as an IMultiLine and
 * IGeometry view. Each property and method forwards to the wrapped contract. Values coming out are
 * converted with the matching host adapter's ContractToViewAdapter, and values going in with its
 * ViewToContractAdapter. Each event is relayed through one cached handler object: the first host
 * subscriber registers it with the contract and the last one to leave unregisters it. Raises from
 * the contract side arrive in Fire_ThemeChanged or Fire_DataChanged, which are found by reflection
 * once per type.
 */
using System;
using IPropertySetContract = System.AddIn.Contract.IContract; // Base type of IPropertySet is IContract
using System.AddIn.Pipeline;
using System.Reflection;

namespace Map.HostSideAdapters {
    [HostAdapterAttribute()]
    public class IMultiLineContractToViewHostAdapter : IMultiLine, IGeometry {


        /// <summary>
        /// The contract every member forwards to; it is assigned once in the constructor and
        /// returned as is by GetSourceContract.
        /// </summary>
        private Map.Contracts.IMultiLineContract _contract;
        /// <summary>
        /// ContractHandle takes a lifetime token on the contract when it is built; the field is
        /// never read and only has to stay referenced so that token is held.
        /// </summary>
        private ContractHandle _handle;
        // Member variables for caching the adapter objects
        IGeometryEventHandlerViewToContractHostAdapter ThemeChanged_Handler;
        /// <summary>
        /// Each handler is created once in the constructor, and the same instance goes to both the
        /// EventAdd and the EventRemove call for its event. The contract side can then match a
        /// removal to the earlier registration.
        /// </summary>
        IGeometryEventHandlerViewToContractHostAdapter DataChanged_Handler;


        public event System.EventHandler<GeometryEventArgs> ThemeChanged {
            add {
                // Only the first host subscriber registers with the contract. Subscribing A and
                // then B calls ThemeChangedEventAdd once, and B is only combined into the local
                // list.
                if (this._ThemeChanged == null) {
                    this._contract.ThemeChangedEventAdd((Map.Contracts.IGeometryEventHandler)this.ThemeChanged_Handler);
                }
                this._ThemeChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Combine(this._ThemeChanged, value)));
            }
            remove {
                // The delegate is removed before the null test, so the contract registration is
                // dropped only when no subscriber is left. With A and B subscribed, removing A
                // leaves the contract untouched, and removing B then calls
                // ThemeChangedEventRemove.
                this._ThemeChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Remove(this._ThemeChanged, value)));
                if (this._ThemeChanged == null) {
                    this._contract.ThemeChangedEventRemove((Map.Contracts.IGeometryEventHandler)this.ThemeChanged_Handler);
                }
            }
        }

        /// <summary>
        /// Uses the same single-registration scheme as ThemeChanged, with DataChanged_Handler and
        /// the _DataChanged list.
        /// </summary>
        public event System.EventHandler<GeometryEventArgs> DataChanged {
            add {
                if (this._DataChanged == null) {
                    this._contract.DataChangedEventAdd((Map.Contracts.IGeometryEventHandler)this.DataChanged_Handler);
                }
                this._DataChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Combine(this._DataChanged, value)));
            }
            remove {
                this._DataChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Remove(this._DataChanged, value)));
                if (this._DataChanged == null) {
                    this._contract.DataChangedEventRemove((Map.Contracts.IGeometryEventHandler)this.DataChanged_Handler);
                }
            }
        }


        // Static cache of the reflection info, these are referred to during the incrimental adapter buildup
        static MethodInfo s_ThemeChangedEventAddFire;
        static MethodInfo s_DataChangedEventAddFire;
        /// <summary>
        /// Runs once for the type before its first use, so every instance shares the same two
        /// MethodInfo objects.
        /// </summary>
        static IMultiLineContractToViewHostAdapter() {
            // The lookup is by name with Instance | NonPublic, which matches the internal Fire_
            // methods below. If either method is renamed, GetMethod finds nothing and the field
            // stays null.
            s_ThemeChangedEventAddFire = typeof(IMultiLineContractToViewHostAdapter).GetMethod("Fire_ThemeChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            s_DataChangedEventAddFire = typeof(IMultiLineContractToViewHostAdapter).GetMethod("Fire_DataChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }


        /// <summary>
        /// Both handlers are built here from this instance and the cached Fire_ method info, so
        /// they exist before any host code can reach the event accessors.
        /// </summary>
        public IMultiLineContractToViewHostAdapter(Map.Contracts.IMultiLineContract contract) {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_DataChangedEventAddFire);
        }

        public System.Collections.Generic.IList<ILine> Lines {
            get {
                // The contract's list of ILineContract items is wrapped as an IList of ILine. The
                // first converter maps items read out of the list, and the second maps items the
                // host puts in.
                return CollectionAdapters.ToIList<Map.Contracts.ILineContract, ILine>(this._contract.Lines, new System.Converter<Map.Contracts.ILineContract, ILine>(ILineHostAdapter.ContractToViewAdapter), new System.Converter<ILine, Map.Contracts.ILineContract>(ILineHostAdapter.ViewToContractAdapter));
            }
        }

        public System.Collections.Generic.IList<IGeometry> Geometries {
            get {
                // Members common to all geometries are reached through the IGeometryContract cast,
                // while Lines above is read from IMultiLineContract itself.
                return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(((Map.Contracts.IGeometryContract)(this._contract)).Geometries, new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter), new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter));
            }
            // The setter converts the other way: the host list becomes an IListContract, with the
            // view-to-contract converter passed first.
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Geometries = CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(value, new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
            }
        }

        public IDataItem Data {
            get {
                // The value is read from the contract on every access and converted by
                // IDataItemHostAdapter; this adapter caches no property values.
                return IDataItemHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).Data);
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Data = IDataItemHostAdapter.ViewToContractAdapter(value);
            }
        }

        public IFeature GeometryFeature {
            get {
                return IFeatureHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).GeometryFeature);
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).GeometryFeature = IFeatureHostAdapter.ViewToContractAdapter(value);
            }
        }

        public IFeature ThemeFeature {
            get {
                return IFeatureHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).ThemeFeature);
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).ThemeFeature = IFeatureHostAdapter.ViewToContractAdapter(value);
            }
        }

        public GeometryType Type {
            get {
                return GeometryTypeHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).Type);
            }
        }

        public bool IsSelected {
            get {
                return ((Map.Contracts.IGeometryContract)(this._contract)).IsSelected;
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).IsSelected = value;
            }
        }

        public bool UseTheme {
            get {
                return ((Map.Contracts.IGeometryContract)(this._contract)).UseTheme;
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).UseTheme = value;
            }
        }

        public IBox BoundingBox {
            get {
                return IBoxHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).BoundingBox);
            }
        }

        public System.Guid ID {
            get {
                return ((Map.Contracts.IGeometryContract)(this._contract)).ID;
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).ID = value;
            }
        }

        public bool Visible {
            get {
                return ((Map.Contracts.IGeometryContract)(this._contract)).Visible;
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Visible = value;
            }
        }

        public bool HasFeature {
            get {
                return ((Map.Contracts.IGeometryContract)(this._contract)).HasFeature;
            }
        }

        public ILayer Layer {
            get {
                return ILayerHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).Layer);
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Layer = ILayerHostAdapter.ViewToContractAdapter(value);
            }
        }

        public bool IsTransient {
            get {
                return ((Map.Contracts.IGeometryContract)(this._contract)).IsTransient;
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).IsTransient = value;
            }
        }

        public string NativeID {
            get {
                return ((Map.Contracts.IGeometryContract)(this._contract)).NativeID;
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).NativeID = value;
            }
        }


        private event System.EventHandler<GeometryEventArgs> _ThemeChanged;
        private event System.EventHandler<GeometryEventArgs> _DataChanged;

        // Contract-to-View Event Raise Dispatchers:

        internal virtual void Fire_ThemeChanged(GeometryEventArgs args) {
            // Nothing in this class calls this method directly; its MethodInfo was handed to
            // ThemeChanged_Handler. With no host subscriber the raise is dropped.
            if ((this._ThemeChanged != null)) {
                // The sender is this adapter, so host handlers receive the view object rather than
                // the contract.
                this._ThemeChanged(this, args);
            }
        }

        internal virtual void Fire_DataChanged(GeometryEventArgs args) {
            if ((this._DataChanged != null)) {
                this._DataChanged(this, args);
            }
        }


        public void ClearTheme() {
            ((Map.Contracts.IGeometryContract)(this._contract)).ClearTheme();
        }

        public void UpdateData() {
            ((Map.Contracts.IGeometryContract)(this._contract)).UpdateData();
        }

        public string GetGML(GMLversion version, double tolerance) {
            // The view GML version is converted to the contract enum, and tolerance passes through
            // unchanged. The string comes back exactly as the contract returns it.
            return ((Map.Contracts.IGeometryContract)(this._contract)).GetGML(GMLversionHostAdapter.ViewToContractAdapter(version), tolerance);
        }

        public IDataItem GetData() {
            return IDataItemHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).GetData());
        }


        // Cross-contract access to original (pre-proxy) contract:
        internal Map.Contracts.IMultiLineContract GetSourceContract() {
            // IMultiLineHostAdapter.ViewToContractAdapter calls this when it is given one of these
            // adapters. A contract that reached the host as a view then goes back as the same
            // contract object instead of as a second wrapper around this adapter.
            return _contract;
        }


    }
}
