/*
 * Converts between IMultiPointContract and IMultiPoint, returning null for null and unwrapping an
 * adapter from the opposite direction so that a round trip gives back the original object.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters {
    [HostAdapterAttribute()]
    public class IMultiPointHostAdapter {

        internal static IMultiPoint ContractToViewAdapter(Map.Contracts.IMultiPointContract contract) {
            if (contract == null) {
                return null;
            }
            // Unwrapping happens only for an object in this app domain whose exact type is the
            // view-to-contract adapter; anything else is wrapped.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IMultiPointViewToContractHostAdapter))) {
                return ((IMultiPointViewToContractHostAdapter)contract).GetSourceView();
            }
            return new IMultiPointContractToViewHostAdapter(contract);
        }

        internal static Map.Contracts.IMultiPointContract ViewToContractAdapter(IMultiPoint view) {
            if (view == null) {
                return null;
            }
            // This check compares exact types, so a subclass is wrapped rather than unwrapped.
            if (view.GetType().Equals(typeof(IMultiPointContractToViewHostAdapter))) {
                return ((IMultiPointContractToViewHostAdapter)view).GetSourceContract();
            }
            return new IMultiPointViewToContractHostAdapter(view);
        }
    }
}
