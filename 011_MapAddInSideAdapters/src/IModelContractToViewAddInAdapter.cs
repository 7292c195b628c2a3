/*
 * Presents a host IModelContract to add-in code as an IModel. Properties and methods forward to
 * the contract, converting arguments and results with the static adapter helpers, and lists go
 * through CollectionAdapters. For each event there is a private event field, a contract-side
 * handler object built in the constructor, and a MethodInfo for the matching Fire_ method that the
 * static constructor looks up once. The handler object is registered with the contract when the
 * first view subscriber arrives and unregistered when the last one leaves. When the contract
 * raises the event, the handler invokes the Fire_ method by reflection, which raises the private
 * event with this adapter as sender.
 */
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Map.AddInSideAdapters {
	public class IModelContractToViewAddInAdapter : IModel {
		#region fields
		/// <summary>
		/// The wrapped host contract. The constructor does not check it for null;
		/// IModelAddInAdapter.ContractToViewAdapter returns null before building an adapter for a
		/// null contract.
		/// </summary>
		Map.Contracts.IModelContract _contract;
		/// <summary>
		/// Holds a lifetime token on the contract for as long as this adapter is alive, so the host
		/// side keeps the contract available while the view is in use.
		/// </summary>
		ContractHandle _handle;

		/// <summary>
		/// One handler object for each event, created once and reused. The contract's add and
		/// remove calls therefore receive the same instance, which is what lets the remove match
		/// the add.
		/// </summary>
		IModelEventHandlerViewToContractAddInAdapter UseAnnotationScaleChanged_Handler;
		ICoordinateSystemChangedEventHandlerViewToContractAddInAdapter CoordinateSystemChanged_Handler;
		IGeometryEventHandlerViewToContractAddInAdapter GeometryAdded_Handler;
		IGeometryEventHandlerViewToContractAddInAdapter GeometryModified_Handler;
		IGeometryEventHandlerViewToContractAddInAdapter GeometryRemoved_Handler;
		IModelErrorEventHandlerViewToContractAddInAdapter Error_Handler;
		IScanStepEventHandlerViewToContractAddInAdapter ScanStep_Handler;
		IModelEventHandlerViewToContractAddInAdapter ScaleChanged_Handler;

		/// <summary>
		/// Looked up by name from strings in the static constructor. If a Fire_ method is renamed
		/// without changing its string, the lookup returns null and the handler's Invoke throws
		/// when the contract raises that event.
		/// </summary>
		static System.Reflection.MethodInfo s_UseAnnotationScaleChangedEventAddFire;
		static System.Reflection.MethodInfo s_CoordinateSystemChangedEventAddFire;
		static System.Reflection.MethodInfo s_GeometryAddedEventAddFire;
		static System.Reflection.MethodInfo s_GeometryModifiedEventAddFire;
		static System.Reflection.MethodInfo s_GeometryRemovedEventAddFire;
		static System.Reflection.MethodInfo s_ErrorEventAddFire;
		static System.Reflection.MethodInfo s_ScanStepEventAddFire;
		static System.Reflection.MethodInfo s_ScaleEventAddFire;
		#endregion

		#region events
		#region UseAnnotationScaleChanged
		public event EventHandler<ModelEventArgs> UseAnnotationScaleChanged {
			// The contract is told about the shared handler only when the private event has no
			// subscribers yet, so any number of view subscribers costs one contract registration.
			add {
				if (_UseAnnotationScaleChanged == null) {
					_contract.UseAnnotationScaleChangedEventAdd(UseAnnotationScaleChanged_Handler);
				}
				_UseAnnotationScaleChanged += value;
			}

			// The delegate is removed before the check, so the contract registration is dropped
			// once the last subscriber leaves. When there were no subscribers to begin with, the
			// event stays null and the contract's remove method is still called.
			remove {
				_UseAnnotationScaleChanged -= value;
				if (_UseAnnotationScaleChanged == null) {
					_contract.UseAnnotationScaleChangedEventRemove(UseAnnotationScaleChanged_Handler);
				}
			}
		}
		#endregion


		#region CoordinateSystemChanged
		public event EventHandler<CoordinateSystemChangedEventArgs> CoordinateSystemChanged {

			add {
				// Same first-subscriber and last-subscriber pattern as UseAnnotationScaleChanged,
				// using the coordinate-system handler.
				if (_CoordinateSystemChanged == null) {
					_contract.CoordinateSystemChangedEventAdd(CoordinateSystemChanged_Handler);
				}
				_CoordinateSystemChanged += value;
			}

			remove {
				_CoordinateSystemChanged -= value;
				if (_CoordinateSystemChanged == null) {
					_contract.CoordinateSystemChangedEventRemove(CoordinateSystemChanged_Handler);
				}
			}
		}
		#endregion


		#region GeometryAdded
		public event EventHandler<GeometryEventArgs> GeometryAdded {

			add {
				// Same pattern; the three geometry events each have their own handler object even
				// though all three use the same handler type.
				if (_GeometryAdded == null) {
					_contract.GeometryAddedEventAdd(GeometryAdded_Handler);
				}
				_GeometryAdded += value;
			}

			remove {
				_GeometryAdded -= value;
				if (_GeometryAdded == null) {
					_contract.GeometryAddedEventRemove(GeometryAdded_Handler);
				}
			}
		}
		#endregion


		#region GeometryModified
		public event EventHandler<GeometryEventArgs> GeometryModified {

			add {
				if (_GeometryModified == null) {
					_contract.GeometryModifiedEventAdd(GeometryModified_Handler);
				}
				_GeometryModified += value;
			}

			remove {
				_GeometryModified -= value;
				if (_GeometryModified == null) {
					_contract.GeometryModifiedEventRemove(GeometryModified_Handler);
				}
			}
		}
		#endregion


		#region GeometryRemoved
		public event EventHandler<GeometryEventArgs> GeometryRemoved {

			add {
				if (_GeometryRemoved == null) {
					_contract.GeometryRemovedEventAdd(GeometryRemoved_Handler);
				}
				_GeometryRemoved += value;
			}

			remove {
				_GeometryRemoved -= value;
				if (_GeometryRemoved == null) {
					_contract.GeometryRemovedEventRemove(GeometryRemoved_Handler);
				}
			}
		}
		#endregion


		#region Error
		public event EventHandler<ModelErrorEventArgs> Error {

			add {
				// Same pattern for model errors; errors reach view subscribers only while at least
				// one is attached.
				if (_Error == null) {
					_contract.ErrorEventAdd(Error_Handler);
				}
				_Error += value;
			}

			remove {
				_Error -= value;
				if (_Error == null) {
					_contract.ErrorEventRemove(Error_Handler);
				}
			}
		}

		#endregion

		#region ScanStep
		public event EventHandler<ScanStepEventArgs> ScanStep {

			add {
				if (_ScanStep == null) {
					_contract.ScanStepEventAdd(ScanStep_Handler);
				}
				_ScanStep += value;
			}

			remove {
				_ScanStep -= value;
				if (_ScanStep == null) {
					_contract.ScanStepEventRemove(ScanStep_Handler);
				}
			}
		}
		#endregion

		#region ScaleChanged
		public event EventHandler<ModelEventArgs> ScaleChanged {

			add {
				if (_ScaleChanged == null) {
					// The contract methods for this event are named ScaleEventAdd and
					// ScaleEventRemove, not ScaleChangedEventAdd and ScaleChangedEventRemove.
					_contract.ScaleEventAdd(ScaleChanged_Handler);
				}
				_ScaleChanged += value;
			}

			remove {
				_ScaleChanged -= value;
				if (_ScaleChanged == null) {
					_contract.ScaleEventRemove(ScaleChanged_Handler);
				}
			}
		}
		#endregion
		#endregion

		#region ctor
		/// <summary>
		/// Runs once, before the first instance is built. The flags Instance and NonPublic find the
		/// internal virtual Fire_ methods, because reflection treats internal members as
		/// non-public.
		/// </summary>
		static IModelContractToViewAddInAdapter() {
			s_UseAnnotationScaleChangedEventAddFire = typeof(IModelContractToViewAddInAdapter).GetMethod("Fire_UseAnnotationScaleChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			s_CoordinateSystemChangedEventAddFire = typeof(IModelContractToViewAddInAdapter).GetMethod("Fire_CoordinateSystemChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			s_GeometryAddedEventAddFire = typeof(IModelContractToViewAddInAdapter).GetMethod("Fire_GeometryAdded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			s_GeometryModifiedEventAddFire = typeof(IModelContractToViewAddInAdapter).GetMethod("Fire_GeometryModified", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			s_GeometryRemovedEventAddFire = typeof(IModelContractToViewAddInAdapter).GetMethod("Fire_GeometryRemoved", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			s_ErrorEventAddFire = typeof(IModelContractToViewAddInAdapter).GetMethod("Fire_Error", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			s_ScanStepEventAddFire = typeof(IModelContractToViewAddInAdapter).GetMethod("Fire_ScanStep", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			// The field is named s_ScaleEventAddFire, but it is bound to Fire_ScaleChanged.
			s_ScaleEventAddFire = typeof(IModelContractToViewAddInAdapter).GetMethod("Fire_ScaleChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		}

		public IModelContractToViewAddInAdapter(Map.Contracts.IModelContract contract) {
			_contract = contract;
			// The handle must be taken before any event handler is registered with the contract.
			_handle = new ContractHandle(contract);

			// Each handler receives this instance and the MethodInfo of its Fire_ method, so a
			// callback from the contract ends in that method on this adapter.
			UseAnnotationScaleChanged_Handler = new IModelEventHandlerViewToContractAddInAdapter(this, s_UseAnnotationScaleChangedEventAddFire);
			CoordinateSystemChanged_Handler = new ICoordinateSystemChangedEventHandlerViewToContractAddInAdapter(this, s_CoordinateSystemChangedEventAddFire);
			GeometryAdded_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_GeometryAddedEventAddFire);
			GeometryModified_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_GeometryModifiedEventAddFire);
			GeometryRemoved_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_GeometryRemovedEventAddFire);
			Error_Handler = new IModelErrorEventHandlerViewToContractAddInAdapter(this, s_ErrorEventAddFire);
			ScanStep_Handler = new IScanStepEventHandlerViewToContractAddInAdapter(this, s_ScanStepEventAddFire);
			ScaleChanged_Handler = new IModelEventHandlerViewToContractAddInAdapter(this, s_ScaleEventAddFire);
		}
		#endregion ctor

		#region IExtentProxy
		#region IModel
		public string Name {
			get { return _contract.Name; }
		}

		public string FileName {
			get { return _contract.FileName; }
		}

		public ICoordinateSystem CurrentCoordinateSystem {
			// Converted on every read or write; the getter returns a wrapper around the contract's
			// coordinate system.
			get { return ICoordinateSystemAddInAdapter.ContractToViewAdapter(_contract.CurrentCoordinateSystem); }
			set
			{
				_contract.CurrentCoordinateSystem=ICoordinateSystemAddInAdapter.ViewToContractAdapter(value);
			}
		}

		public System.Collections.Generic.IList<IRaster> Rasters
		{
			// No setter. Each read returns a view list wrapped over the contract's raster list,
			// converting rasters with the IRasterAddInAdapter pair.
			get { return System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IRasterContract,IRaster>(_contract.Rasters, Map.AddInSideAdapters.IRasterAddInAdapter.ContractToViewAdapter, Map.AddInSideAdapters.IRasterAddInAdapter.ViewToContractAdapter); }
		}

		public double Scale {
			get { return _contract.Scale; }
			set { _contract.Scale = value; }
		}

		public bool UseAnnotationScale {
			get { return _contract.UseAnnotationScale; }
			set { _contract.UseAnnotationScale = value; }
		}
		#endregion
		#endregion

		#region events
		/// <summary>
		/// Backing events for the public accessors above. Their null state tells the accessors
		/// whether the contract registration exists, and the Fire_ methods raise them.
		/// </summary>
		private event EventHandler<ModelEventArgs> _UseAnnotationScaleChanged;
		private event EventHandler<CoordinateSystemChangedEventArgs> _CoordinateSystemChanged;
		private event EventHandler<Map.GeometryEventArgs> _GeometryAdded;
		private event EventHandler<Map.GeometryEventArgs> _GeometryModified;
		private event EventHandler<Map.GeometryEventArgs> _GeometryRemoved;
		private event EventHandler<ModelErrorEventArgs> _Error;
		private event EventHandler<ScanStepEventArgs> _ScanStep;
		private event EventHandler<ModelEventArgs> _ScaleChanged;
		#endregion

		#region methods
		#region IModel
		public void AddRaster(IRaster raster) {
			// The raster view is converted to its contract form before the call; the overload
			// below also passes the clip and inherit flags through unchanged.
			_contract.AddRaster(IRasterAddInAdapter.ViewToContractAdapter(raster));
		}

		public void AddRaster(IRaster raster, bool clip, bool inherit) {
			_contract.AddRaster(IRasterAddInAdapter.ViewToContractAdapter(raster), clip, inherit);
		}

		public void AddReference(string fileName, string modelName, string description) {
			// String arguments pass straight through to the contract.
			_contract.AddReference(fileName, modelName, description);
		}

		public void RemoveReference(string name) {
			_contract.RemoveReference(name);
		}

		public void RemoveRaster(IRaster raster) {
			_contract.RemoveRaster(IRasterAddInAdapter.ViewToContractAdapter(raster));
		}

		public void AddGeometry(IGeometry geometry) {
			// Geometry views are converted to contracts in the same way for add, remove, highlight
			// and select.
			_contract.AddGeometry(IGeometryAddInAdapter.ViewToContractAdapter(geometry));
		}

		public void RemoveGeometry(IGeometry geometry) {
			_contract.RemoveGeometry(IGeometryAddInAdapter.ViewToContractAdapter(geometry));
		}

		public void Highlight(IGeometry geometry) {
			_contract.Highlight(IGeometryAddInAdapter.ViewToContractAdapter(geometry));
		}

		public void ClearHighLight() {
			_contract.ClearHighLight();
		}

		public void PlaceGeometryCollection(string name, System.Collections.Generic.IList<IGeometry> geometries) {
			// The view list is wrapped as a contract list, so the host reads the geometries
			// through the converters.
			_contract.PlaceGeometryCollection(name, CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(geometries, Map.AddInSideAdapters.IGeometryAddInAdapter.ViewToContractAdapter, Map.AddInSideAdapters.IGeometryAddInAdapter.ContractToViewAdapter));
		}

		public void SelectGeometry(IGeometry geometry) {
			_contract.SelectGeometry(IGeometryAddInAdapter.ViewToContractAdapter(geometry));
		}

		public void UnselectAllGeometries() {
			_contract.UnselectAllGeometries();
		}

		public System.Collections.Generic.IList<IGeometry> GetSelectedElements() {
			// The contract's result list is wrapped as a view list; this method and
			// GetElementsByFence convert the same way.
			return System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(_contract.GetSelectedElements(), Map.AddInSideAdapters.IGeometryAddInAdapter.ContractToViewAdapter, Map.AddInSideAdapters.IGeometryAddInAdapter.ViewToContractAdapter);
		}

		public System.Collections.Generic.IList<IGeometry> GetElementsByFence() {
			return System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(_contract.GetElementsByFence(), Map.AddInSideAdapters.IGeometryAddInAdapter.ContractToViewAdapter, Map.AddInSideAdapters.IGeometryAddInAdapter.ViewToContractAdapter);
		}

		public IShape Flood(IPoint point, IFeature feature) {
			// Both arguments are converted to contracts, and the shape the contract returns is
			// converted back to a view.
			return IShapeAddInAdapter.ContractToViewAdapter(_contract.Flood(IPointAddInAdapter.ViewToContractAdapter(point), IFeatureAddInAdapter.ViewToContractAdapter(feature)));
		}

		public System.Collections.Generic.IList<IGeometry> Scan(System.Collections.Generic.IList<GeometryType> scanCriteria) {
			// The criteria list is wrapped element by element into contract GeometryType values,
			// and the returned geometry list is wrapped back into views.
			return System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(_contract.Scan(System.AddIn.Pipeline.CollectionAdapters.ToIListContract<GeometryType, Map.Contracts.GeometryType>(scanCriteria, Map.AddInSideAdapters.GeometryTypeAddInAdapter.ViewToContractAdapter, Map.AddInSideAdapters.GeometryTypeAddInAdapter.ContractToViewAdapter)), Map.AddInSideAdapters.IGeometryAddInAdapter.ContractToViewAdapter, Map.AddInSideAdapters.IGeometryAddInAdapter.ViewToContractAdapter);
		}

		public System.Collections.Generic.IList<IGeometry> Scan(System.Collections.Generic.IList<GeometryType> scanCriteria, System.Collections.Generic.IList<IFeature> levels) {
			// Same as the overload above, with the feature levels also wrapped into contract
			// features.
			return System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(_contract.Scan(System.AddIn.Pipeline.CollectionAdapters.ToIListContract<GeometryType, Map.Contracts.GeometryType>(scanCriteria, Map.AddInSideAdapters.GeometryTypeAddInAdapter.ViewToContractAdapter, Map.AddInSideAdapters.GeometryTypeAddInAdapter.ContractToViewAdapter), System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IFeature, Map.Contracts.IFeatureContract>(levels, Map.AddInSideAdapters.IFeatureAddInAdapter.ViewToContractAdapter, Map.AddInSideAdapters.IFeatureAddInAdapter.ContractToViewAdapter)), Map.AddInSideAdapters.IGeometryAddInAdapter.ContractToViewAdapter, Map.AddInSideAdapters.IGeometryAddInAdapter.ViewToContractAdapter);
		}

		public void SelectedElementsByGeometryOperation(string SelectLevel, string resultLevel, GeometryOperation geometryOperation) {
			// Only the GeometryOperation enum is converted; the two level names pass through.
			_contract.SelectedElementsByGeometryOperation(SelectLevel, resultLevel, Map.AddInSideAdapters.GeometryOperationAddInAdapter.ViewToContractAdapter(geometryOperation));
		}

		public void CreateBuffer(double distance, EndCapStyle endCapStyle, bool single) {
			// The end-cap style enum is converted; the distance and the single flag pass through
			// unchanged.
			_contract.CreateBuffer(distance, Map.AddInSideAdapters.EndCapStyleAddInAdapter.ViewToContractAdapter(endCapStyle), single);
		}

		public void CreateBufferAndSelect(double distance, EndCapStyle endCapStyle, bool single, string selectLevel, string resultLevel, GeometryOperation geometryOperation) {
			_contract.CreateBufferAndSelect(distance, Map.AddInSideAdapters.EndCapStyleAddInAdapter.ViewToContractAdapter(endCapStyle), single, selectLevel, resultLevel, Map.AddInSideAdapters.GeometryOperationAddInAdapter.ViewToContractAdapter(geometryOperation));
		}

		#endregion
		#endregion

		#region event fire
		/// <summary>
		/// Called by reflection from UseAnnotationScaleChanged_Handler. With no subscribers the
		/// call does nothing, and when raised the sender is this adapter, not the contract. The
		/// other Fire_ methods below work the same way for their own events.
		/// </summary>
		internal virtual void Fire_UseAnnotationScaleChanged(ModelEventArgs args) {
			if (_UseAnnotationScaleChanged != null) {
				_UseAnnotationScaleChanged(this, args);
			}
		}

		internal virtual void Fire_CoordinateSystemChanged(CoordinateSystemChangedEventArgs args) {
			if (_CoordinateSystemChanged != null) {
				_CoordinateSystemChanged(this, args);
			}
		}

		internal virtual void Fire_GeometryAdded(Map.GeometryEventArgs args) {
			if (_GeometryAdded != null) {
				_GeometryAdded(this, args);
			}
		}

		internal virtual void Fire_GeometryModified(Map.GeometryEventArgs args) {
			if (_GeometryModified != null) {
				_GeometryModified(this, args);
			}
		}

		internal virtual void Fire_GeometryRemoved(Map.GeometryEventArgs args) {
			if (_GeometryRemoved != null) {
				_GeometryRemoved(this, args);
			}
		}

		internal virtual void Fire_Error(ModelErrorEventArgs args) {
			if (_Error != null) {
				_Error(this, args);
			}
		}

		internal virtual void Fire_ScanStep(ScanStepEventArgs args) {
			if (_ScanStep != null) {
				_ScanStep(this, args);
			}
		}

		internal virtual void Fire_ScaleChanged(ModelEventArgs args) {
			if (_ScaleChanged != null) {
				_ScaleChanged(this, args);
			}
		}
		#endregion event fire

		/// <summary>
		/// Returns the contract that is wrapped by this adapter.
		/// </summary>
		internal Map.Contracts.IModelContract GetSourceContract() {
			return _contract;
		}
	}
}
