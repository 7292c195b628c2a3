using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.AddInSideAdapters {
    /// <summary>
    /// Exposes a host IShape to add-ins as both IShapeContract and IGeometryContract, and forwards
    /// the add-in's event registrations to the host events.
    /// </summary>
    public class IShapeViewToContractAddInAdapter : ContractBase, IShapeContract, IGeometryContract {

        private IShape _view;
        /// <summary>
        /// Initializes a new instance of the <see cref="IShapeViewToContractAddInAdapter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public IShapeViewToContractAddInAdapter(IShape view)  {
            _view = view;
            // These maps remember which host delegate was made for each add-in handler, so removal
            // can detach that same delegate.
            ThemeChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
            DataChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
        }

        public bool IsOuterBoundary
        {
            get
            {
                return _view.IsOuterBoundary;
            }
        }
        
        public double Area
        {
            get
            {
                return _view.Area;
            }
        }
        
        public IListContract<IPointContract> Points
        {
            get
            {
                return CollectionAdapters.ToIListContract(_view.Points, IPointAddInAdapter.ViewToContractAdapter, IPointAddInAdapter.ContractToViewAdapter);
            }
        }
        
        public new IListContract<IGeometryContract> Geometries
        {
            get
            {
                return CollectionAdapters.ToIListContract(((IGeometry)_view).Geometries, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
            }
            set
            {
                ((IGeometry)_view).Geometries = CollectionAdapters.ToIList(value, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
            }
        }
        
        public new IDataItemContract Data
        {
            get
            {
                return IDataItemAddInAdapter.ViewToContractAdapter(((IGeometry)_view).Data);
            }
            set
            {
                ((IGeometry)_view).Data = IDataItemAddInAdapter.ContractToViewAdapter(value);
            }
        }
        
        public new IFeatureContract GeometryFeature
        {
            get
            {
                return IFeatureAddInAdapter.ViewToContractAdapter(((IGeometry)_view).GeometryFeature);
            }
            set
            {
                ((IGeometry)_view).GeometryFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
            }
        }
        
        public new IFeatureContract ThemeFeature
        {
            get
            {
                return IFeatureAddInAdapter.ViewToContractAdapter(((IGeometry)_view).ThemeFeature);
            }
            set
            {
                ((IGeometry)_view).ThemeFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
            }
        }
        
        public new Map.Contracts.GeometryType Type
        {
            get
            {
                return GeometryTypeAddInAdapter.ViewToContractAdapter(((IGeometry)_view).Type);
            }
        }
        
        public new bool IsSelected
        {
            get
            {
                return ((IGeometry)_view).IsSelected;
            }
            set
            {
                ((IGeometry)_view).IsSelected = value;
            }
        }
        
        public new bool UseTheme
        {
            get
            {
                return ((IGeometry)_view).UseTheme;
            }
            set
            {
                ((IGeometry)_view).UseTheme = value;
            }
        }
        
        public IBoxContract BoundingBox
        {
            get
            {
                return IBoxAddInAdapter.ViewToContractAdapter(((IGeometry)_view).BoundingBox);
            }
        }
        
        public new Guid ID
        {
            get
            {
                return ((IGeometry)_view).ID;
            }
            set
            {
                ((IGeometry)_view).ID = value;
            }
        }
        
        public new bool Visible
        {
            get
            {
                return ((IGeometry)_view).Visible;
            }
            set
            {
                ((IGeometry)_view).Visible = value;
            }
        }
        
        public new bool HasFeature
        {
            get
            {
                return ((IGeometry)_view).HasFeature;
            }
        }
        
        public new ILayerContract Layer
        {
            get
            {
                return ILayerAddInAdapter.ViewToContractAdapter(((IGeometry)_view).Layer);
            }
            set
            {
                ((IGeometry)_view).Layer = ILayerAddInAdapter.ContractToViewAdapter(value);
            }
        }
        
        public new bool IsTransient
        {
            get
            {
                return ((IGeometry)_view).IsTransient;
            }
            set
            {
                ((IGeometry)_view).IsTransient = value;
            }
        }

        public new string NativeID
        {
            get
            {
                return ((IGeometry)_view).NativeID;
            }
            set
            {
                ((IGeometry)_view).NativeID = value;
            }
        }

        Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> ThemeChanged_handlers;

        /// <summary>
        /// ThemeChanged event add.
        /// </summary>
        /// <param name="handler">The ThemeChanged event handler.</param>
        /// <remarks>
        /// This event add method can be overridden if the add-in author needs to know when event handlers are registered.
        /// He/she would use this method to perform any extra work or per-handler event handler registration when 
        /// a Fire_ThemeChanged method is used. For example, to cache the event registrations so that they can be used later. 
        /// If do this you will need to override the event remove as well.
        /// </remarks>
        public virtual void ThemeChangedEventAdd(IGeometryEventHandler handler) {
            // A new adapter delegate is made per call; it is the dictionary entry that lets Remove
            // find it again.
            EventHandler<GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
            _view.ThemeChanged += eh;
            // Adding the same handler twice subscribes twice but keeps only the last delegate, so
            // one removal leaves the earlier subscription attached.
            ThemeChanged_handlers[handler] = eh;
        }

        /// <summary>
        /// ThemeChanged event remove.
        /// </summary>
        /// <param name="handler">The ThemeChanged event handler.</param>
        /// <remarks>
        /// This event remove method can be overridden if the add-in author needs to know when event handlers are unregistered. 
        /// He/she would use this method to perform any extra work or per-handler event handler unregistrations when 
        /// a Fire_ThemeChanged method is used. For example, to clean-up the cached handlers. If you do this you will need to override the event add 
        /// as well.
        /// </remarks>
        public virtual void ThemeChangedEventRemove(IGeometryEventHandler handler) {
            EventHandler<GeometryEventArgs> eh;
            // Removing a handler that was never added, or was already removed, is silently
            // ignored.
            if (ThemeChanged_handlers.TryGetValue(handler, out eh)) {
                ThemeChanged_handlers.Remove(handler);            
                _view.ThemeChanged -= eh;
            }
        }

        Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> DataChanged_handlers;

        /// <summary>
        /// DataChanged event add.
        /// </summary>
        /// <param name="handler">The DataChanged event handler.</param>
        /// <remarks>
        /// This event add method can be overridden if the add-in author needs to know when event handlers are registered.
        /// He/she would use this method to perform any extra work or per-handler event handler registration when 
        /// a Fire_DataChanged method is used. For example, to cache the event registrations so that they can be used later. 
        /// If do this you will need to override the event remove as well.
        /// </remarks>
        public virtual void DataChangedEventAdd(IGeometryEventHandler handler) {
            // Same pattern as ThemeChangedEventAdd: the delegate stored here is the one detached
            // on removal.
            EventHandler<GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
            _view.DataChanged += eh;
            // A repeated add of the same handler overwrites the stored delegate, leaving the first
            // subscription unreachable for removal.
            DataChanged_handlers[handler] = eh;
        }

        /// <summary>
        /// DataChanged event remove.
        /// </summary>
        /// <param name="handler">The DataChanged event handler.</param>
        /// <remarks>
        /// This event remove method can be overridden if the add-in author needs to know when event handlers are unregistered. 
        /// He/she would use this method to perform any extra work or per-handler event handler unregistrations when 
        /// a Fire_DataChanged method is used. For example, to clean-up the cached handlers. If you do this you will need to override the event add 
        /// as well.
        /// </remarks>
        public virtual void DataChangedEventRemove(IGeometryEventHandler handler) {
            EventHandler<GeometryEventArgs> eh;
            // An unknown handler is ignored, so a second removal does nothing.
            if (DataChanged_handlers.TryGetValue(handler, out eh)) {
                DataChanged_handlers.Remove(handler);            
                _view.DataChanged -= eh;
            }
        }

        public virtual void ClearTheme()
        {
            ((IGeometry)_view).ClearTheme();
        }

        public virtual void UpdateData()
        {
            ((IGeometry)_view).UpdateData();
        }

        public virtual string GetGML(Map.Contracts.GMLversion version, double tolerance)
        {
            return ((IGeometry)_view).GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance);
        }

        public virtual IDataItemContract GetData()
        {
            return IDataItemAddInAdapter.ViewToContractAdapter(((IGeometry)_view).GetData());
        }

        // this method is used by the host-side adapter that uses this view-to-contract adapter
        internal IShape GetSourceView() {
            return _view;
        }
    }
}
