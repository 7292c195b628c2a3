/*
 * Presents an IBoxContract received through the pipeline as a host-side Map.IBox, converting each
 * corner point through IPointHostAdapter on every read.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class IBoxContractToViewHostAdapter : Map.IBox
    {
        private IBoxContract _contract;
        private System.AddIn.Pipeline.ContractHandle _handle;

        public IBoxContractToViewHostAdapter(IBoxContract contract) 
            { 
                _contract=contract; 
                // The ContractHandle takes a lifetime token on the contract for as long as this
                // adapter lives, so the box behind it is not released while the view is in use.
                _handle=new System.AddIn.Pipeline.ContractHandle(contract);
            }


              public Map.IPoint Low { get { return IPointHostAdapter.ContractToViewAdapter(_contract.Low); } }


              public Map.IPoint High { get { return IPointHostAdapter.ContractToViewAdapter(_contract.High); } }


              public Map.IPoint PixelHigh { get { return IPointHostAdapter.ContractToViewAdapter(_contract.PixelHigh); } }


              public Map.IPoint PixelLow { get { return IPointHostAdapter.ContractToViewAdapter(_contract.PixelLow); } }

        internal IBoxContract GetSourceContract()
        {
            return _contract;
        }
    }

}
