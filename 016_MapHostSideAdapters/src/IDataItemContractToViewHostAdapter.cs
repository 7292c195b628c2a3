/*
 * Lets host code use an IDataItemContract from the add-in side as an IDataItem. Every property get
 * or set is forwarded to the contract on each call, and nothing is cached. The type enum is
 * converted by DataItemTypeHostAdapter, and the child list is wrapped through the
 * IDataItemHostAdapter converters.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    public class IDataItemContractToViewHostAdapter : IDataItem
    {
		IDataItemContract _contract;
		/// <summary>
		/// Keeps the contract's lifetime token for as long as this adapter is alive.
		/// </summary>
		ContractHandle _handle;

		static IDataItemContractToViewHostAdapter()
		{
		}

		public IDataItemContractToViewHostAdapter(IDataItemContract contract) : base()
		{
			_contract = contract;
			_handle = new ContractHandle(contract);
		}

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

		public bool ReadOnly
		{
			get
			{
				return this._contract.ReadOnly;
			}

			set
			{
				this._contract.ReadOnly = value;
			}
		}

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

		public DataItemType DataType
		{
			get
			{
				return DataItemTypeHostAdapter.ContractToViewAdapter( this._contract.DataType );
			}

			set
			{
				this._contract.DataType = DataItemTypeHostAdapter.ViewToContractAdapter( value );
			}
		}

		public IList<IDataItem> Data
		{
			get
			{
				// Elements are converted with ContractToViewAdapter when read, and items written
				// through the returned list go back through ViewToContractAdapter.
				return CollectionAdapters.ToIList<IDataItemContract, IDataItem>( this._contract.Data, IDataItemHostAdapter.ContractToViewAdapter, IDataItemHostAdapter.ViewToContractAdapter );
			}

			set
			{
				this._contract.Data = CollectionAdapters.ToIListContract<IDataItem, IDataItemContract>(value, IDataItemHostAdapter.ViewToContractAdapter, IDataItemHostAdapter.ContractToViewAdapter);
			}
		}

		/// <summary>
		/// Lets ViewToContractAdapter hand back the original contract instead of wrapping this
		/// adapter again.
		/// </summary>
		internal IDataItemContract GetSourceContract() 
		{ 
			return this._contract; 
		}

    }

}
