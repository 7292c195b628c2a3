/*
 * Presents a contract-side data-located argument as the host's view. Data is converted through
 * IDataItemHostAdapter on every read.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class DataLocatedEventArgsContractToViewHostAdapter : Map.DataLocatedEventArgs
	{
		Map.Contracts.IDataLocatedEventArgs _contract;
		/// <summary>
		/// Holds a lifetime token on the contract while this adapter exists.
		/// </summary>
		ContractHandle _handle;
	
		public DataLocatedEventArgsContractToViewHostAdapter(Map.Contracts.IDataLocatedEventArgs contract)
		{
			_contract = contract;
			_handle = new ContractHandle(contract);
		}
		public override Map.IDataItem Data
		{
			get
			{
				return IDataItemHostAdapter.ContractToViewAdapter(_contract.Data);
			}
		}
		internal Map.Contracts.IDataLocatedEventArgs GetSourceContract()
		{
			return _contract;
		}
	}
}
