/*
 * Exposes a host-side IMultiLine view as an IMultiLineContract so it can cross the add-in
 * pipeline. Properties and methods forward to the view, converting values with each host adapter's
 * ViewToContractAdapter going out and its ContractToViewAdapter coming in. For events, each
 * contract-side handler given to an EventAdd method is wrapped in a view delegate and subscribed
 * to the view. Two dictionaries record which delegate belongs to which handler, so the matching
 * EventRemove can unsubscribe it. GetSourceView lets IMultiLineHostAdapter return the original
 * view rather than wrapping it again.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters {
    /// <summary>
    /// Deriving from ContractBase supplies the IContract members, including lifetime-token
    /// handling, and makes the object marshalable across app domains.
    /// </summary>
    [HostAdapterAttribute()]
    public class IMultiLineViewToContractHostAdapter : ContractBase, Map.Contracts.IMultiLineContract {

        /// <summary>
        /// The wrapped view; it is set in the constructor and never replaced.
        /// </summary>
        private IMultiLine _view;


        /// <summary>
        /// Storage for References to View-side SourceEventHandler object
        /// </summary>
        System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> ThemeChanged_handlers;
        /// <summary>
        /// There is one map per event. Keys are the handler objects passed to EventAdd, and values
        /// are the view delegates subscribed for them. A fresh delegate is built on every add, so
        /// the handler alone could not unsubscribe anything.
        /// </summary>
        System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>> DataChanged_handlers;



        public IMultiLineViewToContractHostAdapter(IMultiLine view) {
            this._view = view;
            ThemeChanged_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>>();
            DataChanged_handlers = new System.Collections.Generic.Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<GeometryEventArgs>>();
        }

        public System.AddIn.Contract.IListContract<Map.Contracts.ILineContract> Lines {
            get {
                // The view's list of ILine items is wrapped for the contract side. The
                // view-to-contract converter maps items read out, and the reverse converter maps
                // items written in.
                return CollectionAdapters.ToIListContract<ILine, Map.Contracts.ILineContract>(this._view.Lines, new System.Converter<ILine, Map.Contracts.ILineContract>(ILineHostAdapter.ViewToContractAdapter), new System.Converter<Map.Contracts.ILineContract, ILine>(ILineHostAdapter.ContractToViewAdapter));
            }
        }

        public System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Geometries {
            get {
                // The view is cast to IGeometry for the members shared by all geometries; Lines
                // above comes from IMultiLine directly.
                return CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(((IGeometry)(this._view)).Geometries, new System.Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new System.Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
            }
            // The incoming IListContract is wrapped as an IList of IGeometry before it is stored
            // on the view.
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
                // This property is read-only, and GeometryTypeHostAdapter maps the view enum to
                // the contract enum.
                return GeometryTypeHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).Type);
            }
        }

        public bool IsSelected {
            get {
                // bool, Guid and string members like this one cross without conversion.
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
            // A new IGeometryEventHandlerContractToViewHostAdapter is made on each call, and its
            // Handler method becomes the delegate subscribed to the view.
            System.EventHandler<GeometryEventArgs> view_handler = new System.EventHandler<GeometryEventArgs>(new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler);
            this._view.ThemeChanged += view_handler;
            // The entry is stored through the indexer, so adding a handler that is already a key
            // replaces its entry instead of throwing.
            ThemeChanged_handlers[handler] = view_handler;
        }

        public virtual void ThemeChangedEventRemove(Map.Contracts.IGeometryEventHandler handler) {
            System.EventHandler<GeometryEventArgs> view_handler;
            // A handler that was never added, or was already removed, is ignored. Otherwise the
            // map entry is dropped and the stored delegate is unsubscribed from the view.
            if (ThemeChanged_handlers.TryGetValue(handler, out view_handler)) {
                ThemeChanged_handlers.Remove(handler);
                this._view.ThemeChanged -= view_handler;
            }
        }

        public virtual void DataChangedEventAdd(Map.Contracts.IGeometryEventHandler handler) {
            // Uses the same scheme as ThemeChangedEventAdd, with the view's DataChanged event and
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
            // The contract GML version is mapped to the view enum, and tolerance is passed through
            // untouched.
            return ((IGeometry)(this._view)).GetGML(GMLversionHostAdapter.ContractToViewAdapter(version), tolerance);
        }

        public virtual Map.Contracts.IDataItemContract GetData() {
            return IDataItemHostAdapter.ViewToContractAdapter(((IGeometry)(this._view)).GetData());
        }


        // Cross-contract access to original (pre-proxy) contract:
        internal IMultiLine GetSourceView() {
            // IMultiLineHostAdapter.ContractToViewAdapter calls this when it meets a local
            // instance of this adapter. A view that left the host as a contract then comes back as
            // the same view object.
            return this._view;
        }


    }
}
