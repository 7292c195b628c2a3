/*
 * Wraps an add-in side IMultiPolygon view as an IMultiPolygonContract so it can be passed across
 * the add-in boundary. Getters convert view values to contracts, and setters convert incoming
 * contracts back to views, through the static adapter pairs. Booleans, the Guid and strings are
 * forwarded unchanged. Event registration works per contract handler: each handler is wrapped in a
 * view delegate, subscribed on the view and recorded in a dictionary so the same delegate can
 * later be unsubscribed. IMultiPolygonAddInAdapter calls GetSourceView to get the wrapped view
 * back rather than adapting this adapter again.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
	public class IMultiPolygonViewToContractAddInAdapter : ContractBase, IMultiPolygonContract
	{
		/// <summary>
		/// The wrapped view, assigned once in the constructor; every member forwards to it.
		/// </summary>
		private IMultiPolygon _view;
		/// <summary>
		/// Keyed by the contract handler, holding the view delegate subscribed for it, since only
		/// that delegate instance can detach it from the view.
		/// </summary>
		private Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> ThemeChanged_handlers;
		private Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> DataChanged_handlers;

		public IMultiPolygonViewToContractAddInAdapter(IMultiPolygon view)
		{
			_view = view;
			ThemeChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
			DataChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
		}

		public IListContract<IPolygonContract> Polygons
		{
			get
			{
				// The view's polygon list is exposed as a list contract, with each element
				// converted by the polygon adapters in both directions.
				return CollectionAdapters.ToIListContract<IPolygon, IPolygonContract>(_view.Polygons, IPolygonAddInAdapter.ViewToContractAdapter, IPolygonAddInAdapter.ContractToViewAdapter);
			}
		}

		public IListContract<IGeometryContract> Geometries
		{
			get
			{
				return CollectionAdapters.ToIListContract<IGeometry, IGeometryContract>(_view.Geometries, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
			}
			set
			{
				// The list contract from the other side is converted back to a view list before it
				// replaces the view's geometries.
				_view.Geometries = CollectionAdapters.ToIList<IGeometryContract, IGeometry>(value, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
			}
		}

		public IDataItemContract Data
		{
			get
			{
				return IDataItemAddInAdapter.ViewToContractAdapter(_view.Data);
			}
			set
			{
				_view.Data = IDataItemAddInAdapter.ContractToViewAdapter(value);
			}
		}

		public IFeatureContract GeometryFeature
		{
			get
			{
				return IFeatureAddInAdapter.ViewToContractAdapter(_view.GeometryFeature);
			}
			set
			{
				_view.GeometryFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
			}
		}

		public IFeatureContract ThemeFeature
		{
			get
			{
				return IFeatureAddInAdapter.ViewToContractAdapter(_view.ThemeFeature);
			}
			set
			{
				_view.ThemeFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
			}
		}

		public Map.Contracts.GeometryType Type
		{
			get
			{
				return Map.AddInSideAdapters.GeometryTypeAddInAdapter.ViewToContractAdapter(_view.Type);
			}
		}

		public bool IsSelected
		{
			get
			{
				return _view.IsSelected;
			}
			set
			{
				_view.IsSelected = value;
			}
		}

		public bool UseTheme
		{
			get
			{
				return _view.UseTheme;
			}
			set
			{
				_view.UseTheme = value;
			}
		}

		public IBoxContract BoundingBox
		{
			get
			{
				return Map.AddInSideAdapters.IBoxAddInAdapter.ViewToContractAdapter(_view.BoundingBox);
			}
		}

		public Guid ID
		{
			get
			{
				return _view.ID;
			}
			set
			{
				_view.ID = value;
			}
		}

		public bool Visible
		{
			get
			{
				return _view.Visible;
			}
			set
			{
				_view.Visible = value;
			}
		}

		public bool HasFeature
		{
			get
			{
				return _view.HasFeature;
			}
		}

		public ILayerContract Layer
		{
			get
			{
				return Map.AddInSideAdapters.ILayerAddInAdapter.ViewToContractAdapter(_view.Layer);
			}
			set
			{
				_view.Layer = Map.AddInSideAdapters.ILayerAddInAdapter.ContractToViewAdapter(value);
			}
		}

		public bool IsTransient
		{
			get
			{
				return _view.IsTransient;
			}
			set
			{
				_view.IsTransient = value;
			}
		}

		public string NativeID
		{
			get
			{
				return _view.NativeID;
			}
			set
			{
				_view.NativeID = value;
			}
		}

		public virtual void ThemeChangedEventAdd(IGeometryEventHandler handler)
		{
			// A fresh adapter and delegate are built per call, so the delegate must be kept to
			// unsubscribe later.
			EventHandler<GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.ThemeChanged += eh;
			// Re-adding the same handler replaces its entry through the indexer rather than
			// throwing.
			ThemeChanged_handlers[handler] = eh;
		}

		public virtual void ThemeChangedEventRemove(IGeometryEventHandler handler)
		{
			EventHandler<GeometryEventArgs> eh;
			// Unknown or already removed handlers fall through silently; a found one is dropped
			// from the map and then from the view.
			if (ThemeChanged_handlers.TryGetValue(handler, out eh))
			{
				ThemeChanged_handlers.Remove(handler);
				_view.ThemeChanged -= eh;
			}
		}

		public virtual void DataChangedEventAdd(IGeometryEventHandler handler)
		{
			EventHandler<GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.DataChanged += eh;
			DataChanged_handlers[handler] = eh;
		}

		public virtual void DataChangedEventRemove(IGeometryEventHandler handler)
		{
			EventHandler<GeometryEventArgs> eh;
			if (DataChanged_handlers.TryGetValue(handler, out eh))
			{
				DataChanged_handlers.Remove(handler);
				_view.DataChanged -= eh;
			}
		}

		public virtual void ClearTheme()
		{
			_view.ClearTheme();
		}

		public virtual void UpdateData()
		{
			_view.UpdateData();
		}

		public virtual string GetGML(Map.Contracts.GMLversion version, double tolerance)
		{
			// The version enum is converted to its view form; tolerance is passed as given.
			return _view.GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance);
		}

		public virtual IDataItemContract GetData()
		{
			return IDataItemAddInAdapter.ViewToContractAdapter(_view.GetData());
		}

		/// <summary>
		/// Used by IMultiPolygonAddInAdapter.ContractToViewAdapter to unwrap a same-domain adapter
		/// back to its view.
		/// </summary>
		internal IMultiPolygon GetSourceView()
		{
			return _view;
		}
	}
}
