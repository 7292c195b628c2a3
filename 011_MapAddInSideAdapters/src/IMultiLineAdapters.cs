/*
 * Converts multi-line geometries between their view form, IMultiLine, and their contract form,
 * IMultiLineContract. IMultiLineAddInAdapter is the entry point: it returns null for null and
 * unwraps an adapter of the opposite direction, so a round trip yields the original. Otherwise it
 * creates a new wrapper. IMultiLineContractToViewAddInAdapter is the wrapper for contracts and
 * forwards each property and call to the contract, converting nested geometries, features, layers,
 * data items and enums through their own adapters. Its two events subscribe to the contract only
 * while at least one local handler exists. Contract callbacks reach local handlers through the
 * Fire_ methods, which the handler adapters receive by reflection.
 */
using System;
using System.Collections.Generic;
using Map.Contracts;
#region Namespace Map.AddInSideAdapters

namespace Map.AddInSideAdapters
{
    public class IMultiLineAddInAdapter
    {
        /// <summary>
        /// Unwraps only an in-domain object whose exact type is the view-to-contract adapter. The
        /// out-of-domain check comes first, so a remoting proxy is never type-tested or cast, and a
        /// subclass of the adapter is wrapped like any other contract. Example: a view V sent out
        /// through ViewToContractAdapter and passed back here returns V itself, not a wrapper
        /// around the wrapper.
        /// </summary>
        internal static IMultiLine ContractToViewAdapter(Map.Contracts.IMultiLineContract contract)
        {
            if (contract == null)
            {
                return null;
            }
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IMultiLineViewToContractAddInAdapter)))
            {
                return ((IMultiLineViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IMultiLineContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// Mirror of ContractToViewAdapter: a view whose exact type is the contract-to-view adapter
        /// yields its original contract, and any other view gets a new view-to-contract adapter.
        /// Unlike the other direction, there is no remoting check.
        /// </summary>
        internal static Map.Contracts.IMultiLineContract ViewToContractAdapter(IMultiLine view)
        {
            if (view == null)
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IMultiLineContractToViewAddInAdapter)))
            {
                return ((IMultiLineContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IMultiLineViewToContractAddInAdapter(view);
        }
    }

    /// <summary>
    /// Presents one multi-line contract as IMultiLine and IGeometry for the lifetime of the
    /// adapter.
    /// </summary>
    public class IMultiLineContractToViewAddInAdapter : IMultiLine, IGeometry
    {
        Map.Contracts.IMultiLineContract _contract;
        /// <summary>
        /// Creating a ContractHandle acquires a lifetime token on the contract, keeping the other
        /// side's object alive while this adapter exists. The field is never read; it only has to
        /// stay referenced.
        /// </summary>
        System.AddIn.Pipeline.ContractHandle _handle;

        /// <summary>
        /// One handler adapter per event is reused, so the contract's remove call receives the same
        /// object its add call did.
        /// </summary>
        private IGeometryEventHandlerViewToContractAddInAdapter ThemeChanged_Handler;

        private IGeometryEventHandlerViewToContractAddInAdapter DataChanged_Handler;

        static System.Reflection.MethodInfo s_ThemeChangedEventAddFire;

        static System.Reflection.MethodInfo s_DataChangedEventAddFire;

        /// <summary>
        /// Looks up the non-public Fire_ methods by name once per type. Renaming either method
        /// makes GetMethod return null with no compile error, and that null is then what the
        /// handler adapters receive.
        /// </summary>
        static IMultiLineContractToViewAddInAdapter()
        {
            s_ThemeChangedEventAddFire = typeof(Map.AddInSideAdapters.IMultiLineContractToViewAddInAdapter).GetMethod("Fire_ThemeChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            s_DataChangedEventAddFire = typeof(Map.AddInSideAdapters.IMultiLineContractToViewAddInAdapter).GetMethod("Fire_DataChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        }

        public IMultiLineContractToViewAddInAdapter(Map.Contracts.IMultiLineContract contract)
        {
            _contract = contract;

            _handle = new System.AddIn.Pipeline.ContractHandle(contract);

            // The handler adapters are built now, but the contract is not subscribed until a local
            // handler is added.
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_ThemeChangedEventAddFire);

            DataChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_DataChangedEventAddFire);
        }

        public System.Collections.Generic.IList<ILine> Lines 
        { 
            get 
            {
                // Builds a new list adapter on every read, converting each ILineContract to an
                // ILine view through ILineAddInAdapter.
                return System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.ILineContract, Map.ILine>(_contract.Lines, Map.AddInSideAdapters.ILineAddInAdapter.ContractToViewAdapter, Map.AddInSideAdapters.ILineAddInAdapter.ViewToContractAdapter); 
            } 
        }

        public System.Collections.Generic.IList<IGeometry> Geometries
        { 
            get 
            {
                return System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(_contract.Geometries, Map.AddInSideAdapters.IGeometryAddInAdapter.ContractToViewAdapter, Map.AddInSideAdapters.IGeometryAddInAdapter.ViewToContractAdapter); 
            }

            set
            {
                // The assigned view list is wrapped as a list contract, with IGeometryAddInAdapter
                // converting each geometry, before being handed to the contract.
                _contract.Geometries = System.AddIn.Pipeline.CollectionAdapters.ToIListContract<Map.IGeometry, Map.Contracts.IGeometryContract>(value, Map.AddInSideAdapters.IGeometryAddInAdapter.ViewToContractAdapter, Map.AddInSideAdapters.IGeometryAddInAdapter.ContractToViewAdapter);
            }
        }

        public IDataItem Data 
        { 
            get 
            {
                return Map.AddInSideAdapters.IDataItemAddInAdapter.ContractToViewAdapter(_contract.Data); 
            }

            set
            {
                _contract.Data = Map.AddInSideAdapters.IDataItemAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public IFeature GeometryFeature 
        { 
            get 
            {
                return Map.AddInSideAdapters.IFeatureAddInAdapter.ContractToViewAdapter(_contract.GeometryFeature); 
            }

            set
            {
                _contract.GeometryFeature = Map.AddInSideAdapters.IFeatureAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public IFeature ThemeFeature 
        { 
            get 
            {
                return Map.AddInSideAdapters.IFeatureAddInAdapter.ContractToViewAdapter(_contract.ThemeFeature); 
            }

            set
            {
                _contract.ThemeFeature = Map.AddInSideAdapters.IFeatureAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public GeometryType Type 
        { 
            get 
            {
                return Map.AddInSideAdapters.GeometryTypeAddInAdapter.ContractToViewAdapter(_contract.Type); 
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
                return Map.AddInSideAdapters.IBoxAddInAdapter.ContractToViewAdapter(_contract.BoundingBox); 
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
                return Map.AddInSideAdapters.ILayerAddInAdapter.ContractToViewAdapter(_contract.Layer); 
            }

            set
            {
                _contract.Layer = Map.AddInSideAdapters.ILayerAddInAdapter.ViewToContractAdapter(value);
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

        private event System.EventHandler<GeometryEventArgs> _DataChanged;

        public event System.EventHandler<GeometryEventArgs> ThemeChanged
        {
            add
            {
                // Subscribes to the contract only when the first local handler arrives. With three
                // local handlers there is still a single cross-boundary subscription.
                if (_ThemeChanged == null)
                {
                    _contract.ThemeChangedEventAdd(ThemeChanged_Handler);
                }
                _ThemeChanged += value;
            }

            remove
            {
                // Removes the local handler first, then drops the contract subscription once no
                // local handler remains.
                _ThemeChanged -= value;

                if (_ThemeChanged == null)
                {
                    _contract.ThemeChangedEventRemove(ThemeChanged_Handler);
                }
            }
        }

        /// <summary>
        /// Raises the local event with this adapter as the sender, and does nothing once every
        /// local handler is gone.
        /// </summary>
        internal virtual void Fire_ThemeChanged(GeometryEventArgs args)
        {
            if (_ThemeChanged != null)
            {
                _ThemeChanged(this, args);
            }
        }

        /// <summary>
        /// Uses the same single-subscription bridging as ThemeChanged, through DataChanged_Handler.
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
            // The GML version enum is converted to its contract form; tolerance passes through
            // unchanged.
            return _contract.GetGML(Map.AddInSideAdapters.GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
        }

        public IDataItem GetData()
        {
            return Map.AddInSideAdapters.IDataItemAddInAdapter.ContractToViewAdapter(_contract.GetData());
        }

        /// <summary>
        /// Lets IMultiLineAddInAdapter.ViewToContractAdapter return the original contract instead
        /// of wrapping this adapter again.
        /// </summary>
        internal Map.Contracts.IMultiLineContract GetSourceContract()
        {
            return _contract;
        }


    }

}

#endregion
