/*
 * Exposes a transformation view object through the transformation contract. Property results are
 * converted from view to contract form on every get. Each point method converts the incoming
 * contract point to a view point and calls the view with it by reference. It then converts
 * whatever point the view left in the variable back to contract form and stores that in the
 * caller's reference.
 */
using System.AddIn.Pipeline;

using Map;

namespace Map.AddInSideAdapters
{
    public class ITransformationViewToContractAddInAdapter : ContractBase, Map.Contracts.ITransformationContract
    {
        private Map.ITransformation _view;

        public ITransformationViewToContractAddInAdapter(Map.ITransformation view)
        {
            _view = view;
        }


        public Map.Contracts.ITransformationProviderContract Provider
        {
            get
            {
                // This is not cached: each read converts the view's current provider through the
                // provider adapter.
                return Map.AddInSideAdapters.ITransformationProviderAddInAdapter.ViewToContractAdapter(_view.Provider);
            }
        }

        public Map.Contracts.ICoordinateSystemContract MapCoordinateSystem
        {
            get
            {
                return Map.AddInSideAdapters.ICoordinateSystemAddInAdapter.ViewToContractAdapter(_view.MapCoordinateSystem);
            }
        }

        public Map.Contracts.ICoordinateSystemContract FeatureCoordinateSystem
        {
            get
            {
                return Map.AddInSideAdapters.ICoordinateSystemAddInAdapter.ViewToContractAdapter(_view.FeatureCoordinateSystem);
            }
        }

        /// <summary>
        /// The temporary view variable is needed because the view's ref parameter has a different
        /// type than the contract's. If the view replaces the point, the final assignment carries
        /// the new point back to the caller. If the view does not replace it, the caller still gets
        /// the result of converting the original view point back to contract form.
        /// </summary>
        public virtual void MapToFeature(ref Map.Contracts.IPointContract point)
        {
            Map.IPoint viewTemp = Map.AddInSideAdapters.IPointAddInAdapter.ContractToViewAdapter(point);
            _view.MapToFeature(ref viewTemp);
            point = Map.AddInSideAdapters.IPointAddInAdapter.ViewToContractAdapter(viewTemp);
        }

        public virtual void FeatureToMap(ref Map.Contracts.IPointContract point)
        {
            Map.IPoint viewTemp = Map.AddInSideAdapters.IPointAddInAdapter.ContractToViewAdapter(point);
            _view.FeatureToMap(ref viewTemp);
            point = Map.AddInSideAdapters.IPointAddInAdapter.ViewToContractAdapter(viewTemp);
        }

        /// <summary>
        /// The mapHeight and featureHeight strings go to the view unchanged; only the point is
        /// converted in both directions.
        /// </summary>
        public virtual void MapToFeature(ref Map.Contracts.IPointContract point, string mapHeight, string featureHeight)
        {
            Map.IPoint viewTemp = Map.AddInSideAdapters.IPointAddInAdapter.ContractToViewAdapter(point);
            _view.MapToFeature(ref viewTemp, mapHeight, featureHeight);
            point = Map.AddInSideAdapters.IPointAddInAdapter.ViewToContractAdapter(viewTemp);
        }

        public virtual void FeatureToMap(ref Map.Contracts.IPointContract point, string mapHeight, string featureHeight)
        {
            Map.IPoint viewTemp = Map.AddInSideAdapters.IPointAddInAdapter.ContractToViewAdapter(point);
            _view.FeatureToMap(ref viewTemp, mapHeight, featureHeight);
            point = Map.AddInSideAdapters.IPointAddInAdapter.ViewToContractAdapter(viewTemp);
        }

        /// <summary>
        /// Returns the transformation view this adapter wraps, unchanged.
        /// </summary>
        internal Map.ITransformation GetSourceView()
        {
            return _view;
        }
    }
}
