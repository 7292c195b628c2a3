/*
 * Exposes an add-in's IAddIn implementation as IAddInContract by deriving from ContractBase.
 * Initialize converts the incoming host contract to its view before calling the add-in, and GetUI
 * converts the add-in's FrameworkElement into a native handle contract. Dispose is forwarded
 * unchanged.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// IAddInContract (IAddIn)
//   Map.Contracts.IAddInContract (IAddInContract)
namespace Map.AddInSideAdapters
{
    /// <summary>
    /// The AddInAdapter attribute marks this class for discovery as the add-in side adapter of the
    /// pipeline.
    /// </summary>
    [AddInAdapter]
    public class IAddInViewToContractAddInAdapter : ContractBase, Map.Contracts.IAddInContract
    {
        private IAddIn _view;


        public IAddInViewToContractAddInAdapter(IAddIn view)
        {
            _view = view;
        }




        public virtual void Initialize(Map.Contracts.IHostContract host)
        {
            _view.Initialize(IHostAddInAdapter.ContractToViewAdapter(host));
        }




        public virtual System.AddIn.Contract.INativeHandleContract GetUI()
        {
            return FrameworkElementAdapters.ViewToContractAdapter(_view.GetUI());
        }




        public virtual void Dispose()
        {
            _view.Dispose();
        }




        internal IAddIn GetSourceView()
        {
            return _view;
        }
    }
}
