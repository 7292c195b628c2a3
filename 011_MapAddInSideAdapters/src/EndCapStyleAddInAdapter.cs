/*
 * Converts the end cap style between its view and contract forms with a plain cast in each
 * direction. EndCapStyleArrayAddInAdapter applies these two methods to every element of an array.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// EndCapStyle (EndCapStyle)
//   Map.Contracts.EndCapStyle (EndCapStyle)
namespace Map.AddInSideAdapters
{
    public class EndCapStyleAddInAdapter
    {
        internal static EndCapStyle ContractToViewAdapter(Map.Contracts.EndCapStyle contract)
        {
            return (EndCapStyle) contract;
        }

        internal static Map.Contracts.EndCapStyle ViewToContractAdapter(EndCapStyle view)
        {
            return (Map.Contracts.EndCapStyle) view;
        }
    }
}
