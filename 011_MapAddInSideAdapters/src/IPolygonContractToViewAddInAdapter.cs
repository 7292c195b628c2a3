/*
 * Presents a polygon contract received across the add-in boundary as a Map.IPolygon view. Each
 * property and method forwards to the wrapped contract, and nested shapes, geometries, features,
 * data items, layers, boxes and enums are converted through the matching static adapter helpers.
 * Most members reach the geometry part by casting the contract to IGeometryContract. The
 * ThemeChanged and DataChanged events are bridged lazily: the first local subscriber registers one
 * handler adapter on the contract, and a removal that leaves no subscribers unregisters it. The
 * handler adapters are built with this instance and the Fire_ methods found by reflection in the
 * static constructor, and those methods raise the local events.
 */
using System;
using System.AddIn.Pipeline;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Policy;
using System.Collections;
using System.Collections.Generic;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    #region IPolygonContractToViewAddInAdapter
    public class IPolygonContractToViewAddInAdapter : Map.IPolygon
    {
        /// <summary>
        /// The contract every member forwards to; GetSourceContract also returns it.
        /// </summary>
        private Map.Contracts.IPolygonContract _contract;
        /// <summary>
        /// Held only for its lifetime: a ContractHandle acquires a lifetime token on the contract,
        /// so the contract stays alive while this adapter holds it.
        /// </summary>
        private ContractHandle _handle;

        /// <summary>
        /// The static constructor has already filled s_ThemeChangedEventAddFire and
        /// s_DataChangedEventAddFire when this runs, so both handler adapters receive resolved
        /// methods. They are created once here and reused, so every add and remove on the contract
        /// passes the same handler instance.
        /// </summary>
        public IPolygonContractToViewAddInAdapter(Map.Contracts.IPolygonContract contract)
        {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
            ThemeChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_ThemeChangedEventAddFire);
            DataChanged_Handler = new IGeometryEventHandlerViewToContractAddInAdapter(this, s_DataChangedEventAddFire);
        }
        #region IPolygon
        public IList<Map.IShape> Shapes
        {
            get
            {
                // Returns a new list adapter on each call. The two converters turn shape contracts
                // into views on reads and views back into contracts on writes, so changes made
                // through the list go to the contract's list.
                return CollectionAdapters.ToIList<Map.Contracts.IShapeContract, Map.IShape>(this._contract.Shapes, new Converter<Map.Contracts.IShapeContract, Map.IShape>(IShapeAddInAdapter.ContractToViewAdapter), new Converter<Map.IShape, Map.Contracts.IShapeContract>(IShapeAddInAdapter.ViewToContractAdapter));
            }
        }
        public double Area
        {
            get
            {
                return this._contract.Area;
            }
        }
        public IList<Map.IGeometry> Geometries
        {
            get
            {
                // Same two-way wrapping as Shapes, reached through the IGeometryContract cast.
                return CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(((Map.Contracts.IGeometryContract)this._contract).Geometries, new Converter<Map.Contracts.IGeometryContract, Map.IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter), new Converter<Map.IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter));
            }
            // The view list is converted into an IListContract before it is assigned, so the
            // contract receives contract types rather than view objects.
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).Geometries = CollectionAdapters.ToIListContract<Map.IGeometry, Map.Contracts.IGeometryContract>(value, new Converter<Map.IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract, Map.IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter));
            }
        }
        public Map.IDataItem Data
        {
            get
            {
                // Each direction converts through IDataItemAddInAdapter, so only contract types go
                // to the contract and only view types are returned.
                return IDataItemAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)this._contract).Data);
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).Data = IDataItemAddInAdapter.ViewToContractAdapter(value);
            }
        }
        public Map.IFeature GeometryFeature
        {
            get
            {
                return IFeatureAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)this._contract).GeometryFeature);
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).GeometryFeature = IFeatureAddInAdapter.ViewToContractAdapter(value);
            }
        }
        public Map.IFeature ThemeFeature
        {
            get
            {
                return IFeatureAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)this._contract).ThemeFeature);
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).ThemeFeature = IFeatureAddInAdapter.ViewToContractAdapter(value);
            }
        }
        public Map.GeometryType Type
        {
            get
            {
                // The contract's enum value is mapped to the view's GeometryType by
                // GeometryTypeAddInAdapter rather than cast.
                return GeometryTypeAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)this._contract).Type);
            }
        }
        public bool IsSelected
        {
            get
            {
                return ((Map.Contracts.IGeometryContract)this._contract).IsSelected;
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).IsSelected = value;
            }
        }
        public bool UseTheme
        {
            get
            {
                return ((Map.Contracts.IGeometryContract)this._contract).UseTheme;
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).UseTheme = value;
            }
        }
        public Map.IBox BoundingBox
        {
            get
            {
                return IBoxAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)this._contract).BoundingBox);
            }
        }
        public System.Guid ID
        {
            get
            {
                return ((Map.Contracts.IGeometryContract)this._contract).ID;
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).ID = value;
            }
        }
        public bool Visible
        {
            get
            {
                return ((Map.Contracts.IGeometryContract)this._contract).Visible;
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).Visible = value;
            }
        }
        public bool HasFeature
        {
            get
            {
                return ((Map.Contracts.IGeometryContract)this._contract).HasFeature;
            }
        }
        public Map.ILayer Layer
        {
            get
            {
                return ILayerAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)this._contract).Layer);
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).Layer = ILayerAddInAdapter.ViewToContractAdapter(value);
            }
        }
        public bool IsTransient
        {
            get
            {
                return ((Map.Contracts.IGeometryContract)this._contract).IsTransient;
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).IsTransient = value;
            }
        }
        public string NativeID
        {
            get
            {
                return ((Map.Contracts.IGeometryContract)this._contract).NativeID;
            }
            set
            {
                ((Map.Contracts.IGeometryContract)this._contract).NativeID = value;
            }
        }
// BEGIN EVENT handling
#region IGeometry
#region Events

        private event EventHandler<GeometryEventArgs> _ThemeChanged;

        public event EventHandler<GeometryEventArgs> ThemeChanged
        {
	        add { 
                // The contract is asked to add the handler only on the change from no local
                // subscribers to one; later subscribers join the local list only.
                if (_ThemeChanged == null)
                {
                        // if nobody's listening already register as listener on contract side
                        // this will ensure that the event is added only once on contract side
                        this._contract.ThemeChangedEventAdd((IGeometryEventHandler)ThemeChanged_Handler);

                }
			    // The subscriber is added after the contract registration, so if that call throws,
			    // the local list stays unchanged.
			    _ThemeChanged += value; 
                        } 
	        remove { 
                    _ThemeChanged -= value;
                    // This is checked after removing, so the contract handler is unregistered
                    // whenever a removal leaves the local list empty. For example, two subscribers
                    // followed by two removals trigger one DataChangedEventRemove-style call,
                    // ThemeChangedEventRemove, on the second removal.
                    if (_ThemeChanged == null)
                    {
                            // if nobody's listening anymore inform contract's event adapter
                            // to remove the handler from contract's pool
                            this._contract.ThemeChangedEventRemove((IGeometryEventHandler)ThemeChanged_Handler);
                    }
                }
        }
        private event EventHandler<GeometryEventArgs> _DataChanged;

        public event EventHandler<GeometryEventArgs> DataChanged
        {
	        add { 
                // Same register-once, unregister-on-empty pattern as ThemeChanged, using
                // DataChanged_Handler.
                if (_DataChanged == null)
                {
                        // if nobody's listening already register as listener on contract side
                        // this will ensure that the event is added only once on contract side
                        this._contract.DataChangedEventAdd((IGeometryEventHandler)DataChanged_Handler);

                }
			    _DataChanged += value; 
                        } 
	        remove { 
                    _DataChanged -= value;
                    if (_DataChanged == null)
                    {
                            // if nobody's listening anymore inform contract's event adapter
                            // to remove the handler from contract's pool
                            this._contract.DataChangedEventRemove((IGeometryEventHandler)DataChanged_Handler);
                    }
                }
        }

        /// <summary>
        /// Shared by the add and remove accessors, so the remove call passes the same instance that
        /// the add call registered.
        /// </summary>
        private IGeometryEventHandlerViewToContractAddInAdapter ThemeChanged_Handler;
        private IGeometryEventHandlerViewToContractAddInAdapter DataChanged_Handler;

        /// <summary>
        /// Reflection handles to the non-public Fire_ methods, resolved once for the type and
        /// handed to each handler adapter.
        /// </summary>
        static System.Reflection.MethodInfo s_ThemeChangedEventAddFire;
        static System.Reflection.MethodInfo s_DataChangedEventAddFire;

        static IPolygonContractToViewAddInAdapter()
        {
                // NonPublic with Instance matches the internal virtual Fire_ methods. The name
                // string must match exactly, because GetMethod returns null when nothing matches.
                s_ThemeChangedEventAddFire = typeof(Map.AddInSideAdapters.IPolygonContractToViewAddInAdapter).GetMethod("Fire_ThemeChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                s_DataChangedEventAddFire = typeof(Map.AddInSideAdapters.IPolygonContractToViewAddInAdapter).GetMethod("Fire_DataChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        }


#endregion

#region Methods


        /// <summary>
        /// Raises ThemeChanged locally with this adapter as the sender; when nobody has subscribed,
        /// the call does nothing.
        /// </summary>
        internal virtual void Fire_ThemeChanged(Map.GeometryEventArgs args)
        {
            if (_ThemeChanged != null)
            {
                _ThemeChanged(this, args);
            }
        }



        /// <summary>
        /// Same as Fire_ThemeChanged, but for DataChanged.
        /// </summary>
        internal virtual void Fire_DataChanged(Map.GeometryEventArgs args)
        {
            if (_DataChanged != null)
            {
                _DataChanged(this, args);
            }
        }

        public void ClearTheme()
        {
            ((Map.Contracts.IGeometryContract)this._contract).ClearTheme();
        }


        public void UpdateData()
        {
            ((Map.Contracts.IGeometryContract)this._contract).UpdateData();
        }


        public string GetGML(Map.GMLversion version,double tolerance)
        {
            // The view's GMLversion is converted to the contract's enum, and tolerance passes
            // through unchanged.
            return ((Map.Contracts.IGeometryContract)this._contract).GetGML(Map.AddInSideAdapters.GMLversionAddInAdapter.ViewToContractAdapter(version), tolerance);
        }


        public Map.IDataItem GetData()
        {
            return IDataItemAddInAdapter.ContractToViewAdapter(((Map.Contracts.IGeometryContract)this._contract).GetData());
        }



#endregion

#endregion
// END EVENT HANDLING
        #endregion

        #region IPolygonContractToViewAddInAdapter helper methods
        internal Map.Contracts.IPolygonContract GetSourceContract()
        {
            // Lets a converter recover the wrapped contract instead of wrapping this adapter
            // again.
            return this._contract;
        }
        #endregion
    }
    #endregion

}
