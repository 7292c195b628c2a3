/*
 * Casts an end cap style between contract and view enums; the numeric value is kept unchanged.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class EndCapStyleHostAdapter

	{
		internal static Map.EndCapStyle ContractToViewAdapter(Map.Contracts.EndCapStyle contract)
		{
			return (Map.EndCapStyle)contract;
		}
		internal static Map.Contracts.EndCapStyle ViewToContractAdapter(Map.EndCapStyle view)
		{
			return (Map.Contracts.EndCapStyle)view;
		}
	}
}
