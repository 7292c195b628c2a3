/*
 * Gives host code an IPoint and IGeometry view over a point contract from the add-in pipeline. X,
 * Y and Z read and write the contract's doubles directly. The remaining geometry members go
 * through an IGeometryContract cast, and the matching host adapters convert object and enum values
 * in each direction. Events are relayed with one cached handler per event, registered with the
 * contract when the first host subscriber arrives and unregistered when the last leaves. Contract
 * raises come back through the Fire_ methods, whose reflection info is looked up once per type.
 */
using System;
using IPropertySetContract = System.AddIn.Contract.IContract; // Base type of IPropertySet is IContract
using System.AddIn.Pipeline;
using System.Reflection;

namespace Map.HostSideAdapters {
    [HostAdapterAttribute()]
    public class IPointContractToViewHostAdapter : IPoint, IGeometry {


        /// <summary>
        /// The wrapped point contract, set once in the constructor and returned by
        /// GetSourceContract.
        /// </summary>
        private Map.Contracts.IPointContract _contract;
        /// <summary>
        /// The ContractHandle holds a lifetime token on the contract. The field is never read; it
        /// only keeps that handle referenced.
        /// </summary>
        private ContractHandle _handle;
        // Member variables for caching the adapter objects
        IGeometryEventHandlerViewToContractHostAdapter ThemeChanged_Handler;
        /// <summary>
        /// Both handler instances live for the whole adapter lifetime, because an EventRemove must
        /// pass the very object its EventAdd passed.
        /// </summary>
        IGeometryEventHandlerViewToContractHostAdapter DataChanged_Handler;


        public event System.EventHandler<GeometryEventArgs> ThemeChanged {
            add {
                // Only the transition from no subscribers to one reaches the contract. With A and
                // B added, ThemeChangedEventAdd runs once.
                if (this._ThemeChanged == null) {
                    this._contract.ThemeChangedEventAdd((Map.Contracts.IGeometryEventHandler)this.ThemeChanged_Handler);
                }
                this._ThemeChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Combine(this._ThemeChanged, value)));
            }
            remove {
                // The delegate is removed before testing, so ThemeChangedEventRemove runs only
                // when the last host subscriber leaves.
                this._ThemeChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Remove(this._ThemeChanged, value)));
                if (this._ThemeChanged == null) {
                    this._contract.ThemeChangedEventRemove((Map.Contracts.IGeometryEventHandler)this.ThemeChanged_Handler);
                }
            }
        }

        /// <summary>
        /// Works like ThemeChanged, with DataChanged_Handler and _DataChanged.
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
        /// Runs once per type, so all point adapters share the two MethodInfo objects.
        /// </summary>
        static IPointContractToViewHostAdapter() {
            // The name is matched with Instance | NonPublic against the internal Fire_ methods
            // below. Renaming a method leaves its field null.
            s_ThemeChangedEventAddFire = typeof(IPointContractToViewHostAdapter).GetMethod("Fire_ThemeChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            s_DataChangedEventAddFire = typeof(IPointContractToViewHostAdapter).GetMethod("Fire_DataChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }


        /// <summary>
        /// The handlers are built from this instance and the cached method info before any
        /// subscription can arrive.
        /// </summary>
        public IPointContractToViewHostAdapter(Map.Contracts.IPointContract contract) {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_DataChangedEventAddFire);
        }

        /// <summary>
        /// Coordinates are plain doubles, read and written directly on IPointContract with no
        /// conversion and no IGeometryContract cast.
        /// </summary>
        public double X {
            get {
                return this._contract.X;
            }
            set {
                this._contract.X = value;
            }
        }

        public double Y {
            get {
                return this._contract.Y;
            }
            set {
                this._contract.Y = value;
            }
        }

        public double Z {
            get {
                return this._contract.Z;
            }
            set {
                this._contract.Z = value;
            }
        }

        public System.Collections.Generic.IList<IGeometry> Geometries {
            get {
                // The contract's geometry list is wrapped as an IList of IGeometry;
                // IGeometryHostAdapter converts items read out and items put in.
                return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(((Map.Contracts.IGeometryContract)(this._contract)).Geometries, new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter), new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter));
            }
            // The setter goes the other way, wrapping the host list as an IListContract.
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Geometries = CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(value, new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
            }
        }

        public IDataItem Data {
            get {
                // The value is fetched and converted on each read; this adapter caches nothing.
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
                // This property is read-only and mapped from the contract enum by
                // GeometryTypeHostAdapter.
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
            // This method is reached through ThemeChanged_Handler and not called elsewhere in this
            // class. With no host subscriber the raise is dropped.
            if ((this._ThemeChanged != null)) {
                // The sender is this adapter, so host handlers get the view object.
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
            // The version enum is converted, while tolerance and the returned string pass through
            // unchanged.
            return ((Map.Contracts.IGeometryContract)(this._contract)).GetGML(GMLversionHostAdapter.ViewToContractAdapter(version), tolerance);
        }

        public IDataItem GetData() {
            // This calls the contract's GetData method, not the Data property, and converts its
            // result the same way.
            return IDataItemHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).GetData());
        }


        // Cross-contract access to original (pre-proxy) contract:
        internal Map.Contracts.IPointContract GetSourceContract() {
            // Hands back the original contract behind this adapter, as the multi-line and
            // multi-polygon adapters do for their host adapters when unwrapping.
            return _contract;
        }


    }
}
