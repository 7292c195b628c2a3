/*
 * Lets add-in side code call an add-in contract as an IAddIn. Initialize converts the host view to
 * a contract before forwarding it, and GetUI turns the returned native handle contract into a WPF
 * FrameworkElement through FrameworkElementAdapters. Dispose passes straight through to the
 * contract. The ContractHandle made in the constructor keeps a lifetime token on the contract
 * while this adapter holds it.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// IAddInContract (IAddIn)
//   Map.Contracts.IAddInContract (IAddInContract)
namespace Map.AddInSideAdapters
{
    public class IAddInContractToViewAddInAdapter : IAddIn
    {
        private Map.Contracts.IAddInContract _contract;
        private ContractHandle _handle;


        public IAddInContractToViewAddInAdapter(Map.Contracts.IAddInContract contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }




        public void Initialize(IHost host)
        {
            _contract.Initialize(IHostAddInAdapter.ViewToContractAdapter(host));
        }




        public System.Windows.FrameworkElement GetUI()
        {
            return FrameworkElementAdapters.ContractToViewAdapter(_contract.GetUI());
        }




        public void Dispose()
        {
            _contract.Dispose();
        }




        internal Map.Contracts.IAddInContract GetSourceContract()
        {
            return _contract;
        }
    }
}
