/*
 * Exposes a host-side Map.ICurve as an ICurveContract for the add-in pipeline. Points and geometry
 * members forward to the view, the geometry ones through a cast to Map.IGeometry, and
 * contract-typed values are converted by the static host adapters. Contract-side event handlers
 * are wrapped as view delegates and attached to the view's ThemeChanged or DataChanged event. Each
 * is tracked per event in a dictionary keyed by the contract handler, which is how the matching
 * remove call finds the delegate to detach.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class ICurveViewToContractHostAdapter : ContractBase, ICurveContract
    {
        private Map.ICurve _view;

        /// <summary>
        /// Handler-to-delegate map for ThemeChanged. Each add builds a new wrapper, so without this
        /// map the delegate made at add time would be unreachable at remove time.
        /// </summary>
        Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<Map.GeometryEventArgs>> ThemeChanged_handlers;
        Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>> DataChanged_handlers;
        public  ICurveViewToContractHostAdapter(Map.ICurve view) { _view = view;
ThemeChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<Map.GeometryEventArgs>>();
DataChanged_handlers = new Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>>();
        }


        /// <summary>
        /// Read-only; returns a contract list over the view's Points with converters for each
        /// direction, built anew on every read.
        /// </summary>
        public System.AddIn.Contract.IListContract<IPointContract> Points { get { return System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IPoint,IPointContract>(_view.Points, view => IPointHostAdapter.ViewToContractAdapter(view), contract => IPointHostAdapter.ContractToViewAdapter(contract)); } }

        /// <summary>
        /// Getter and setter mirror each other: the view list is wrapped as a contract list on
        /// read, and an incoming contract list is wrapped as a view list on write.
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
            // A fresh wrapper is created each time, so two adds of the same handler attach two
            // distinct delegates to the view.
            EventHandler<Map.GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewHostAdapter(handler).Handler;
            _view.ThemeChanged += eh;
			// The map keeps only the latest delegate for a handler; an earlier one stored for the
			// same handler is overwritten.
			ThemeChanged_handlers[handler] = eh;
        }

        public virtual void ThemeChangedEventRemove(IGeometryEventHandler handler)
        {
            EventHandler<Map.GeometryEventArgs> eh;
            // Unknown handlers are a no-op. A known one is removed from the map and its delegate
            // detached from the view.
            if(ThemeChanged_handlers.TryGetValue(handler, out eh)) {
				ThemeChanged_handlers.Remove(handler);
				_view.ThemeChanged -= eh;
			}
        }
        /// <summary>
        /// Mirrors ThemeChangedEventAdd against the view's DataChanged event and its own map.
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
            // Only the version enum crosses through GMLversionHostAdapter; the GML string comes
            // back as is.
            return ((Map.IGeometry)_view).GetGML(GMLversionHostAdapter.ContractToViewAdapter(version), tolerance);
        }
        public virtual IDataItemContract GetData()
        {
            return IDataItemHostAdapter.ViewToContractAdapter(((Map.IGeometry)_view).GetData());
        }
        /// <summary>
        /// Used by ICurveHostAdapter.ContractToViewAdapter to return the original curve when this
        /// adapter comes back to the host domain.
        /// </summary>
        internal ICurve GetSourceView()
        {
            return _view;
        }
    }
}
