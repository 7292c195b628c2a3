/*
 * Exposes an add-in-side IPoint view as an IPointContract that can be handed across the add-in
 * boundary. Each contract member forwards to the wrapped view. Contract types are converted to
 * view types on the way in, and view types to contract types on the way out, through the shared
 * adapter classes. Event registration is translated by wrapping each contract-side handler in a
 * delegate, subscribing that delegate to the view's event, and remembering it in a per-event
 * dictionary so the same delegate can be unsubscribed later. ContractBase supplies the IContract
 * lifetime handling. GetSourceView lets conversion code recover the original view.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Policy;
using System.Collections.Generic;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    #region IPointViewToContractAddInAdapter
    public class IPointViewToContractAddInAdapter : ContractBase, Map.Contracts.IPointContract
    {
        /// <summary>
        /// The wrapped view. This adapter keeps no point state of its own.
        /// </summary>
        private Map.IPoint _view;

        public IPointViewToContractAddInAdapter(Map.IPoint view)
        {
            this._view = view;
            // Both dictionaries must exist before any event add or remove call, since those
            // methods index them with no null check.
            ThemeChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<Map.GeometryEventArgs>>();
            DataChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<Map.GeometryEventArgs>>();
        }
        #region IPointContract (view to contract adapter)
        /// <summary>
        /// Description: X
        /// Side: Both
        /// </summary>
        public double X
        {
            get
            {
                // Coordinates are plain doubles and cross in both directions with no conversion.
                return this._view.X;
            }
            set
            {
                this._view.X = value;
            }
        }
        /// <summary>
        /// Description: Y
        /// Side: Both
        /// </summary>
        public double Y
        {
            get
            {
                return this._view.Y;
            }
            set
            {
                this._view.Y = value;
            }
        }
        /// <summary>
        /// Description: Z
        /// Side: Both
        /// </summary>
        public double Z
        {
            get
            {
                return this._view.Z;
            }
            set
            {
                this._view.Z = value;
            }
        }
        /// <summary>
        /// Description: Geometries
        /// Side: Both
        /// </summary>
        public IListContract<Map.Contracts.IGeometryContract> Geometries
        {
            get
            {
                // The view's list is wrapped as an IListContract. ViewToContractAdapter converts
                // items handed out, and ContractToViewAdapter converts items stored through the
                // contract list.
                return CollectionAdapters.ToIListContract<Map.IGeometry, Map.Contracts.IGeometryContract>(this._view.Geometries, new Converter<Map.IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract, Map.IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter));
            }
            set
            {
                // Reverse direction: an incoming contract list becomes a view list before it is
                // assigned to the view.
                this._view.Geometries = CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(value, new Converter<Map.Contracts.IGeometryContract, Map.IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter), new Converter<Map.IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter));
            }
        }
        /// <summary>
        /// Description: Data
        /// Side: Both
        /// </summary>
        public Map.Contracts.IDataItemContract Data
        {
            get
            {
                // Conversion runs opposite to the contract-to-view adapter: view to contract on
                // get, contract to view on set.
                return IDataItemAddInAdapter.ViewToContractAdapter(this._view.Data);
            }
            set
            {
                this._view.Data = IDataItemAddInAdapter.ContractToViewAdapter(value);
            }
        }
        /// <summary>
        /// Description: GeometryFeature
        /// Side: Both
        /// </summary>
        public Map.Contracts.IFeatureContract GeometryFeature
        {
            get
            {
                return IFeatureAddInAdapter.ViewToContractAdapter(this._view.GeometryFeature);
            }
            set
            {
                this._view.GeometryFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
            }
        }
        /// <summary>
        /// Description: ThemeFeature
        /// Side: Both
        /// </summary>
        public Map.Contracts.IFeatureContract ThemeFeature
        {
            get
            {
                return IFeatureAddInAdapter.ViewToContractAdapter(this._view.ThemeFeature);
            }
            set
            {
                this._view.ThemeFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
            }
        }
        /// <summary>
        /// Description: Type
        /// Side: Both
        /// </summary>
        public Map.Contracts.GeometryType Type
        {
            get
            {
                // Map.GeometryType and Map.Contracts.GeometryType are separate types, so the value
                // is mapped through GeometryTypeAddInAdapter rather than cast.
                return GeometryTypeAddInAdapter.ViewToContractAdapter(this._view.Type);
            }
        }
        /// <summary>
        /// Description: IsSelected
        /// Side: Both
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._view.IsSelected;
            }
            set
            {
                this._view.IsSelected = value;
            }
        }
        /// <summary>
        /// Description: UseTheme
        /// Side: Both
        /// </summary>
        public bool UseTheme
        {
            get
            {
                return this._view.UseTheme;
            }
            set
            {
                this._view.UseTheme = value;
            }
        }
        /// <summary>
        /// Description: BoundingBox
        /// Side: Both
        /// </summary>
        public Map.Contracts.IBoxContract BoundingBox
        {
            get
            {
                return IBoxAddInAdapter.ViewToContractAdapter(this._view.BoundingBox);
            }
        }
        /// <summary>
        /// Description: ID
        /// Side: Both
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return this._view.ID;
            }
            set
            {
                this._view.ID = value;
            }
        }
        /// <summary>
        /// Description: Visible
        /// Side: Both
        /// </summary>
        public bool Visible
        {
            get
            {
                return this._view.Visible;
            }
            set
            {
                this._view.Visible = value;
            }
        }
        /// <summary>
        /// Description: HasFeature
        /// Side: Both
        /// </summary>
        public bool HasFeature
        {
            get
            {
                return this._view.HasFeature;
            }
        }
        /// <summary>
        /// Description: Layer
        /// Side: Both
        /// </summary>
        public Map.Contracts.ILayerContract Layer
        {
            get
            {
                return ILayerAddInAdapter.ViewToContractAdapter(this._view.Layer);
            }
            set
            {
                this._view.Layer = ILayerAddInAdapter.ContractToViewAdapter(value);
            }
        }
        /// <summary>
        /// Description: IsTransient
        /// Side: Both
        /// </summary>
        public bool IsTransient
        {
            get
            {
                return this._view.IsTransient;
            }
            set
            {
                this._view.IsTransient = value;
            }
        }
        /// <summary>
        /// Description: NativeID
        /// Side: Both
        /// </summary>
        public string NativeID
        {
            get
            {
                return this._view.NativeID;
            }
            set
            {
                this._view.NativeID = value;
            }
        }
        /// <summary>
        /// Description: ThemeChanged
        /// Side: Both
        /// </summary>
        public virtual void ThemeChangedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {
            // A contract handler cannot be attached to a view event directly. It is wrapped in an
            // IGeometryEventHandlerContractToViewAddInAdapter, and that object's Handler method
            // becomes the EventHandler delegate.
            System.EventHandler<Map.GeometryEventArgs> local = new System.EventHandler<Map.GeometryEventArgs>(new Map.AddInSideAdapters.IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler);
            this._view.ThemeChanged += local;
            // The delegate is stored because unsubscribing needs this exact instance. A delegate
            // built later would target a new wrapper object and compare unequal, so -= would not
            // match it. Indexer assignment means adding the same handler again does not throw; the
            // dictionary then keeps only the newest delegate for that handler.
            ThemeChanged_handlers[handler] = local;
        }
        /// <summary>
        /// Description: ThemeChanged
        /// Side: Both
        /// </summary>
        public virtual void ThemeChangedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            System.EventHandler<Map.GeometryEventArgs> local;
            // A handler that was never added, or was already removed, is ignored. The entry is
            // dropped before unsubscribing, so one add followed by two removes unsubscribes only
            // once.
            if (ThemeChanged_handlers.TryGetValue(handler, out local))
            {
                ThemeChanged_handlers.Remove(handler);
                this._view.ThemeChanged -= local;
            }
        }
        /// <summary>
        /// Description: DataChanged
        /// Side: Both
        /// </summary>
        public virtual void DataChangedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {
            // Same wrapping and bookkeeping as ThemeChangedEventAdd, but kept in
            // DataChanged_handlers. The two events never share entries, so one contract handler
            // can be registered on both events at once.
            System.EventHandler<Map.GeometryEventArgs> local = new System.EventHandler<Map.GeometryEventArgs>(new Map.AddInSideAdapters.IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler);
            this._view.DataChanged += local;
            DataChanged_handlers[handler] = local;
        }
        /// <summary>
        /// Description: DataChanged
        /// Side: Both
        /// </summary>
        public virtual void DataChangedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            System.EventHandler<Map.GeometryEventArgs> local;
            // Only a delegate recorded by DataChangedEventAdd is detached; unknown handlers fall
            // through silently.
            if (DataChanged_handlers.TryGetValue(handler, out local))
            {
                DataChanged_handlers.Remove(handler);
                this._view.DataChanged -= local;
            }
        }
        /// <summary>
        /// Description: ClearTheme
        /// Side: Both
        /// </summary>
        public virtual void ClearTheme()
        {
            this._view.ClearTheme();
        }
        /// <summary>
        /// Description: UpdateData
        /// Side: Both
        /// </summary>
        public virtual void UpdateData()
        {
            this._view.UpdateData();
        }
        /// <summary>
        /// Description: GetGML
        /// Side: Both
        /// </summary>
        public virtual string GetGML(Map.Contracts.GMLversion version,double tolerance)
        {
            // The contract version enum is mapped to the view enum; tolerance is passed through as
            // is.
            return this._view.GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance);
        }
        /// <summary>
        /// Description: GetData
        /// Side: Both
        /// </summary>
        public virtual Map.Contracts.IDataItemContract GetData()
        {
            // The view's result is wrapped as a contract on every call.
            return IDataItemAddInAdapter.ViewToContractAdapter(this._view.GetData());
        }
        #endregion

        #region IPointViewToContractAddInAdapter helper methods
        /// <summary>
        /// Returns the wrapped view so that a contract-to-view conversion in the same AppDomain can
        /// return it directly, as IPolygonAddInAdapter.ContractToViewAdapter does for its polygon
        /// counterpart.
        /// </summary>
        internal Map.IPoint GetSourceView()
        {
            return this._view;
        }
        #endregion
        /// <summary>
        /// Each maps a registered contract handler to the delegate subscribed on the view's event.
        /// Keys are compared with the handler's own Equals and GetHashCode.
        /// </summary>
        private System.Collections.Generic.Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> ThemeChanged_handlers;
        private System.Collections.Generic.Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> DataChanged_handlers;
    }
    #endregion

}
