/*
 * Converts GML version arrays between contract and view enums. Each method allocates a same-length
 * array and casts every entry through GMLversionHostAdapter. Null comes back as null, and an empty
 * array as a new empty array.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GMLversionArrayHostAdapter
	{
		public static Map.GMLversion[] ContractToViewAdapter(Map.Contracts.GMLversion[] contract)
		{
			if (contract == null)
			{
				return null;
			}
			Map.GMLversion[] newView = new Map.GMLversion[contract.Length];
			for (int i = 0; i < contract.Length; i++)
			{
				newView[i] = GMLversionHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return newView;
		}
		public static Map.Contracts.GMLversion[] ViewToContractAdapter(Map.GMLversion[] view)
		{
			if (view == null)
			{
				return null;
			}
			Map.Contracts.GMLversion[] newContract = new Map.Contracts.GMLversion[view.Length];
			for (int i = 0; i < view.Length; i++)
			{
				newContract[i] = GMLversionHostAdapter.ViewToContractAdapter(view[i]);
			}
			return newContract;
		}
	}
}
