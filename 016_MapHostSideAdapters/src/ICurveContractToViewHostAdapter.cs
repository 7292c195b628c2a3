/*
 * Presents an ICurveContract from the pipeline as a host-side Map.ICurve. Curve and geometry
 * members forward to the contract, the geometry ones through a cast to IGeometryContract, and
 * contract-typed values are converted by the static host adapters on every access. ThemeChanged
 * and DataChanged are bridged lazily: local subscribers are kept in private events, and only the
 * first add and the last remove reach the contract. Those calls register or unregister one
 * prebuilt handler adapter per event. That adapter is built from this instance and the MethodInfo
 * of the matching Fire method, looked up once in the static constructor.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class ICurveContractToViewHostAdapter : Map.ICurve
    {
        private ICurveContract _contract;
        private System.AddIn.Pipeline.ContractHandle _handle;
		/// <summary>
		/// One handler adapter per event is created in the constructor and reused, so the object
		/// passed to the contract's remove call is the same one passed to its add call.
		/// </summary>
		IGeometryEventHandlerViewToContractHostAdapter ThemeChanged_Handler;
		IGeometryEventHandlerViewToContractHostAdapter DataChanged_Handler;

		public event EventHandler<Map.GeometryEventArgs> ThemeChanged {    	
		    add {
			    // Subscribe on the contract only when going from no local subscribers to one;
			    // later local handlers just join _ThemeChanged.
			    if(_ThemeChanged == null)  _contract.ThemeChangedEventAdd(ThemeChanged_Handler);
			    _ThemeChanged += value;
		    }
		    remove {
			    // Once the last local handler is removed the private event becomes null and the
			    // contract subscription is dropped.
			    _ThemeChanged -= value;    
			    if (_ThemeChanged == null)    _contract.ThemeChangedEventRemove(ThemeChanged_Handler);    
		    }
	    }
		public event EventHandler<Map.GeometryEventArgs> DataChanged {    	
		    add {
			    if(_DataChanged == null)  _contract.DataChangedEventAdd(DataChanged_Handler);
			    _DataChanged += value;
		    }
		    remove {
			    _DataChanged -= value;    
			    if (_DataChanged == null)    _contract.DataChangedEventRemove(DataChanged_Handler);    
		    }
	    }
	    private static MethodInfo s_ThemeChangedEventAddFire;
	    private static MethodInfo s_DataChangedEventAddFire;

        static ICurveContractToViewHostAdapter()
        {
            // Instance | NonPublic is needed because the Fire methods are internal. The string
            // must match the method name, or GetMethod returns null and the handler adapters are
            // built with a null MethodInfo.
            s_ThemeChangedEventAddFire = typeof(ICurveContractToViewHostAdapter).GetMethod("Fire_ThemeChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            s_DataChangedEventAddFire = typeof(ICurveContractToViewHostAdapter).GetMethod("Fire_DataChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public  ICurveContractToViewHostAdapter(ICurveContract contract) 
        { 
            _contract=contract; 
            _handle=new System.AddIn.Pipeline.ContractHandle(contract);
			// The static constructor always runs before this, so the MethodInfo fields are already
			// set when the handler adapters are built around this instance.
			ThemeChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_ThemeChangedEventAddFire);
			DataChanged_Handler = new IGeometryEventHandlerViewToContractHostAdapter(this, s_DataChangedEventAddFire);
        }


              /// <summary>
              /// Read-only; each read returns a new list adapter over the contract's points, with
              /// IPointHostAdapter converters for both directions.
              /// </summary>
              public IList<IPoint> Points { get { return System.AddIn.Pipeline.CollectionAdapters.ToIList<IPointContract,IPoint>(_contract.Points, contract => IPointHostAdapter.ContractToViewAdapter(contract), view => IPointHostAdapter.ViewToContractAdapter(view)); } }


              public IList<IGeometry> Geometries { get { return System.AddIn.Pipeline.CollectionAdapters.ToIList<IGeometryContract,IGeometry>(((Map.Contracts.IGeometryContract)_contract).Geometries, contract => IGeometryHostAdapter.ContractToViewAdapter(contract), view => IGeometryHostAdapter.ViewToContractAdapter(view)); } set { ((Map.Contracts.IGeometryContract)_contract).Geometries=System.AddIn.Pipeline.CollectionAdapters.ToIListContract<IGeometry,IGeometryContract>(value, view => IGeometryHostAdapter.ViewToContractAdapter(view), contract => IGeometryHostAdapter.ContractToViewAdapter(contract)); } }


              public Map.IDataItem Data { get { return IDataItemHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Data); } set { ((Map.Contracts.IGeometryContract)_contract).Data=IDataItemHostAdapter.ViewToContractAdapter(value); } }


              public IFeature GeometryFeature { get { return IFeatureHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).GeometryFeature); } set { ((Map.Contracts.IGeometryContract)_contract).GeometryFeature=IFeatureHostAdapter.ViewToContractAdapter(value); } }


              public IFeature ThemeFeature { get { return IFeatureHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).ThemeFeature); } set { ((Map.Contracts.IGeometryContract)_contract).ThemeFeature=IFeatureHostAdapter.ViewToContractAdapter(value); } }


              public Map.GeometryType Type { get { return GeometryTypeHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Type); } }


              public bool IsSelected { get { return ((Map.Contracts.IGeometryContract)_contract).IsSelected; } set { ((Map.Contracts.IGeometryContract)_contract).IsSelected=value; } }


              public bool UseTheme { get { return ((Map.Contracts.IGeometryContract)_contract).UseTheme; } set { ((Map.Contracts.IGeometryContract)_contract).UseTheme=value; } }


              public IBox BoundingBox { get { return IBoxHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).BoundingBox); } }


              public Guid ID { get { return ((Map.Contracts.IGeometryContract)_contract).ID; } set { ((Map.Contracts.IGeometryContract)_contract).ID=value; } }


              public bool Visible { get { return ((Map.Contracts.IGeometryContract)_contract).Visible; } set { ((Map.Contracts.IGeometryContract)_contract).Visible=value; } }

              public bool HasFeature { get { return ((Map.Contracts.IGeometryContract)_contract).HasFeature; } }

              public Map.ILayer Layer { get { return ILayerHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).Layer); } set { ((Map.Contracts.IGeometryContract)_contract).Layer=ILayerHostAdapter.ViewToContractAdapter(value); } }


              public bool IsTransient { get { return ((Map.Contracts.IGeometryContract)_contract).IsTransient; } set { ((Map.Contracts.IGeometryContract)_contract).IsTransient=value; } }


              public string NativeID { get { return ((Map.Contracts.IGeometryContract)_contract).NativeID; } set { ((Map.Contracts.IGeometryContract)_contract).NativeID=value; } }

        /// <summary>
        /// Local subscriber lists; whether each is null decides when the public accessors call the
        /// contract.
        /// </summary>
        private event EventHandler<GeometryEventArgs> _ThemeChanged;
        private event EventHandler<GeometryEventArgs> _DataChanged;

        internal virtual void Fire_ThemeChanged(GeometryEventArgs args)
        {
            // The local event is raised with this adapter as sender, not the contract-side object.
            if(_ThemeChanged!=null) _ThemeChanged(this, args);
        }
        internal virtual void Fire_DataChanged(GeometryEventArgs args)
        {
            if(_DataChanged!=null) _DataChanged(this, args);
        }
        public void ClearTheme()
        {
            ((Map.Contracts.IGeometryContract)_contract).ClearTheme();
        }
        public void UpdateData()
        {
            ((Map.Contracts.IGeometryContract)_contract).UpdateData();
        }
        public string GetGML(GMLversion version, double tolerance)
        {
            // The version enum is converted to contract form; the tolerance goes through
            // unchanged.
            return ((Map.Contracts.IGeometryContract)_contract).GetGML(GMLversionHostAdapter.ViewToContractAdapter(version), tolerance);
        }
        public IDataItem GetData()
        {
            return IDataItemHostAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)_contract).GetData());
        }
        /// <summary>
        /// Lets ICurveHostAdapter.ViewToContractAdapter return the original contract instead of
        /// wrapping this adapter again.
        /// </summary>
        internal ICurveContract GetSourceContract()
        {
            return _contract;
        }
    }
}
