/*
 * Presents an IBoxContract as a Map.IBox view, converting each corner point through
 * IPointAddInAdapter on every read; all four properties are read-only.
 */
using System.AddIn.Pipeline;
using Map;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute]
    public class IBoxContractToViewAddInAdapter : IBox
    {
        Map.Contracts.IBoxContract _contract;
        /// <summary>
        /// The ContractHandle holds a lifetime token on the contract, keeping it alive as long as
        /// this adapter is; storing it in a field keeps the handle from being collected early.
        /// </summary>
        ContractHandle _handle;

        public IBoxContractToViewAddInAdapter(Map.Contracts.IBoxContract contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }

        #region IBox Members

        public IPoint Low
        {
            get
            {
                return IPointAddInAdapter.ContractToViewAdapter(_contract.Low);
            }
        }

        public IPoint High
        {
            get
            {
                return IPointAddInAdapter.ContractToViewAdapter(_contract.High);
            }
        }

        public IPoint PixelHigh
        {
            get
            {
                return IPointAddInAdapter.ContractToViewAdapter(_contract.PixelHigh);
            }
        }

        public IPoint PixelLow
        {
            get
            {
                return IPointAddInAdapter.ContractToViewAdapter(_contract.PixelLow);
            }
        }

        #endregion

        /// <summary>
        /// IBoxAddInAdapter.ViewToContractAdapter calls this to unwrap the adapter back to its
        /// contract.
        /// </summary>
        internal Map.Contracts.IBoxContract GetSourceContract()
        {
            return _contract;
        }
    }
}
