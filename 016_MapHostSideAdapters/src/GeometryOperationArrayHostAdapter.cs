/*
 * Converts geometry operation arrays between contract and view enums. Both directions create a new
 * array with the same length as the input and cast each element through
 * GeometryOperationHostAdapter. A null array returns null, and an empty array yields a fresh empty
 * one.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GeometryOperationArrayHostAdapter
	{
		public static Map.GeometryOperation[] ContractToViewAdapter(Map.Contracts.GeometryOperation[] contract)
		{
			if (contract == null)
			{
				return null;
			}
			Map.GeometryOperation[] newView = new Map.GeometryOperation[contract.Length];
			for (int i = 0; i < contract.Length; i++)
			{
				newView[i] = GeometryOperationHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return newView;
		}
		public static Map.Contracts.GeometryOperation[] ViewToContractAdapter(Map.GeometryOperation[] view)
		{
			if (view == null)
			{
				return null;
			}
			Map.Contracts.GeometryOperation[] newContract = new Map.Contracts.GeometryOperation[view.Length];
			for (int i = 0; i < view.Length; i++)
			{
				newContract[i] = GeometryOperationHostAdapter.ViewToContractAdapter(view[i]);
			}
			return newContract;
		}
	}
}
