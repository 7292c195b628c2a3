/*
 * Presents a transformation contract as the host's ITransformation view. Property reads wrap the
 * provider and coordinate-system contracts in their view adapters. The four point methods
 * round-trip the caller's point through its contract form so that the contract can update it by
 * reference.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters {
    public class ITransformationContractToViewHostAdapter : ITransformation {
        private ITransformationContract _contract;
        private ContractHandle _handle;

        /// <summary>
        /// Initializes a new instance of the <see cref="ITransformationContractToViewHostAdapter"/> class.
        /// </summary>
        /// <param name="contract">The contract.</param>
        public ITransformationContractToViewHostAdapter(ITransformationContract contract) {
            _contract = contract;
            // Keeps a lifetime token on the contract for as long as this handle is alive.
            _handle = new ContractHandle(contract);
        }

        public ITransformationProvider Provider
        {
            get
            {
                return ITransformationProviderHostAdapter.ContractToViewAdapter(_contract.Provider);
            }
        }

        public ICoordinateSystem MapCoordinateSystem
        {
            get
            {
                return ICoordinateSystemHostAdapter.ContractToViewAdapter(_contract.MapCoordinateSystem);
            }
        }

        public ICoordinateSystem FeatureCoordinateSystem
        {
            get
            {
                return ICoordinateSystemHostAdapter.ContractToViewAdapter(_contract.FeatureCoordinateSystem);
            }
        }

        public void MapToFeature(ref IPoint point)
        {
            // The point is converted to a contract and passed by reference. Whatever the contract
            // leaves in that variable is converted back and stored in the caller's variable, so
            // after the call point may refer to a different object than the one passed in.
            var IPointContractVar = IPointHostAdapter.ViewToContractAdapter(point);
            _contract.MapToFeature(ref IPointContractVar);
            point = IPointHostAdapter.ContractToViewAdapter(IPointContractVar);
        }

        public void FeatureToMap(ref IPoint point)
        {
            var IPointContractVar = IPointHostAdapter.ViewToContractAdapter(point);
            _contract.FeatureToMap(ref IPointContractVar);
            point = IPointHostAdapter.ContractToViewAdapter(IPointContractVar);
        }

        public void MapToFeature(ref IPoint point, string mapHeight, string featureHeight)
        {
            // The height strings pass through unchanged; only the point is converted.
            var IPointContractVar = IPointHostAdapter.ViewToContractAdapter(point);
            _contract.MapToFeature(ref IPointContractVar, mapHeight, featureHeight);
            point = IPointHostAdapter.ContractToViewAdapter(IPointContractVar);
        }

        public void FeatureToMap(ref IPoint point, string mapHeight, string featureHeight)
        {
            var IPointContractVar = IPointHostAdapter.ViewToContractAdapter(point);
            _contract.FeatureToMap(ref IPointContractVar, mapHeight, featureHeight);
            point = IPointHostAdapter.ContractToViewAdapter(IPointContractVar);
        }

        // this method is used by the host-side adapter that uses this contract-to-view adapter
        internal ITransformationContract GetSourceContract() {
            // Lets ITransformationHostAdapter return the original contract instead of wrapping
            // this view again.
            return _contract;
        }
    }
}
