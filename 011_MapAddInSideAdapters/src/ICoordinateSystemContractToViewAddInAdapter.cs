/*
 * Presents an ICoordinateSystemContract as a Map.ICoordinateSystem view. Its three string
 * properties read and write straight through to the contract, so every access is a call on the
 * contract and nothing is held locally.
 */
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    [AddInAdapterAttribute()]
    public class ICoordinateSystemContractToViewAddInAdapter : Map.ICoordinateSystem
    {
        Map.Contracts.ICoordinateSystemContract _contract;
        /// <summary>
        /// Holding the ContractHandle keeps a lifetime token on the contract for as long as this
        /// adapter lives.
        /// </summary>
        ContractHandle _handle;
        public ICoordinateSystemContractToViewAddInAdapter(Map.Contracts.ICoordinateSystemContract contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }
        #region ICoordinateSystem Members

        public string Name
        {
            get
            {
                return _contract.Name;
            }
            set
            {
                _contract.Name = value;
            }
        }

        public string EPSG
        {
            get
            {
                return _contract.EPSG;
            }
            set
            {
                _contract.EPSG = value;
            }
        }

        public string Description
        {
            get
            {
                return _contract.Description;
            }
            set
            {
                _contract.Description = value;
            }
        }

        #endregion

        /// <summary>
        /// ICoordinateSystemAddInAdapter uses this to unwrap the adapter back to its contract.
        /// </summary>
        internal Map.Contracts.ICoordinateSystemContract GetSourceContract()
        {
            return _contract;
        }
    }
}
