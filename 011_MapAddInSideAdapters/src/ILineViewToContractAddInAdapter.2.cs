/*
 * Wraps an add-in-side ILine view so the host can use it through ILineContract. Each property
 * getter or setter converts between view and contract types with the static helpers of the
 * matching adapter class, and list properties go through CollectionAdapters with one converter for
 * each direction. Contract-side event handlers are wrapped in a view delegate and subscribed on
 * the view. A dictionary for each event remembers that delegate, because removing a handler later
 * needs the same delegate instance that was added.
 */
using Map.Contracts;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Map.AddInSideAdapters
{
	public class ILineViewToContractAddInAdapter : ContractBase, ILineContract
	{
		#region Fields
		/// <summary>
		/// The wrapped view; every member of the adapter reads or writes it. The constructor does
		/// not check it for null, so a null view fails only on the first member call.
		/// </summary>
		ILine _view;
		/// <summary>
		/// Maps each contract handler to the view delegate created for it in ThemeChangedEventAdd,
		/// so ThemeChangedEventRemove can detach that exact delegate from the view.
		/// </summary>
		Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> ThemeChanged_handlers;
		/// <summary>
		/// The same handler-to-delegate map as ThemeChanged_handlers, kept separately for the
		/// DataChanged event.
		/// </summary>
		Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>> DataChanged_handlers;
		#endregion

		#region Constructor
		public ILineViewToContractAddInAdapter(ILine view)
		{
			_view = view;
			ThemeChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
			DataChanged_handlers = new Dictionary<IGeometryEventHandler, EventHandler<GeometryEventArgs>>();
		}
		#endregion

		#region Properties
		public System.AddIn.Contract.IListContract<Map.Contracts.IPointContract> Points
		{
			// Read-only: each get builds a new contract-side list wrapper over _view.Points,
			// converting points with the IPointAddInAdapter pair.
			get { return CollectionAdapters.ToIListContract<IPoint, IPointContract>(_view.Points, IPointAddInAdapter.ViewToContractAdapter, IPointAddInAdapter.ContractToViewAdapter); }
		}

		public System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Geometries
		{
			get
			{
				return CollectionAdapters.ToIListContract<IGeometry, IGeometryContract>(_view.Geometries, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
			}
			set
			{
				// The incoming contract list is turned into a view list and replaces the view's
				// Geometries; the converters are passed in the reverse order from the getter.
				_view.Geometries = CollectionAdapters.ToIList<IGeometryContract, IGeometry>(value, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
			}
		}

		public IDataItemContract Data
		{
			get { return IDataItemAddInAdapter.ViewToContractAdapter(_view.Data); }
			set { _view.Data = IDataItemAddInAdapter.ContractToViewAdapter(value); }
		}

		public IFeatureContract GeometryFeature
		{
			get { return IFeatureAddInAdapter.ViewToContractAdapter(_view.GeometryFeature); }
			set { _view.GeometryFeature = IFeatureAddInAdapter.ContractToViewAdapter(value); }
		}

		public IFeatureContract ThemeFeature
		{
			get { return IFeatureAddInAdapter.ViewToContractAdapter(_view.ThemeFeature); }
			set { _view.ThemeFeature = IFeatureAddInAdapter.ContractToViewAdapter(value); }
		}

		public Map.Contracts.GeometryType Type
		{
			// The view's geometry type is mapped to the contract enum on each read; there is no
			// setter.
			get { return GeometryTypeAddInAdapter.ViewToContractAdapter(_view.Type); }
		}

		public bool IsSelected
		{
			get { return _view.IsSelected; }
			set { _view.IsSelected = value; }
		}

		public bool UseTheme
		{
			get { return _view.UseTheme; }
			set { _view.UseTheme = value; }
		}

		public IBoxContract BoundingBox
		{
			get { return IBoxAddInAdapter.ViewToContractAdapter(_view.BoundingBox); }
		}

		public System.Guid ID
		{
			get { return _view.ID; }
			set { _view.ID = value; }
		}

		public bool Visible
		{
			get { return _view.Visible; }
			set { _view.Visible = value; }
		}

		public bool HasFeature
		{
			get { return _view.HasFeature; }
		}

		public ILayerContract Layer
		{
			get { return ILayerAddInAdapter.ViewToContractAdapter(_view.Layer); }
			set { _view.Layer = ILayerAddInAdapter.ContractToViewAdapter(value); }
		}

		public bool IsTransient
		{
			get { return _view.IsTransient; }
			set { _view.IsTransient = value; }
		}

		public string NativeID
		{
			get { return _view.NativeID; }
			set { _view.NativeID = value; }
		}

		#endregion

		#region Event Handling
		#region ThemeChanged
		public virtual void ThemeChangedEventAdd(IGeometryEventHandler handler)
		{
			// A new adapter object is made for every add, and its Handler method becomes the
			// delegate that the view actually calls.
			EventHandler<GeometryEventArgs> view_handler = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.ThemeChanged += view_handler;
			// The indexer overwrites any earlier entry. If the same handler is added twice, the
			// view holds two subscriptions but the map keeps only the second delegate, so one
			// remove detaches only that one.
			ThemeChanged_handlers[handler] = view_handler;
		}

		public virtual void ThemeChangedEventRemove(IGeometryEventHandler handler)
		{
			EventHandler<GeometryEventArgs> view_handler;
			// A handler that was never added, or was already removed, is ignored.
			if (ThemeChanged_handlers.TryGetValue(handler, out view_handler))
			{
				ThemeChanged_handlers.Remove(handler);
				_view.ThemeChanged -= view_handler;
			}
		}
		#endregion

		#region DataChanged
		public virtual void DataChangedEventAdd(IGeometryEventHandler handler)
		{
			EventHandler<GeometryEventArgs> view_handler = new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			_view.DataChanged += view_handler;
			// Same pattern as ThemeChangedEventAdd, using DataChanged_handlers.
			DataChanged_handlers[handler] = view_handler;
		}

		public virtual void DataChangedEventRemove(IGeometryEventHandler handler)
		{
			EventHandler<GeometryEventArgs> view_handler;
			if (DataChanged_handlers.TryGetValue(handler, out view_handler))
			{
				DataChanged_handlers.Remove(handler);
				_view.DataChanged -= view_handler;
			}
		}
		#endregion
		#endregion

		#region Methods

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
			// Only the GML version enum needs converting; the tolerance passes through unchanged.
			return _view.GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance);
		}

		public virtual IDataItemContract GetData()
		{
			return IDataItemAddInAdapter.ViewToContractAdapter(_view.GetData());
		}

		#endregion

		/// <summary>
		/// Return the view that is wrapped by this adapter
		/// </summary>
		internal ILine GetSourceView()
		{
			return _view;
		}
	}
}
