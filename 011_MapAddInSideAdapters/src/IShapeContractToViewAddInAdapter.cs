/*
 * Lets add-in code use a shape that arrives as a contract as if it were a local IShape. Every
 * property and method forwards to the contract, converting values on the way with the matching
 * adapter classes, while geometry members are reached through an IGeometryContract cast. Each
 * event keeps one contract-side handler, created in the constructor: it is registered with the
 * contract when the first local subscriber arrives and removed when the last one leaves. When the
 * contract calls that handler, it invokes Fire_ThemeChanged or Fire_DataChanged on this object by
 * reflection, and that raises the local event.
 */
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.AddIn.Contract;
using Map.Contracts;
using System.Reflection;

namespace Map.AddInSideAdapters {
    public class IShapeContractToViewAddInAdapter : IShape {
        private IShapeContract _contract;
        /// <summary>
        /// Holding a ContractHandle keeps a lifetime token on the contract while this adapter is
        /// alive.
        /// </summary>
        private ContractHandle _handle;

        /// Event handlers.
        private IGeometryEventHandlerViewToContractAddInAdapter ThemeChanged_Handler;
        /// <summary>
        /// These handler objects are built once and reused for every add and remove, so the
        /// contract is given the same object to register and to unregister.
        /// </summary>
        private IGeometryEventHandlerViewToContractAddInAdapter DataChanged_Handler;

        // Event invocation methods.
        private static MethodInfo s_ThemeChangedEventAddFire;
        /// <summary>
        /// Static and shared by all instances; each handler object invokes the method on whichever
        /// instance it was built with.
        /// </summary>
        private static MethodInfo s_DataChangedEventAddFire;

        /// <summary>
        /// Event: ThemeChanged
        /// </summary>
        public event EventHandler<GeometryEventArgs> ThemeChanged
        {
            add 
            {
                // Only the first subscriber registers with the contract: three adds make one
                // ThemeChangedEventAdd call and leave three delegates in _ThemeChanged.
                if (_ThemeChanged == null)
                {
                    _contract.ThemeChangedEventAdd(ThemeChanged_Handler);
                }
                _ThemeChanged += value;
            }
            remove 
            {
                _ThemeChanged -= value;
                // The subscriber is removed first and the field checked after, so the contract
                // registration is dropped only when the last local subscriber leaves.
                if (_ThemeChanged == null)
                {
                    _contract.ThemeChangedEventRemove(ThemeChanged_Handler);
                }
            }
        }

        /// <summary>
        /// Event: DataChanged
        /// </summary>
        public event EventHandler<GeometryEventArgs> DataChanged
        {
            add 
            {
                // DataChanged uses the same first-in, last-out registration as ThemeChanged.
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
        static IShapeContractToViewAddInAdapter() {
            // The names must match the Fire_ methods below; GetMethod returns null when no
            // non-public instance method has that name.
            s_ThemeChangedEventAddFire = typeof(IShapeContractToViewAddInAdapter).GetMethod("Fire_ThemeChanged", BindingFlags.NonPublic | BindingFlags.Instance);
            s_DataChangedEventAddFire = typeof(IShapeContractToViewAddInAdapter).GetMethod("Fire_DataChanged", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IShapeContractToViewAddInAdapter"/> class.
        /// </summary>
        /// <param name="contract">The contract.</param>
        public IShapeContractToViewAddInAdapter(IShapeContract contract) {
            _contract = contract;
            _handle = new ContractHandle(contract);

            // Each handler gets this object and its fire method, so a call from the contract ends
            // in this.Fire_ThemeChanged or this.Fire_DataChanged with the converted arguments.
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_DataChangedEventAddFire);

        }

        public bool IsOuterBoundary
        {
            get
            {
                return _contract.IsOuterBoundary;
            }
        }

        public double Area
        {
            get
            {
                return _contract.Area;
            }
        }

        public IList<IPoint> Points
        {
            get
            {
                // Each read builds a new list over the contract's list, converting items with the
                // point adapter functions in each direction as they are read or written.
                return CollectionAdapters.ToIList(_contract.Points, IPointAddInAdapter.ContractToViewAdapter, IPointAddInAdapter.ViewToContractAdapter);
            }
        }

        public new IList<IGeometry> Geometries
        {
            get
            {
                // The getter wraps the contract's list and the setter wraps the view list the
                // other way, with the geometry adapter functions handling each item.
                return CollectionAdapters.ToIList(((IGeometryContract)_contract).Geometries, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
            }
            set
            {
                ((IGeometryContract)_contract).Geometries = CollectionAdapters.ToIListContract(value, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
            }
        }

        public new IDataItem Data
        {
            get
            {
                // Each read and write converts between the data-item view and contract through
                // IDataItemAddInAdapter.
                return IDataItemAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).Data);
            }
            set
            {
                ((IGeometryContract)_contract).Data = IDataItemAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public new IFeature GeometryFeature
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

        public new IFeature ThemeFeature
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

        public new GeometryType Type
        {
            get
            {
                // The contract's enum value is mapped to the view's GeometryType on each read;
                // there is no setter.
                return GeometryTypeAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).Type);
            }
        }

        public new bool IsSelected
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

        public new bool UseTheme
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
                // Read-only; each read returns the contract's box converted through
                // IBoxAddInAdapter.
                return IBoxAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).BoundingBox);
            }
        }

        public new Guid ID
        {
            get
            {
                // A Guid passes across unchanged, so no adapter is needed.
                return ((IGeometryContract)_contract).ID;
            }
            set
            {
                ((IGeometryContract)_contract).ID = value;
            }
        }

        public new bool Visible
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

        public new bool HasFeature
        {
            get
            {
                return ((IGeometryContract)_contract).HasFeature;
            }
        }

        public new ILayer Layer
        {
            get
            {
                // The layer is converted through ILayerAddInAdapter in both directions.
                return ILayerAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).Layer);
            }
            set
            {
                ((IGeometryContract)_contract).Layer = ILayerAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public new bool IsTransient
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

        public new string NativeID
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
 
        /// <summary>
        /// Fires /// the ThemeChanged event.
        /// </summary>
        /// <remarks>
        /// This method is used to allow derivatives of this class to raise the ThemeChanged event.
        /// If the addin author overrides the add and remove event implmenetations they should use this method to fire the event.
        /// </remarks>
        event EventHandler<GeometryEventArgs> _ThemeChanged;
        internal virtual void Fire_ThemeChanged(GeometryEventArgs args)
        {
            // The null check skips raising the event when no local subscriber is attached; this
            // adapter is passed as the sender.
            if (_ThemeChanged != null)
            {
                _ThemeChanged(this, args);
            }
        }

        /// <summary>
        /// Fires /// the DataChanged event.
        /// </summary>
        /// <remarks>
        /// This method is used to allow derivatives of this class to raise the DataChanged event.
        /// If the addin author overrides the add and remove event implmenetations they should use this method to fire the event.
        /// </remarks>
        event EventHandler<GeometryEventArgs> _DataChanged;
       internal virtual void Fire_DataChanged(GeometryEventArgs args)
        {
            // Reached by reflection from DataChanged_Handler, like Fire_ThemeChanged.
            if (_DataChanged != null)
            {
                _DataChanged(this, args);
            }
        }

        /// <summary>
        /// Both calls forward straight to the contract without converting anything.
        /// </summary>
        public new void ClearTheme()
        {
            ((IGeometryContract)_contract).ClearTheme();
        }

        public new void UpdateData()
        {
            ((IGeometryContract)_contract).UpdateData();
        }

        public string GetGML(GMLversion version, double tolerance)
        {
            // Only the version enum is converted; the tolerance and the returned string pass
            // through unchanged.
            return ((IGeometryContract)_contract).GetGML(GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
        }

        public new IDataItem GetData()
        {
            // The result is converted to a view through IDataItemAddInAdapter.
            return IDataItemAddInAdapter.ContractToViewAdapter(((IGeometryContract)_contract).GetData());
        }

        // this method is used by the host-side adapter that uses this contract-to-view adapter
        internal IShapeContract GetSourceContract() {
            // IShapeAddInAdapter.ViewToContractAdapter calls this to hand back the original
            // contract instead of wrapping this view again.
            return _contract;
        }
    }
}
