/*
 * Converts arrays of data item types between contract and view enums. Both methods build a new
 * array of the same length and cast each element through DataItemTypeHostAdapter. A null array
 * returns null, and an empty one returns a new empty array.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class DataItemTypeArrayHostAdapter
	{
		public static Map.DataItemType[] ContractToViewAdapter(Map.Contracts.DataItemType[] contract)
		{
			if (contract == null)
			{
				return null;
			}
			Map.DataItemType[] newView = new Map.DataItemType[contract.Length];
			for (int i = 0; i < contract.Length; i++)
			{
				newView[i] = DataItemTypeHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return newView;
		}
		public static Map.Contracts.DataItemType[] ViewToContractAdapter(Map.DataItemType[] view)
		{
			if (view == null)
			{
				return null;
			}
			Map.Contracts.DataItemType[] newContract = new Map.Contracts.DataItemType[view.Length];
			for (int i = 0; i < view.Length; i++)
			{
				newContract[i] = DataItemTypeHostAdapter.ViewToContractAdapter(view[i]);
			}
			return newContract;
		}
	}
}
