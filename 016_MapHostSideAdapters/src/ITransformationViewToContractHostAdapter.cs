/*
 * Exposes a host ITransformation as a transformation contract. The provider and coordinate-system
 * properties convert the view's values into contracts. The point methods take a contract point by
 * reference, run the view's conversion on a view of it, and write the result back as a contract.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters {
    public class ITransformationViewToContractHostAdapter : ContractBase, ITransformationContract {

        private ITransformation _view;
        /// <summary>
        /// Initializes a new instance of the <see cref="ITransformationViewToContractHostAdapter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public ITransformationViewToContractHostAdapter(ITransformation view) {
            _view = view;
        }

        public ITransformationProviderContract Provider
        {
            get
            {
                return ITransformationProviderHostAdapter.ViewToContractAdapter(_view.Provider);
            }
        }

        public ICoordinateSystemContract MapCoordinateSystem
        {
            get
            {
                return ICoordinateSystemHostAdapter.ViewToContractAdapter(_view.MapCoordinateSystem);
            }
        }

        public ICoordinateSystemContract FeatureCoordinateSystem
        {
            get
            {
                return ICoordinateSystemHostAdapter.ViewToContractAdapter(_view.FeatureCoordinateSystem);
            }
        }

        public virtual void MapToFeature(ref IPointContract point)
        {
            // The contract point is turned into a view, updated by reference by the wrapped
            // transformation, then converted back and assigned to the caller's reference. The
            // caller may therefore receive a different contract object than the one it passed.
            var IPointVar = IPointHostAdapter.ContractToViewAdapter(point);
            _view.MapToFeature(ref IPointVar);
            point = IPointHostAdapter.ViewToContractAdapter(IPointVar);
        }

        public virtual void FeatureToMap(ref IPointContract point)
        {
            var IPointVar = IPointHostAdapter.ContractToViewAdapter(point);
            _view.FeatureToMap(ref IPointVar);
            point = IPointHostAdapter.ViewToContractAdapter(IPointVar);
        }

        public virtual void MapToFeature(ref IPointContract point, string mapHeight, string featureHeight)
        {
            // The height strings reach the wrapped transformation unchanged.
            var IPointVar = IPointHostAdapter.ContractToViewAdapter(point);
            _view.MapToFeature(ref IPointVar, mapHeight, featureHeight);
            point = IPointHostAdapter.ViewToContractAdapter(IPointVar);
        }

        public virtual void FeatureToMap(ref IPointContract point, string mapHeight, string featureHeight)
        {
            var IPointVar = IPointHostAdapter.ContractToViewAdapter(point);
            _view.FeatureToMap(ref IPointVar, mapHeight, featureHeight);
            point = IPointHostAdapter.ViewToContractAdapter(IPointVar);
        }

        // this method is used by the host-side adapter that uses this view-to-contract adapter
        internal ITransformation GetSourceView() {
            // ITransformationHostAdapter returns this view directly when the contract has not left
            // the AppDomain, so no second wrapper is created.
            return _view;
        }
    }
}
