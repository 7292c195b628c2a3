/*
 * Converts geometry type arrays between contract and view enums. Each call allocates a new array
 * of equal length and fills it through GeometryTypeHostAdapter. Null input returns null, and empty
 * input returns a new empty array.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GeometryTypeArrayHostAdapter
	{
		public static Map.GeometryType[] ContractToViewAdapter(Map.Contracts.GeometryType[] contract)
		{
			if (contract == null)
			{
				return null;
			}
			Map.GeometryType[] newView = new Map.GeometryType[contract.Length];
			for (int i = 0; i < contract.Length; i++)
			{
				newView[i] = GeometryTypeHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return newView;
		}
		public static Map.Contracts.GeometryType[] ViewToContractAdapter(Map.GeometryType[] view)
		{
			if (view == null)
			{
				return null;
			}
			Map.Contracts.GeometryType[] newContract = new Map.Contracts.GeometryType[view.Length];
			for (int i = 0; i < view.Length; i++)
			{
				newContract[i] = GeometryTypeHostAdapter.ViewToContractAdapter(view[i]);
			}
			return newContract;
		}
	}
}
