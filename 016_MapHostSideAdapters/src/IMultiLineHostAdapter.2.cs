/*
 * Converts between IMultiLineContract and IMultiLine, mapping null to null and unwrapping this
 * pipeline's own adapters so that a round trip yields the original object.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters {
    [HostAdapterAttribute()]
    public class IMultiLineHostAdapter {

        internal static IMultiLine ContractToViewAdapter(Map.Contracts.IMultiLineContract contract) {
            if (contract == null) {
                return null;
            }
            // Only a local object of exactly this adapter type is unwrapped; a contract from
            // another app domain is always wrapped.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IMultiLineViewToContractHostAdapter))) {
                return ((IMultiLineViewToContractHostAdapter)contract).GetSourceView();
            }
            return new IMultiLineContractToViewHostAdapter(contract);
        }

        internal static Map.Contracts.IMultiLineContract ViewToContractAdapter(IMultiLine view) {
            if (view == null) {
                return null;
            }
            // This is an exact type match, so a subclass of the adapter gets wrapped, not
            // unwrapped.
            if (view.GetType().Equals(typeof(IMultiLineContractToViewHostAdapter))) {
                return ((IMultiLineContractToViewHostAdapter)view).GetSourceContract();
            }
            return new IMultiLineViewToContractHostAdapter(view);
        }
    }
}
