/*
 * Casts a geometry type between contract and view enums; the underlying number does not change.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GeometryTypeHostAdapter

	{
		internal static Map.GeometryType ContractToViewAdapter(Map.Contracts.GeometryType contract)
		{
			return (Map.GeometryType)contract;
		}
		internal static Map.Contracts.GeometryType ViewToContractAdapter(Map.GeometryType view)
		{
			return (Map.Contracts.GeometryType)view;
		}
	}
}
