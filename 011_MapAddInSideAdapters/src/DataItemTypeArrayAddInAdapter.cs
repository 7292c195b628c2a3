/*
 * Converts arrays of data item types between the contract and view forms. Each conversion
 * allocates a new array of equal length and converts every element in order through
 * DataItemTypeAddInAdapter. Both directions behave alike: a null input gives null, and an empty
 * array gives a new empty array.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// DataItemType[] (DataItemType[])
//   Map.Contracts.DataItemType[] (DataItemType[])
namespace Map.AddInSideAdapters
{
    public class DataItemTypeArrayAddInAdapter
    {
        public static DataItemType[] ContractToViewAdapter(Map.Contracts.DataItemType[] contract)
        {
            if (contract == null) return null;
            DataItemType[] returnValue = new DataItemType[contract.Length];
            for (int i = 0; i < contract.Length; i++)
            {
                returnValue[i] = DataItemTypeAddInAdapter.ContractToViewAdapter(contract[i]);
            }

            return returnValue;
        }

        public static Map.Contracts.DataItemType[] ViewToContractAdapter(DataItemType[] view)
        {
            // The input is only read, so later changes to the returned array leave the caller's
            // array untouched.
            if (view == null) return null;
            Map.Contracts.DataItemType[] returnValue = new Map.Contracts.DataItemType[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                returnValue[i] = DataItemTypeAddInAdapter.ViewToContractAdapter(view[i]);
            }

            return returnValue;
        }
    }
}
