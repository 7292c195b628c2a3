/*
 * Chooses adapters for geometry event arguments in both directions. Null stays null, and an object
 * that is already this pipeline's wrapper is unwrapped to what it wraps. Otherwise a new wrapper
 * is created, so a round trip returns the original object.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class GeometryEventArgsHostAdapter
	{
		internal static Map.GeometryEventArgs ContractToViewAdapter(Map.Contracts.IGeometryEventArgs contract)
		{
			if (contract == null)
			{
				return null;
			}

			// Only a local object of exactly the view-to-contract type is unwrapped; the app
			// domain check keeps remote contracts on the wrapping path.
			if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.HostSideAdapters.GeometryEventArgsViewToContractHostAdapter)))
			{
				return ((GeometryEventArgsViewToContractHostAdapter)contract).GetSourceView();
			}

			return new GeometryEventArgsContractToViewHostAdapter(contract);
		}
	
		internal static Map.Contracts.IGeometryEventArgs ViewToContractAdapter(Map.GeometryEventArgs view)
		{
			if (view == null)
			{
				return null;
			}

			if (view.GetType().Equals(typeof(Map.HostSideAdapters.GeometryEventArgsContractToViewHostAdapter)))
			{
				return ((GeometryEventArgsContractToViewHostAdapter)view).GetSourceContract();
			}

			return new GeometryEventArgsViewToContractHostAdapter(view);
		}
	}
}
