/*
 * Presents a host-side IAnnotation object as an IAnnotationContract so it can be handed across the
 * add-in pipeline. Each contract property forwards to the wrapped view. Annotation members go to
 * the view itself, and geometry members go through a cast to Map.IGeometry. Contract-typed values
 * pass through the matching static host adapter's ViewToContractAdapter or ContractToViewAdapter.
 * Events run the other way: a contract-side IGeometryEventHandler is wrapped as a view-side
 * delegate and subscribed to the view's event. It is then remembered in a per-event dictionary so
 * a later remove call can detach that same delegate.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class IAnnotationViewToContractHostAdapter : ContractBase, IAnnotationContract
    {
        /// <summary>
        /// The wrapped view, set once in the constructor and read by almost every member, so a null
        /// view makes those members throw when used.
        /// </summary>
        IAnnotation _view;

        /// <summary>
        /// Maps each contract handler to the delegate subscribed on the view's ThemeChanged event.
        /// Each add builds a new wrapper delegate, so without this map a remove could not find the
        /// instance to unsubscribe.
        /// </summary>
        Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<Map.GeometryEventArgs>> ThemeChanged_handlers;
        Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>> DataChanged_handlers;
        public  IAnnotationViewToContractHostAdapter(IAnnotation view) { _view = view;
ThemeChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<Map.GeometryEventArgs>>();
DataChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>>();
        }

        public string Name { get { return _view.Name; } set { _view.Name=value; } }

        public string Content { get { return _view.Content; } set { _view.Content=value; } }

        public double Rotation { get { return _view.Rotation; } set { _view.Rotation=value; } }

        /// <summary>
        /// Origin goes through IPointHostAdapter on every get and set; nothing is cached here.
        /// </summary>
        public IPointContract Origin { get { return IPointHostAdapter.ViewToContractAdapter(_view.Origin); } set { _view.Origin=IPointHostAdapter.ContractToViewAdapter(value); } }

        public Map.Contracts.AnnotationContractType AnnotationType { get { return AnnotationContractTypeHostAdapter.ViewToContractAdapter(_view.AnnotationType); } set { _view.AnnotationType=AnnotationContractTypeHostAdapter.ContractToViewAdapter(value); } }

        /// <summary>
        /// The getter wraps the view's list as an IListContract with converters for both directions
        /// through IGeometryHostAdapter. The setter does the reverse, wrapping an incoming contract
        /// list as a view IList before assigning it.
        /// </summary>
        public System.AddIn.Contract.IListContract<IGeometryContract> Geometries { get { return System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IGeometry,IGeometryContract>(((Map.IGeometry)_view).Geometries, view => IGeometryHostAdapter.ViewToContractAdapter(view), contract => IGeometryHostAdapter.ContractToViewAdapter(contract)); } set { ((Map.IGeometry)_view).Geometries=System.AddIn.Pipeline.CollectionAdapters.ToIList<IGeometryContract,IGeometry>(value, contract => IGeometryHostAdapter.ContractToViewAdapter(contract), view => IGeometryHostAdapter.ViewToContractAdapter(view)); } }

        public IDataItemContract Data { get { return IDataItemHostAdapter.ViewToContractAdapter(((Map.IGeometry)_view).Data); } set { ((Map.IGeometry)_view).Data=IDataItemHostAdapter.ContractToViewAdapter(value); } }

        public IFeatureContract GeometryFeature { get { return IFeatureHostAdapter.ViewToContractAdapter(((Map.IGeometry)_view).GeometryFeature); } set { ((Map.IGeometry)_view).GeometryFeature=IFeatureHostAdapter.ContractToViewAdapter(value); } }

        public IFeatureContract ThemeFeature { get { return IFeatureHostAdapter.ViewToContractAdapter(((Map.IGeometry)_view).ThemeFeature); } set { ((Map.IGeometry)_view).ThemeFeature=IFeatureHostAdapter.ContractToViewAdapter(value); } }

        public Map.Contracts.GeometryType Type { get { return GeometryTypeHostAdapter.ViewToContractAdapter(((Map.IGeometry)_view).Type); } }

        public bool IsSelected { get { return ((Map.IGeometry)_view).IsSelected; } set { ((Map.IGeometry)_view).IsSelected=value; } }

        public bool UseTheme { get { return ((Map.IGeometry)_view).UseTheme; } set { ((Map.IGeometry)_view).UseTheme=value; } }

        public IBoxContract BoundingBox { get { return IBoxHostAdapter.ViewToContractAdapter(((Map.IGeometry)_view).BoundingBox); } }

        public Guid ID { get { return ((Map.IGeometry)_view).ID; } set { ((Map.IGeometry)_view).ID=value; } }

        public bool Visible { get { return ((Map.IGeometry)_view).Visible; } set { ((Map.IGeometry)_view).Visible=value; } }

        public bool HasFeature { get { return ((Map.IGeometry)_view).HasFeature; } }

        public ILayerContract Layer { get { return ILayerHostAdapter.ViewToContractAdapter(((Map.IGeometry)_view).Layer); } set { ((Map.IGeometry)_view).Layer=ILayerHostAdapter.ContractToViewAdapter(value); } }

        public bool IsTransient { get { return ((Map.IGeometry)_view).IsTransient; } set { ((Map.IGeometry)_view).IsTransient=value; } }

        public string NativeID { get { return ((Map.IGeometry)_view).NativeID; } set { ((Map.IGeometry)_view).NativeID=value; } }

        public virtual void ThemeChangedEventAdd(IGeometryEventHandler handler)
        {
            // Taking the Handler method of a new wrapper yields a distinct delegate on each call,
            // which is why it is stored below.
            EventHandler<Map.GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler;
            _view.ThemeChanged += eh;
			// Indexer assignment replaces any earlier entry for the same handler instead of
			// throwing, so the map holds only the most recent delegate per handler.
			ThemeChanged_handlers[handler] = eh;
        }

        public virtual void ThemeChangedEventRemove(IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> eh;
            // A handler that was never added, or was already removed, is ignored. A known one is
            // dropped from the map before being unsubscribed from the view.
            if(ThemeChanged_handlers.TryGetValue(handler, out eh)) {
				ThemeChanged_handlers.Remove(handler);
				_view.ThemeChanged -= eh;
			}
        }
        /// <summary>
        /// Same scheme as ThemeChanged, with its own map so the two events never share entries.
        /// </summary>
        public virtual void DataChangedEventAdd(IGeometryEventHandler handler)
        {
            EventHandler<GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler;
            _view.DataChanged += eh;
			DataChanged_handlers[handler] = eh;
        }

        public virtual void DataChangedEventRemove(IGeometryEventHandler handler)
        {
            EventHandler<GeometryEventArgs> eh;
            if(DataChanged_handlers.TryGetValue(handler, out eh)) {
				DataChanged_handlers.Remove(handler);
				_view.DataChanged -= eh;
			}
        }
        public virtual void ClearTheme()
        {
            ((Map.IGeometry)_view).ClearTheme();
        }
        public virtual void UpdateData()
        {
            ((Map.IGeometry)_view).UpdateData();
        }
        public virtual string GetGML(Map.Contracts.GMLversion version, double tolerance)
        {
            // Only the version enum needs converting; tolerance is passed through unchanged.
            return ((Map.IGeometry)_view).GetGML(GMLversionHostAdapter.ContractToViewAdapter(version), tolerance);
        }
        public virtual IDataItemContract GetData()
        {
            return IDataItemHostAdapter.ViewToContractAdapter(((Map.IGeometry)_view).GetData());
        }
        /// <summary>
        /// Gives code in this assembly the original view, as the other GetSourceView methods here
        /// let a host adapter hand back an unwrapped object.
        /// </summary>
        internal IAnnotation GetSourceView()
        {
            return _view;
        }
    }
}
