/*
 * Presents a model event-arguments contract as the view's ModelEventArgs type. The Model property
 * is read from the contract and converted to a view on each access.
 */
using System.AddIn.Pipeline;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ModelEventArgsContractToViewAddInAdapter : Map.ModelEventArgs
    {
        private Map.Contracts.IModelEventArgs _contract;
        /// <summary>
        /// The handle holds a lifetime token so the contract stays alive while this object is
        /// reachable.
        /// </summary>
        private System.AddIn.Pipeline.ContractHandle _handle;

        public ModelEventArgsContractToViewAddInAdapter(Map.Contracts.IModelEventArgs contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }


        public override Map.IModel Model
        {
            get
            {
                return Map.AddInSideAdapters.IModelAddInAdapter.ContractToViewAdapter(_contract.Model);
            }
        }

        internal Map.Contracts.IModelEventArgs GetSourceContract()
        {
            return _contract;
        }
    }
}
