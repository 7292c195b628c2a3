/*
 * Exposes an add-in's Map.IAnnotation object as a Map.Contracts.IAnnotationContract so it can
 * cross the add-in pipeline boundary. Every contract member forwards to the wrapped view and
 * converts arguments and results through the matching static converter class (points, features,
 * layers, boxes, enums and lists), so no geometry state is copied or stored here. The geometry
 * members reach the view through a cast to Map.IGeometry. The only state of its own is two maps
 * from contract-side event handlers to the view delegates built for them. These maps let a later
 * remove call detach the exact delegate that the matching add attached.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    /// <summary>
    /// The attribute lets the add-in pipeline find this adapter, and ContractBase supplies the
    /// IContract lifetime handling that the contract interface needs.
    /// </summary>
    [AddInAdapterAttribute]
    public class IAnnotationViewToContractAddInAdapter : ContractBase, Map.Contracts.IAnnotationContract
    {
        /// <summary>
        /// The wrapped add-in object is set once in the constructor, and GetSourceView hands it
        /// back unchanged.
        /// </summary>
        private Map.IAnnotation _view;

        public IAnnotationViewToContractAddInAdapter(Map.IAnnotation view)
        {
            _view = view;
            // Both handler maps must exist before any EventAdd or EventRemove call, because those
            // methods index them without a null check.
            ThemeChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>>();
            DataChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>>();
        }

        #region IAnnotationContract Members

        public string Name
        {
            get
            {
                return _view.Name;
            }
            set
            {
                _view.Name = value;
            }
        }

        public string Content
        {
            get
            {
                return _view.Content;
            }
            set
            {
                _view.Content = value;
            }
        }

        public double Rotation
        {
            get
            {
                return _view.Rotation;
            }
            set
            {
                _view.Rotation = value;
            }
        }

        public Map.Contracts.IPointContract Origin
        {
            get
            {
                // The point is not stored here; it is converted through IPointAddInAdapter on
                // every read and every write.
                return IPointAddInAdapter.ViewToContractAdapter(_view.Origin);
            }
            set
            {
                _view.Origin = IPointAddInAdapter.ContractToViewAdapter(value);
            }
        }

        public Map.Contracts.AnnotationContractType AnnotationType
        {
            get
            {
                return AnnotationContractTypeAddInAdapter.ViewToContractAdapter(_view.AnnotationType);
            }
            set
            {
                _view.AnnotationType = AnnotationContractTypeAddInAdapter.ContractToViewAdapter(value);
            }
        }

        #endregion

        #region IGeometryContract Members

        public System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Geometries
        {
            get
            {
                // CollectionAdapters wraps the view's list with converters for both directions, so
                // items read through the contract come out as contracts and items added through it
                // are turned back into views.
                return CollectionAdapters.ToIListContract(((Map.IGeometry)_view).Geometries, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
            }
            // The setter works the other way round: it wraps the incoming list contract as a view
            // list and assigns that to the view.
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
        /// Each contract handler is the key, and the value is the delegate subscribed to the view
        /// for it; removal needs that same delegate instance, so it is kept.
        /// </summary>
        Dictionary<Map.Contracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>> ThemeChanged_handlers;
        public virtual void ThemeChangedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {
            // Each add builds a new wrapper and delegate. A delegate built over a fresh wrapper
            // would not equal one built earlier, so unsubscribing with a rebuilt delegate would
            // leave the old one attached.
            EventHandler<Map.GeometryEventArgs> viewHandler = new EventHandler<Map.GeometryEventArgs>(new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler);
            _view.ThemeChanged += viewHandler;
            // The indexer overwrites any earlier entry. Adding the same handler twice subscribes
            // two delegates to the view, but the map keeps only the second, so one remove detaches
            // only that one.
            ThemeChanged_handlers[handler] = viewHandler;
        }

        public virtual void ThemeChangedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> viewHandler;
            // A handler that was never added, or has already been removed, is ignored.
            if (ThemeChanged_handlers.TryGetValue(handler, out viewHandler))
            {
                // Once the entry is removed, a second remove for the same handler finds nothing
                // and leaves the view alone.
                ThemeChanged_handlers.Remove(handler);
                _view.ThemeChanged -= viewHandler;
            }
        }

        Dictionary<Map.Contracts.IGeometryEventHandler, EventHandler<Map.GeometryEventArgs>> DataChanged_handlers;
        /// <summary>
        /// DataChanged uses the same scheme as ThemeChanged, on the view's DataChanged event and
        /// with its own map.
        /// </summary>
        public virtual void DataChangedEventAdd(Map.Contracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> viewHandler = new EventHandler<Map.GeometryEventArgs>(new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler);
            _view.DataChanged += viewHandler;
            DataChanged_handlers[handler] = viewHandler;
        }

        public virtual void DataChangedEventRemove(Map.Contracts.IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> viewHandler;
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
        /// Only the version enum is converted; the tolerance passes through as it is, and the GML
        /// string comes straight from the view.
        /// </summary>
        public virtual string GetGML(Map.Contracts.GMLversion version, double tolerance)
        {
            return ((Map.IGeometry)_view).GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance);
        }

        public virtual Map.Contracts.IDataItemContract GetData()
        {
            return IDataItemAddInAdapter.ViewToContractAdapter(((Map.IGeometry)_view).GetData());
        }
        #endregion

        /// <summary>
        /// Lets a converter hand back the original view instead of wrapping this adapter again, as
        /// IBoxAddInAdapter does for boxes.
        /// </summary>
        internal Map.IAnnotation GetSourceView()
        {
            return _view;
        }
    }
}
