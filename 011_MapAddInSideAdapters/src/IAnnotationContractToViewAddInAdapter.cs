/*
 * Presents an annotation contract as the IAnnotation view used by add-in code. Every property and
 * method is forwarded to the contract, and view-typed values are converted through the matching
 * static adapter on each call, with nothing cached. Events are bridged lazily: the first
 * subscriber to ThemeChanged or DataChanged registers one handler adapter with the contract, and
 * removing the last subscriber unregisters it. Each handler adapter is built in the constructor
 * from this instance and the MethodInfo of the matching Fire_ method, which raises the local
 * event. GetSourceContract lets IAnnotationAddInAdapter unwrap this object.
 */
using System;
using System.Collections.Generic;
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// IAnnotationContract (IAnnotation)
//   Map.Contracts.IAnnotationContract (IAnnotationContract)
namespace Map.AddInSideAdapters
{
    public class IAnnotationContractToViewAddInAdapter : IAnnotation
    {
        private Map.Contracts.IAnnotationContract _contract;
        private ContractHandle _handle;
        /// <summary>
        /// There is one handler adapter per event for the life of the instance, so the contract
        /// receives the very same object on both the add call and the remove call.
        /// </summary>
        private IGeometryEventHandlerViewToContractAddInAdapter ThemeChanged_Handler;
        private IGeometryEventHandlerViewToContractAddInAdapter DataChanged_Handler;
        /// <summary>
        /// Backing delegate for view subscribers. It is null exactly when no one is subscribed, and
        /// the accessors use that to decide when to register with the contract.
        /// </summary>
        private event EventHandler<GeometryEventArgs> _ThemeChanged;
        /// <summary>
        /// Looked up once in the static constructor and shared by all instances. GetMethod returns
        /// null if no non-public instance method named Fire_ThemeChanged exists, which is what
        /// renaming that method would cause.
        /// </summary>
        static System.Reflection.MethodInfo s_ThemeChangedEventAddFire;
        private event EventHandler<GeometryEventArgs> _DataChanged;
        static System.Reflection.MethodInfo s_DataChangedEventAddFire;


        /// <summary>
        /// The handler adapters are created here but not registered; registration waits for the
        /// first subscriber.
        /// </summary>
        public IAnnotationContractToViewAddInAdapter(Map.Contracts.IAnnotationContract contract)
        {
            _contract = contract;
            // The ContractHandle keeps a lifetime token on the contract while this adapter holds
            // it.
            _handle = new ContractHandle(contract);
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_DataChangedEventAddFire);
        }




        /// <summary>
        /// The static constructor runs before the first instance is built, so both MethodInfo
        /// fields are already set when the instance constructor passes them on.
        /// </summary>
        static IAnnotationContractToViewAddInAdapter()
        {
            // Instance | NonPublic is needed to find the internal Fire_ methods, and the name
            // strings must stay in step with the method names.
            s_ThemeChangedEventAddFire = typeof(IAnnotationContractToViewAddInAdapter).GetMethod("Fire_ThemeChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            s_DataChangedEventAddFire = typeof(IAnnotationContractToViewAddInAdapter).GetMethod("Fire_DataChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        }




        public event EventHandler<GeometryEventArgs> ThemeChanged
        {
            add
            {
                // Registers with the contract only on the change from no subscribers to one; for
                // example, three view subscribers cause a single ThemeChangedEventAdd call.
                if (_ThemeChanged == null)
                {
                    _contract.ThemeChangedEventAdd(ThemeChanged_Handler);
                }

                _ThemeChanged += value;
            }
            remove
            {
                // Removing first and then testing for null unregisters only when the last
                // subscriber leaves. A remove while no one is subscribed leaves the delegate null
                // and still calls ThemeChangedEventRemove.
                _ThemeChanged -= value;
                if (_ThemeChanged == null)
                {
                    _contract.ThemeChangedEventRemove(ThemeChanged_Handler);
                }
            }
        }




        /// <summary>
        /// Raises ThemeChanged with this adapter as the sender and does nothing when there are no
        /// subscribers; the static constructor locates it by name.
        /// </summary>
        internal virtual void Fire_ThemeChanged(GeometryEventArgs args)
        {
            if (_ThemeChanged != null) {  _ThemeChanged.Invoke(this, args); }
        }

        public event EventHandler<GeometryEventArgs> DataChanged
        {
            add
            {
                // Same lazy scheme as ThemeChanged: one DataChangedEventAdd call when the first
                // subscriber arrives.
                if (_DataChanged == null)
                {
                    _contract.DataChangedEventAdd(DataChanged_Handler);
                }

                _DataChanged += value;
            }
            remove
            {
                // Unregisters from the contract once the last DataChanged subscriber is gone.
                _DataChanged -= value;
                if (_DataChanged == null)
                {
                    _contract.DataChangedEventRemove(DataChanged_Handler);
                }
            }
        }




        /// <summary>
        /// Raises DataChanged with this adapter as the sender and does nothing when there are no
        /// subscribers; it is found by name for s_DataChangedEventAddFire.
        /// </summary>
        internal virtual void Fire_DataChanged(GeometryEventArgs args)
        {
            if (_DataChanged != null) {  _DataChanged.Invoke(this, args); }
        }

        /// <summary>
        /// Strings, doubles, bools and the Guid go straight to and from the contract without
        /// conversion.
        /// </summary>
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
        /// Origin is converted through IPointAddInAdapter on every get and set.
        /// </summary>
        public IPoint Origin
        {
            get
            {
                return IPointAddInAdapter.ContractToViewAdapter(_contract.Origin);
            }
            set
            {
                _contract.Origin = IPointAddInAdapter.ViewToContractAdapter(value);
            }
        }




        public AnnotationContractType AnnotationType
        {
            get
            {
                return AnnotationContractTypeAddInAdapter.ContractToViewAdapter(_contract.AnnotationType);
            }
            set
            {
                _contract.AnnotationType = AnnotationContractTypeAddInAdapter.ViewToContractAdapter(value);
            }
        }




        /// <summary>
        /// Both converters are passed because the list returned by CollectionAdapters converts
        /// items in both directions, on reads and on writes.
        /// </summary>
        public IList<IGeometry> Geometries
        {
            get
            {
                return CollectionAdapters.ToIList(_contract.Geometries, IGeometryAddInAdapter.ContractToViewAdapter, IGeometryAddInAdapter.ViewToContractAdapter);
            }
            set
            {
                // The setter wraps the given view list as a list contract, passing the converters
                // in the reverse order from the getter.
                _contract.Geometries = CollectionAdapters.ToIListContract(value, IGeometryAddInAdapter.ViewToContractAdapter, IGeometryAddInAdapter.ContractToViewAdapter);
            }
        }




        public IDataItem Data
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




        public IFeature ThemeFeature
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




        /// <summary>
        /// Type, BoundingBox and HasFeature have getters only, so the view cannot change them
        /// through this adapter.
        /// </summary>
        public GeometryType Type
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




        public IBox BoundingBox
        {
            get
            {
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




        public void ClearTheme()
        {
            _contract.ClearTheme();
        }




        public void UpdateData()
        {
            _contract.UpdateData();
        }




        /// <summary>
        /// The version is converted to its contract form, the tolerance passes unchanged, and the
        /// GML string is returned as the contract gives it.
        /// </summary>
        public string GetGML(GMLversion version, double tolerance)
        {
            return _contract.GetGML(GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
        }




        /// <summary>
        /// GetData converts the returned data item on each call, separately from the Data property.
        /// </summary>
        public IDataItem GetData()
        {
            return IDataItemAddInAdapter.ContractToViewAdapter(_contract.GetData());
        }




        public ILayer Layer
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




        /// <summary>
        /// IAnnotationAddInAdapter.ViewToContractAdapter uses this to hand back the original
        /// contract instead of wrapping this adapter again.
        /// </summary>
        internal Map.Contracts.IAnnotationContract GetSourceContract()
        {
            return _contract;
        }
    }
}
