/*
 * Presents an ILine view as an ILineContract. Each contract member forwards to the view,
 * converting values with the static adapters, and every member except Points goes through a cast
 * to IGeometry. ThemeChanged and DataChanged are bridged by Add/Remove pairs: Add wraps the
 * contract handler as a view delegate, subscribes it and stores it under that handler, so Remove
 * can detach exactly that delegate. GetSourceView lets ILineAddInAdapter hand back the original
 * view instead of wrapping this adapter again.
 */
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Map.AddInSideAdapters {
	public class ILineViewToContractAddInAdapter : ContractBase, Map.Contracts.ILineContract {
    	
		/// <summary>
		/// Set once in the constructor and never replaced.
		/// </summary>
		private ILine _view;
		/// <summary>
		/// Maps each contract handler to the view delegate built for it. A new wrapper's delegate
		/// never equals an earlier one, so the stored delegate is the only one that can be removed.
		/// </summary>
		private Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>> ThemeChanged_handlers;
		private Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>> DataChanged_handlers;
		
		public ILineViewToContractAddInAdapter(ILine view)
		{
			_view=view;
			ThemeChanged_handlers=new Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>>();
			DataChanged_handlers=new Dictionary<Map.Contracts.IGeometryEventHandler,EventHandler<GeometryEventArgs>>();
		}
		
		public System.AddIn.Contract.IListContract<Map.Contracts.IPointContract> Points {
			get {
				// Points comes straight from ILine; the list is wrapped so that items are
				// converted view-to-contract when read.
				return CollectionAdapters.ToIListContract<IPoint,Map.Contracts.IPointContract>(_view.Points, IPointAddInAdapter.ViewToContractAdapter, IPointAddInAdapter.ContractToViewAdapter);
			}
		}
		
		public System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Geometries {
			get {
				// The remaining members use IGeometry's definitions through a cast.
				return CollectionAdapters.ToIListContract<IGeometry,Map.Contracts.IGeometryContract>(((IGeometry)_view).Geometries, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
			}
			// The incoming contract list is wrapped as a view list, with the geometry adapters
			// reversed, before it is assigned.
			set {
				((IGeometry)_view).Geometries=CollectionAdapters.ToIList<Map.Contracts.IGeometryContract,IGeometry>(value, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
			}
		}
		
		public Map.Contracts.IDataItemContract Data {
			get {
				return IDataItemAddInAdapter.ViewToContractAdapter(((IGeometry)_view).Data);
			}
			set {
				((IGeometry)_view).Data=IDataItemAddInAdapter.ContractToViewAdapter(value);
			}
		}
		
		public Map.Contracts.IFeatureContract GeometryFeature {
			get {
				return IFeatureAddInAdapter.ViewToContractAdapter(((IGeometry)_view).GeometryFeature);
			}
			set {
				((IGeometry)_view).GeometryFeature=IFeatureAddInAdapter.ContractToViewAdapter(value);
			}
		}
		
		public Map.Contracts.IFeatureContract ThemeFeature {
			get {
				return IFeatureAddInAdapter.ViewToContractAdapter(((IGeometry)_view).ThemeFeature);
			}
			set {
				((IGeometry)_view).ThemeFeature=IFeatureAddInAdapter.ContractToViewAdapter(value);
			}
		}
		
		public Map.Contracts.GeometryTypeContract Type {
			get {
				return GeometryTypeAddInAdapter.ViewToContractAdapter(((IGeometry)_view).Type);
			}
		}
		
		public bool IsSelected {
			get {
				return ((IGeometry)_view).IsSelected;
			}
			set {
				((IGeometry)_view).IsSelected=value;
			}
		}
		
		public bool UseTheme {
			get {
				return ((IGeometry)_view).UseTheme;
			}
			set {
				((IGeometry)_view).UseTheme=value;
			}
		}
		
		public Map.Contracts.IBoxContract BoundingBox {
			get {
				return IBoxAddInAdapter.ViewToContractAdapter(((IGeometry)_view).BoundingBox);
			}
		}
		
		public Guid ID {
			get {
				return ((IGeometry)_view).ID;
			}
			set {
				((IGeometry)_view).ID=value;
			}
		}
		
		public bool Visible {
			get {
				return ((IGeometry)_view).Visible;
			}
			set {
				((IGeometry)_view).Visible=value;
			}
		}
		
		public bool HasFeature {
			get {
				return ((IGeometry)_view).HasFeature;
			}
		}
		
		public Map.Contracts.ILayerContract Layer {
			get {
				// Goes through ILayerAddInAdapter, so a layer that arrived as a contract and is
				// held as a local wrapper is handed back as that same contract rather than wrapped
				// again.
				return ILayerAddInAdapter.ViewToContractAdapter(((IGeometry)_view).Layer);
			}
			set {
				((IGeometry)_view).Layer=ILayerAddInAdapter.ContractToViewAdapter(value);
			}
		}
		
		public bool IsTransient {
			get {
				return ((IGeometry)_view).IsTransient;
			}
			set {
				((IGeometry)_view).IsTransient=value;
			}
		}
		
		public String NativeID {
			get {
				return ((IGeometry)_view).NativeID;
			}
			set {
				((IGeometry)_view).NativeID=value;
			}
		}
		
		public virtual void ThemeChangedEventAdd(Map.Contracts.IGeometryEventHandler handler) {
			
			// A new wrapper is built for each call. Assignment by key means a repeated add for the
			// same handler replaces the stored delegate.
			EventHandler<GeometryEventArgs> viewHandler=new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			((IGeometry)_view).ThemeChanged+=viewHandler;
			ThemeChanged_handlers[handler]=viewHandler;
		}
		
		public virtual void ThemeChangedEventRemove(Map.Contracts.IGeometryEventHandler handler) {
			
			EventHandler<GeometryEventArgs> viewHandler;
			// Unknown handlers are ignored. Otherwise the entry is removed before the delegate is
			// detached from the view event.
			if (ThemeChanged_handlers.TryGetValue(handler,out viewHandler)) {
				ThemeChanged_handlers.Remove(handler);
				((IGeometry)_view).ThemeChanged-=viewHandler;
			}
		}
		
		public virtual void DataChangedEventAdd(Map.Contracts.IGeometryEventHandler handler) {
			
			// Same pattern for DataChanged, with its own dictionary.
			EventHandler<GeometryEventArgs> viewHandler=new IGeometryEventHandlerContractToViewAddInAdapter(handler).Handler;
			((IGeometry)_view).DataChanged+=viewHandler;
			DataChanged_handlers[handler]=viewHandler;
		}
		
		public virtual void DataChangedEventRemove(Map.Contracts.IGeometryEventHandler handler) {
			
			EventHandler<GeometryEventArgs> viewHandler;
			if (DataChanged_handlers.TryGetValue(handler,out viewHandler)) {
				DataChanged_handlers.Remove(handler);
				((IGeometry)_view).DataChanged-=viewHandler;
			}
		}
		
		public virtual void ClearTheme() {
			
			((IGeometry)_view).ClearTheme();
		}
		
		public virtual void UpdateData() {
			
			((IGeometry)_view).UpdateData();
		}
		
		public virtual string GetGML(Map.Contracts.GMLversionContract version, double tolerance) {
			
			// Converts the contract GML version to the view's enum; tolerance is passed unchanged.
			return ((IGeometry)_view).GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version),tolerance);
		}
		
		public virtual Map.Contracts.IDataItemContract GetData() {
			
			// The view's data item is converted back into a contract before it is returned.
			return IDataItemAddInAdapter.ViewToContractAdapter(((IGeometry)_view).GetData());
		}
		
		internal ILine GetSourceView()
        {
            return _view;
        }
	}
}
