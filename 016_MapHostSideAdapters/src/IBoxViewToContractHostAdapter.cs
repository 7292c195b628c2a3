/*
 * Wraps a host-side Map.IBox as a read-only IBoxContract. ContractBase supplies the IContract
 * lifetime plumbing, and each point property is converted through IPointHostAdapter on read.
 */
using System.AddIn.Pipeline;
using Map.Contracts;
using VCL = System.AddIn.Pipeline.CollectionAdapters;

namespace Map.HostSideAdapters
{
    public class IBoxViewToContractHostAdapter : ContractBase, IBoxContract
    {
        private Map.IBox _view;
 
        public  IBoxViewToContractHostAdapter(Map.IBox view) { _view = view;  }


        public IPointContract Low { get { return IPointHostAdapter.ViewToContractAdapter(_view.Low); } }

        public IPointContract High { get { return IPointHostAdapter.ViewToContractAdapter(_view.High); } }

        public IPointContract PixelHigh { get { return IPointHostAdapter.ViewToContractAdapter(_view.PixelHigh); } }

        public IPointContract PixelLow { get { return IPointHostAdapter.ViewToContractAdapter(_view.PixelLow); } }

        /// <summary>
        /// Read by IBoxHostAdapter.ContractToViewAdapter to return the original box when this
        /// adapter comes back within the same domain.
        /// </summary>
        internal Map.IBox GetSourceView()
        {
            return _view;
        }
    }
}
