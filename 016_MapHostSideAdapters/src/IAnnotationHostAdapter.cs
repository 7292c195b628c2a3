/*
 * Chooses adapters for annotations in both directions. Null stays null, and an existing pipeline
 * wrapper is unwrapped so a round trip returns the original object. Otherwise a new wrapper is
 * made.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.HostSideAdapters
{
	public class IAnnotationHostAdapter
	{
		internal static Map.IAnnotation ContractToViewAdapter(Map.Contracts.IAnnotationContract contract)
		{
			if (contract == null)
			{
				return null;
			}

			// Only a local object of exactly the view-to-contract type is unwrapped; remote
			// contracts always take the wrapping path.
			if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Map.HostSideAdapters.IAnnotationViewToContractHostAdapter)))
			{
				return ((IAnnotationViewToContractHostAdapter)contract).GetSourceView();
			}
			return new Map.HostSideAdapters.IAnnotationContractToViewHostAdapter(contract);
		}
	
		internal static Map.Contracts.IAnnotationContract ViewToContractAdapter(Map.IAnnotation view)
		{
			if (view == null)
			{
				return null;
			}

			if (view.GetType().Equals(typeof(Map.HostSideAdapters.IAnnotationContractToViewHostAdapter)))
			{
				return ((IAnnotationContractToViewHostAdapter)view).GetSourceContract();
			}

			return new IAnnotationViewToContractHostAdapter(view);
		}
	}
}
