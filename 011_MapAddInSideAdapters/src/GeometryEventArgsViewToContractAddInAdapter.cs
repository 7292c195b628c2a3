/*
 * Exposes a GeometryEventArgs view as the geometry event contract, deriving from ContractBase. The
 * Geometry getter converts the view's geometry to a contract on every call. GetSourceView returns
 * the wrapped view so the static adapter can unwrap it.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Map;

// IGeometryEventArgs (IGeometryEventArgs)
//   Map.GeometryEventArgs (GeometryEventArgs)
namespace Map.AddInSideAdapters
{
    public class GeometryEventArgsViewToContractAddInAdapter : ContractBase, Map.Contracts.IGeometryEventArgs
    {
        private GeometryEventArgs _view;


        public GeometryEventArgsViewToContractAddInAdapter(GeometryEventArgs view)
        {
            _view = view;
        }




        public Map.Contracts.IGeometryContract Geometry
        {
            get
            {
                return IGeometryAddInAdapter.ViewToContractAdapter(_view.Geometry);
            }
        }




        internal GeometryEventArgs GetSourceView()
        {
            return _view;
        }
    }
}
