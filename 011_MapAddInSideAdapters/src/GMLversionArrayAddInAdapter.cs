/*
 * Converts GML version arrays between contract and view forms by building a new array of equal
 * length. Each slot is filled from GMLversionAddInAdapter, in the same order as the input.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// GMLversion[] (GMLversion[])
//   Map.Contracts.GMLversion[] (GMLversion[])
namespace Map.AddInSideAdapters
{
    public class GMLversionArrayAddInAdapter
    {
        public static GMLversion[] ContractToViewAdapter(Map.Contracts.GMLversion[] contract)
        {
            // A null input returns null and an empty input returns a new empty array, so callers
            // must handle both separately.
            if (contract == null) return null;
            GMLversion[] returnValue = new GMLversion[contract.Length];
            for (int i = 0; i < contract.Length; i++)
            {
                returnValue[i] = GMLversionAddInAdapter.ContractToViewAdapter(contract[i]);
            }

            return returnValue;
        }

        public static Map.Contracts.GMLversion[] ViewToContractAdapter(GMLversion[] view)
        {
            if (view == null) return null;
            Map.Contracts.GMLversion[] returnValue = new Map.Contracts.GMLversion[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                returnValue[i] = GMLversionAddInAdapter.ViewToContractAdapter(view[i]);
            }

            return returnValue;
        }
    }
}
