/*
 * Presents a model-error event-arguments contract as the view's ModelErrorEventArgs type. Every
 * property read goes to the contract: geometry and priority are converted through their adapters,
 * and the message string is returned as is.
 */
using System;
using System.AddIn.Pipeline;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ModelErrorEventArgsContractToViewAddInAdapter : Map.ModelErrorEventArgs
    {
        private Map.Contracts.IModelErrorEventArgs _contract;
        /// <summary>
        /// A lifetime handle keeps the contract alive for as long as this view object is reachable.
        /// </summary>
        private System.AddIn.Pipeline.ContractHandle _handle;

        public ModelErrorEventArgsContractToViewAddInAdapter(Map.Contracts.IModelErrorEventArgs contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }


        public override IGeometry Geometry
        {
            get
            {
                // The geometry is converted on each read, so repeated reads may return different
                // wrapper objects.
                return Map.AddInSideAdapters.IGeometryAddInAdapter.ContractToViewAdapter(_contract.Geometry);
            }
        }

        public override String Message
        {
            get
            {
                return _contract.Message;
            }
        }

        public override Map.MessagePriority Priority
        {
            get
            {
                return Map.AddInSideAdapters.MessagePriorityAddInAdapter.ContractToViewAdapter(_contract.Priority);
            }
        }

        /// <summary>
        /// ModelErrorEventArgsAddInAdapter calls this to return the original contract instead of
        /// wrapping this view again.
        /// </summary>
        internal Map.Contracts.IModelErrorEventArgs GetSourceContract()
        {
            return _contract;
        }
    }
}
