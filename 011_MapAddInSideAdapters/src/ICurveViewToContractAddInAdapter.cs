/*
 * Presents an add-in's Map.ICurve as an ICurveContract so it can be passed to the other side of
 * the pipeline. Every member forwards to the view, converting values through the static converter
 * classes on each access, and the IGeometry members reach the view through a cast to
 * Map.IGeometry. For the ThemeChanged and DataChanged events it keeps a map from each contract
 * handler to the view delegate subscribed for it, which is how a remove call finds the delegate to
 * detach. ICurveAddInAdapter creates these adapters and unwraps them again through GetSourceView.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using System.AddIn.Contract;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class ICurveViewToContractAddInAdapter : ContractBase, Map.Contracts.ICurveContract
    {
        /// <summary>
        /// The wrapped curve is set once and returned unchanged by GetSourceView.
        /// </summary>
        Map.ICurve _view;

        public ICurveViewToContractAddInAdapter(Map.ICurve view)
        {
            _view = view;
            // Both maps are created here because the event methods use them without null checks.
            ThemeChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>>();
            DataChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>>();
        }

        #region ICurveContract Members

        public IListContract<Map.Contracts.IPointContract> Points
        {
            get
            {
                // Points is read-only on the contract, but the returned list contract wraps the
                // view's list and converts items in both directions.
                return CollectionAdapters.ToIListContract(_view.Points, IPointAddInAdapter.ViewToContractAdapter, IPointAddInAdapter.ContractToViewAdapter);
            }
        }

        #endregion

        #region IGeometryContract Members

        public System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Geometries
        {
            get
            {
                // The view's list is wrapped rather than copied; items are converted to contracts
                // on read and back to views on write.
                return CollectionAdapters.ToIListContract(((Map.IGeometry)_view).Geometries, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
            }
            // The setter wraps the incoming list contract as a view list and assigns that to the
            // view.
            set
            {
                ((Map.IGeometry)_view).Geometries = CollectionAdapters.ToIList(value, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
            }
        }

        public Map.Contracts.IDataItemContract Data
        {
            get
            {
                return IDataItemAddInAdapter.ViewToContractAdapter(((Map.IGeometry)_view).Data);
            }
            set
            {
                ((Map.IGeometry)_view).Data = IDataItemAddInAdapter.ContractToViewAdapter(value);
            }
        }

        public Map.Contracts.IFeatureContract GeometryFeature
        {
            get
            {
                return IFeatureAddInAdapter.ViewToContractAdapter(((Map.IGeometry)_view).GeometryFeature);
            }
            set
            {
                ((Map.IGeometry)_view).GeometryFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
            }
        }

        public Map.Contracts.IFeatureContract ThemeFeature
        {
            get
            {
                return IFeatureAddInAdapter.ViewToContractAdapter(((Map.IGeometry)_view).ThemeFeature);
            }
            set
            {
                ((Map.IGeometry)_view).ThemeFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
            }
        }

        public Map.Contracts.GeometryType Type
        {
            get
            {
                // Type and BoundingBox have getters only, so the contract side cannot set them.
                return GeometryTypeAddInAdapter.ViewToContractAdapter(((Map.IGeometry)_view).Type);
            }
        }

        public bool IsSelected
        {
            get
            {
                return ((Map.IGeometry)_view).IsSelected;
            }
            set
            {
                ((Map.IGeometry)_view).IsSelected = value;
            }
        }

        public bool UseTheme
        {
            get
            {
                return ((Map.IGeometry)_view).UseTheme;
            }
            set
            {
                ((Map.IGeometry)_view).UseTheme = value;
            }
        }

        public Map.Contracts.IBoxContract BoundingBox
        {
            get
            {
                return IBoxAddInAdapter.ViewToContractAdapter(((Map.IGeometry)_view).BoundingBox);
            }
        }

        public Guid ID
        {
            get
            {
                return ((Map.IGeometry)_view).ID;
            }
            set
            {
                ((Map.IGeometry)_view).ID = value;
            }
        }

        public bool Visible
        {
            get
            {
                return ((Map.IGeometry)_view).Visible;
            }
            set
            {
                ((Map.IGeometry)_view).Visible = value;
            }
        }

        public bool HasFeature
        {
            get
            {
                return ((Map.IGeometry)_view).HasFeature;
            }
        }

        public Map.Contracts.ILayerContract Layer
        {
            get
            {
                return ILayerAddInAdapter.ViewToContractAdapter(((Map.IGeometry)_view).Layer);
            }
            set
            {
                ((Map.IGeometry)_view).Layer = ILayerAddInAdapter.ContractToViewAdapter(value);
            }
        }

        public bool IsTransient
        {
            get
            {
                return ((Map.IGeometry)_view).IsTransient;
            }
            set
            {
                ((Map.IGeometry)_view).IsTransient = value;
            }
        }

        public string NativeID
        {
            get
            {
                return ((Map.IGeometry)_view).NativeID;
            }
            set
            {
                ((Map.IGeometry)_view).NativeID = value;
            }
        }

        #region Events
        /// <summary>
        /// Maps each contract handler to the delegate subscribed to the view for it. The delegate
        /// has to be kept, because a fresh one built at remove time would not match the subscribed
        /// one.
        /// </summary>
        Dictionary<Map.Contracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>> ThemeChanged_handlers;
        public virtual void ThemeChangedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {
            // Each add builds a new wrapper around the contract handler, and the wrapper's Handler
            // method has the view event's sender-and-args shape.
            EventHandler<Map.GeometryEventArgs> viewHandler = new EventHandler<Map.GeometryEventArgs>(new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler);
            _view.ThemeChanged += viewHandler;
            // The delegate is stored after subscribing. The indexer replaces any earlier entry, so
            // adding one handler twice leaves two delegates on the view but only the later one in
            // the map.
            ThemeChanged_handlers[handler] = viewHandler;
        }

        public virtual void ThemeChangedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> viewHandler;
            // A handler that is unknown or already removed is ignored, and the view is left alone.
            if (ThemeChanged_handlers.TryGetValue(handler, out viewHandler))
            {
                ThemeChanged_handlers.Remove(handler);
                _view.ThemeChanged -= viewHandler;
            }
        }

        /// <summary>
        /// DataChanged uses the same add-and-remove scheme as ThemeChanged, with a separate map.
        /// </summary>
        Dictionary<Map.Contracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>> DataChanged_handlers;
        public virtual void DataChangedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> viewHandler = new EventHandler<Map.GeometryEventArgs>(new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler);
            _view.DataChanged += viewHandler;
            DataChanged_handlers[handler] = viewHandler;
        }

        public virtual void DataChangedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> viewHandler;
            // The entry is removed and the delegate unsubscribed only together, so the map and the
            // view's subscriptions stay in step.
            if (DataChanged_handlers.TryGetValue(handler, out viewHandler))
            {
                DataChanged_handlers.Remove(handler);
                _view.DataChanged -= viewHandler;
            }
        }
        #endregion

        public virtual void ClearTheme()
        {
            ((Map.IGeometry)_view).ClearTheme();
        }

        public virtual void UpdateData()
        {
            ((Map.IGeometry)_view).UpdateData();
        }

        /// <summary>
        /// Only the version enum is converted; the tolerance and the result pass through.
        /// </summary>
        public virtual string GetGML(Map.Contracts.GMLversion version, double tolerance)
        {
            return ((Map.IGeometry)_view).GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance);
        }

        /// <summary>
        /// The result of the view's GetData is converted to its contract form.
        /// </summary>
        public virtual Map.Contracts.IDataItemContract GetData()
        {
            return IDataItemAddInAdapter.ViewToContractAdapter(((Map.IGeometry)_view).GetData());
        }

        #endregion

        /// <summary>
        /// ICurveAddInAdapter.ContractToViewAdapter uses this, so a curve passed out and back
        /// returns as the same view object.
        /// </summary>
        internal Map.ICurve GetSourceView()
        {
            return _view;
        }
    }
}
