/*
 * Converts geometry operation arrays between contract and view forms. Each direction returns null
 * for null and otherwise fills a new array of equal length, element by element, through
 * GeometryOperationAddInAdapter.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// GeometryOperation[] (GeometryOperation[])
//   Map.Contracts.GeometryOperation[] (GeometryOperation[])
namespace Map.AddInSideAdapters
{
    public class GeometryOperationArrayAddInAdapter
    {
        public static GeometryOperation[] ContractToViewAdapter(Map.Contracts.GeometryOperation[] contract)
        {
            // Null stays null instead of turning into an empty array, so callers can still tell no
            // array from an empty one.
            if (contract == null) return null;
            GeometryOperation[] returnValue = new GeometryOperation[contract.Length];
            // Elements are converted in index order, so a two-element input gives a two-element
            // result in the same order.
            for (int i = 0; i < contract.Length; i++)
            {
                returnValue[i] = GeometryOperationAddInAdapter.ContractToViewAdapter(contract[i]);
            }

            return returnValue;
        }

        public static Map.Contracts.GeometryOperation[] ViewToContractAdapter(GeometryOperation[] view)
        {
            if (view == null) return null;
            Map.Contracts.GeometryOperation[] returnValue = new Map.Contracts.GeometryOperation[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                returnValue[i] = GeometryOperationAddInAdapter.ViewToContractAdapter(view[i]);
            }

            return returnValue;
        }
    }
}
