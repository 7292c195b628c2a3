/*
 * Presents a multi-polygon contract arriving across the add-in boundary as an IMultiPolygon view
 * on the add-in side. Properties and methods forward to the contract, converting values with the
 * static adapter pairs in the direction opposite to the view-to-contract adapter. Each event is
 * multiplexed: one handler object is registered with the contract when the first local subscriber
 * arrives and unregistered when the last one leaves. Notifications reach local subscribers through
 * the internal Fire methods. A ContractHandle taken in the constructor holds a lifetime token on
 * the contract.
 */
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
	public class IMultiPolygonContractToViewAddInAdapter : IMultiPolygon
	{
		private IMultiPolygonContract _contract;
		private ContractHandle _handle;
		/// <summary>
		/// Created once per instance, so the very same handler object goes to both
		/// ThemeChangedEventAdd and ThemeChangedEventRemove, letting the contract side find it in
		/// its handler dictionary.
		/// </summary>
		private IGeometryEventHandlerViewToContractAddInAdapter ThemeChanged_Handler;
		private IGeometryEventHandlerViewToContractAddInAdapter DataChanged_Handler;
		/// <summary>
		/// Resolved once by name in the static constructor; renaming Fire_ThemeChanged or
		/// Fire_DataChanged, or making them anything other than non-public instance methods, would
		/// leave these null.
		/// </summary>
		private static MethodInfo s_ThemeChangedEventAddFire;
		private static MethodInfo s_DataChangedEventAddFire;

		public event EventHandler<GeometryEventArgs> ThemeChanged
		{
			add
			{
				// Example: subscribing A calls ThemeChangedEventAdd because _ThemeChanged is still
				// null, while subscribing B only adds locally. Removing A leaves B, so the
				// contract is untouched; removing B empties the list and triggers
				// ThemeChangedEventRemove.
				if (this._ThemeChanged == null)
				{
					_contract.ThemeChangedEventAdd(ThemeChanged_Handler);
				}
				this._ThemeChanged += value;
			}
			remove
			{
				// The local removal comes first so the null test sees the list without this
				// subscriber.
				this._ThemeChanged -= value;
				if (this._ThemeChanged == null)
				{
					_contract.ThemeChangedEventRemove(ThemeChanged_Handler);
				}
			}
		}

		public event EventHandler<GeometryEventArgs> DataChanged
		{
			add
			{
				// Same first-subscriber rule as ThemeChanged, using the separate DataChanged
				// handler object.
				if (this._DataChanged == null)
				{
					_contract.DataChangedEventAdd(DataChanged_Handler);
				}
				this._DataChanged += value;
			}
			remove
			{
				this._DataChanged -= value;
				if (this._DataChanged == null)
				{
					_contract.DataChangedEventRemove(DataChanged_Handler);
				}
			}
		}

		static IMultiPolygonContractToViewAddInAdapter()
		{
			s_ThemeChangedEventAddFire = typeof(IMultiPolygonContractToViewAddInAdapter).GetMethod("Fire_ThemeChanged", (BindingFlags.Instance | BindingFlags.NonPublic));
			s_DataChangedEventAddFire = typeof(IMultiPolygonContractToViewAddInAdapter).GetMethod("Fire_DataChanged", (BindingFlags.Instance | BindingFlags.NonPublic));
		}

		public IMultiPolygonContractToViewAddInAdapter(IMultiPolygonContract contract)
		{
			_contract = contract;
			// Acquires a lifetime token on the contract so it stays alive while this adapter holds
			// the handle.
			_handle = new ContractHandle(contract);
			// Each handler adapter receives this instance and the Fire method looked up in the
			// static constructor, and both exist before any event accessor can pass them to the
			// contract.
			ThemeChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_ThemeChangedEventAddFire);
			DataChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_DataChangedEventAddFire);
		}

		public IList<IPolygon> Polygons
		{
			get
			{
				// The list wrapper gets converters in both directions, contract-to-view for
				// polygons read from it and view-to-contract for polygons passed into it.
				return CollectionAdapters.ToIList(_contract.Polygons, IPolygonAddInAdapter.ContractToViewAdapter, IPolygonAddInAdapter.ViewToContractAdapter);
			}
		}

		public IList<IGeometry> Geometries
		{
			get
			{
				// Geometry members are reached through the contract cast to IGeometryContract;
				// reads convert contract-to-view and writes convert view-to-contract.
				return CollectionAdapters.ToIList(((IGeometryContract)_contract).Geometries, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
			}
			set
			{
				((IGeometryContract)_contract).Geometries = CollectionAdapters.ToIListContract(value, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
			}
		}

		public IDataItem Data
		{
			get
			{
				return IDataItemAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).Data);
			}
			set
			{
				((IGeometryContract)_contract).Data = IDataItemAddInAdapter.ViewToContractAdapter(value);
			}
		}

		public IFeature GeometryFeature
		{
			get
			{
				return IFeatureAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).GeometryFeature);
			}
			set
			{
				((IGeometryContract)_contract).GeometryFeature = IFeatureAddInAdapter.ViewToContractAdapter(value);
			}
		}

		public IFeature ThemeFeature
		{
			get
			{
				return IFeatureAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).ThemeFeature);
			}
			set
			{
				((IGeometryContract)_contract).ThemeFeature = IFeatureAddInAdapter.ViewToContractAdapter(value);
			}
		}

		public GeometryType Type
		{
			get
			{
				return GeometryTypeAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).Type);
			}
		}

		public bool IsSelected
		{
			get
			{
				return ((IGeometryContract)_contract).IsSelected;
			}
			set
			{
				((IGeometryContract)_contract).IsSelected = value;
			}
		}

		public bool UseTheme
		{
			get
			{
				return ((IGeometryContract)_contract).UseTheme;
			}
			set
			{
				((IGeometryContract)_contract).UseTheme = value;
			}
		}

		public IBox BoundingBox
		{
			get
			{
				return IBoxAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).BoundingBox);
			}
		}

		public System.Guid ID
		{
			get
			{
				return ((IGeometryContract)_contract).ID;
			}
			set
			{
				((IGeometryContract)_contract).ID = value;
			}
		}

		public bool Visible
		{
			get
			{
				return ((IGeometryContract)_contract).Visible;
			}
			set
			{
				((IGeometryContract)_contract).Visible = value;
			}
		}

		public bool HasFeature
		{
			get
			{
				return ((IGeometryContract)_contract).HasFeature;
			}
		}

		public ILayer Layer
		{
			get
			{
				return ILayerAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).Layer);
			}
			set
			{
				((IGeometryContract)_contract).Layer = ILayerAddInAdapter.ViewToContractAdapter(value);
			}
		}

		public bool IsTransient
		{
			get
			{
				return ((IGeometryContract)_contract).IsTransient;
			}
			set
			{
				((IGeometryContract)_contract).IsTransient = value;
			}
		}

		public string NativeID
		{
			get
			{
				return ((IGeometryContract)_contract).NativeID;
			}
			set
			{
				((IGeometryContract)_contract).NativeID = value;
			}
		}

		private event EventHandler<GeometryEventArgs> _ThemeChanged;

		private event EventHandler<GeometryEventArgs> _DataChanged;

		/// <summary>
		/// Raises the local event for a notification from the contract; with no local subscribers
		/// it does nothing, the same state in which the handler is unregistered from the contract.
		/// </summary>
		internal virtual void Fire_ThemeChanged(GeometryEventArgs args)
		{
			if (_ThemeChanged != null)
			{
				_ThemeChanged(this, args);
			}
		}

		internal virtual void Fire_DataChanged(GeometryEventArgs args)
		{
			if (_DataChanged != null)
			{
				_DataChanged(this, args);
			}
		}

		public void ClearTheme()
		{
			((IGeometryContract)_contract).ClearTheme();
		}

		public void UpdateData()
		{
			((IGeometryContract)_contract).UpdateData();
		}

		public string GetGML(GMLversion version, double tolerance)
		{
			// Only the version enum is converted; tolerance passes through unchanged.
			return ((IGeometryContract)_contract).GetGML(GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
		}

		public IDataItem GetData()
		{
			return IDataItemAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).GetData());
		}

		/// <summary>
		/// Lets IMultiPolygonAddInAdapter.ViewToContractAdapter return the original contract
		/// instead of wrapping this adapter again.
		/// </summary>
		internal IMultiPolygonContract GetSourceContract()
		{
			return _contract;
		}
	}
}
