/*
 * Converts between IMultiLine views and IMultiLineContract contracts. Null maps to null, and an
 * existing adapter is unwrapped, so a round trip returns the original object rather than a wrapper
 * of a wrapper.
 */
namespace Map.HostSideAdapters
{
	public class IMultiLineHostAdapter
	{
		internal static IMultiLine ContractToViewAdapter(Map.Contracts.IMultiLineContract contract)
		{
			 if (contract == null) { return null; }
			 // Only a contract in this AppDomain whose exact type is the adapter is unwrapped.
			 // Subclasses and remote objects get a new wrapper.
			 if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && (contract.GetType().Equals(typeof(IMultiLineViewToContractHostAdapter))))
			 {
			 	return ((IMultiLineViewToContractHostAdapter)contract).GetSourceView();
			 }
			  return new IMultiLineContractToViewHostAdapter(contract);
		}

		internal static Map.Contracts.IMultiLineContract ViewToContractAdapter(IMultiLine view)
		{
			 if (view == null) { return null; }
			 if (view.GetType().Equals(typeof(IMultiLineContractToViewHostAdapter)))
			 {
			 	return ((IMultiLineContractToViewHostAdapter)view).GetSourceContract();
			 }
			  return new IMultiLineViewToContractHostAdapter(view);
		}
	}
}
