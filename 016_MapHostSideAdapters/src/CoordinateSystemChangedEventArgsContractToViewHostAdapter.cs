/*
 * Presents a contract-side coordinate-system-changed argument as the host's view type, converting
 * CoordinateSystem on each read. GetSourceContract exposes the wrapped contract so
 * CoordinateSystemChangedEventArgsHostAdapter can unwrap it instead of wrapping again.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class CoordinateSystemChangedEventArgsContractToViewHostAdapter : Map.CoordinateSystemChangedEventArgs
	{
		Map.Contracts.ICoordinateSystemChangedEventArgs _contract;
		/// <summary>
		/// Acquires a lifetime token on the contract so that it stays alive for as long as this
		/// adapter does.
		/// </summary>
		ContractHandle _handle;
	
		public CoordinateSystemChangedEventArgsContractToViewHostAdapter(Map.Contracts.ICoordinateSystemChangedEventArgs contract)
		{
			_contract = contract;
			_handle = new ContractHandle(contract);
		}
		public override Map.ICoordinateSystem CoordinateSystem
		{
			get
			{
				return ICoordinateSystemHostAdapter.ContractToViewAdapter(_contract.CoordinateSystem);
			}
		}
		internal Map.Contracts.ICoordinateSystemChangedEventArgs GetSourceContract()
		{
			return _contract;
		}
	}
}
