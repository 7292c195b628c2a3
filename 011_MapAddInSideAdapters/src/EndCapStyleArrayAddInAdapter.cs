/*
 * Converts end cap style arrays between contract and view forms. Each direction returns null for a
 * null input. Otherwise it allocates a new array of the same length and fills each slot from
 * EndCapStyleAddInAdapter, which keeps the elements in their original order.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// EndCapStyle[] (EndCapStyle[])
//   Map.Contracts.EndCapStyle[] (EndCapStyle[])
namespace Map.AddInSideAdapters
{
    public class EndCapStyleArrayAddInAdapter
    {
        public static EndCapStyle[] ContractToViewAdapter(Map.Contracts.EndCapStyle[] contract)
        {
            // Testing for null before reading Length keeps a missing array from throwing a
            // NullReferenceException.
            if (contract == null) return null;
            EndCapStyle[] returnValue = new EndCapStyle[contract.Length];
            for (int i = 0; i < contract.Length; i++)
            {
                returnValue[i] = EndCapStyleAddInAdapter.ContractToViewAdapter(contract[i]);
            }

            return returnValue;
        }

        public static Map.Contracts.EndCapStyle[] ViewToContractAdapter(EndCapStyle[] view)
        {
            if (view == null) return null;
            Map.Contracts.EndCapStyle[] returnValue = new Map.Contracts.EndCapStyle[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                returnValue[i] = EndCapStyleAddInAdapter.ViewToContractAdapter(view[i]);
            }

            return returnValue;
        }
    }
}
