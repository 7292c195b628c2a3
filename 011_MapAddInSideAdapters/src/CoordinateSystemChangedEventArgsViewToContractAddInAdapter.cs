/*
 * Exposes a view-side coordinate-system-changed event args object through the contract interface
 * by deriving from ContractBase and holding the view. The CoordinateSystem getter reads the view's
 * value and converts it to a contract on each call. GetSourceView hands the original view back to
 * the static adapter for unwrapping.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// ICoordinateSystemChangedEventArgs (ICoordinateSystemChangedEventArgs)
//   Map.CoordinateSystemChangedEventArgs (CoordinateSystemChangedEventArgs)
namespace Map.AddInSideAdapters
{
    public class CoordinateSystemChangedEventArgsViewToContractAddInAdapter : ContractBase, Map.Contracts.ICoordinateSystemChangedEventArgs
    {
        private CoordinateSystemChangedEventArgs _view;


        public CoordinateSystemChangedEventArgsViewToContractAddInAdapter(CoordinateSystemChangedEventArgs view)
        {
            _view = view;
        }




        public Map.Contracts.ICoordinateSystemContract CoordinateSystem
        {
            get
            {
                return ICoordinateSystemAddInAdapter.ViewToContractAdapter(_view.CoordinateSystem);
            }
        }




        internal CoordinateSystemChangedEventArgs GetSourceView()
        {
            return _view;
        }
    }
}
