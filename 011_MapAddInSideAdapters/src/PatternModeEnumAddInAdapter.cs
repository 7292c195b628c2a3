/*
 * Converts the pattern-mode enum between its contract and view forms by numeric cast. The number
 * is kept unchanged in both directions.
 */
namespace Map.AddInSideAdapters
{
    public class PatternModeEnumAddInAdapter
    {
        internal static Map.PatternModeEnum ContractToViewAdapter(Map.Contracts.PatternModeEnum contract)
        {
            return (Map.PatternModeEnum) contract;
        }

        internal static Map.Contracts.PatternModeEnum ViewToContractAdapter(Map.PatternModeEnum view)
        {
            return (Map.Contracts.PatternModeEnum) view;
        }
    }
}
