/*
 * Chooses the adapter for geometry event arguments as they cross between view and contract. Each
 * direction returns the original object when the input is already this pipeline's adapter for the
 * other direction, and wraps it in a new adapter otherwise. As a result, a view sent out and read
 * back in the same app domain comes back as itself.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// GeometryEventArgs (GeometryEventArgs)
//   Map.Contracts.IGeometryEventArgs (IGeometryEventArgs)
namespace Map.AddInSideAdapters
{
    public class GeometryEventArgsAddInAdapter
    {
        internal static GeometryEventArgs ContractToViewAdapter(Map.Contracts.IGeometryEventArgs contract)
        {
            if (contract == null) return null;
            // A proxy from another app domain skips the unwrap and gets a new
            // GeometryEventArgsContractToViewAddInAdapter.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(GeometryEventArgsViewToContractAddInAdapter)))
            {
                return ((GeometryEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new GeometryEventArgsContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.IGeometryEventArgs ViewToContractAdapter(GeometryEventArgs view)
        {
            if (view == null) return null;
            // Only the exact adapter type is unwrapped; any other GeometryEventArgs, including
            // subclasses, is wrapped.
            if (view.GetType().Equals(typeof(GeometryEventArgsContractToViewAddInAdapter)))
            {
                return ((GeometryEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new GeometryEventArgsViewToContractAddInAdapter(view);
        }

    }
}
