/*
 * Casts a GML version between contract and view enums; the underlying number is kept.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GMLversionHostAdapter

	{
		internal static Map.GMLversion ContractToViewAdapter(Map.Contracts.GMLversion contract)
		{
			return (Map.GMLversion)contract;
		}
		internal static Map.Contracts.GMLversion ViewToContractAdapter(Map.GMLversion view)
		{
			return (Map.Contracts.GMLversion)view;
		}
	}
}
