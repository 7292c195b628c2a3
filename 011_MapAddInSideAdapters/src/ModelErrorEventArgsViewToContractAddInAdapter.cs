/*
 * Exposes a ModelErrorEventArgs view object through the model-error contract. Geometry and
 * priority are converted from view to contract form on each read, and the message string is passed
 * straight through.
 */
using System;
using System.AddIn.Pipeline;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ModelErrorEventArgsViewToContractAddInAdapter : ContractBase, Map.Contracts.IModelErrorEventArgs
    {
        private Map.ModelErrorEventArgs _view;

        public ModelErrorEventArgsViewToContractAddInAdapter(Map.ModelErrorEventArgs view)
        {
            _view = view;
        }


        public Map.Contracts.IGeometryContract Geometry
        {
            get
            {
                return Map.AddInSideAdapters.IGeometryAddInAdapter.ViewToContractAdapter(_view.Geometry);
            }
        }

        public String Message
        {
            get
            {
                return _view.Message;
            }
        }

        public Map.Contracts.MessagePriorityContract Priority
        {
            get
            {
                // Priority goes through a numeric enum cast, so its value is kept even if the
                // contract enum does not define it.
                return Map.AddInSideAdapters.MessagePriorityAddInAdapter.ViewToContractAdapter(_view.Priority);
            }
        }

        /// <summary>
        /// ModelErrorEventArgsAddInAdapter calls this to return the original view instead of
        /// wrapping this adapter again.
        /// </summary>
        internal Map.ModelErrorEventArgs GetSourceView()
        {
            return _view;
        }
    }
}
