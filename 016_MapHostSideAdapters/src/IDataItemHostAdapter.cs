/*
 * Converts data items between contract and view form. Null becomes null, and an existing adapter
 * is unwrapped rather than wrapped a second time, so a round trip gives back the original object.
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
    public class IDataItemHostAdapter
    {
		internal static IDataItem ContractToViewAdapter(IDataItemContract contract)
		{
			if (contract == null) { return null; }
			// Only a local object whose type is exactly the view-to-contract adapter is unwrapped.
			// A remoting proxy always gets a new wrapper.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IDataItemViewToContractHostAdapter)))
			{
				return ((IDataItemViewToContractHostAdapter)contract).GetSourceView();
			}
			return new IDataItemContractToViewHostAdapter(contract);
		}

		

		internal static IDataItemContract ViewToContractAdapter(IDataItem view)
		{
			if (view == null) { return null; }
			if (view.GetType().Equals(typeof(IDataItemContractToViewHostAdapter)))
			{
				return ((IDataItemContractToViewHostAdapter)view).GetSourceContract();
			}
			return new IDataItemViewToContractHostAdapter(view);
		}
    }

}
