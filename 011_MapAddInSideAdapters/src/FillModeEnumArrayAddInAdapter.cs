/*
 * Converts fill mode arrays between contract and view forms. Each conversion allocates a result of
 * the same length and converts every element in order through FillModeEnumAddInAdapter.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// FillModeEnum[] (FillModeEnum[])
//   Map.Contracts.FillModeEnum[] (FillModeEnum[])
namespace Map.AddInSideAdapters
{
    public class FillModeEnumArrayAddInAdapter
    {
        public static FillModeEnum[] ContractToViewAdapter(Map.Contracts.FillModeEnum[] contract)
        {
            // A null array returns null. An empty array yields a new zero-length array, because
            // the loop body never runs.
            if (contract == null) return null;
            // For any non-null input the result is a new array, so edits to it do not reach the
            // caller's input.
            FillModeEnum[] returnValue = new FillModeEnum[contract.Length];
            for (int i = 0; i < contract.Length; i++)
            {
                returnValue[i] = FillModeEnumAddInAdapter.ContractToViewAdapter(contract[i]);
            }

            return returnValue;
        }

        public static Map.Contracts.FillModeEnum[] ViewToContractAdapter(FillModeEnum[] view)
        {
            if (view == null) return null;
            Map.Contracts.FillModeEnum[] returnValue = new Map.Contracts.FillModeEnum[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                returnValue[i] = FillModeEnumAddInAdapter.ViewToContractAdapter(view[i]);
            }

            return returnValue;
        }
    }
}
