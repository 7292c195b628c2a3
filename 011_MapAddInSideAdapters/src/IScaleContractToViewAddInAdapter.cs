/*
 * Presents a scale contract as a view on the add-in side, passing each Name and Value read and
 * write straight to the contract, so every read shows the contract's current state.
 */
using System.AddIn.Pipeline;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Policy;
using Map.Contracts;

using Map.AddInSideAdapters;

namespace Map.AddInSideAdapters
{
    #region IScaleContractToViewAddInAdapter
    public class IScaleContractToViewAddInAdapter : Map.IScale
    {
        private Map.Contracts.IScaleContract _contract;
        /// <summary>
        /// Holding a ContractHandle keeps a lifetime token on the contract while this adapter is
        /// alive, so the contract is not released while the view is still in use.
        /// </summary>
        private ContractHandle _handle;

        public IScaleContractToViewAddInAdapter(Map.Contracts.IScaleContract contract)
        {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }
        #region IScale
        public string Name
        {
            get
            {
                return this._contract.Name;
            }
            set
            {
                this._contract.Name = value;
            }
        }
        public double Value
        {
            get
            {
                return this._contract.Value;
            }
            set
            {
                this._contract.Value = value;
            }
        }
        #endregion

        #region IScaleContractToViewAddInAdapter helper methods
        /// <summary>
        /// Lets IScaleAddInAdapter return the wrapped contract instead of wrapping this view again.
        /// </summary>
        internal Map.Contracts.IScaleContract GetSourceContract()
        {
            return this._contract;
        }
        #endregion
    }
    #endregion

}
