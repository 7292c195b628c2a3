/*
 * Presents an ICoordinateSystemContract as a Map.ICoordinateSystem whose three string properties
 * read and write straight through to the contract. The ContractHandle keeps the contract alive
 * while this adapter exists.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class ICoordinateSystemContractToViewHostAdapter : Map.ICoordinateSystem
    {
        private ICoordinateSystemContract _contract;
        private System.AddIn.Pipeline.ContractHandle _handle;

        public  ICoordinateSystemContractToViewHostAdapter(ICoordinateSystemContract contract) 
        { 
            _contract=contract; 
            _handle=new System.AddIn.Pipeline.ContractHandle(contract);
        }


              public string Name { get { return _contract.Name; } set { _contract.Name=value; } }

              public string EPSG { get { return _contract.EPSG; } set { _contract.EPSG=value; } }

              public string Description { get { return _contract.Description; } set { _contract.Description=value; } }

        /// <summary>
        /// Used by ICoordinateSystemHostAdapter.ViewToContractAdapter to hand back the original
        /// contract instead of wrapping this adapter.
        /// </summary>
        internal ICoordinateSystemContract GetSourceContract()
        {
            return _contract;
        }
    }
}
