/*
 * Converts arrays of annotation types between contract and view form. Each direction allocates a
 * fresh array of equal length and fills it element by element through
 * AnnotationContractTypeHostAdapter, so callers never share the input array. A null array returns
 * null, and an empty array yields a new empty one.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class AnnotationContractTypeArrayHostAdapter
	{
		public static Map.AnnotationContractType[] ContractToViewAdapter(Map.Contracts.AnnotationContractType[] contract)
		{
			if (contract == null)
			{
				return null;
			}
			Map.AnnotationContractType[] newView = new Map.AnnotationContractType[contract.Length];
			for (int i = 0; i < contract.Length; i++)
			{
				newView[i] = AnnotationContractTypeHostAdapter.ContractToViewAdapter(contract[i]);
			}
			return newView;
		}
		public static Map.Contracts.AnnotationContractType[] ViewToContractAdapter(Map.AnnotationContractType[] view)
		{
			if (view == null)
			{
				return null;
			}
			Map.Contracts.AnnotationContractType[] newContract = new Map.Contracts.AnnotationContractType[view.Length];
			for (int i = 0; i < view.Length; i++)
			{
				newContract[i] = AnnotationContractTypeHostAdapter.ViewToContractAdapter(view[i]);
			}
			return newContract;
		}
	}
}
