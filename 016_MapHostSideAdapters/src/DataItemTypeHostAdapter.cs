/*
 * Casts a data item type between its contract and view enums, keeping the underlying number, so
 * value 3 stays 3.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class DataItemTypeHostAdapter

	{
		internal static Map.DataItemType ContractToViewAdapter(Map.Contracts.DataItemType contract)
		{
			return (Map.DataItemType)contract;
		}
		internal static Map.Contracts.DataItemType ViewToContractAdapter(Map.DataItemType view)
		{
			return (Map.Contracts.DataItemType)view;
		}
	}
}
