/*
 * Converts the data item type between its view and contract forms with a plain cast in each
 * direction. DataItemTypeArrayAddInAdapter builds its array conversions on these two methods.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// DataItemType (DataItemType)
//   Map.Contracts.DataItemType (DataItemType)
namespace Map.AddInSideAdapters
{
    public class DataItemTypeAddInAdapter
    {
        internal static DataItemType ContractToViewAdapter(Map.Contracts.DataItemType contract)
        {
            return (DataItemType) contract;
        }

        internal static Map.Contracts.DataItemType ViewToContractAdapter(DataItemType view)
        {
            return (Map.Contracts.DataItemType) view;
        }
    }
}
