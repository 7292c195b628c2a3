/*
 * Converts features between contract and view form. Null becomes null, and an adapter of the
 * opposite direction is unwrapped to its source, so repeated crossings do not stack wrappers.
 */
using System;
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Map.Contracts;

namespace Map.HostSideAdapters
{
    public class IFeatureHostAdapter
    {
		internal static IFeature ContractToViewAdapter(IFeatureContract contract)
		{
			if (contract == null) { return null; }
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IFeatureViewToContractHostAdapter)))
			{
				return ((IFeatureViewToContractHostAdapter)contract).GetSourceView();
			}
			return new IFeatureContractToViewHostAdapter(contract);
		}

		

		internal static IFeatureContract ViewToContractAdapter(IFeature view)
		{
			if (view == null) { return null; }
			// This needs an exact type match, so a subclass of the adapter is wrapped again rather
			// than unwrapped.
			if (view.GetType().Equals(typeof(IFeatureContractToViewHostAdapter)))
			{
				return ((IFeatureContractToViewHostAdapter)view).GetSourceContract();
			}
			return new IFeatureViewToContractHostAdapter(view);
		}
    }

}
