/*
 * Presents an IMultiLineContract received from an add-in as an IMultiLine view on the host side.
 * Properties and methods forward to the contract, converting nested geometries, lines, features,
 * layers and data items through their host adapters. A ContractHandle is held for the whole life
 * of the wrapper. Both events are relayed through IGeometryEventHandlerViewToContractHostAdapter
 * instances built from this object and the reflected Fire method. The contract subscription exists
 * only while at least one local handler is attached.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Reflection;

namespace Map.HostSideAdapters
{
	public class IMultiLineContractToViewHostAdapter : IMultiLine
	{
		private Map.Contracts.IMultiLineContract _contract;
		/// <summary>
		/// Holds a ContractHandle on the contract, tying the contract's lifetime to this adapter.
		/// </summary>
		private ContractHandle _handle;


		/// <summary>
		/// There is one handler adapter per event, created once in the constructor and reused. The
		/// same object is therefore passed to both the contract's EventAdd and EventRemove calls.
		/// </summary>
		private IGeometryEventHandlerViewToContractHostAdapter ThemeChanged_Handler;
		private IGeometryEventHandlerViewToContractHostAdapter DataChanged_Handler;

		/// <summary>
		/// Finds the Fire methods by name with the NonPublic and Instance flags, which match their
		/// internal modifier. Renaming either method makes its lookup return null.
		/// </summary>
		static IMultiLineContractToViewHostAdapter()
		{
			s_ThemeChangedEventAddFire = typeof(IMultiLineContractToViewHostAdapter).GetMethod("Fire_ThemeChanged", BindingFlags.NonPublic | BindingFlags.Instance);
			s_DataChangedEventAddFire = typeof(IMultiLineContractToViewHostAdapter).GetMethod("Fire_DataChanged", BindingFlags.NonPublic | BindingFlags.Instance);
		}

		public IMultiLineContractToViewHostAdapter(Map.Contracts.IMultiLineContract contract)
		{
			_contract = contract;
			_handle = new ContractHandle(contract);
			// Each handler adapter is given this instance and the MethodInfo of the Fire method
			// for its event.
			ThemeChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_ThemeChangedEventAddFire); 
			DataChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_DataChangedEventAddFire); 
		}

		public System.Collections.Generic.IList<ILine> Lines 
		{
			get
			{
 				// Returns a view list adapted from the contract's Lines, with a converter for each
 				// direction.
 				return CollectionAdapters.ToIList<Map.Contracts.ILineContract, ILine>(_contract.Lines, new Converter<Map.Contracts.ILineContract,ILine>(ILineHostAdapter.ContractToViewAdapter), new Converter<ILine,Map.Contracts.ILineContract>(ILineHostAdapter.ViewToContractAdapter));
			}
		}

		public System.Collections.Generic.IList<IGeometry> Geometries 
		{
			get
			{
 				return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, IGeometry>(_contract.Geometries, new Converter<Map.Contracts.IGeometryContract,IGeometry>(IGeometryHostAdapter.ContractToViewAdapter), new Converter<IGeometry,Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter));
			}
			set
			{
 				// The setter adapts the view list into a contract list before assigning it, the
 				// reverse of the getter.
 				_contract.Geometries = CollectionAdapters.ToIListContract<IGeometry, Map.Contracts.IGeometryContract>(value, new Converter<IGeometry,Map.Contracts.IGeometryContract>(IGeometryHostAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract,IGeometry>(IGeometryHostAdapter.ContractToViewAdapter));
			}
		}

		public IDataItem Data 
		{
			get
			{
 				return IDataItemHostAdapter.ContractToViewAdapter(_contract.Data);
			}
			set
			{
 				_contract.Data = IDataItemHostAdapter.ViewToContractAdapter(value);
			}
		}

		public IFeature GeometryFeature 
		{
			get
			{
 				return IFeatureHostAdapter.ContractToViewAdapter(_contract.GeometryFeature);
			}
			set
			{
 				_contract.GeometryFeature = IFeatureHostAdapter.ViewToContractAdapter(value);
			}
		}

		public IFeature ThemeFeature 
		{
			get
			{
 				return IFeatureHostAdapter.ContractToViewAdapter(_contract.ThemeFeature);
			}
			set
			{
 				_contract.ThemeFeature = IFeatureHostAdapter.ViewToContractAdapter(value);
			}
		}

		public GeometryType Type 
		{
			get
			{
 				return GeometryTypeHostAdapter.ContractToViewAdapter(_contract.Type);
			}
		}

		public bool IsSelected 
		{
			get
			{
 				return _contract.IsSelected;
			}
			set
			{
 				_contract.IsSelected = value;
			}
		}

		public bool UseTheme 
		{
			get
			{
 				return _contract.UseTheme;
			}
			set
			{
 				_contract.UseTheme = value;
			}
		}

		public IBox BoundingBox 
		{
			get
			{
 				return IBoxHostAdapter.ContractToViewAdapter(_contract.BoundingBox);
			}
		}


		public System.Guid ID 
		{
			get
			{
 				return _contract.ID;
			}
			set
			{
 				_contract.ID = value;
			}
		}

		public bool Visible 
		{
			get
			{
 				return _contract.Visible;
			}
			set
			{
 				_contract.Visible = value;
			}
		}

		public bool HasFeature 
		{
			get
			{
 				return _contract.HasFeature;
			}
		}


		public ILayer Layer 
		{
			get
			{
 				return ILayerHostAdapter.ContractToViewAdapter(_contract.Layer);
			}
			set
			{
 				_contract.Layer = ILayerHostAdapter.ViewToContractAdapter(value);
			}
		}

		public bool IsTransient 
		{
			get
			{
 				return _contract.IsTransient;
			}
			set
			{
 				_contract.IsTransient = value;
			}
		}

		public string NativeID 
		{
			get
			{
 				return _contract.NativeID;
			}
			set
			{
 				_contract.NativeID = value;
			}
		}



		private event System.EventHandler<GeometryEventArgs> _ThemeChanged;

		public event System.EventHandler<GeometryEventArgs> ThemeChanged 
		{
			add
			{
 				// The contract is subscribed only when the first local handler arrives. It
 				// therefore holds a single registration of ThemeChanged_Handler, however many view
 				// handlers attach.
 				if (_ThemeChanged == null)
				{
					_contract.ThemeChangedEventAdd(ThemeChanged_Handler);
				}
				_ThemeChanged += value;
			}
			remove
			{
 				// Unsubscribes from the contract once the last local handler is removed, mirroring
 				// the add accessor.
 				_ThemeChanged -= value;
				if (_ThemeChanged == null)
				{
					_contract.ThemeChangedEventRemove(ThemeChanged_Handler);
				}
			}
		}

       /// <summary>
       /// Raises ThemeChanged with this adapter as the sender. With no local handlers it does
       /// nothing.
       /// </summary>
       internal virtual void Fire_ThemeChanged(GeometryEventArgs args)
		{
			if (_ThemeChanged != null)
			{
				_ThemeChanged(this, args);
			}
		}
		private static System.Reflection.MethodInfo s_ThemeChangedEventAddFire;


		private event System.EventHandler<GeometryEventArgs> _DataChanged;

		/// <summary>
		/// DataChanged uses the same first-add, last-remove scheme with DataChanged_Handler.
		/// </summary>
		public event System.EventHandler<GeometryEventArgs> DataChanged 
		{
			add
			{
 				if (_DataChanged == null)
				{
					_contract.DataChangedEventAdd(DataChanged_Handler);
				}
				_DataChanged += value;
			}
			remove
			{
 				_DataChanged -= value;
				if (_DataChanged == null)
				{
					_contract.DataChangedEventRemove(DataChanged_Handler);
				}
			}
		}

       internal virtual void Fire_DataChanged(GeometryEventArgs args)
		{
			if (_DataChanged != null)
			{
				_DataChanged(this, args);
			}
		}
		private static System.Reflection.MethodInfo s_DataChangedEventAddFire;




		public void ClearTheme()
		{

			 _contract.ClearTheme();
		}
		public void UpdateData()
		{

			 _contract.UpdateData();
		}
		public string GetGML(GMLversion version, double tolerance)
		{

			// The GML version enum is converted to its contract form; the tolerance passes
			// through.
			return  _contract.GetGML(GMLversionHostAdapter.ViewToContractAdapter(version), tolerance);
		}
		public IDataItem GetData()
		{

			return  IDataItemHostAdapter.ContractToViewAdapter(_contract.GetData());
		}

		/// <summary>
		/// Gives back the wrapped contract, so IMultiLineHostAdapter.ViewToContractAdapter can
		/// unwrap this adapter instead of wrapping it again.
		/// </summary>
		internal Map.Contracts.IMultiLineContract GetSourceContract()
		{
			return _contract;
		}
	}
}
