/*
 * Converts the geometry operation between its view and contract forms with a plain cast in each
 * direction. GeometryOperationArrayAddInAdapter uses these two methods to convert each element of
 * an array.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// GeometryOperation (GeometryOperation)
//   Map.Contracts.GeometryOperation (GeometryOperation)
namespace Map.AddInSideAdapters
{
    public class GeometryOperationAddInAdapter
    {
        internal static GeometryOperation ContractToViewAdapter(Map.Contracts.GeometryOperation contract)
        {
            return (GeometryOperation) contract;
        }

        internal static Map.Contracts.GeometryOperation ViewToContractAdapter(GeometryOperation view)
        {
            return (Map.Contracts.GeometryOperation) view;
        }
    }
}
