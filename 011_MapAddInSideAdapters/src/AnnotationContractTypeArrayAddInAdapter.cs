/*
 * Converts whole arrays of the annotation type between contract and view forms, element by
 * element, using the single-value casts in AnnotationContractTypeAddInAdapter. The input array is
 * only read, and a fresh array is returned.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// AnnotationContractType[] (AnnotationContractType[])
//   Map.Contracts.AnnotationContractType[] (AnnotationContractType[])
namespace Map.AddInSideAdapters
{
    public class AnnotationContractTypeArrayAddInAdapter
    {
        public static AnnotationContractType[] ContractToViewAdapter(Map.Contracts.AnnotationContractType[] contract)
        {
            // Null passes through as null rather than becoming an empty array, so callers can
            // still tell a missing array from an empty one.
            if (contract == null) return null;
            // The result has the same length and is filled in order, so index i of the output is
            // the converted index i of the input; a three-element input gives three converted
            // values.
            AnnotationContractType[] returnValue = new AnnotationContractType[contract.Length];
            for (int i = 0; i < contract.Length; i++)
            {
                returnValue[i] = AnnotationContractTypeAddInAdapter.ContractToViewAdapter(contract[i]);
            }

            return returnValue;
        }

        public static Map.Contracts.AnnotationContractType[] ViewToContractAdapter(AnnotationContractType[] view)
        {
            if (view == null) return null;
            Map.Contracts.AnnotationContractType[] returnValue = new Map.Contracts.AnnotationContractType[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                returnValue[i] = AnnotationContractTypeAddInAdapter.ViewToContractAdapter(view[i]);
            }

            return returnValue;
        }
    }
}
