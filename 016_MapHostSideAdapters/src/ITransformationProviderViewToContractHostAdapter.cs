/*
 * Exposes a host ITransformationProvider as a contract so that it can be passed across the add-in
 * boundary. Each call converts its arguments to views, calls the provider, and converts any result
 * back to a contract.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters {
    public class ITransformationProviderViewToContractHostAdapter : ContractBase, ITransformationProviderContract {

        private ITransformationProvider _view;
        /// <summary>
        /// Initializes a new instance of the <see cref="ITransformationProviderViewToContractHostAdapter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public ITransformationProviderViewToContractHostAdapter(ITransformationProvider view)  {
            _view = view;
        }

        public IListContract<ICoordinateSystemContract> CoordinateSystems
        {
            get
            {
                return CollectionAdapters.ToIListContract(_view.CoordinateSystems, ICoordinateSystemHostAdapter.ViewToContractAdapter, ICoordinateSystemHostAdapter.ContractToViewAdapter);
            }
        }
        
        /// <summary>
        /// The members are virtual, so a derived adapter can intercept calls before they reach the
        /// wrapped provider.
        /// </summary>
        public virtual void Initialize(IHostContract host)
        {
            _view.Initialize(IHostHostAdapter.ContractToViewAdapter(host));
        }
        
        public virtual ITransformationContract GetTransformation(ICoordinateSystemContract input, ICoordinateSystemContract output)
        {
            return ITransformationHostAdapter.ViewToContractAdapter(_view.GetTransformation(ICoordinateSystemHostAdapter.ContractToViewAdapter(input), ICoordinateSystemHostAdapter.ContractToViewAdapter(output)));
        }
        
        public virtual void Dispose()
        {
            _view.Dispose();
        }

        // this method is used by the host-side adapter that uses this view-to-contract adapter
        internal ITransformationProvider GetSourceView() {
            // ITransformationProviderHostAdapter uses this to recover the original provider when
            // the contract comes back without having left the AppDomain.
            return _view;
        }
    }
}
