/*
 * Wraps an ITransformationContract so add-in code can use it as an ITransformation view. Each
 * member converts its arguments to contracts through the matching AddInAdapter class, calls the
 * wrapped contract, and converts the results back to views. The ContractHandle ties the contract's
 * lifetime to this wrapper. GetSourceContract lets
 * ITransformationAddInAdapter.ViewToContractAdapter unwrap this view back to the same contract
 * instead of wrapping it a second time.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.AddInSideAdapters {
    public class ITransformationContractToViewAddInAdapter : ITransformation {
        private ITransformationContract _contract;
        /// <summary>
        /// Kept for as long as the adapter lives so the lifetime token taken on the contract stays
        /// acquired while this view is in use.
        /// </summary>
        private ContractHandle _handle;

        /// <summary>
        /// Initializes a new instance of the <see cref="ITransformationContractToViewAddInAdapter"/> class.
        /// </summary>
        /// <param name="contract">The contract.</param>
        public ITransformationContractToViewAddInAdapter(ITransformationContract contract) {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }

        public ITransformationProvider Provider
        {
            get
            {
                // Unless the provider contract is a local view-to-contract adapter, a new view is
                // built on every read, so two reads need not return the same object.
                return ITransformationProviderAddInAdapter.ContractToViewAdapter(_contract.Provider);
            }
        }

        public ICoordinateSystem MapCoordinateSystem
        {
            get
            {
                return ICoordinateSystemAddInAdapter.ContractToViewAdapter(_contract.MapCoordinateSystem);
            }
        }

        public ICoordinateSystem FeatureCoordinateSystem
        {
            get
            {
                return ICoordinateSystemAddInAdapter.ContractToViewAdapter(_contract.FeatureCoordinateSystem);
            }
        }

        public void MapToFeature(ref IPoint point)
        {
            // The point goes out as a contract and comes back through the ref slot, so after the
            // call the caller's variable may refer to a different object than the one passed in.
            var IPointContractVar = IPointAddInAdapter.ViewToContractAdapter(point);
            _contract.MapToFeature(ref IPointContractVar);
            point = IPointAddInAdapter.ContractToViewAdapter(IPointContractVar);
        }

        public void FeatureToMap(ref IPoint point)
        {
            var IPointContractVar = IPointAddInAdapter.ViewToContractAdapter(point);
            _contract.FeatureToMap(ref IPointContractVar);
            point = IPointAddInAdapter.ContractToViewAdapter(IPointContractVar);
        }

        public void MapToFeature(ref IPoint point, string mapHeight, string featureHeight)
        {
            var IPointContractVar = IPointAddInAdapter.ViewToContractAdapter(point);
            // Only the point is converted; the two height strings pass through unchanged.
            _contract.MapToFeature(ref IPointContractVar, mapHeight, featureHeight);
            point = IPointAddInAdapter.ContractToViewAdapter(IPointContractVar);
        }

        public void FeatureToMap(ref IPoint point, string mapHeight, string featureHeight)
        {
            var IPointContractVar = IPointAddInAdapter.ViewToContractAdapter(point);
            _contract.FeatureToMap(ref IPointContractVar, mapHeight, featureHeight);
            point = IPointAddInAdapter.ContractToViewAdapter(IPointContractVar);
        }

        // this method is used by the host-side adapter that uses this contract-to-view adapter
        internal ITransformationContract GetSourceContract() {
            // Returned as-is so the static adapter can hand back the original contract rather than
            // a contract that wraps this view.
            return _contract;
        }
    }
}
