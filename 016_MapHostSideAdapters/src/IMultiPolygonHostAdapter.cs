/*
 * Converts between IMultiPolygonContract and IMultiPolygon, mapping null to null and unwrapping
 * this pipeline's own adapters so that an object passed out and back is the one first given.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters {
    [HostAdapterAttribute()]
    public class IMultiPolygonHostAdapter {

        internal static IMultiPolygon ContractToViewAdapter(Map.Contracts.IMultiPolygonContract contract) {
            if (contract == null) {
                return null;
            }
            // The app-domain test comes first, so a remote contract is always wrapped, even if its
            // type matches the adapter.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IMultiPolygonViewToContractHostAdapter))) {
                return ((IMultiPolygonViewToContractHostAdapter)contract).GetSourceView();
            }
            return new IMultiPolygonContractToViewHostAdapter(contract);
        }

        internal static Map.Contracts.IMultiPolygonContract ViewToContractAdapter(IMultiPolygon view) {
            if (view == null) {
                return null;
            }
            // Only the exact adapter type is unwrapped; subclasses get a new wrapper.
            if (view.GetType().Equals(typeof(IMultiPolygonContractToViewHostAdapter))) {
                return ((IMultiPolygonContractToViewHostAdapter)view).GetSourceContract();
            }
            return new IMultiPolygonViewToContractHostAdapter(view);
        }
    }
}
