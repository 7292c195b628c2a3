/*
 * Converts annotations between the IAnnotation view and the IAnnotationContract contract. Each
 * direction unwraps an object that is already this pipeline's adapter for the opposite direction,
 * returning the original. Any other input is wrapped in a new adapter, so properties such as
 * Geometries can pass annotations back and forth without piling up wrappers.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// IAnnotation (IAnnotationContract)
//   Map.Contracts.IAnnotationContract (IAnnotationContract)
namespace Map.AddInSideAdapters
{
    public class IAnnotationAddInAdapter
    {
        internal static IAnnotation ContractToViewAdapter(Map.Contracts.IAnnotationContract contract)
        {
            if (contract == null) return null;
            // An annotation contract living in another app domain is a proxy, so it is never
            // unwrapped and always gets a fresh view wrapper.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IAnnotationViewToContractAddInAdapter)))
            {
                return ((IAnnotationViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IAnnotationContractToViewAddInAdapter(contract);
        }

        internal static Map.Contracts.IAnnotationContract ViewToContractAdapter(IAnnotation view)
        {
            if (view == null) return null;
            // The exact-type comparison means subclasses of the contract-to-view adapter are
            // wrapped again rather than unwrapped.
            if (view.GetType().Equals(typeof(IAnnotationContractToViewAddInAdapter)))
            {
                return ((IAnnotationContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IAnnotationViewToContractAddInAdapter(view);
        }

    }
}
