/*
 * Presents a contract-side geometry argument as the host's view, converting Geometry through
 * IGeometryHostAdapter on each read.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GeometryEventArgsContractToViewHostAdapter : Map.GeometryEventArgs
	{
		Map.Contracts.IGeometryEventArgs _contract;
		/// <summary>
		/// Keeps a lifetime token on the contract for as long as this adapter lives.
		/// </summary>
		ContractHandle _handle;
	
		public GeometryEventArgsContractToViewHostAdapter(Map.Contracts.IGeometryEventArgs contract)
		{
			_contract = contract;
			_handle = new ContractHandle(contract);
		}
		public override Map.IGeometry Geometry
		{
			get
			{
				return IGeometryHostAdapter.ContractToViewAdapter(_contract.Geometry);
			}
		}
		internal Map.Contracts.IGeometryEventArgs GetSourceContract()
		{
			return _contract;
		}
	}
}
