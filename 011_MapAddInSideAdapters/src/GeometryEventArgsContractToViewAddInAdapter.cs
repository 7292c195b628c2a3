/*
 * Wraps a geometry event arguments contract as the GeometryEventArgs view. The constructor keeps
 * the contract and a ContractHandle on it. The Geometry getter converts the contract's geometry on
 * each read, and GetSourceContract lets GeometryEventArgsAddInAdapter unwrap this adapter instead
 * of wrapping it again.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// GeometryEventArgs (GeometryEventArgs)
//   Map.Contracts.IGeometryEventArgs (IGeometryEventArgs)
namespace Map.AddInSideAdapters
{
    public class GeometryEventArgsContractToViewAddInAdapter : GeometryEventArgs
    {
        private Map.Contracts.IGeometryEventArgs _contract;
        private ContractHandle _handle;


        public GeometryEventArgsContractToViewAddInAdapter(Map.Contracts.IGeometryEventArgs contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }




        public override IGeometry Geometry
        {
            get
            {
                return IGeometryAddInAdapter.ContractToViewAdapter(_contract.Geometry);
            }
        }




        internal Map.Contracts.IGeometryEventArgs GetSourceContract()
        {
            return _contract;
        }
    }
}
