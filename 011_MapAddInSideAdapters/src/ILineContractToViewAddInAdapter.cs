/*
 * Presents an ILineContract as an ILine view. Properties and methods forward to the contract,
 * converting each value through the matching static adapter, and every member except Points goes
 * through a cast to IGeometryContract. The two events are bridged lazily: the first local
 * subscriber registers one contract-side handler object with the contract, and removing the last
 * subscriber unregisters it. Each handler object is built in the constructor from this instance
 * and a MethodInfo for the Fire_ method that raises the matching private event.
 */
using System;
using System.Reflection;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Map.AddInSideAdapters {
	public class ILineContractToViewAddInAdapter : ILine {
		
		private Map.Contracts.ILineContract _contract;
		/// <summary>
		/// Holds a lifetime token on the contract while this adapter exists.
		/// </summary>
		private ContractHandle _handle;
		/// <summary>
		/// One handler object per event, created once and reused, so the contract receives the same
		/// instance in both its Add and Remove calls.
		/// </summary>
		private IGeometryEventHandlerViewToContractAddInAdapter ThemeChanged_Handler;
		private IGeometryEventHandlerViewToContractAddInAdapter DataChanged_Handler;
		
		public event EventHandler<GeometryEventArgs> ThemeChanged {
			add {
				// Checked before adding, so the contract registration happens only when the
				// subscriber count goes from none to one; later subscribers share that
				// registration.
				if(_ThemeChanged == null) {
					_contract.ThemeChangedEventAdd(ThemeChanged_Handler);
				}
				_ThemeChanged+=value;
			}
			remove {
				// Removed first, so the null check then shows whether that was the last local
				// subscriber.
				_ThemeChanged-=value;
				if(_ThemeChanged == null) {
					_contract.ThemeChangedEventRemove(ThemeChanged_Handler);
				}
			}
		}
		
		public event EventHandler<GeometryEventArgs> DataChanged {
			add {
				// Same first-subscriber and last-subscriber bookkeeping as ThemeChanged.
				if(_DataChanged == null) {
					_contract.DataChangedEventAdd(DataChanged_Handler);
				}
				_DataChanged+=value;
			}
			remove {
				_DataChanged-=value;
				if(_DataChanged == null) {
					_contract.DataChangedEventRemove(DataChanged_Handler);
				}
			}
		}
		
		private static MethodInfo s_ThemeChangedEventAddFire;
		private static MethodInfo s_DataChangedEventAddFire;

		static ILineContractToViewAddInAdapter() {
			// GetMethod matches by name and only finds non-public instance methods. Renaming
			// either Fire_ method, or making it public, makes it return null.
			s_ThemeChangedEventAddFire=typeof(ILineContractToViewAddInAdapter).GetMethod("Fire_ThemeChanged",System.Reflection.BindingFlags.NonPublic | BindingFlags.Instance);
			s_DataChangedEventAddFire=typeof(ILineContractToViewAddInAdapter).GetMethod("Fire_DataChanged",System.Reflection.BindingFlags.NonPublic | BindingFlags.Instance);
		}
		
		public ILineContractToViewAddInAdapter(Map.Contracts.ILineContract contract)
		{
			_contract=contract;
			_handle=new ContractHandle(contract);
			// Each handler is bound to this instance and to the MethodInfo that the static
			// constructor found for its event.
			ThemeChanged_Handler=new IGeometryEventHandlerViewToContractAddInAdapter(this,s_ThemeChangedEventAddFire);
			DataChanged_Handler=new IGeometryEventHandlerViewToContractAddInAdapter(this,s_DataChangedEventAddFire);
		}
		
		public IList<IPoint> Points {
			get {
				// Points is read directly from ILineContract. The list is wrapped with the point
				// adapters: contract-to-view for reads and view-to-contract for writes.
				return CollectionAdapters.ToIList<Map.Contracts.IPointContract,IPoint>(_contract.Points, IPointAddInAdapter.ContractToViewAdapter, IPointAddInAdapter.ViewToContractAdapter);
			}
		}
		
		public IList<IGeometry> Geometries {
			get {
				// From here on, geometry members reach the contract through a cast to
				// IGeometryContract.
				return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract,IGeometry>(((Map.Contracts.IGeometryContract)_contract).Geometries, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
			}
			// The given list is wrapped as a contract list, using the geometry adapters in the
			// opposite direction.
			set {
				((Map.Contracts.IGeometryContract)_contract).Geometries=CollectionAdapters.ToIListContract<IGeometry,Map.Contracts.IGeometryContract>(value, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
			}
		}
		
		public IDataItem Data {
			get {
				return IDataItemAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Data);
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).Data=IDataItemAddInAdapter.ViewToContractAdapter(value);
			}
		}
		
		public IFeature GeometryFeature {
			get {
				return IFeatureAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).GeometryFeature);
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).GeometryFeature=IFeatureAddInAdapter.ViewToContractAdapter(value);
			}
		}
		
		public IFeature ThemeFeature {
			get {
				return IFeatureAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).ThemeFeature);
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).ThemeFeature=IFeatureAddInAdapter.ViewToContractAdapter(value);
			}
		}
		
		public GeometryType Type {
			get {
				// Read-only; the contract's geometry type enum is mapped to the view's
				// GeometryType.
				return GeometryTypeAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Type);
			}
		}
		
		public bool IsSelected {
			get {
				return ((Map.Contracts.IGeometryContract)_contract).IsSelected;
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).IsSelected=value;
			}
		}
		
		public bool UseTheme {
			get {
				return ((Map.Contracts.IGeometryContract)_contract).UseTheme;
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).UseTheme=value;
			}
		}
		
		public IBox BoundingBox {
			get {
				return IBoxAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).BoundingBox);
			}
		}
		
		public Guid ID {
			get {
				return ((Map.Contracts.IGeometryContract)_contract).ID;
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).ID=value;
			}
		}
		
		public bool Visible {
			get {
				return ((Map.Contracts.IGeometryContract)_contract).Visible;
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).Visible=value;
			}
		}
		
		public bool HasFeature {
			get {
				return ((Map.Contracts.IGeometryContract)_contract).HasFeature;
			}
		}
		
		public ILayer Layer {
			get {
				// The layer adapter returns the original view when the contract is a local layer
				// adapter, and otherwise builds a new wrapper.
				return ILayerAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Layer);
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).Layer=ILayerAddInAdapter.ViewToContractAdapter(value);
			}
		}
		
		public bool IsTransient {
			get {
				return ((Map.Contracts.IGeometryContract)_contract).IsTransient;
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).IsTransient=value;
			}
		}
		
		public String NativeID {
			get {
				return ((Map.Contracts.IGeometryContract)_contract).NativeID;
			}
			set {
				((Map.Contracts.IGeometryContract)_contract).NativeID=value;
			}
		}
		
		public void ClearTheme() {
			((Map.Contracts.IGeometryContract)_contract).ClearTheme();
		}
		
		public void UpdateData() {
			((Map.Contracts.IGeometryContract)_contract).UpdateData();
		}
		
		public string GetGML(GMLversion version, double tolerance) {
			// The view's GML version is converted to the contract enum; tolerance is passed
			// unchanged.
			return ((Map.Contracts.IGeometryContract)_contract).GetGML(GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
		}
		
		public IDataItem GetData() {
			return IDataItemAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).GetData());
		}
		
		internal Map.Contracts.ILineContract GetSourceContract()
        {
            return _contract;
        }
		
		/// <summary>
		/// Private backing events that hold the local subscribers. The public add and remove
		/// accessors above keep them in step with the contract registration.
		/// </summary>
		private event EventHandler<GeometryEventArgs> _ThemeChanged;
		private event EventHandler<GeometryEventArgs> _DataChanged;
		
		/// <summary>
		/// Raises the event with this adapter as sender and does nothing when there are no
		/// subscribers. The static constructor looks this method up by name.
		/// </summary>
		internal virtual void Fire_ThemeChanged(GeometryEventArgs args) {
			if(_ThemeChanged!=null) {
				_ThemeChanged(this,args);
			}
		}
		
		/// <summary>
		/// Same as Fire_ThemeChanged, for DataChanged.
		/// </summary>
		internal virtual void Fire_DataChanged(GeometryEventArgs args) {
			if(_DataChanged!=null) {
				_DataChanged(this,args);
			}
		}
	}
}
