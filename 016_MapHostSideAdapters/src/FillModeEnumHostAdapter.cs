/*
 * Casts a fill mode between its contract and view enums, so contract value 1 becomes view value 1.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class FillModeEnumHostAdapter

	{
		internal static Map.FillModeEnum ContractToViewAdapter(Map.Contracts.FillModeEnum contract)
		{
			return (Map.FillModeEnum)contract;
		}
		internal static Map.Contracts.FillModeEnum ViewToContractAdapter(Map.FillModeEnum view)
		{
			return (Map.Contracts.FillModeEnum)view;
		}
	}
}
