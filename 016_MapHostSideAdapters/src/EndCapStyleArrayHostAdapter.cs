/*
 * Converts end cap style arrays between contract and view enums. Each call allocates a new array
 * of equal length and casts every element through EndCapStyleHostAdapter. A null input returns
 * null, and an empty input gives a new empty array.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class EndCapStyleArrayHostAdapter
	{
		public static Map.EndCapStyle[] ContractToViewAdapter(Map.Contracts.EndCapStyle[] contract)
		{
			if (contract == null)
			{
				return null;
			}
			Map.EndCapStyle[] newView = new Map.EndCapStyle[contract.Length];
			for (int i = 0; i < contract.Length; i++)
			{
				newView[i] = EndCapStyleHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return newView;
		}
		public static Map.Contracts.EndCapStyle[] ViewToContractAdapter(Map.EndCapStyle[] view)
		{
			if (view == null)
			{
				return null;
			}
			Map.Contracts.EndCapStyle[] newContract = new Map.Contracts.EndCapStyle[view.Length];
			for (int i = 0; i < view.Length; i++)
			{
				newContract[i] = EndCapStyleHostAdapter.ViewToContractAdapter(view[i]);
			}
			return newContract;
		}
	}
}
