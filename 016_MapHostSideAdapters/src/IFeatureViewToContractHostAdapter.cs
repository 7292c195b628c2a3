using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Exposes a host IFeature as a contract. The contract enums and the data items are converted
    /// on every access.
    /// </summary>
    public class IFeatureViewToContractHostAdapter : ContractBase, IFeatureContract
    {
		IFeature _view;

		public IFeatureViewToContractHostAdapter(IFeature view) : base()
		{
			_view = view;
		}

        // Summary:
        //     The Name of the Feature
		public string Name
		{
			get
			{
				return this._view.Name;
			}

			set
			{
				this._view.Name = value;
			}
		}

        // Summary:
        //     A Description of the Feature
		public string Description
		{
			get
			{
				return this._view.Description;
			}

			set
			{
				this._view.Description = value;
			}
		}

        // Summary:
        //     An RGB Value in hex for the Fill color
		public string FillColor
		{
			get
			{
				return this._view.FillColor;
			}

			set
			{
				this._view.FillColor = value;
			}
		}

        // Summary:
        //     An RGB Value in hex for the Stroke color
		public string StrokeColor
		{
			get
			{
				return this._view.StrokeColor;
			}

			set
			{
				this._view.StrokeColor = value;
			}
		}

        // Summary:
        //     A value for the transparency of the feature
		public double Transparency
		{
			get
			{
				return this._view.Transparency;
			}

			set
			{
				this._view.Transparency = value;
			}
		}

        // Summary:
        //     A value for the display priority of the feature
		public double Priority
		{
			get
			{
				return this._view.Priority;
			}

			set
			{
				this._view.Priority = value;
			}
		}

        // Summary:
        //     A value for the stoke type (dashed, dotted, etc...) of the feature
		public string StrokeStyle
		{
			get
			{
				return this._view.StrokeStyle;
			}

			set
			{
				this._view.StrokeStyle = value;
			}
		}

        // Summary:
        //     A value for the stroke weight of the feature
		public int StrokeWeight
		{
			get
			{
				return this._view.StrokeWeight;
			}

			set
			{
				this._view.StrokeWeight = value;
			}
		}

        // Summary:
        //     A value for how the fill of the feature translates geographically.
		public Map.Contracts.FillModeEnum FillMode
		{
			get
			{
				// Both directions go through the FillMode enum adapter, because the contract and
				// view enums are separate types.
				return FillModeEnumHostAdapter.ViewToContractAdapter( this._view.FillMode );
			}

			set
			{
				this._view.FillMode = FillModeEnumHostAdapter.ContractToViewAdapter( value );
			}
		}

        // Summary:
        //     A value for the fill pattern of the feature
		public Map.Contracts.PatternModeEnum PatternMode
		{
			get
			{
				return PatternModeEnumHostAdapter.ViewToContractAdapter( this._view.PatternMode );
			}

			set
			{
				this._view.PatternMode = PatternModeEnumHostAdapter.ContractToViewAdapter( value );
			}
		}

        // Summary:
        //     The resource dictionary where the Cell Fill Mode obtains the cell
        //     to fill the feature.
		public string CellName
		{
			get
			{
				return this._view.CellName;
			}

			set
			{
				this._view.CellName = value;
			}
		}

        // Summary:
        //     The scale of the fill cell.
		public double CellScale
		{
			get
			{
				return this._view.CellScale;
			}

			set
			{
				this._view.CellScale = value;
			}
		}

        // Summary:
        //     Content to display in a symbol.
		public string Content
		{
			get
			{
				return this._view.Content;
			}

			set
			{
				this._view.Content = value;
			}
		}

        // Summary:
        //     Font used to display the symbol.
		public string Font
		{
			get
			{
				return this._view.Font;
			}

			set
			{
				this._view.Font = value;
			}
		}

        // Summary:
        //     The style to use for the content.
		public string Style
		{
			get
			{
				return this._view.Style;
			}

			set
			{
				this._view.Style = value;
			}
		}

        // Summary:
        //     The height (in pixels) of the symbol.
		public double Height
		{
			get
			{
				return this._view.Height;
			}

			set
			{
				this._view.Height = value;
			}
		}

        // Summary:
        //     The width (in pixels) of the symbol.
		public double Width
		{
			get
			{
				return this._view.Width;
			}

			set
			{
				this._view.Width = value;
			}
		}

        // Summary:
        //     The rotation of the symbol in degrees.
		public string Rotation
		{
			get
			{
				return this._view.Rotation;
			}

			set
			{
				this._view.Rotation = value;
			}
		}

        // Summary:
        //     The justification of the contents within the symbol.
		public string Justification
		{
			get
			{
				return this._view.Justification;
			}

			set
			{
				this._view.Justification = value;
			}
		}

        // Summary:
        //     The X offset of the symbol.
		public double OffsetX
		{
			get
			{
				return this._view.OffsetX;
			}

			set
			{
				this._view.OffsetX = value;
			}
		}

        // Summary:
        //     The Y offset of the symbol.
		public double OffsetY
		{
			get
			{
				return this._view.OffsetY;
			}

			set
			{
				this._view.OffsetY = value;
			}
		}

        // Summary:
        //     The X spacing of the fill.
		public double Spacing
		{
			get
			{
				return this._view.Spacing;
			}

			set
			{
				this._view.Spacing = value;
			}
		}

        // Summary:
        //     The Y spacing of the fill.
		public double Spacing2
		{
			get
			{
				return this._view.Spacing2;
			}

			set
			{
				this._view.Spacing2 = value;
			}
		}

        // Summary:
        //     The angle of the fill
		public double Angle
		{
			get
			{
				return this._view.Angle;
			}

			set
			{
				this._view.Angle = value;
			}
		}

        // Summary:
        //     The angle of the fill beyond the defined spacing.
		public double Angle2
		{
			get
			{
				return this._view.Angle2;
			}

			set
			{
				this._view.Angle2 = value;
			}
		}

        // Summary:
        //     Set to true for the stroke color to be applied by level starting
        //     with the highest level in the heirarchy.
		public bool ByLevelStrokeColor
		{
			get
			{
				return this._view.ByLevelStrokeColor;
			}

			set
			{
				this._view.ByLevelStrokeColor = value;
			}
		}

        // Summary:
        //     Set to true for the stroke type to be applied by level starting
        //     with the highest level in the heirarchy.
		public bool ByLevelStrokeStyle
		{
			get
			{
				return this._view.ByLevelStrokeStyle;
			}

			set
			{
				this._view.ByLevelStrokeStyle = value;
			}
		}

        // Summary:
        //     Set to true for the stroke weight to be applied by level starting
        //     with the highest level in the heirarchy.
		public bool ByLevelStrokeWeight
		{
			get
			{
				return this._view.ByLevelStrokeWeight;
			}

			set
			{
				this._view.ByLevelStrokeWeight = value;
			}
		}

        // Summary:
        //     A heirarchical collection of data elements
		public IListContract<IDataItemContract> Data
		{
			get
			{
				// This returns a live wrapper over the view's list, not a snapshot, so changes on
				// the far side reach the host.
				return CollectionAdapters.ToIListContract<IDataItem, IDataItemContract>( this._view.Data, IDataItemHostAdapter.ViewToContractAdapter, IDataItemHostAdapter.ContractToViewAdapter );
			}
		}

        // Summary:
        //     Automatically Gets Content from Data
		public bool GetContentFromData
		{
			get
			{
				return this._view.GetContentFromData;
			}

			set
			{
				this._view.GetContentFromData = value;
			}
		}

        // Summary:
        //     Adds Data to the Features Data Collection
        //
        // Parameters:
        //   dataItem:
        //     An DataCollection Item to add.
		public virtual void AddData(IDataItemContract dataItem)
		{
			// The incoming contract is converted to a view. A host item wrapped in this domain is
			// unwrapped back to the original.
			this._view.AddData(IDataItemHostAdapter.ContractToViewAdapter(dataItem));
		}


        
        
		/// <summary>
		/// Lets IFeatureHostAdapter return the original view instead of wrapping the wrapper.
		/// </summary>
		internal IFeature GetSourceView() 
		{ 
			return this._view; 
		}


    }

}
