using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Host-side view over a styled feature contract. Every property is a pass-through read or
    /// write on the contract, so no values are held locally.
    /// </summary>
    public class IFeatureContractToViewHostAdapter : IFeature
    {
		IFeatureContract _contract;
		ContractHandle _handle;

		static IFeatureContractToViewHostAdapter()
		{
		}

		public IFeatureContractToViewHostAdapter(IFeatureContract contract) : base()
		{
			_contract = contract;
			// This handle keeps the feature contract from being released while the view is still
			// reachable.
			_handle = new ContractHandle(contract);
		}

        // Summary:
        //     The Name of the Feature
        public string Name
		{
			get
			{
				return this._contract.Name;
			}

			set
			{
				this._contract.Name = value;
			}
		}

        // Summary:
        //     A Description of the Feature
        public string Description
		{
			get
			{
				return this._contract.Description;
			}

			set
			{
				this._contract.Description = value;
			}
		}

        // Summary:
        //     An RGB Value in hex for the Fill color
        public string FillColor
		{
			get
			{
				return this._contract.FillColor;
			}

			set
			{
				this._contract.FillColor = value;
			}
		}

        // Summary:
        //     An RGB Value in hex for the Stroke color
        public string StrokeColor
		{
			get
			{
				return this._contract.StrokeColor;
			}

			set
			{
				this._contract.StrokeColor = value;
			}
		}

        // Summary:
        //     A value for the transparency of the feature
        public double Transparency
		{
			get
			{
				return this._contract.Transparency;
			}

			set
			{
				this._contract.Transparency = value;
			}
		}

        // Summary:
        //     A value for the display priority of the feature
        public double Priority
		{
			get
			{
				return this._contract.Priority;
			}

			set
			{
				this._contract.Priority = value;
			}
		}

        // Summary:
        //     A value for the stoke type (dashed, dotted, etc...) of the feature
        public string StrokeStyle
		{
			get
			{
				return this._contract.StrokeStyle;
			}

			set
			{
				this._contract.StrokeStyle = value;
			}
		}

        // Summary:
        //     A value for the stroke weight of the feature
        public int StrokeWeight
		{
			get
			{
				return this._contract.StrokeWeight;
			}

			set
			{
				this._contract.StrokeWeight = value;
			}
		}

        // Summary:
        //     A value for how the fill of the feature translates geographically.
        public FillModeEnum FillMode
		{
			get
			{
				// FillMode and PatternMode each have a view enum and a contract enum. Every access
				// converts between them through the enum adapters.
				return FillModeEnumHostAdapter.ContractToViewAdapter( this._contract.FillMode );
			}

			set
			{
				this._contract.FillMode = FillModeEnumHostAdapter.ViewToContractAdapter( value );
			}
		}

        // Summary:
        //     A value for the fill pattern of the feature
        public PatternModeEnum PatternMode
		{
			get
			{
				return PatternModeEnumHostAdapter.ContractToViewAdapter( this._contract.PatternMode );
			}

			set
			{
				this._contract.PatternMode = PatternModeEnumHostAdapter.ViewToContractAdapter( value );
			}
		}

        // Summary:
        //     The resource dictionary where the Cell Fill Mode obtains the cell
        //     to fill the feature.
        public string CellName
		{
			get
			{
				return this._contract.CellName;
			}

			set
			{
				this._contract.CellName = value;
			}
		}

        // Summary:
        //     The scale of the fill cell.
        public double CellScale
		{
			get
			{
				return this._contract.CellScale;
			}

			set
			{
				this._contract.CellScale = value;
			}
		}

        // Summary:
        //     Content to display in a symbol.
        public string Content
		{
			get
			{
				return this._contract.Content;
			}

			set
			{
				this._contract.Content = value;
			}
		}

        // Summary:
        //     Font used to display the symbol.
        public string Font
		{
			get
			{
				return this._contract.Font;
			}

			set
			{
				this._contract.Font = value;
			}
		}

        // Summary:
        //     The style to use for the content.
        public string Style
		{
			get
			{
				return this._contract.Style;
			}

			set
			{
				this._contract.Style = value;
			}
		}

        // Summary:
        //     The height (in pixels) of the symbol.
        public double Height
		{
			get
			{
				return this._contract.Height;
			}

			set
			{
				this._contract.Height = value;
			}
		}

        // Summary:
        //     The width (in pixels) of the symbol.
        public double Width
		{
			get
			{
				return this._contract.Width;
			}

			set
			{
				this._contract.Width = value;
			}
		}

        // Summary:
        //     The rotation of the symbol in degrees.
        public string Rotation
		{
			get
			{
				return this._contract.Rotation;
			}

			set
			{
				this._contract.Rotation = value;
			}
		}

        // Summary:
        //     The justification of the contents within the symbol.
        public string Justification
		{
			get
			{
				return this._contract.Justification;
			}

			set
			{
				this._contract.Justification = value;
			}
		}

        // Summary:
        //     The X offset of the symbol.
        public double OffsetX
		{
			get
			{
				return this._contract.OffsetX;
			}

			set
			{
				this._contract.OffsetX = value;
			}
		}

        // Summary:
        //     The Y offset of the symbol.
        public double OffsetY
		{
			get
			{
				return this._contract.OffsetY;
			}

			set
			{
				this._contract.OffsetY = value;
			}
		}

        // Summary:
        //     The X spacing of the fill.
        public double Spacing
		{
			get
			{
				return this._contract.Spacing;
			}

			set
			{
				this._contract.Spacing = value;
			}
		}

        // Summary:
        //     The Y spacing of the fill.
        public double Spacing2
		{
			get
			{
				return this._contract.Spacing2;
			}

			set
			{
				this._contract.Spacing2 = value;
			}
		}

        // Summary:
        //     The angle of the fill
        public double Angle
		{
			get
			{
				return this._contract.Angle;
			}

			set
			{
				this._contract.Angle = value;
			}
		}

        // Summary:
        //     The angle of the fill beyond the defined spacing.
        public double Angle2
		{
			get
			{
				return this._contract.Angle2;
			}

			set
			{
				this._contract.Angle2 = value;
			}
		}

        // Summary:
        //     Set to true for the stroke color to be applied by level starting
        //     with the highest level in the heirarchy.
        public bool ByLevelStrokeColor
		{
			get
			{
				return this._contract.ByLevelStrokeColor;
			}

			set
			{
				this._contract.ByLevelStrokeColor = value;
			}
		}

        // Summary:
        //     Set to true for the stroke type to be applied by level starting
        //     with the highest level in the heirarchy.
        public bool ByLevelStrokeStyle
		{
			get
			{
				return this._contract.ByLevelStrokeStyle;
			}

			set
			{
				this._contract.ByLevelStrokeStyle = value;
			}
		}

        // Summary:
        //     Set to true for the stroke weight to be applied by level starting
        //     with the highest level in the heirarchy.
        public bool ByLevelStrokeWeight
		{
			get
			{
				return this._contract.ByLevelStrokeWeight;
			}

			set
			{
				this._contract.ByLevelStrokeWeight = value;
			}
		}

        // Summary:
        //     A heirarchical collection of data elements
        public IList<IDataItem> Data
		{
			get
			{
				// Only a getter is provided. The collection can be changed only through the live
				// wrapped list or through AddData.
				return CollectionAdapters.ToIList<IDataItemContract, IDataItem>( this._contract.Data, IDataItemHostAdapter.ContractToViewAdapter, IDataItemHostAdapter.ViewToContractAdapter );
			}
		}

        // Summary:
        //     Automatically Gets Content from Data
        public bool GetContentFromData
		{
			get
			{
				return this._contract.GetContentFromData;
			}

			set
			{
				this._contract.GetContentFromData = value;
			}
		}

        // Summary:
        //     Adds Data to the Features Data Collection
        //
        // Parameters:
        //   dataItem:
        //     An DataCollection Item to add.
        public void AddData(IDataItem dataItem)
		{
			// The item is converted to a contract before the call. An item that already wraps a
			// contract is unwrapped, so the add-in receives its own object back.
			this._contract.AddData(IDataItemHostAdapter.ViewToContractAdapter(dataItem));
		}
        

		/// <summary>
		/// Used by IFeatureHostAdapter so that round trips hand back the original contract.
		/// </summary>
		internal IFeatureContract GetSourceContract() 
		{ 
			return this._contract; 
		}


    }

}
