/*
 * Casts one annotation type between its contract and view enums; the cast keeps the underlying
 * number, so contract value 2 becomes view value 2.
 */
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class AnnotationContractTypeHostAdapter

	{
		internal static Map.AnnotationContractType ContractToViewAdapter(Map.Contracts.AnnotationContractType contract)
		{
			return (Map.AnnotationContractType)contract;
		}
		internal static Map.Contracts.AnnotationContractType ViewToContractAdapter(Map.AnnotationContractType view)
		{
			return (Map.Contracts.AnnotationContractType)view;
		}
	}
}
