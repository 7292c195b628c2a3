/*
 * Presents an annotation contract from the add-in side as the host's IAnnotation view. Plain
 * values forward straight to the contract, while values of other pipeline types go through their
 * host adapters on every get and set. The two events are bridged lazily: the first host subscriber
 * registers a shared handler object with the contract, and that handler calls back into the Fire_
 * methods that the static constructor finds by reflection.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class IAnnotationContractToViewHostAdapter : Map.IAnnotation
	{
		Map.Contracts.IAnnotationContract _contract;
		/// <summary>
		/// Holds a lifetime token for _contract; it is never read but keeps the contract alive
		/// while this adapter exists.
		/// </summary>
		ContractHandle _handle;

		/// <summary>
		/// Holds one contract-side handler per event, created once in the constructor, so the same
		/// instance reaches both ThemeChangedEventAdd and ThemeChangedEventRemove.
		/// </summary>
		private IGeometryEventHandlerViewToContractHostAdapter ThemeChanged_Handler;
		/// <summary>
		/// Shared by all instances; the static constructor sets it to the Fire_ThemeChanged method,
		/// and it is handed to each new handler.
		/// </summary>
		private static System.Reflection.MethodInfo s_ThemeChangedEventAddFire;
		/// <summary>
		/// Host subscribers are kept here locally; the contract only ever sees
		/// ThemeChanged_Handler.
		/// </summary>
		private event System.EventHandler<Map.GeometryEventArgs> _ThemeChanged;
		public event System.EventHandler<Map.GeometryEventArgs> ThemeChanged
		{
			add
			{
				// Registers with the contract only when the first host subscriber arrives: with
				// two subscribers added, ThemeChangedEventAdd runs once, not twice.
				if (_ThemeChanged == null)
				{
					_contract.ThemeChangedEventAdd((Map.Contracts.IGeometryEventHandler)ThemeChanged_Handler);
				}
				_ThemeChanged += value;
			}
			remove
			{
				_ThemeChanged -= value;
				// Unregisters once the last host subscriber has gone, so the contract stops
				// calling across the boundary when nobody is listening.
				if (_ThemeChanged == null)
				{
					_contract.ThemeChangedEventRemove((Map.Contracts.IGeometryEventHandler)ThemeChanged_Handler);
				}
			}
		}
		private IGeometryEventHandlerViewToContractHostAdapter DataChanged_Handler;
		private static System.Reflection.MethodInfo s_DataChangedEventAddFire;
		private event System.EventHandler<Map.GeometryEventArgs> _DataChanged;
		public event System.EventHandler<Map.GeometryEventArgs> DataChanged
		{
			add
			{
				// The first subscriber registers DataChanged_Handler with the contract; later
				// subscribers only join the local delegate.
				if (_DataChanged == null)
				{
					_contract.DataChangedEventAdd((Map.Contracts.IGeometryEventHandler)DataChanged_Handler);
				}
				_DataChanged += value;
			}
			remove
			{
				_DataChanged -= value;
				if (_DataChanged == null)
				{
					_contract.DataChangedEventRemove((Map.Contracts.IGeometryEventHandler)DataChanged_Handler);
				}
			}
		}


		/// <summary>
		/// Looks up the non-public instance Fire_ methods by name once per type, before any
		/// instance constructor runs, so the MethodInfos exist when the handlers are built.
		/// Renaming either Fire_ method makes GetMethod return null here.
		/// </summary>
		static IAnnotationContractToViewHostAdapter()
		{
			s_ThemeChangedEventAddFire = typeof(IAnnotationContractToViewHostAdapter).GetMethod("Fire_ThemeChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			s_DataChangedEventAddFire = typeof(IAnnotationContractToViewHostAdapter).GetMethod("Fire_DataChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		}
		public IAnnotationContractToViewHostAdapter(Map.Contracts.IAnnotationContract contract)
		{
			_contract = contract;
			_handle = new ContractHandle(contract);
			// Each handler receives this adapter and the matching Fire_ method, which links
			// contract-side events back to the local delegates.
			ThemeChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_ThemeChangedEventAddFire);
			DataChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_DataChangedEventAddFire);
		}
		public string Name
		{
			get
			{
				return _contract.Name;
			}
			set
			{
				_contract.Name = value;
			}
		}
		public string Content
		{
			get
			{
				return _contract.Content;
			}
			set
			{
				_contract.Content = value;
			}
		}
		public double Rotation
		{
			get
			{
				return _contract.Rotation;
			}
			set
			{
				_contract.Rotation = value;
			}
		}
		/// <summary>
		/// Points cross the boundary as contracts, so both the getter and the setter convert
		/// through IPointHostAdapter on each call.
		/// </summary>
		public Map.IPoint Origin
		{
			get
			{
				return IPointHostAdapter.ContractToViewAdapter(_contract.Origin);
			}
			set
			{
				_contract.Origin = IPointHostAdapter.ViewToContractAdapter(value);
			}
		}
		public Map.AnnotationContractType AnnotationType
		{
			get
			{
				return AnnotationContractTypeHostAdapter.ContractToViewAdapter(_contract.AnnotationType);
			}
			set
			{
				_contract.AnnotationType = AnnotationContractTypeHostAdapter.ViewToContractAdapter(value);
			}
		}

		/// <summary>
		/// Geometry members cast _contract to IGeometryContract, and that cast throws
		/// InvalidCastException if the object does not implement it. This getter returns a list
		/// adapter over the contract's list rather than a copy, with items converted through
		/// IGeometryHostAdapter as they are read or written.
		/// </summary>
		public System.Collections.Generic.IList<Map.IGeometry> Geometries
		{
			get
			{
				return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(((Map.Contracts.IGeometryContract)_contract).Geometries, IGeometryHostAdapter.ContractToViewAdapter, IGeometryHostAdapter.ViewToContractAdapter);
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).Geometries = CollectionAdapters.ToIListContract<Map.IGeometry, Map.Contracts.IGeometryContract>(value, IGeometryHostAdapter.ViewToContractAdapter, IGeometryHostAdapter.ContractToViewAdapter);
			}
		}
		public Map.IDataItem Data
		{
			get
			{
				return IDataItemHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Data);
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).Data = IDataItemHostAdapter.ViewToContractAdapter(value);
			}
		}
		public Map.IFeature GeometryFeature
		{
			get
			{
				return IFeatureHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).GeometryFeature);
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).GeometryFeature = IFeatureHostAdapter.ViewToContractAdapter(value);
			}
		}
		public Map.IFeature ThemeFeature
		{
			get
			{
				return IFeatureHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).ThemeFeature);
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).ThemeFeature = IFeatureHostAdapter.ViewToContractAdapter(value);
			}
		}
		/// <summary>
		/// There is no setter; the type is only read from the contract.
		/// </summary>
		public Map.GeometryType Type
		{
			get
			{
				return GeometryTypeHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Type);
			}
		}
		public bool IsSelected
		{
			get
			{
				return ((Map.Contracts.IGeometryContract)_contract).IsSelected;
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).IsSelected = value;
			}
		}
		public bool UseTheme
		{
			get
			{
				return ((Map.Contracts.IGeometryContract)_contract).UseTheme;
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).UseTheme = value;
			}
		}
		public Map.IBox BoundingBox
		{
			get
			{
				return IBoxHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).BoundingBox);
			}
		}
		public Guid ID
		{
			get
			{
				return ((Map.Contracts.IGeometryContract)_contract).ID;
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).ID = value;
			}
		}
		public Boolean Visible
		{
			get
			{
				return ((Map.Contracts.IGeometryContract)_contract).Visible;
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).Visible = value;
			}
		}
		public Boolean HasFeature
		{
			get
			{
				return ((Map.Contracts.IGeometryContract)_contract).HasFeature;
			}
		}
		public Map.ILayer Layer
		{
			get
			{
				return ILayerHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Layer);
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).Layer = ILayerHostAdapter.ViewToContractAdapter(value);
			}
		}
		public Boolean IsTransient
		{
			get
			{
				return ((Map.Contracts.IGeometryContract)_contract).IsTransient;
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).IsTransient = value;
			}
		}
		public String NativeID
		{
			get
			{
				return ((Map.Contracts.IGeometryContract)_contract).NativeID;
			}
			set
			{
				((Map.Contracts.IGeometryContract)_contract).NativeID = value;
			}
		}

		/// <summary>
		/// Invoked through the MethodInfo stored for ThemeChanged_Handler rather than called
		/// directly in this class. It raises the event with this adapter as sender and does nothing
		/// when no host subscriber is attached.
		/// </summary>
		internal virtual void Fire_ThemeChanged(Map.GeometryEventArgs args)
		{
			if ((_ThemeChanged != null))
			{
				_ThemeChanged(this, args);
			}
		}
		/// <summary>
		/// Counterpart for DataChanged, reached through DataChanged_Handler's MethodInfo.
		/// </summary>
		internal virtual void Fire_DataChanged(Map.GeometryEventArgs args)
		{
			if ((_DataChanged != null))
			{
				_DataChanged(this, args);
			}
		}

		public void ClearTheme()
		{
			((Map.Contracts.IGeometryContract)_contract).ClearTheme();
		}
		public void UpdateData()
		{
			((Map.Contracts.IGeometryContract)_contract).UpdateData();
		}
		public String GetGML(Map.GMLversion version, Double tolerance)
		{
			return ((Map.Contracts.IGeometryContract)_contract).GetGML(GMLversionHostAdapter.ViewToContractAdapter(version), tolerance);
		}
		public Map.IDataItem GetData()
		{
			return IDataItemHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).GetData());
		}
		/// <summary>
		/// Lets IAnnotationHostAdapter hand back the original contract instead of wrapping this
		/// adapter in another one.
		/// </summary>
		internal Map.Contracts.IAnnotationContract GetSourceContract()
		{
			return _contract;
		}
	}
}
