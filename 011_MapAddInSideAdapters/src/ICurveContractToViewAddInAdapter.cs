/*
 * Presents an ICurveContract as a Map.ICurve view for code on the add-in side. Every property and
 * method forwards to the contract, converting points, lists, features, layers, boxes and enums
 * through the static converter classes where needed. Each of the two events is bridged with a
 * single contract registration: the first local subscriber registers a fixed handler object with
 * the contract, and the last one to leave unregisters it. That handler object calls back through a
 * reflected Fire method, which raises the local event with this adapter as the sender.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using System.Reflection;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class ICurveContractToViewAddInAdapter : ICurve
    {
        Map.Contracts.ICurveContract _contract;
        /// <summary>
        /// The handle holds a lifetime token on the contract for as long as this adapter is alive.
        /// </summary>
        ContractHandle _handle;
        public ICurveContractToViewAddInAdapter(Map.Contracts.ICurveContract contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
            // The static constructor has already filled the MethodInfo fields, so each handler
            // gets this adapter and the Fire method to call on it. The handler objects are made
            // once, so registering and unregistering pass the same object to the contract.
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_DataChangedEventAddFire);
        }

        #region ICurve Members

        public IList<Map.IPoint> Points
        {
            get
            {
                // Points has no setter, but the returned list wraps the contract's list with
                // converters in both directions, so items go through IPointAddInAdapter each way.
                return CollectionAdapters.ToIList(_contract.Points, IPointAddInAdapter.ContractToViewAdapter, IPointAddInAdapter.ViewToContractAdapter);
            }
        }

        #endregion

        #region IGeometry Members

        public IList<Map.IGeometry> Geometries
        {
            get
            {
                return CollectionAdapters.ToIList(_contract.Geometries, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
            }
            set
            {
                // The assigned view list is wrapped as a list contract, and its items are
                // converted each way with the IGeometry converters.
                _contract.Geometries = CollectionAdapters.ToIListContract(value, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
            }
        }

        public Map.IDataItem Data
        {
            get
            {
                return IDataItemAddInAdapter.ContractToViewAdapter(_contract.Data);
            }
            set
            {
                _contract.Data = IDataItemAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public IFeature GeometryFeature
        {
            get
            {
                return IFeatureAddInAdapter.ContractToViewAdapter(_contract.GeometryFeature);
            }
            set
            {
                _contract.GeometryFeature = IFeatureAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public Map.IFeature ThemeFeature
        {
            get
            {
                return IFeatureAddInAdapter.ContractToViewAdapter(_contract.ThemeFeature);
            }
            set
            {
                _contract.ThemeFeature = IFeatureAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public Map.GeometryType Type
        {
            get
            {
                return GeometryTypeAddInAdapter.ContractToViewAdapter(_contract.Type);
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

        public Map.IBox BoundingBox
        {
            get
            {
                // BoundingBox is read-only and is converted on each read.
                return IBoxAddInAdapter.ContractToViewAdapter(_contract.BoundingBox);
            }
        }

        public Guid ID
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

        public Map.ILayer Layer
        {
            get
            {
                return ILayerAddInAdapter.ContractToViewAdapter(_contract.Layer);
            }
            set
            {
                _contract.Layer = ILayerAddInAdapter.ViewToContractAdapter(value);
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

        #region Events
        static MethodInfo s_ThemeChangedEventAddFire;
        static MethodInfo s_DataChangedEventAddFire;

        /// <summary>
        /// The Fire methods are looked up by name once per type. They are internal, so the
        /// NonPublic flag is required, and renaming either method would leave its field null.
        /// </summary>
        static ICurveContractToViewAddInAdapter()
        {
            s_ThemeChangedEventAddFire = typeof(ICurveContractToViewAddInAdapter).GetMethod("Fire_ThemeChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            s_DataChangedEventAddFire = typeof(ICurveContractToViewAddInAdapter).GetMethod("Fire_DataChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        /// <summary>
        /// This is the single handler that this adapter registers with the contract for
        /// ThemeChanged.
        /// </summary>
        IGeometryEventHandlerViewToContractAddInAdapter ThemeChanged_Handler;
        public event EventHandler<GeometryEventArgs> ThemeChanged
        {
            add
            {
                // Only the first local subscriber triggers a contract registration, so with two
                // subscribers the contract still sees one handler.
                if (_ThemeChanged == null)
                    _contract.ThemeChangedEventAdd(ThemeChanged_Handler);
                _ThemeChanged += value;
            }
            remove
            {
                _ThemeChanged -= value;
                // When the last subscriber leaves, the backing event becomes null and the contract
                // registration is dropped. For example, after adding A and B, removing A keeps the
                // registration and removing B ends it.
                if (_ThemeChanged == null)
                    _contract.ThemeChangedEventRemove(ThemeChanged_Handler);
            }
        }
        /// <summary>
        /// This private backing event holds the local subscribers; the public add and remove
        /// accessors manage it.
        /// </summary>
        event EventHandler<GeometryEventArgs> _ThemeChanged;

        /// <summary>
        /// ThemeChanged_Handler reaches this method through reflection; it does nothing when no
        /// local subscriber is attached.
        /// </summary>
        internal virtual void Fire_ThemeChanged(GeometryEventArgs args)
        {
            if (_ThemeChanged != null)
                _ThemeChanged(this, args);
        }

        /// <summary>
        /// DataChanged uses the same scheme, with its own handler, backing event and Fire method.
        /// </summary>
        IGeometryEventHandlerViewToContractAddInAdapter DataChanged_Handler;
        public event EventHandler<GeometryEventArgs> DataChanged
        {
            add
            {
                if (_DataChanged == null)
                    _contract.DataChangedEventAdd(DataChanged_Handler);
                _DataChanged += value;
            }
            remove
            {
                _DataChanged -= value;
                if (_DataChanged == null)
                    _contract.DataChangedEventRemove(DataChanged_Handler);
            }
        }
        event EventHandler<GeometryEventArgs> _DataChanged;

        internal virtual void Fire_DataChanged(GeometryEventArgs args)
        {
            if (_DataChanged != null)
                _DataChanged(this, args);
        }
        #endregion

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
            // The version enum is converted to its contract form; the tolerance and the returned
            // GML string pass through unchanged.
            return _contract.GetGML(GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
        }

        public IDataItem GetData()
        {
            return IDataItemAddInAdapter.ContractToViewAdapter(_contract.GetData());
        }

        #endregion

        /// <summary>
        /// ICurveAddInAdapter.ViewToContractAdapter uses this to hand back the wrapped contract
        /// rather than wrapping this adapter.
        /// </summary>
        internal Map.Contracts.ICurveContract GetSourceContract()
        {
            return _contract;
        }
    }
}
