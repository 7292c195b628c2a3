using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    /// <summary>
    /// Exposes a host IDataItem as a contract that can cross the boundary. ContractBase supplies
    /// the lifetime management that the remote side acquires through its handles.
    /// </summary>
    public class IDataItemViewToContractHostAdapter : ContractBase, IDataItemContract
    {
		IDataItem _view;

		public IDataItemViewToContractHostAdapter(IDataItem view) : base()
		{
			_view = view;
		}

        // Summary:
        //     Gets or sets the name of this item. This is also the key in the dictionary.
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
        //     Gets or sets the content of this item.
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
        //     Gets or sets whether this item is read only.
		public bool ReadOnly
		{
			get
			{
				return this._view.ReadOnly;
			}

			set
			{
				this._view.ReadOnly = value;
			}
		}

        // Summary:
        //     Gets or sets whether this item is visible when showing all data.
		public bool Visible
		{
			get
			{
				return this._view.Visible;
			}

			set
			{
				this._view.Visible = value;
			}
		}

        // Summary:
        //     Gets or sets the type of this item.
        public Map.Contracts.DataItemType DataType
		{
			get
			{
				// The contract enum and the view enum are separate types. The getter maps view to
				// contract and the setter maps back the other way.
				return DataItemTypeHostAdapter.ViewToContractAdapter( this._view.DataType );
			}

			set
			{
				this._view.DataType = DataItemTypeHostAdapter.ContractToViewAdapter( value );
			}
		}

        // Summary:
        //     Gets or sets the list of child items of this item.
		public IListContract<IDataItemContract> Data
		{
			get
			{
				// Returns a live contract wrapper over the view's list, so changes made on the far
				// side reach the host list.
				return CollectionAdapters.ToIListContract<IDataItem, IDataItemContract>( this._view.Data, IDataItemHostAdapter.ViewToContractAdapter, IDataItemHostAdapter.ContractToViewAdapter );
			}

			set
			{
				// The incoming contract list is wrapped as a view list and stored on the view.
				// Items that are host views wrapped locally get unwrapped by the item adapter.
				this._view.Data = CollectionAdapters.ToIList<IDataItemContract, IDataItem>(value, IDataItemHostAdapter.ContractToViewAdapter, IDataItemHostAdapter.ViewToContractAdapter);
			}
		}

		/// <summary>
		/// Lets the adapter factory return the original view when this contract makes the round
		/// trip back to the host.
		/// </summary>
		internal IDataItem GetSourceView() 
		{ 
			return this._view; 
		}


    }

}
