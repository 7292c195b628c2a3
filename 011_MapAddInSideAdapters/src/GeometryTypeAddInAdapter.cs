/*
 * Converts the geometry type between its view and contract forms with a plain cast in each
 * direction. Annotations use it for their read-only Type property, and
 * GeometryTypeArrayAddInAdapter uses it once per array element.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// GeometryType (GeometryType)
//   Map.Contracts.GeometryType (GeometryType)
namespace Map.AddInSideAdapters
{
    public class GeometryTypeAddInAdapter
    {
        internal static GeometryType ContractToViewAdapter(Map.Contracts.GeometryType contract)
        {
            return (GeometryType) contract;
        }

        internal static Map.Contracts.GeometryType ViewToContractAdapter(GeometryType view)
        {
            return (Map.Contracts.GeometryType) view;
        }
    }
}
