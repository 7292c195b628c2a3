/*
 * Converts fill mode arrays in both directions between contract and view enums. A new array of the
 * input's length is filled element by element through FillModeEnumHostAdapter. Null input returns
 * null, and empty input returns a new empty array.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class FillModeEnumArrayHostAdapter
	{
		public static Map.FillModeEnum[] ContractToViewAdapter(Map.Contracts.FillModeEnum[] contract)
		{
			if (contract == null)
			{
				return null;
			}
			Map.FillModeEnum[] newView = new Map.FillModeEnum[contract.Length];
			for (int i = 0; i < contract.Length; i++)
			{
				newView[i] = FillModeEnumHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return newView;
		}
		public static Map.Contracts.FillModeEnum[] ViewToContractAdapter(Map.FillModeEnum[] view)
		{
			if (view == null)
			{
				return null;
			}
			Map.Contracts.FillModeEnum[] newContract = new Map.Contracts.FillModeEnum[view.Length];
			for (int i = 0; i < view.Length; i++)
			{
				newContract[i] = FillModeEnumHostAdapter.ViewToContractAdapter(view[i]);
			}
			return newContract;
		}
	}
}
