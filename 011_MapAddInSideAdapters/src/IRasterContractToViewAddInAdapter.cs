/*
 * Wraps an IRasterContract as a Map.IRaster for add-in code, forwarding each property and SaveAs
 * straight to the contract. Only Origin needs conversion, which IPointAddInAdapter handles in both
 * directions. IRasterAddInAdapter creates these adapters and, through GetSourceContract, unwraps
 * them again when the view goes back to the contract side.
 */
using System.AddIn.Pipeline;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Policy;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    #region IRasterContractToViewAddInAdapter
    public class IRasterContractToViewAddInAdapter : Map.IRaster
    {
        private Map.Contracts.IRasterContract _contract;
        /// <summary>
        /// Held for its lifetime only: the ContractHandle holds a lifetime token on the contract,
        /// so the contract stays alive while this adapter holds it.
        /// </summary>
        private ContractHandle _handle;

        public IRasterContractToViewAddInAdapter(Map.Contracts.IRasterContract contract)
        {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }
        #region IRaster
        public string File
        {
            get
            {
                return this._contract.File;
            }
            set
            {
                this._contract.File = value;
            }
        }
        public string Description
        {
            get
            {
                return this._contract.Description;
            }
            set
            {
                this._contract.Description = value;
            }
        }
        public bool IsReadOnly
        {
            get
            {
                return this._contract.IsReadOnly;
            }
            set
            {
                this._contract.IsReadOnly = value;
            }
        }
        public double Height
        {
            get
            {
                return this._contract.Height;
            }
            set
            {
                this._contract.Height = value;
            }
        }
        public double Width
        {
            get
            {
                return this._contract.Width;
            }
            set
            {
                this._contract.Width = value;
            }
        }
        public Map.IPoint Origin
        {
            get
            {
                // Conversion runs on every read and write, so Origin returns an IPoint view and
                // accepts one back.
                return IPointAddInAdapter.ContractToViewAdapter(this._contract.Origin);
            }
            set
            {
                this._contract.Origin = IPointAddInAdapter.ViewToContractAdapter(value);
            }
        }
        public double Rotation
        {
            get
            {
                return this._contract.Rotation;
            }
            set
            {
                this._contract.Rotation = value;
            }
        }
        public double Affinity
        {
            get
            {
                return this._contract.Affinity;
            }
            set
            {
                this._contract.Affinity = value;
            }
        }
        public void SaveAs(string name)
        {
            this._contract.SaveAs(name);
        }
        #endregion

        #region IRasterContractToViewAddInAdapter helper methods
        /// <summary>
        /// IRasterAddInAdapter.ViewToContractAdapter calls this to hand back the original contract
        /// instead of building a new wrapper.
        /// </summary>
        internal Map.Contracts.IRasterContract GetSourceContract()
        {
            return this._contract;
        }
        #endregion
    }
    #endregion

}
