using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Host-side view over a base geometry contract. IGeometryHostAdapter builds this only after
    /// every sub-type query has failed.
    /// </summary>
    public class IGeometryContractToViewHostAdapter : IGeometry
    {
		IGeometryContract _contract;
		ContractHandle _handle;

		static IGeometryContractToViewHostAdapter()
		{
		}

		public IGeometryContractToViewHostAdapter(IGeometryContract contract) : base()
		{
			_contract = contract;
			// The handle keeps the remote geometry alive as long as this view is referenced.
			_handle = new ContractHandle(contract);
		}

        // Summary:
        //     The sub geomtries within a geometry
        public IList<IGeometry> Geometries
		{
			get
			{
				// Each sub-geometry goes through IGeometryHostAdapter, so its most specific
				// sub-type adapter is chosen.
				return CollectionAdapters.ToIList<IGeometryContract, IGeometry>( this._contract.Geometries, IGeometryHostAdapter.ContractToViewAdapter, IGeometryHostAdapter.ViewToContractAdapter );
			}

			set
			{
				this._contract.Geometries = CollectionAdapters.ToIListContract<IGeometry, IGeometryContract>(value, IGeometryHostAdapter.ViewToContractAdapter, IGeometryHostAdapter.ContractToViewAdapter);
			}
		}

        // Summary:
        //     A handle to the geometries dataset.
        public IDataItem Data
		{
			get
			{
				return IDataItemHostAdapter.ContractToViewAdapter( this._contract.Data );
			}

			set
			{
				this._contract.Data = IDataItemHostAdapter.ViewToContractAdapter( value );
			}
		}

        // Summary:
        //     The Geometry Feature of teh geometry (defined by the user, which
        //     overrides the theme).
        public IFeature GeometryFeature
		{
			get
			{
				// Each read creates a new adapter for a remote feature, so two reads may not
				// return the same reference.
				return IFeatureHostAdapter.ContractToViewAdapter( this._contract.GeometryFeature );
			}

			set
			{
				this._contract.GeometryFeature = IFeatureHostAdapter.ViewToContractAdapter( value );
			}
		}

        // Summary:
        //     The Active Theme for the Geometry.
        public IFeature ThemeFeature
		{
			get
			{
				return IFeatureHostAdapter.ContractToViewAdapter( this._contract.ThemeFeature );
			}

			set
			{
				this._contract.ThemeFeature = IFeatureHostAdapter.ViewToContractAdapter( value );
			}
		}

        // Summary:
        //     The Type of the Geometry
        public GeometryType Type
		{
			get
			{
				// Type and BoundingBox are read-only on this view, and only a getter is forwarded.
				return GeometryTypeHostAdapter.ContractToViewAdapter( this._contract.Type );
			}
		}

        // Summary:
        //     Set this to true to select this geometry.
        public bool IsSelected
		{
			get
			{
				return this._contract.IsSelected;
			}

			set
			{
				this._contract.IsSelected = value;
			}
		}

        // Summary:
        //     When a geometry is selected and this value is set to true, the geometry
        //     will display using its theme color instead of the selection color.
        public bool UseTheme
		{
			get
			{
				return this._contract.UseTheme;
			}

			set
			{
				this._contract.UseTheme = value;
			}
		}

        // Summary:
        //     The Bounding Box which returns the minimum and maximum value that
        //     the geometry traverses in X and Y Dimensions
        public IBox BoundingBox
		{
			get
			{
				return IBoxHostAdapter.ContractToViewAdapter( this._contract.BoundingBox );
			}
		}

        // Summary:
        //     Returns the ID of a geometry (the key in the dictionary).
        public Guid ID
		{
			get
			{
				return this._contract.ID;
			}

			set
			{
				this._contract.ID = value;
			}
		}

        // Summary:
        //     Returns true if a geometry is visible in the application renderer.
        public bool Visible
		{
			get
			{
				return this._contract.Visible;
			}

			set
			{
				this._contract.Visible = value;
			}
		}

        // Summary:
        //     Returns true if a geometry has a feature assigned to it either by
        //     a theme or user defined
        public bool HasFeature
		{
			get
			{
				return this._contract.HasFeature;
			}
		}

        // Summary:
        //     Returns the Top Level Host Layer which the geomtry is a child of
        public ILayer Layer
		{
			get
			{
				return ILayerHostAdapter.ContractToViewAdapter( this._contract.Layer );
			}

			set
			{
				this._contract.Layer = ILayerHostAdapter.ViewToContractAdapter( value );
			}
		}

        // Summary:
        //     Returns true if the geometry is transient.
        public bool IsTransient
		{
			get
			{
				return this._contract.IsTransient;
			}

			set
			{
				this._contract.IsTransient = value;
			}
		}

        // Summary:
        //     Gets or sets the native id of the geometry.
        public string NativeID
		{
			get
			{
				return this._contract.NativeID;
			}

			set
			{
				this._contract.NativeID = value;
			}
		}

        // Summary:
        //     Clears the Theme from a geometry
        public void ClearTheme()
		{
			this._contract.ClearTheme();
		}

        // Summary:
        //     Updates the geometry's dataset with any changes to the geometry.
        public void UpdateData()
		{
			this._contract.UpdateData();
		}

        // Summary:
        //     Returns a string of the GML representation of the geometry.
        //
        // Parameters:
        //   version:
        //     The GML version to use.
        //
        //   tolerance:
        //     The tolerance to use for tranforming the object to GML.
        //     The tolerance is in metric or English units. If the map is in decimal
        //     degrees, the tolerance is a percentage of 1 degree of latitude.
        //
        // Returns:
        //     A string of GML XML.
        public string GetGML(GMLversion version, double tolerance)
		{
			// The GML version enum is converted, and the tolerance is passed unchanged.
			return this._contract.GetGML(GMLversionHostAdapter.ViewToContractAdapter(version), tolerance);
		}

        // Summary:
        //     Returns the geometry's dataset.
        //
        // Returns:
        //     A handle to an IDataItem object which represents the data for
        //     the geometry.
        public IDataItem GetData()
		{
			return IDataItemHostAdapter.ContractToViewAdapter(this._contract.GetData());
		}
        

		internal IGeometryContract GetSourceContract() 
		{ 
			return this._contract; 
		}


    }

}
