/*
 * Exposes an add-in's provider view object through the transformation-provider contract, so the
 * other side of the pipeline can call it. Incoming contract arguments are converted to views, the
 * view does the work, and results are converted back to contracts. ContractBase supplies the
 * contract plumbing and lifetime handling.
 */
using System.AddIn.Pipeline;

using Map;

namespace Map.AddInSideAdapters
{
    /// <summary>
    /// The AddInAdapter attribute marks this class for pipeline discovery. The pipeline builds it
    /// with the add-in's view object as the single constructor argument.
    /// </summary>
    [AddInAdapter]
    public class ITransformationProviderViewToContractAddInAdapter : ContractBase, Map.Contracts.ITransformationProviderContract
    {
        private Map.ITransformationProvider _view;

        public ITransformationProviderViewToContractAddInAdapter(Map.ITransformationProvider view)
        {
            _view = view;
        }


        public System.AddIn.Contract.IListContract<Map.Contracts.ICoordinateSystemContract> CoordinateSystems
        {
            get
            {
                // ToIListContract passes the view's list out as a list contract. Its elements are
                // converted through the coordinate-system adapters on access, and each get makes a
                // new wrapper.
                return System.AddIn.Pipeline.CollectionAdapters.ToIListContract(_view.CoordinateSystems, ICoordinateSystemAddInAdapter.ViewToContractAdapter, ICoordinateSystemAddInAdapter.ContractToViewAdapter);
            }
        }

        public virtual void Initialize(Map.Contracts.IHostContract host)
        {
            _view.Initialize(Map.AddInSideAdapters.IHostAddInAdapter.ContractToViewAdapter(host));
        }

        public virtual Map.Contracts.ITransformationContract GetTransformation(Map.Contracts.ICoordinateSystemContract input, Map.Contracts.ICoordinateSystemContract output)
        {
            return Map.AddInSideAdapters.ITransformationAddInAdapter.ViewToContractAdapter(_view.GetTransformation(Map.AddInSideAdapters.ICoordinateSystemAddInAdapter.ContractToViewAdapter(input), Map.AddInSideAdapters.ICoordinateSystemAddInAdapter.ContractToViewAdapter(output)));
        }

        public virtual void Dispose()
        {
            // Disposing the adapter disposes the add-in's view object it wraps.
            _view.Dispose();
        }

        /// <summary>
        /// Returns the wrapped view, so conversion code can hand back the original object instead
        /// of wrapping this adapter again.
        /// </summary>
        internal Map.ITransformationProvider GetSourceView()
        {
            return _view;
        }
    }
}
