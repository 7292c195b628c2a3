/*
 * Presents a point contract that came across the add-in boundary as the add-in's IPoint and
 * IGeometry view. Each property and method forwards to the contract. Contract-typed values are
 * turned into view types on reads and back into contract types on writes through the shared
 * adapter classes. The two events are bridged on demand: the first local subscriber registers a
 * cached callback object with the contract, and the last removal unregisters it. Raises from the
 * contract come back through Fire_ThemeChanged and Fire_DataChanged, which the static constructor
 * finds by reflection. GetSourceContract lets conversion code hand back the original contract
 * instead of wrapping this adapter again.
 */
using System;
using IPropertySetContract = System.AddIn.Contract.IContract; // Base type of IPropertySet is IContract
using System.AddIn.Pipeline;
using System.Reflection;

namespace Map.AddInSideAdapters {
    public class IPointContractToViewAddInAdapter : IPoint, IGeometry {


        /// <summary>
        /// The wrapped contract. All point state lives on the other side, so nothing here caches
        /// values and every read or write is a call through the contract.
        /// </summary>
        private Map.Contracts.IPointContract _contract;
        /// <summary>
        /// Held to keep the contract alive. ContractHandle acquires a lifetime token on the
        /// contract and keeps it while the handle is reachable, so the contract is not released
        /// while this adapter still calls it.
        /// </summary>
        private ContractHandle _handle;
        // Member variables for caching the adapter objects
        IGeometryEventHandlerViewToContractAddInAdapter ThemeChanged_Handler;
        IGeometryEventHandlerViewToContractAddInAdapter DataChanged_Handler;


        public event System.EventHandler<GeometryEventArgs> ThemeChanged {
            add {
                // The contract is registered only when the local list goes from empty to one
                // subscriber. For example, three subscribers cause one ThemeChangedEventAdd call,
                // and each raise from the contract then reaches all three through _ThemeChanged.
                if (this._ThemeChanged == null) {
                    this._contract.ThemeChangedEventAdd((Map.Contracts.IGeometryEventHandler)this.ThemeChanged_Handler);
                }
                this._ThemeChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Combine(this._ThemeChanged, value)));
            }
            remove {
                // The delegate is removed first and the list is tested after, so the contract
                // registration is dropped only when the last local subscriber has gone. Removing a
                // delegate that was never added leaves a null list null, so that case also reaches
                // ThemeChangedEventRemove.
                this._ThemeChanged = ((System.EventHandler<GeometryEventArgs>)(System.Delegate.Remove(this._ThemeChanged, value)));
                if (this._ThemeChanged == null) {
                    this._contract.ThemeChangedEventRemove((Map.Contracts.IGeometryEventHandler)this.ThemeChanged_Handler);
                }
            }
        }

        public event System.EventHandler<GeometryEventArgs> DataChanged {
            add {
                // Same first-subscriber and last-subscriber bridging as ThemeChanged, using
                // DataChanged_Handler.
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
        /// Looks up the dispatchers once per type; they are internal, hence NonPublic in the flags.
        /// GetMethod matches by name, so renaming a Fire_ method without changing its string here
        /// yields null, and that null is then handed to every callback object the constructor
        /// builds.
        /// </summary>
        static IPointContractToViewAddInAdapter() {
            s_ThemeChangedEventAddFire = typeof(IPointContractToViewAddInAdapter).GetMethod("Fire_ThemeChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            s_DataChangedEventAddFire = typeof(IPointContractToViewAddInAdapter).GetMethod("Fire_DataChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }


        /// <summary>
        /// The static constructor has already run, so both MethodInfo fields are set when the
        /// callback objects are built. Each callback object is given this instance and one Fire_
        /// method, pairing one contract event with one local dispatcher.
        /// </summary>
        public IPointContractToViewAddInAdapter(Map.Contracts.IPointContract contract) {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_DataChangedEventAddFire);
        }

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
                // Wraps the contract's list as an IList<IGeometry>. Both converters are passed
                // because items have to be turned contract-to-view when read and view-to-contract
                // when written.
                return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(((Map.Contracts.IGeometryContract)(this._contract)).Geometries, new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter), new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter));
            }
            // Mirror of the getter: the caller's list becomes an IListContract for the contract,
            // with the two converters in swapped order.
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Geometries = CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(value, new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter), new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter));
            }
        }

        /// <summary>
        /// Reference-typed members such as Data, GeometryFeature, ThemeFeature, BoundingBox and
        /// Layer go through their adapter class in each direction. Plain doubles, bools, Guid and
        /// string values pass straight through unchanged.
        /// </summary>
        public IDataItem Data {
            get {
                return IDataItemAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).Data);
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Data = IDataItemAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public IFeature GeometryFeature {
            get {
                return IFeatureAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).GeometryFeature);
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).GeometryFeature = IFeatureAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public IFeature ThemeFeature {
            get {
                return IFeatureAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).ThemeFeature);
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).ThemeFeature = IFeatureAddInAdapter.ViewToContractAdapter(value);
            }
        }

        /// <summary>
        /// Read-only here, like BoundingBox and HasFeature, so only a getter forwards. The view and
        /// contract enums are mapped, not cast.
        /// </summary>
        public GeometryType Type {
            get {
                return GeometryTypeAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).Type);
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
                return IBoxAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).BoundingBox);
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
                return ILayerAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).Layer);
            }
            set {
                ((Map.Contracts.IGeometryContract)(this._contract)).Layer = ILayerAddInAdapter.ViewToContractAdapter(value);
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


        /// <summary>
        /// Local subscriber lists behind the public events. They are null whenever no local
        /// subscriber remains, and the add and remove accessors rely on that to decide when to
        /// register with or unregister from the contract.
        /// </summary>
        private event System.EventHandler<GeometryEventArgs> _ThemeChanged;
        private event System.EventHandler<GeometryEventArgs> _DataChanged;

        // Contract-to-View Event Raise Dispatchers:

        internal virtual void Fire_ThemeChanged(GeometryEventArgs args) {
            // Target of the MethodInfo in s_ThemeChangedEventAddFire, which the callback object
            // was given. Raises the local event with this adapter as sender, and does nothing when
            // nobody is subscribed.
            if ((this._ThemeChanged != null)) {
                this._ThemeChanged(this, args);
            }
        }

        internal virtual void Fire_DataChanged(GeometryEventArgs args) {
            // DataChanged counterpart, reached through s_DataChangedEventAddFire.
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
            // Only the version enum is converted to its contract counterpart; tolerance passes
            // unchanged.
            return ((Map.Contracts.IGeometryContract)(this._contract)).GetGML(GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
        }

        public IDataItem GetData() {
            return IDataItemAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)(this._contract)).GetData());
        }


        // Cross-contract access to original (pre-proxy) contract:
        internal Map.Contracts.IPointContract GetSourceContract() {
            // Hands back the wrapped contract so a view-to-contract conversion can return it
            // directly instead of stacking another adapter, as IPolygonAddInAdapter does for
            // polygons.
            return _contract;
        }


    }
}
