/*
 * Converts the annotation type between its add-in view form and its contract form with a plain
 * cast in each direction. AnnotationContractTypeArrayAddInAdapter and the AnnotationType property
 * of annotations both rely on these two methods.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// AnnotationContractType (AnnotationContractType)
//   Map.Contracts.AnnotationContractType (AnnotationContractType)
namespace Map.AddInSideAdapters
{
    public class AnnotationContractTypeAddInAdapter
    {
        internal static AnnotationContractType ContractToViewAdapter(Map.Contracts.AnnotationContractType contract)
        {
            return (AnnotationContractType) contract;
        }

        internal static Map.Contracts.AnnotationContractType ViewToContractAdapter(AnnotationContractType view)
        {
            return (Map.Contracts.AnnotationContractType) view;
        }
    }
}
