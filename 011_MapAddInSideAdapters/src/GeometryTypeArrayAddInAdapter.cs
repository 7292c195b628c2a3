/*
 * Converts geometry type arrays between contract and view forms. Each conversion allocates a new
 * array of the same length and converts every element in order through GeometryTypeAddInAdapter.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// GeometryType[] (GeometryType[])
//   Map.Contracts.GeometryType[] (GeometryType[])
namespace Map.AddInSideAdapters
{
    public class GeometryTypeArrayAddInAdapter
    {
        public static GeometryType[] ContractToViewAdapter(Map.Contracts.GeometryType[] contract)
        {
            // A null input returns null, and an empty input returns a new empty array because the
            // loop never runs.
            if (contract == null) return null;
            // The input array is only read, so the caller's array is not changed by the
            // conversion.
            GeometryType[] returnValue = new GeometryType[contract.Length];
            for (int i = 0; i < contract.Length; i++)
            {
                returnValue[i] = GeometryTypeAddInAdapter.ContractToViewAdapter(contract[i]);
            }

            return returnValue;
        }

        public static Map.Contracts.GeometryType[] ViewToContractAdapter(GeometryType[] view)
        {
            if (view == null) return null;
            Map.Contracts.GeometryType[] returnValue = new Map.Contracts.GeometryType[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                returnValue[i] = GeometryTypeAddInAdapter.ViewToContractAdapter(view[i]);
            }

            return returnValue;
        }
    }
}
