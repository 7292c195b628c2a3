/*
 * Converts the GML version between its view and contract forms with a plain cast in each
 * direction. Annotations use it in GetGML, and GMLversionArrayAddInAdapter uses it once per array
 * element.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// GMLversion (GMLversion)
//   Map.Contracts.GMLversion (GMLversion)
namespace Map.AddInSideAdapters
{
    public class GMLversionAddInAdapter
    {
        internal static GMLversion ContractToViewAdapter(Map.Contracts.GMLversion contract)
        {
            return (GMLversion) contract;
        }

        internal static Map.Contracts.GMLversion ViewToContractAdapter(GMLversion view)
        {
            return (Map.Contracts.GMLversion) view;
        }
    }
}
