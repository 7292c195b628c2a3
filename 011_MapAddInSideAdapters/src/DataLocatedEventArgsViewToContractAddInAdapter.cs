/*
 * Exposes a DataLocatedEventArgs view through the data-located contract interface, deriving from
 * ContractBase. The Data getter converts the view's data item to its contract on each call.
 * GetSourceView returns the wrapped view so the static adapter can unwrap it.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// IDataLocatedEventArgs (IDataLocatedEventArgs)
//   Map.DataLocatedEventArgs (DataLocatedEventArgs)
namespace Map.AddInSideAdapters
{
    public class DataLocatedEventArgsViewToContractAddInAdapter : ContractBase, Map.Contracts.IDataLocatedEventArgs
    {
        private DataLocatedEventArgs _view;


        public DataLocatedEventArgsViewToContractAddInAdapter(DataLocatedEventArgs view)
        {
            _view = view;
        }




        public Map.Contracts.IDataItemContract Data
        {
            get
            {
                return IDataItemAddInAdapter.ViewToContractAdapter(_view.Data);
            }
        }




        internal DataLocatedEventArgs GetSourceView()
        {
            return _view;
        }
    }
}
