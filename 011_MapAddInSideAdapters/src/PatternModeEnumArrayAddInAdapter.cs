/*
 * Converts arrays of pattern-mode values element by element, in either direction. Each call
 * returns a newly allocated array.
 */
namespace Map.AddInSideAdapters
{
    public class PatternModeEnumArrayAddInAdapter
    {
        public static Map.PatternModeEnum[] ContractToViewAdapter(Map.Contracts.PatternModeEnum[] contract)
        {
            // A null input gives null, and an empty input gives a new empty array.
            if (contract == null)
            {
                return null;
            }

            // The output always has the same length and order as the input. For example, three
            // input elements give three cast elements at indexes 0 to 2.
            Map.PatternModeEnum[] newArray = new Map.PatternModeEnum[contract.Length];
            for (int i = 0; i < contract.Length; i+=1)
            {
                newArray[i] = Map.AddInSideAdapters.PatternModeEnumAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }

        public static Map.Contracts.PatternModeEnum[] ViewToContractAdapter(Map.PatternModeEnum[] view)
        {
            if (view == null)
            {
                return null;
            }

            Map.Contracts.PatternModeEnum[] newArray = new Map.Contracts.PatternModeEnum[view.Length];
            for (int i = 0; i < view.Length; i+=1)
            {
                newArray[i] = Map.AddInSideAdapters.PatternModeEnumAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
