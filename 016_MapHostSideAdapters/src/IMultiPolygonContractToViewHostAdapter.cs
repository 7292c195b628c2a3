/*
 * Wraps a multi-polygon contract from the add-in pipeline so that host code can use it as an
 * IMultiPolygon and IGeometry view. Each member passes through to the contract, and values are
 * translated by the per-type host adapters: contract-to-view on the way out and view-to-contract
 * on the way in. Each event keeps a local subscriber list, and the contract is told about a single
 * cached handler only when that list first fills or finally empties. Contract-side raises come
 * back through Fire_ThemeChanged and Fire_DataChanged, whose MethodInfo objects are resolved once
 * in the static constructor.
 */
using System;
using IPropertySetContract = System.AddIn.Contract.IContract; // Base type of IPropertySet is IContract
using System.AddIn.Pipeline;
using System.Reflection;

namespace Map.HostSideAdapters {
    [HostAdapterAttribute()]
    public class IMultiPolygonContractToViewHostAdapter : IMultiPolygon, IGeometry {


        /// <summary>
        /// The wrapped contract; every member forwards to it, and GetSourceContract hands it back
        /// unchanged.
        /// </summary>
        private Map.Contracts.IMultiPolygonContract _contract;
        /// <summary>
        /// Holding a ContractHandle keeps a lifetime token on the contract. Nothing reads this
        /// field; it exists only so the token is held.
        /// </summary>
        private ContractHandle _handle;
        // Member variables for caching the adapter objects
        IGeometryEventHandlerViewToContractHostAdapter ThemeChanged_Handler;
        /// <summary>
        /// These two objects stand for this adapter on the contract side. Because the same instance
        /// is used for add and remove, the contract can pair an EventRemove with its EventAdd.
        /// </summary>
        IGeometryEventHandlerViewToContractHostAdapter DataChanged_Handler;


        public event System.EventHandler<GeometryEventArgs> ThemeChanged {
            add {
                // The contract is told only when the local list is still empty. Two host
                // subscriptions therefore produce exactly one ThemeChangedEventAdd call.
                if (this._ThemeChanged == null) {
                    this._contract.ThemeChangedEventAdd((Map.Contracts.IGeometryEventHandler)this.ThemeChanged_Handler);
                }
                this._ThemeChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Combine(this._ThemeChanged, value)));
            }
            remove {
                // The delegate is removed before the null check, so unregistering happens only
                // once the last subscriber is gone. Removing one of two subscribers makes no
                // contract call.
                this._ThemeChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Remove(this._ThemeChanged, value)));
                if (this._ThemeChanged == null) {
                    this._contract.ThemeChangedEventRemove((Map.Contracts.IGeometryEventHandler)this.ThemeChanged_Handler);
                }
            }
        }

        /// <summary>
        /// The same first-in/last-out registration as ThemeChanged, using DataChanged_Handler and
        /// _DataChanged.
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
        /// Executes once per type before the first instance is created, so every adapter shares
        /// these two lookups.
        /// </summary>
        static IMultiPolygonContractToViewHostAdapter() {
            // The string must match the internal instance method name exactly, because NonPublic |
            // Instance is the only filter. A renamed method makes GetMethod return null here.
            s_ThemeChangedEventAddFire = typeof(IMultiPolygonContractToViewHostAdapter).GetMethod("Fire_ThemeChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            s_DataChangedEventAddFire = typeof(IMultiPolygonContractToViewHostAdapter).GetMethod("Fire_DataChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }


        /// <summary>
        /// The handlers are created before the constructor returns, so the event accessors can use
        /// them from the first subscription.
        /// </summary>
        public IMultiPolygonContractToViewHostAdapter(Map.Contracts.IMultiPolygonContract contract) {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_DataChangedEventAddFire);
        }

        public System.Collections.Generic.IList<IPolygon> Polygons {
            get {
                // The contract's IPolygonContract list is wrapped as an IList of IPolygon.
                // IPolygonHostAdapter converts items read out and items written back.
                return CollectionAdapters.ToIList<Map.Contracts.IPolygonContract, IPolygon>(this._contract.Polygons, new System.Converter<Map.Contracts.IPolygonContract, IPolygon>(IPolygonHostAdapter.ContractToViewAdapter), new System.Converter<IPolygon, Map.Contracts.IPolygonContract>(IPolygonHostAdapter.ViewToContractAdapter));
            }
        }

        public System.Collections.Generic.IList<IGeometry> Geometries {
            get {
                // Geometry members shared by every shape go through the IGeometryContract cast,
                // while Polygons above uses IMultiPolygonContract itself.
                return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(((Map.Contracts.IGeometryContract)(this._contract)).Geometries, new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter), new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter));
            }
            // Values flow the other way here: the host's IList becomes an IListContract, with the
            // view-to-contract converter passed first.
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Geometries = CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(value, new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
            }
        }

        public IDataItem Data {
            get {
                // The value is fetched from the contract on every read and converted; nothing is
                // cached in this adapter.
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
                // This property is read-only; GeometryTypeHostAdapter turns the contract enum into
                // the view enum.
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
            // No code in this class calls this directly; its MethodInfo was given to
            // ThemeChanged_Handler. If no host handler is attached, the raise does nothing.
            if ((this._ThemeChanged != null)) {
                // This adapter is the sender, so host handlers see the view object, not the
                // contract.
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
            // Only the version enum is converted; the tolerance and the returned GML string are
            // passed through as they are.
            return ((Map.Contracts.IGeometryContract)(this._contract)).GetGML(GMLversionHostAdapter.ViewToContractAdapter(version), tolerance);
        }

        public IDataItem GetData() {
            // This calls the contract's GetData method, which is separate from the Data property,
            // and converts the result with IDataItemHostAdapter.
            return IDataItemHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).GetData());
        }


        // Cross-contract access to original (pre-proxy) contract:
        internal Map.Contracts.IMultiPolygonContract GetSourceContract() {
            // IMultiPolygonHostAdapter.ViewToContractAdapter uses this to give back the original
            // contract when a view it receives is one of these adapters, avoiding a wrapper around
            // a wrapper.
            return _contract;
        }


    }
}
