/*
 * Converts between multi-polygon contracts and views, returning null for null and unwrapping an
 * existing adapter instead of stacking a second one.
 */
using System.Runtime.Remoting;
using System.Windows;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
	public class IMultiPolygonAddInAdapter
	{
		internal static IMultiPolygon ContractToViewAdapter(IMultiPolygonContract contract)
		{
			if (contract == null)
			{
				return null;
			}
			// The out-of-domain test comes first so a remoting proxy is never cast to the local
			// adapter class; only a same-domain instance of exactly that class, not a subclass, is
			// unwrapped.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IMultiPolygonViewToContractAddInAdapter)))
			{
				return ((IMultiPolygonViewToContractAddInAdapter)contract).GetSourceView();
			}
			return new IMultiPolygonContractToViewAddInAdapter(contract);
		}

		internal static IMultiPolygonContract ViewToContractAdapter(IMultiPolygon view)
		{
			if (view == null)
			{
				return null;
			}
			if (view.GetType().Equals(typeof(IMultiPolygonContractToViewAddInAdapter)))
			{
				return ((IMultiPolygonContractToViewAddInAdapter)view).GetSourceContract();
			}
			return new IMultiPolygonViewToContractAddInAdapter(view);
		}
	}
}
