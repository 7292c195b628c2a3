/*
 * Exposes a ScanStepEventArgs view object through the scan-step contract. Percent is read from the
 * view on each get and returned unchanged.
 */
using System.AddIn.Pipeline;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ScanStepEventArgsViewToContractAddInAdapter : ContractBase, Map.Contracts.IScanStepEventArgs
    {
        private Map.ScanStepEventArgs _view;

        public ScanStepEventArgsViewToContractAddInAdapter(Map.ScanStepEventArgs view)
        {
            _view = view;
        }


        public double Percent
        {
            get
            {
                return _view.Percent;
            }
        }

        internal Map.ScanStepEventArgs GetSourceView()
        {
            return _view;
        }
    }
}
