/*
 * Casts a geometry operation between its contract and view enums, keeping the number, so value 4
 * stays 4.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GeometryOperationHostAdapter

	{
		internal static Map.GeometryOperation ContractToViewAdapter(Map.Contracts.GeometryOperation contract)
		{
			return (Map.GeometryOperation)contract;
		}
		internal static Map.Contracts.GeometryOperation ViewToContractAdapter(Map.GeometryOperation view)
		{
			return (Map.Contracts.GeometryOperation)view;
		}
	}
}
