/*
 * Converts the fill mode between its view and contract forms with a plain cast in each direction.
 * FillModeEnumArrayAddInAdapter applies these two methods to every element of an array.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// FillModeEnum (FillModeEnum)
//   Map.Contracts.FillModeEnum (FillModeEnum)
namespace Map.AddInSideAdapters
{
    public class FillModeEnumAddInAdapter
    {
        internal static FillModeEnum ContractToViewAdapter(Map.Contracts.FillModeEnum contract)
        {
            return (FillModeEnum) contract;
        }

        internal static Map.Contracts.FillModeEnum ViewToContractAdapter(FillModeEnum view)
        {
            return (Map.Contracts.FillModeEnum) view;
        }
    }
}
