/*
 * Presents a contract for coordinate-system-changed event arguments as the view class that add-in
 * code expects. The constructor stores the contract and wraps it in a ContractHandle, which keeps
 * a lifetime token on it for as long as this adapter holds it. The CoordinateSystem property
 * converts the contract's value on every read, and GetSourceContract lets the static adapter
 * unwrap this object back to its contract.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// CoordinateSystemChangedEventArgs (CoordinateSystemChangedEventArgs)
//   Map.Contracts.ICoordinateSystemChangedEventArgs (ICoordinateSystemChangedEventArgs)
namespace Map.AddInSideAdapters
{
    public class CoordinateSystemChangedEventArgsContractToViewAddInAdapter : CoordinateSystemChangedEventArgs
    {
        private Map.Contracts.ICoordinateSystemChangedEventArgs _contract;
        private ContractHandle _handle;


        public CoordinateSystemChangedEventArgsContractToViewAddInAdapter(Map.Contracts.ICoordinateSystemChangedEventArgs contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }




        public override ICoordinateSystem CoordinateSystem
        {
            get
            {
                // No conversion is cached here, so each read calls into the contract.
                return ICoordinateSystemAddInAdapter.ContractToViewAdapter(_contract.CoordinateSystem);
            }
        }




        internal Map.Contracts.ICoordinateSystemChangedEventArgs GetSourceContract()
        {
            return _contract;
        }
    }
}
