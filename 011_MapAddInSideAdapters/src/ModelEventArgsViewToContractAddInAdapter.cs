/*
 * Exposes a ModelEventArgs view object through the model event contract. The model is converted to
 * contract form on each read.
 */
using System.AddIn.Pipeline;

using Map;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class ModelEventArgsViewToContractAddInAdapter : ContractBase, Map.Contracts.IModelEventArgs
    {
        private Map.ModelEventArgs _view;

        public ModelEventArgsViewToContractAddInAdapter(Map.ModelEventArgs view)
        {
            _view = view;
        }


        public Map.Contracts.IModelContract Model
        {
            get
            {
                return Map.AddInSideAdapters.IModelAddInAdapter.ViewToContractAdapter(_view.Model);
            }
        }

        /// <summary>
        /// ModelEventArgsAddInAdapter uses this to unwrap back to the original view.
        /// </summary>
        internal Map.ModelEventArgs GetSourceView()
        {
            return _view;
        }
    }
}
