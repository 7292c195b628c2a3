/*
 * Exposes an add-in side multi-line view as a multi-line contract that can be handed across the
 * add-in boundary. Each contract member forwards to the wrapped view. Values that are not
 * primitive pass through the matching static adapter pair: ViewToContractAdapter on reads and
 * ContractToViewAdapter on writes. Booleans, the Guid and strings are forwarded as they are. A
 * contract-side event handler is wrapped in a view delegate, subscribed on the view, and
 * remembered per handler so that exact delegate can later be unsubscribed.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
	public class IMultiLineViewToContractAddInAdapter : ContractBase, IMultiLineContract
	{
		/// <summary>
		/// The wrapped view, set once in the constructor; every property and method reads or writes
		/// through it.
		/// </summary>
		private IMultiLine _view;
		/// <summary>
		/// Maps each handler given to ThemeChangedEventAdd to the view delegate built for it,
		/// because unsubscribing from the view needs that same delegate instance.
		/// </summary>
		private Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> ThemeChanged_handlers;
		/// <summary>
		/// Same mapping for DataChanged handlers, kept apart so one handler can be registered for
		/// both events independently.
		/// </summary>
		private Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> DataChanged_handlers;

		public IMultiLineViewToContractAddInAdapter(IMultiLine view)
		{
			_view = view;
			ThemeChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
			DataChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
		}

		public IListContract<ILineContract> Lines
		{
			get
			{
				// Hands the view's line list to CollectionAdapters with both element converters,
				// so lines leave as ILineContract and lines coming back become ILine views.
				return CollectionAdapters.ToIListContract<ILine, ILineContract>(_view.Lines, ILineAddInAdapter.ViewToContractAdapter, ILineAddInAdapter.ContractToViewAdapter);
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
				// The incoming list contract is turned back into a view list before assignment,
				// with the geometry converters in the reverse order of the getter.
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
			// A new adapter and delegate are built on every call, so a delegate built later for
			// the same handler would not match on removal; this one is therefore stored below.
			EventHandler<GeometryEventArgs> eh = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.ThemeChanged += eh;
			// The indexer replaces an existing entry for the same handler instead of throwing as
			// Dictionary.Add would.
			ThemeChanged_handlers[handler] = eh;
		}

		public virtual void ThemeChangedEventRemove(IGeometryEventHandler handler)
		{
			EventHandler<GeometryEventArgs> eh;
			// A handler that was never added, or was already removed, is ignored; only a handler
			// found here is detached from the view.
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
			// Only the version enum is converted between contract and view forms; tolerance is
			// passed through unchanged.
			return _view.GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance);
		}

		public virtual IDataItemContract GetData()
		{
			return IDataItemAddInAdapter.ViewToContractAdapter(_view.GetData());
		}

		internal IMultiLine GetSourceView()
		{
			return _view;
		}
	}
}
