/*
 * Lets a host-side IMultiPolygon cross the add-in pipeline as an IMultiPolygonContract. Each
 * contract member forwards to the view, converting values view-to-contract on the way out and
 * contract-to-view on the way in. Event subscriptions from the contract side are turned into view
 * delegates, each built around an IGeometryEventHandlerContractToViewHostAdapter, and kept in
 * per-event dictionaries. Keeping them lets a later remove call unsubscribe the same delegate.
 * GetSourceView lets IMultiPolygonHostAdapter recover the original view instead of adding another
 * layer.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters {
    /// <summary>
    /// ContractBase provides the IContract members, including lifetime tokens, and the ability to
    /// be marshaled across app domains.
    /// </summary>
    [HostAdapterAttribute()]
    public class IMultiPolygonViewToContractHostAdapter : ContractBase, Map.Contracts.IMultiPolygonContract {

        /// <summary>
        /// The view every member forwards to; it is assigned once in the constructor.
        /// </summary>
        private IMultiPolygon _view;


        /// <summary>
        /// Storage for References to View-side SourceEventHandler object
        /// </summary>
        System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> ThemeChanged_handlers;
        /// <summary>
        /// Keys are the contract-side handlers and values are the view delegates subscribed for
        /// them. Each add creates a new delegate, so the remove methods need this map to find the
        /// right one.
        /// </summary>
        System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> DataChanged_handlers;



        public IMultiPolygonViewToContractHostAdapter(IMultiPolygon view) {
            this._view = view;
            ThemeChanged_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>>();
            DataChanged_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>>();
        }

        public System.AddIn.Contract.IListContract<Map.Contracts.IPolygonContract> Polygons {
            get {
                // The view's IPolygon list is exposed as an IListContract, with
                // IPolygonHostAdapter converting items in both directions.
                return CollectionAdapters.ToIListContract<IPolygon, Map.Contracts.IPolygonContract>(this._view.Polygons, new System.Converter<IPolygon, Map.Contracts.IPolygonContract>(IPolygonHostAdapter.ViewToContractAdapter), new System.Converter<Map.Contracts.IPolygonContract, IPolygon>(IPolygonHostAdapter.ContractToViewAdapter));
            }
        }

        public System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Geometries {
            get {
                // Shared geometry members are read through the IGeometry cast of the view.
                return CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(((IGeometry)(this._view)).Geometries, new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
            }
            // The incoming contract list is wrapped as an IList of IGeometry before it is handed
            // to the view.
            set {
                ((IGeometry)(this._view)).Geometries = CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(value, new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter), new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter));
            }
        }

        public Map.Contracts.IDataItemContract Data {
            get {
                return IDataItemHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).Data);
            }
            set {
                ((IGeometry)(this._view)).Data = IDataItemHostAdapter.ContractToViewAdapter(value);
            }
        }

        public Map.Contracts.IFeatureContract GeometryFeature {
            get {
                return IFeatureHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).GeometryFeature);
            }
            set {
                ((IGeometry)(this._view)).GeometryFeature = IFeatureHostAdapter.ContractToViewAdapter(value);
            }
        }

        public Map.Contracts.IFeatureContract ThemeFeature {
            get {
                return IFeatureHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).ThemeFeature);
            }
            set {
                ((IGeometry)(this._view)).ThemeFeature = IFeatureHostAdapter.ContractToViewAdapter(value);
            }
        }

        public Map.Contracts.GeometryType Type {
            get {
                return GeometryTypeHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).Type);
            }
        }

        public bool IsSelected {
            get {
                // bool, Guid and string members like this pass straight through.
                return ((IGeometry)(this._view)).IsSelected;
            }
            set {
                ((IGeometry)(this._view)).IsSelected = value;
            }
        }

        public bool UseTheme {
            get {
                return ((IGeometry)(this._view)).UseTheme;
            }
            set {
                ((IGeometry)(this._view)).UseTheme = value;
            }
        }

        public Map.Contracts.IBoxContract BoundingBox {
            get {
                return IBoxHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).BoundingBox);
            }
        }

        public System.Guid ID {
            get {
                return ((IGeometry)(this._view)).ID;
            }
            set {
                ((IGeometry)(this._view)).ID = value;
            }
        }

        public bool Visible {
            get {
                return ((IGeometry)(this._view)).Visible;
            }
            set {
                ((IGeometry)(this._view)).Visible = value;
            }
        }

        public bool HasFeature {
            get {
                return ((IGeometry)(this._view)).HasFeature;
            }
        }

        public Map.Contracts.ILayerContract Layer {
            get {
                return ILayerHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).Layer);
            }
            set {
                ((IGeometry)(this._view)).Layer = ILayerHostAdapter.ContractToViewAdapter(value);
            }
        }

        public bool IsTransient {
            get {
                return ((IGeometry)(this._view)).IsTransient;
            }
            set {
                ((IGeometry)(this._view)).IsTransient = value;
            }
        }

        public string NativeID {
            get {
                return ((IGeometry)(this._view)).NativeID;
            }
            set {
                ((IGeometry)(this._view)).NativeID = value;
            }
        }


        public virtual void ThemeChangedEventAdd(Map.Contracts.IGeometryEventHandler handler) {
            // Each call builds a fresh contract-to-view handler adapter and subscribes its Handler
            // method to the view.
            System.EventHandler<GeometryEventArgs> view_handler = new System.EventHandler<GeometryEventArgs>(new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler);
            this._view.ThemeChanged += view_handler;
            // The delegate is stored through the indexer, so a handler that is already a key has
            // its stored delegate replaced rather than causing an exception.
            ThemeChanged_handlers[handler] = view_handler;
        }

        public virtual void ThemeChangedEventRemove(Map.Contracts.IGeometryEventHandler handler) {
            System.EventHandler<GeometryEventArgs> view_handler;
            // An unknown handler is ignored. Otherwise its entry is removed and the recorded
            // delegate is taken off the view's event.
            if (ThemeChanged_handlers.TryGetValue(handler, out view_handler)) {
                ThemeChanged_handlers.Remove(handler);
                this._view.ThemeChanged -= view_handler;
            }
        }

        public virtual void DataChangedEventAdd(Map.Contracts.IGeometryEventHandler handler) {
            // Mirrors ThemeChangedEventAdd for the view's DataChanged event and
            // DataChanged_handlers.
            System.EventHandler<GeometryEventArgs> view_handler = new System.EventHandler<GeometryEventArgs>(new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler);
            this._view.DataChanged += view_handler;
            DataChanged_handlers[handler] = view_handler;
        }

        public virtual void DataChangedEventRemove(Map.Contracts.IGeometryEventHandler handler) {
            System.EventHandler<GeometryEventArgs> view_handler;
            if (DataChanged_handlers.TryGetValue(handler, out view_handler)) {
                DataChanged_handlers.Remove(handler);
                this._view.DataChanged -= view_handler;
            }
        }


        public virtual void ClearTheme() {
            ((IGeometry)(this._view)).ClearTheme();
        }

        public virtual void UpdateData() {
            ((IGeometry)(this._view)).UpdateData();
        }

        public virtual string GetGML(Map.Contracts.GMLversion version, double tolerance) {
            // The contract version enum is mapped to the view enum, and tolerance is unchanged.
            return ((IGeometry)(this._view)).GetGML(GMLversionHostAdapter.ContractToViewAdapter(version), tolerance);
        }

        public virtual Map.Contracts.IDataItemContract GetData() {
            return IDataItemHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).GetData());
        }


        // Cross-contract access to original (pre-proxy) contract:
        internal IMultiPolygon GetSourceView() {
            // IMultiPolygonHostAdapter.ContractToViewAdapter calls this for a local instance,
            // returning the original view instead of wrapping this adapter.
            return this._view;
        }


    }
}
