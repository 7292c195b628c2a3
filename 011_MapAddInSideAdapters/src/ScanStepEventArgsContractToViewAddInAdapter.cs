/*
 * Presents a scan-step event contract as the view's ScanStepEventArgs type. The contract is kept
 * alive by a lifetime handle.
 */
using System.AddIn.Pipeline;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ScanStepEventArgsContractToViewAddInAdapter : Map.ScanStepEventArgs
    {
        private Map.Contracts.IScanStepEventArgs _contract;
        private System.AddIn.Pipeline.ContractHandle _handle;

        public ScanStepEventArgsContractToViewAddInAdapter(Map.Contracts.IScanStepEventArgs contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }


        public override double Percent
        {
            get
            {
                // Percent is a plain double, so it crosses without conversion. It is read from the
                // contract on every get.
                return _contract.Percent;
            }
        }

        internal Map.Contracts.IScanStepEventArgs GetSourceContract()
        {
            return _contract;
        }
    }
}
