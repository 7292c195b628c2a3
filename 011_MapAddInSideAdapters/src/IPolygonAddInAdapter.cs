/*
 * Converts polygons between the add-in's IPolygon view and the IPolygonContract used across the
 * add-in boundary, and provides the view-to-contract adapter for that conversion.
 * IPolygonAddInAdapter's two static methods are the entry points. Each returns null for null, and
 * unwraps an object that is already an adapter of the opposite direction to recover what it wraps;
 * otherwise it builds a new adapter. IPolygonViewToContractAddInAdapter forwards every contract
 * member to the wrapped view, converting values through the shared adapter classes and bridging
 * events with per-event dictionaries of wrapper delegates. Its GetSourceView is what makes the
 * unwrapping in ContractToViewAdapter work.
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
    /// <summary>
    /// Stateless holder for the two conversion directions. Going through these methods instead of
    /// constructing adapters means a round trip yields the original object rather than an adapter
    /// around an adapter.
    /// </summary>
    public class IPolygonAddInAdapter
    {
        #region ContractToViewAdapter
        internal static Map.IPolygon ContractToViewAdapter(Map.Contracts.IPolygonContract contract)
        {
            // Null maps to null, so optional polygon members stay null on both sides.
            if (contract == null) return null;
            // Unwrapping is tried only for a contract in this AppDomain; one coming from another
            // domain arrives as a proxy and is always wrapped. The type test is exact, so a
            // subclass of IPolygonViewToContractAddInAdapter is wrapped, not unwrapped. Example:
            // view V goes out as C = ViewToContractAdapter(V), and ContractToViewAdapter(C) in the
            // same domain returns V itself.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract))
                if (contract.GetType().Equals(typeof(IPolygonViewToContractAddInAdapter)))
                    return ((IPolygonViewToContractAddInAdapter)contract).GetSourceView();
            // Any other contract, local or remote, gets a fresh contract-to-view adapter on each
            // call. Two calls with the same contract therefore give two distinct view objects.
            return new IPolygonContractToViewAddInAdapter(contract);
        }
        #endregion

        #region ViewToContractAdapter
        internal static Map.Contracts.IPolygonContract ViewToContractAdapter(Map.IPolygon view)
        {
            // Same null rule as the contract direction.
            if (view == null) return null;
            // Mirror of the check above, but with no AppDomain test. A view that is itself a
            // contract-to-view adapter yields its original contract, so a contract that came in
            // and goes back out is not wrapped twice.
            if (view.GetType().Equals(typeof(IPolygonContractToViewAddInAdapter)))
                return ((IPolygonContractToViewAddInAdapter)view).GetSourceContract();
            // Otherwise a new view-to-contract adapter is built on each call, so the same view
            // passed twice gives two contract objects.
            return new IPolygonViewToContractAddInAdapter(view);
        }
        #endregion

    }
    #region IPolygonViewToContractAddInAdapter
    public class IPolygonViewToContractAddInAdapter : ContractBase, Map.Contracts.IPolygonContract
    {
        /// <summary>
        /// The wrapped polygon view; every member below reads or writes it directly.
        /// </summary>
        private Map.IPolygon _view;

        public IPolygonViewToContractAddInAdapter(Map.IPolygon view)
        {
            this._view = view;
            // The handler dictionaries are created here because the event add and remove methods
            // below use them without a null check.
            ThemeChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<Map.GeometryEventArgs>>();
            DataChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler, System.EventHandler<Map.GeometryEventArgs>>();
        }
        #region IPolygonContract (view to contract adapter)
        /// <summary>
        /// Description: Shapes
        /// Side: Both
        /// </summary>
        public System.AddIn.Contract.IListContract<Map.Contracts.IShapeContract> Shapes
        {
            get
            {
                // Getter only, so callers can reach the shape list but not replace it through this
                // adapter. Items go through the shape adapter: view to contract as they are read
                // out, contract to view when stored through the list.
                return CollectionAdapters.ToIListContract<Map.IShape, Map.Contracts.IShapeContract>(this._view.Shapes, new Converter<Map.IShape, Map.Contracts.IShapeContract>(IShapeAddInAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IShapeContract, Map.IShape>(IShapeAddInAdapter.ContractToViewAdapter));
            }
        }
        /// <summary>
        /// Description: Area
        /// Side: Both
        /// </summary>
        public double Area
        {
            get
            {
                // Read from the view on each access; nothing is cached here, so the value follows
                // any change to the view's shapes.
                return this._view.Area;
            }
        }
        /// <summary>
        /// Description: Geometries
        /// Side: Both
        /// </summary>
        public System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Geometries
        {
            get
            {
                // Geometry items use the geometry adapter pair, wrapped as an IListContract for
                // the other side.
                return CollectionAdapters.ToIListContract<Map.IGeometry, Map.Contracts.IGeometryContract>(this._view.Geometries, new Converter<Map.IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract, Map.IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter));
            }
            set
            {
                // An incoming contract list is turned into a view list before assignment.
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
                // Data goes view to contract when read and contract to view when written.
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
                // The view enum is mapped to the separate contract enum, not cast.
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
                // Read-only; the box is converted to its contract form each time it is read.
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
                // Layer crosses through ILayerAddInAdapter in both directions, so an unwrapping
                // step like the polygon one can apply there too.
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
            // The contract handler is wrapped so that its Handler method can serve as an
            // EventHandler on the view's ThemeChanged event.
            System.EventHandler<Map.GeometryEventArgs> local = new System.EventHandler<Map.GeometryEventArgs>(new Map.AddInSideAdapters.IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler);
            this._view.ThemeChanged += local;
            // Kept so the remove call can detach this exact delegate; a newly built one would
            // point at a different wrapper and would not match. Re-adding a handler overwrites its
            // entry instead of throwing.
            ThemeChanged_handlers[handler] = local;
        }
        /// <summary>
        /// Description: ThemeChanged
        /// Side: Both
        /// </summary>
        public virtual void ThemeChangedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            System.EventHandler<Map.GeometryEventArgs> local;
            // Unknown handlers are ignored. Dropping the entry first means a second remove for the
            // same handler finds nothing and does nothing.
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
            // DataChanged uses its own dictionary, independent of the theme one, with the same
            // wrapping scheme.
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
            // Only a delegate recorded by DataChangedEventAdd is detached.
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
            // Only the version enum needs mapping; tolerance crosses unchanged.
            return this._view.GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance);
        }
        /// <summary>
        /// Description: GetData
        /// Side: Both
        /// </summary>
        public virtual Map.Contracts.IDataItemContract GetData()
        {
            // A fresh contract wrapper is built from the view's result on each call.
            return IDataItemAddInAdapter.ViewToContractAdapter(this._view.GetData());
        }
        #endregion

        #region IPolygonViewToContractAddInAdapter helper methods
        /// <summary>
        /// Called by IPolygonAddInAdapter.ContractToViewAdapter to recover the original view when
        /// it is handed one of these adapters from the same AppDomain.
        /// </summary>
        internal Map.IPolygon GetSourceView()
        {
            return this._view;
        }
        #endregion
        /// <summary>
        /// Each dictionary maps a registered contract handler to the delegate currently subscribed
        /// on the corresponding view event.
        /// </summary>
        private System.Collections.Generic.Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> ThemeChanged_handlers;
        private System.Collections.Generic.Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> DataChanged_handlers;
    }
    #endregion

}
