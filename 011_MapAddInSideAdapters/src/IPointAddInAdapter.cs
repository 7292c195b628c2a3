/*
 * Converts between point contracts and point views, returning null for null and unwrapping an
 * existing adapter to its source instead of adding another layer.
 */
using System.Runtime.Remoting;
using System.Windows;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
	public class IPointAddInAdapter
	{
		internal static IPoint ContractToViewAdapter(IPointContract contract)
		{
			if (contract == null)
			{
				return null;
			}
			// Only a same-domain object of exactly the adapter type is unwrapped; a remoting proxy
			// is always wrapped afresh.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IPointViewToContractAddInAdapter)))
			{
				return ((IPointViewToContractAddInAdapter)contract).GetSourceView();
			}
			return new IPointContractToViewAddInAdapter(contract);
		}

		internal static IPointContract ViewToContractAdapter(IPoint view)
		{
			if (view == null)
			{
				return null;
			}
			if (view.GetType().Equals(typeof(IPointContractToViewAddInAdapter)))
			{
				return ((IPointContractToViewAddInAdapter)view).GetSourceContract();
			}
			return new IPointViewToContractAddInAdapter(view);
		}
	}
}
